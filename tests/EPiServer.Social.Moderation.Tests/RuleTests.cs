/*
 * Checks the library's rules locally, with no request sent: which transitions a workflow allows,
 * the argument and page checks made by the two services, how the response handlers turn status
 * codes and error codes into exceptions, and how criteria adapters and request factories build the
 * query of a route. The services are constructed with null, so every call on them here is one that
 * is expected to throw on its arguments. The handler tests feed replies built by Reply, whose JSON
 * body carries the Code and Message the handlers read.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using EPiServer.Social.Common;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest;
using EPiServer.Social.Moderation.Rest.Contracts;
using static EPiServer.Social.Moderation.Tests.ServiceFixture;

namespace EPiServer.Social.Moderation.Tests
{
    /// <summary>
    /// The rules that the services rest on, part by part; none of these reach the service.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Constructed with null; only calls expected to fail on their arguments are made on these.
        /// </summary>
        private static readonly IWorkflowService workflows = new WorkflowService(null);
        private static readonly IWorkflowItemService items = new WorkflowItemService(null);

        [Fact]
        public void Workflow_TransitionsActionsAndStates()
        {
            var workflow = NewWorkflow("rules");

            // A new WorkflowState("pending") finds the transition declared from the shared
            // Pending, so states are matched by value, not by reference.
            Assert.Equal(Approved, workflow.Transition(new WorkflowState("pending"), new WorkflowAction("approve")));
            Assert.Equal(Rejected, workflow.Transition(Pending, new WorkflowAction("reject")));
            // Approved has no outgoing transition, so any action from it throws instead of
            // returning a state.
            Assert.Throws<InvalidActionOnWorkflowItemException>(() => workflow.Transition(Approved, new WorkflowAction("approve")));
            // An action name that no transition from this state declares also throws.
            Assert.Throws<InvalidActionOnWorkflowItemException>(() => workflow.Transition(Pending, new WorkflowAction("publish")));

            // Actions come back in the order their transitions were declared.
            Assert.Equal(new[] { "approve", "reject" }, workflow.ActionsFor(Pending).Select(a => a.Name));
            Assert.Empty(workflow.ActionsFor(Rejected));

            // Rejected is only ever a destination, yet HasState still finds it.
            Assert.True(workflow.HasState(new WorkflowState("rejected")));
            Assert.False(workflow.HasState(new WorkflowState("archived")));
        }

        [Fact]
        public void WorkflowService_RefusesWorkflowsThatCannotRun()
        {
            var transition = new WorkflowTransition(Pending, Approved, new WorkflowAction("approve"));

            // Add refuses a workflow that could not run: no transitions, an initial state that
            // appears in no transition, two transitions between the same pair of states, or a
            // transition to a blank state.
            Assert.Throws<ArgumentNullException>(() => workflows.Add(null));
            Assert.Throws<ArgumentException>(() => workflows.Add(new Workflow("none", new WorkflowTransition[0], Pending)));
            Assert.Throws<ArgumentException>(() => workflows.Add(new Workflow("initial", new[] { transition }, Rejected)));
            Assert.Throws<ArgumentException>(() => workflows.Add(new Workflow("twice", new[] { transition, new WorkflowTransition(Pending, Approved, new WorkflowAction("again")) }, Pending)));
            Assert.Throws<ArgumentException>(() => workflows.Add(new Workflow("blank", new[] { new WorkflowTransition(Pending, new WorkflowState(""), new WorkflowAction("x")) }, Pending)));
            // The extension overload refuses a null extension.
            Assert.Throws<ArgumentNullException>(() => workflows.Add<Article>(NewWorkflow("extension"), null));
        }

        [Fact]
        public void Services_RefuseMissingIdsTargetsAndPages()
        {
            var target = Reference.Create("rules/1");

            // Empty ids and targets raise ArgumentException; a null WorkflowId passed to Remove
            // does too, while a null token raises ArgumentNullException.
            Assert.Throws<ArgumentException>(() => workflows.Get(WorkflowId.Empty));
            Assert.Throws<ArgumentException>(() => workflows.Remove(null));
            Assert.Throws<ArgumentException>(() => workflows.BeginTransitionSession(WorkflowId.Create("1"), Reference.Empty));
            Assert.Throws<ArgumentNullException>(() => workflows.EndTransitionSession(null));
            Assert.Throws<ArgumentException>(() => items.Get(WorkflowItemId.Empty));
            Assert.Throws<ArgumentException>(() => items.Remove(Reference.Empty));
            Assert.Throws<ArgumentException>(() => items.Remove(WorkflowId.Empty));

            // A PageInfo set to null, or a negative offset or size, raises
            // InvalidPageInfoException; a null criteria object raises ArgumentNullException
            // instead.
            Assert.Throws<InvalidPageInfoException>(() => workflows.Get(new Criteria<WorkflowFilter> { PageInfo = null }));
            Assert.Throws<InvalidPageInfoException>(() => workflows.Get(new Criteria<WorkflowFilter> { PageInfo = new PageInfo { PageOffset = -1 } }));
            Assert.Throws<InvalidPageInfoException>(() => items.Get(new Criteria<WorkflowItemFilter> { PageInfo = new PageInfo { PageSize = -1 } }));
            Assert.Throws<ArgumentNullException>(() => items.Get((Criteria<WorkflowItemFilter>)null));
        }

        [Fact]
        public void WorkflowItemService_RefusesATokenOfAnotherWorkflowOrTarget()
        {
            var item = new WorkflowItem(WorkflowId.Create("1"), Pending, Reference.Create("rules/1"));

            Assert.Throws<ArgumentNullException>(() => items.Add(null));
            // The cast picks the overload that takes a token rather than an extension.
            Assert.Throws<ArgumentNullException>(() => items.Add(item, (TransitionSessionToken)null));
            // The token must name the item's own workflow: "2" against "1" is refused.
            Assert.Throws<ArgumentException>(() => items.Add(item, new TransitionSessionToken("t", WorkflowId.Create("2"), item.Target, DateTime.UtcNow)));
            // The token must also name the item's own target: "rules/2" against "rules/1" is
            // refused, here through the extension overload.
            Assert.Throws<ArgumentException>(() => items.Add(item, new Article(), new TransitionSessionToken("t", item.Workflow, Reference.Create("rules/2"), DateTime.UtcNow)));
        }

        /// <summary>
        /// With a code, the body is {"Code":code,"Message":"said "+code}; without one, the body is
        /// empty, so the handler has only the status to go on.
        /// </summary>
        private static HttpResponseMessage Reply(HttpStatusCode status, string code = null) => new HttpResponseMessage(status)
        {
            Content = new StringContent(code == null ? "" : "{\"Code\":\"" + code + "\",\"Message\":\"said " + code + "\"}", Encoding.UTF8, "application/json")
        };

        [Fact]
        public async Task WorkflowResponseMessageHandler_MapsFailuresToExceptions()
        {
            var handler = new WorkflowResponseMessageHandler();

            // A 404 on get by id becomes WorkflowDoesNotExistException even with an empty body.
            await Assert.ThrowsAsync<WorkflowDoesNotExistException>(() => handler.HandleGetById(Reply(HttpStatusCode.NotFound)));
            // The exception's message is taken from the body's Message.
            var denied = await Assert.ThrowsAsync<TransitionSessionDeniedException>(() => handler.HandleBeginTransitionSession(Reply(HttpStatusCode.Conflict, "WORKFLOW_TRANSITION_SESSION_DENIED")));
            Assert.Equal("said WORKFLOW_TRANSITION_SESSION_DENIED", denied.Message);
            await Assert.ThrowsAsync<InvalidOperationException>(() => handler.HandleRemove(Reply(HttpStatusCode.Conflict, "WORKFLOW_ITEMS_EXIST")));
            // Code matching is case-sensitive: the lower-case code is not recognised and falls
            // through to HttpRequestException, which keeps the status and uses "code: message" as
            // its message.
            var other = await Assert.ThrowsAsync<HttpRequestException>(() => handler.HandleRemove(Reply(HttpStatusCode.Conflict, "workflow_items_exist")));
            Assert.Equal((HttpStatusCode.Conflict, "workflow_items_exist: said workflow_items_exist"), (other.StatusCode.Value, other.Message));
            // A failure with an empty body and no known code surfaces as HttpRequestException
            // carrying the status.
            Assert.Equal(HttpStatusCode.InternalServerError, (await Assert.ThrowsAsync<HttpRequestException>(() => handler.HandleAdd(Reply(HttpStatusCode.InternalServerError)))).StatusCode);
        }

        [Fact]
        public async Task WorkflowItemResponseMessageHandler_MapsFailuresToExceptions()
        {
            var handler = new WorkflowItemResponseMessageHandler();

            await Assert.ThrowsAsync<WorkflowItemDoesNotExistException>(() => handler.HandleGetById(Reply(HttpStatusCode.NotFound)));
            // The item handler maps the same 400 status to different exceptions according to the
            // code in the body.
            await Assert.ThrowsAsync<InvalidWorkflowStateException>(() => handler.HandleAdd(Reply(HttpStatusCode.BadRequest, "INVALID_WORKFLOW_STATE")));
            await Assert.ThrowsAsync<WorkflowDoesNotExistException>(() => handler.HandleAdd(Reply(HttpStatusCode.BadRequest, "WORKFLOW_NOT_FOUND")));
            await Assert.ThrowsAsync<TransitionSessionDeniedException>(() => handler.HandleAdd<Article>(Reply(HttpStatusCode.Conflict, "WORKFLOW_TRANSITION_SESSION_DENIED")));
            // A code the handler does not map, here on Remove, comes back as HttpRequestException.
            await Assert.ThrowsAsync<HttpRequestException>(() => handler.HandleRemove(Reply(HttpStatusCode.BadRequest, "INVALID_SORT")));
        }

        [Fact]
        public void ItemCriteria_BecomeTheQueryOfTheRoute()
        {
            var factory = new WorkflowItemRequestFactory();
            var adapter = new WorkflowItemCriteriaAdapter();
            var criteria = new CompositeCriteria<WorkflowItemFilter, Article>
            {
                Filter = new WorkflowItemFilter { Workflow = WorkflowId.Create("7"), Target = Reference.Create("a b"), State = Pending, ExcludeHistoricalItems = true },
                PageInfo = new PageInfo { PageOffset = 20, PageSize = 5, CalculateTotalCount = true },
                OrderBy = { new SortInfo(WorkflowItemSortFields.Created, false), new SortInfo(WorkflowItemSortFields.Id, true) },
                ExtensionFilter = new FilterExpression("Author", "ann"),
                IncludeSubclasses = true
            };

            // ParseQueryString decodes the values, so the expected values are raw: "a b" stays
            // with its space and the extension filter keeps its quotes.
            var query = System.Web.HttpUtility.ParseQueryString(factory.GetByCriteria(adapter.Adapt(criteria)).RequestUri.OriginalString.Split('?')[1]);
            // Traced: sort true means ascending, so Created false gives created:desc and Id true
            // gives id:asc, joined by a comma; extensionType is the type's full name; booleans are
            // written as True.
            Assert.Equal("7|a b|pending|True|20|5|True|created:desc,id:asc|" + typeof(Article).FullName + "|Author=\"ann\"|True",
                string.Join("|", new[] { "workflow", "target", "state", "excludeHistoricalItems", "offset", "size", "calculateTotalCount", "sort", "extensionType", "extensionFilter", "includeSubclasses" }.Select(n => query[n])));

            // Default criteria send only offset=0 and size=10; filters that have no value are left
            // out of the query.
            Assert.Equal("api/workflowitems?offset=0&size=10", factory.GetByCriteria(adapter.Adapt(new Criteria<WorkflowItemFilter>())).RequestUri.OriginalString);
            // Delete by target puts the target in the query with '/' escaped as %2f.
            Assert.Equal("api/workflowitems?target=a%2fb", factory.Delete(adapter.Adapt(Reference.Create("a/b"))).RequestUri.OriginalString);
        }

        [Fact]
        public void WorkflowCriteria_BecomeTheQueryOfTheRoute()
        {
            var factory = new WorkflowRequestFactory();
            var adapter = new WorkflowCriteriaAdapter();
            var criteria = new CompositeCriteria<WorkflowFilter, Review>
            {
                Filter = new WorkflowFilter { Name = "reviews" },
                PageInfo = new PageInfo { PageSize = 3 },
                OrderBy = { new SortInfo(WorkflowSortFields.Name, true) }
            };

            // Parameters appear in the order name, offset, size, sort, extensionType; ':' in the
            // sort is escaped as %3a, and CalculateTotalCount and IncludeSubclasses, both false,
            // are left out.
            Assert.Equal("api/workflows?name=reviews&offset=0&size=3&sort=name%3aasc&extensionType=" + typeof(Review).FullName,
                factory.GetByCriteria(adapter.Adapt(criteria)).RequestUri.OriginalString);
            // The workflow adapter refuses a sort field that belongs to workflow items.
            Assert.Throws<ArgumentException>(() => adapter.Adapt(new Criteria<WorkflowFilter> { OrderBy = { new SortInfo(WorkflowItemSortFields.State, true) } }));
        }
    }
}
