/*
 * Uses the library the way a caller does, through AddModeration against the service the fixture
 * runs, covering credentials, workflows, transition sessions, items and the workflow processors.
 * Every test in the collection shares one running service, so each test builds its own workflows
 * and targets and asserts only on them; the criteria test also puts a Guid in its name to keep out
 * workflows added by other tests. Article and Review serve as extension data; Review derives from
 * Article, which is what IncludeSubclasses is tested against.
 */
using System.Net;
using EPiServer.Social.Common;
using EPiServer.Social.Moderation.Core;
using Microsoft.Extensions.DependencyInjection;
using static EPiServer.Social.Moderation.Tests.ServiceFixture;

namespace EPiServer.Social.Moderation.Tests
{
    /// <summary>
    /// Extension type; Author is the field filtered on.
    /// </summary>
    public class Article
    {
        public string Author { get; set; }
    }

    /// <summary>
    /// Subclass of Article, matched by Article queries only when IncludeSubclasses is set.
    /// </summary>
    public class Review : Article
    {
        public int Stars { get; set; }
    }

    /// <summary>
    /// The library used as a caller uses it, through AddModeration against the stand-in service.
    /// </summary>
    [Collection("service")]
    public class ServiceTests
    {
        private readonly ServiceFixture service;

        public ServiceTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void Register_ResolvesBothServicesWhoseRequestsCarryTheCallersCredentials()
        {
            Assert.NotNull(service.Workflows.Add(NewWorkflow("register")).Id);

            // Same address, wrong secret: the request is refused with 401, and the message begins
            // with the service's code.
            var refused = service.Provider("wrong").GetRequiredService<IWorkflowService>();
            var error = Assert.Throws<HttpRequestException>(() => refused.Add(NewWorkflow("register")));
            Assert.Equal(HttpStatusCode.Unauthorized, error.StatusCode);
            Assert.StartsWith("UNAUTHORIZED", error.Message);
        }

        [Fact]
        public void Workflows_AddGetAndRemove()
        {
            var workflows = service.Workflows;
            var plain = workflows.Add(NewWorkflow("plain"));
            // With an extension, Add returns a composite whose Data is the workflow and whose
            // Extension is the stored object.
            var extended = workflows.Add(NewWorkflow("extended"), new Article { Author = "ann" });

            var got = workflows.Get(plain.Id);
            Assert.Equal("plain", got.Name);
            Assert.Equal(Pending, got.InitialState);
            Assert.Equal(2, got.Transitions.Count);
            Assert.Equal("ann", workflows.Get<Article>(extended.Data.Id).Extension.Author);

            workflows.Remove(plain.Id);
            Assert.Throws<WorkflowDoesNotExistException>(() => workflows.Get(plain.Id));

            service.Items.Add(new WorkflowItem(extended.Data.Id, Pending, Reference.Create("remove/1")));
            // A workflow that still has an item is not removed and raises
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => workflows.Remove(extended.Data.Id));
        }

        [Fact]
        public void Workflows_GetByCriteria()
        {
            var workflows = service.Workflows;
            var name = "criteria-" + Guid.NewGuid();
            // Three plain, one Article and one Review workflow make five under this name.
            var ids = Enumerable.Range(0, 3).Select(_ => workflows.Add(NewWorkflow(name)).Id).ToList();
            workflows.Add(NewWorkflow(name), new Article { Author = "ann" });
            var review = workflows.Add(NewWorkflow(name), new Review { Author = "bob", Stars = 4 });

            // Traced with ids in creation order: descending by id gives review, article, ids[2],
            // ids[1], ids[0]; offset 2 and size 2 take ids[2] and ids[1], and HasMore is true
            // because ids[0] is left.
            var page = workflows.Get(new Criteria<WorkflowFilter>
            {
                Filter = new WorkflowFilter { Name = name },
                PageInfo = new PageInfo { PageOffset = 2, PageSize = 2, CalculateTotalCount = true },
                OrderBy = { new SortInfo(WorkflowSortFields.Id, false) }
            });
            Assert.Equal(5, page.TotalCount);
            Assert.True(page.HasMore);
            Assert.Equal(new[] { ids[2], ids[1] }, page.Results.Select(w => w.Id));

            var criteria = new CompositeCriteria<WorkflowFilter, Article> { Filter = new WorkflowFilter { Name = name } };
            // Without IncludeSubclasses, only the exact Article extension matches, so only ann is
            // returned.
            Assert.Equal(new[] { "ann" }, workflows.Get(criteria).Results.Select(c => c.Extension.Author));
            criteria.IncludeSubclasses = true;
            // With subclasses, the Review workflow matches as well: 2 results.
            Assert.Equal(2, workflows.Get(criteria).Results.Count());
            criteria.ExtensionFilter = new FilterExpression("Author", "bob");
            // The filter Author="bob" narrows the two to the Review workflow.
            Assert.Equal(review.Data.Id, Assert.Single(workflows.Get(criteria).Results).Data.Id);
        }

        [Fact]
        public void TransitionSessions_BeginIsExclusiveUntilEnded()
        {
            var workflows = service.Workflows;
            var workflow = workflows.Add(NewWorkflow("sessions"));
            var target = Reference.Create("session/1");

            var token = workflows.BeginTransitionSession(workflow.Id, target);
            Assert.Equal(workflow.Id, token.Workflow);
            Assert.Equal(target, token.Target);
            // While a session is open on this workflow and target, a second begin is denied.
            Assert.Throws<TransitionSessionDeniedException>(() => workflows.BeginTransitionSession(workflow.Id, target));

            // A session can be ended by its token or, as below, by workflow and target; either
            // frees the pair for the next begin.
            workflows.EndTransitionSession(token);
            workflows.BeginTransitionSession(workflow.Id, target);
            workflows.EndTransitionSession(workflow.Id, target);
            // Each begin issues a new token value.
            Assert.NotEqual(token.Value, workflows.BeginTransitionSession(workflow.Id, target).Value);

            // A target holding '?', '&' and '=' must reach the service intact; if ending did not
            // release the same target, the last begin would be denied.
            var page = Reference.Create("page?id=1&lang=en");
            workflows.BeginTransitionSession(workflow.Id, page);
            workflows.EndTransitionSession(workflow.Id, page);
            workflows.BeginTransitionSession(workflow.Id, page);
        }

        [Fact]
        public void Items_AddAndGetById()
        {
            var items = service.Items;
            var workflow = service.Workflows.Add(NewWorkflow("items"));
            var target = Reference.Create("item/1");

            var plain = items.Add(new WorkflowItem(workflow.Id, Pending, target));
            // The item keeps the state it was added with; no transition is applied on add.
            Assert.Equal(Pending, items.Get(plain.Id).State);
            Assert.Equal(target, items.Get(plain.Id).Target);
            var extended = items.Add(new WorkflowItem(workflow.Id, Approved, target), new Article { Author = "ann" });
            Assert.Equal("ann", items.Get<Article>(extended.Data.Id).Extension.Author);

            var token = service.Workflows.BeginTransitionSession(workflow.Id, target);
            // With a session open on the target, an add without its token is denied, while the
            // same add with the token succeeds.
            Assert.Throws<TransitionSessionDeniedException>(() => items.Add(new WorkflowItem(workflow.Id, Rejected, target)));
            Assert.Equal(Rejected, items.Add(new WorkflowItem(workflow.Id, Rejected, target), token).State);
            Assert.Equal("bob", items.Add(new WorkflowItem(workflow.Id, Approved, target), new Article { Author = "bob" }, token).Extension.Author);

            // A state the workflow does not contain, or an unknown workflow id, is refused on add.
            Assert.Throws<InvalidWorkflowStateException>(() => items.Add(new WorkflowItem(workflow.Id, new WorkflowState("archived"), Reference.Create("item/2"))));
            Assert.Throws<WorkflowDoesNotExistException>(() => items.Add(new WorkflowItem(WorkflowId.Create("missing"), Pending, target)));
            items.Remove(plain.Id);
            Assert.Throws<WorkflowItemDoesNotExistException>(() => items.Get(plain.Id));
        }

        [Fact]
        public void Items_GetByCriteria()
        {
            var items = service.Items;
            var workflow = service.Workflows.Add(NewWorkflow("item criteria")).Id;
            Reference first = Reference.Create("criteria/1"), second = Reference.Create("criteria/2");
            var old = items.Add(new WorkflowItem(workflow, Pending, first));
            var current = items.Add(new WorkflowItem(workflow, Approved, first), new Review { Author = "ann", Stars = 5 }).Data;
            var other = items.Add(new WorkflowItem(workflow, Pending, second), new Article { Author = "bob" }).Data;

            // Sorted by Created ascending, so results come in the order the items were added; the
            // default PageInfo gives offset 0 and size 10.
            ResultPage<WorkflowItem> Get(WorkflowItemFilter filter, PageInfo page = null) =>
                items.Get(new Criteria<WorkflowItemFilter> { Filter = filter, PageInfo = page ?? new PageInfo(), OrderBy = { new SortInfo(WorkflowItemSortFields.Created, true) } });

            Assert.Equal(new[] { old.Id, current.Id, other.Id }, Get(new WorkflowItemFilter { Workflow = workflow }).Results.Select(i => i.Id));
            Assert.Equal(new[] { old.Id, current.Id }, Get(new WorkflowItemFilter { Target = first }).Results.Select(i => i.Id));
            Assert.Equal(new[] { old.Id, other.Id }, Get(new WorkflowItemFilter { Workflow = workflow, State = Pending }).Results.Select(i => i.Id));
            // ExcludeHistoricalItems drops old, which was followed by current on the same workflow
            // and target, leaving current and other.
            Assert.Equal(new[] { current.Id, other.Id }, Get(new WorkflowItemFilter { Workflow = workflow, ExcludeHistoricalItems = true }).Results.Select(i => i.Id));
            // Offset 2 and size 1 out of 3 gives only other; nothing follows, so HasMore is false.
            var page = Get(new WorkflowItemFilter { Workflow = workflow }, new PageInfo { PageOffset = 2, PageSize = 1, CalculateTotalCount = true });
            Assert.Equal((3L, false, other.Id), (page.TotalCount, page.HasMore, Assert.Single(page.Results).Id));

            // old has no extension and is not returned; current (Review) counts as an Article with
            // subclasses included. No sort is given, so the ids are ordered before comparing.
            var articles = items.Get(new CompositeCriteria<WorkflowItemFilter, Article> { Filter = new WorkflowItemFilter { Workflow = workflow }, IncludeSubclasses = true });
            Assert.Equal(new[] { current.Id, other.Id }, articles.Results.Select(c => c.Data.Id).OrderBy(id => id.Id));
            // Without subclasses, the Review query returns only the Review item.
            var reviews = items.Get(new CompositeCriteria<WorkflowItemFilter, Review> { Filter = new WorkflowItemFilter { Workflow = workflow } });
            Assert.Equal(5, Assert.Single(reviews.Results).Extension.Stars);
        }

        [Fact]
        public void Items_RemoveByIdWorkflowAndTarget()
        {
            var items = service.Items;
            var workflow = service.Workflows.Add(NewWorkflow("remove items")).Id;
            var other = service.Workflows.Add(NewWorkflow("remove other")).Id;
            Reference first = Reference.Create("removed/1"), second = Reference.Create("removed/2");
            // Four items: byId (workflow, first), kept (other, second), then (workflow, second)
            // and (other, first).
            var byId = items.Add(new WorkflowItem(workflow, Pending, first));
            var kept = items.Add(new WorkflowItem(other, Pending, second));
            items.Add(new WorkflowItem(workflow, Pending, second));
            items.Add(new WorkflowItem(other, Pending, first));

            // Counts one workflow's items within the default page of 10.
            int Count(WorkflowId id) => items.Get(new Criteria<WorkflowItemFilter> { Filter = new WorkflowItemFilter { Workflow = id } }).Results.Count();
            items.Remove(byId.Id);
            Assert.Throws<WorkflowItemDoesNotExistException>(() => items.Get(byId.Id));
            // Removing by workflow takes (workflow, second), leaving 0 items there and 2 under
            // other.
            items.Remove(workflow);
            Assert.Equal((0, 2), (Count(workflow), Count(other)));
            // Removing by target takes (other, first), so only kept is left.
            items.Remove(first);
            Assert.Equal(kept.Id, Assert.Single(items.Get(new Criteria<WorkflowItemFilter> { Filter = new WorkflowItemFilter { Workflow = other } }).Results).Id);
        }

        [Fact]
        public void Processors_AddAndRemoveWorkflowsAsAChain()
        {
            var repository = service.Provider().GetRequiredService<IWorkflowRepository>();
            var seen = new Recorder();
            // The processor stores the workflow and then passes the stored result to its
            // Successor, whose return value it gives back: added is the very instance Recorder
            // received.
            var add = new AddWorkflowProcessor(repository) { Successor = seen };

            var added = add.Process(NewWorkflow("processed"));
            Assert.Same(added, seen.Last);
            Assert.False(WorkflowId.IsNullOrEmpty(added.Id));
            // The composite input stores the extension along with the workflow.
            var extended = add.Process(new Composite<Workflow, Article>(NewWorkflow("processed"), new Article { Author = "ann" }));
            Assert.Equal("ann", service.Workflows.Get<Article>(extended.Data.Id).Extension.Author);

            // The remove processor returns the id of the workflow it removed.
            Assert.Equal(added.Id, new RemoveWorkflowProcessor(repository).Process(added.Id));
            Assert.Throws<WorkflowDoesNotExistException>(() => service.Workflows.Get(added.Id));
        }

        /// <summary>
        /// End of the chain: keeps the last workflow it received and returns it unchanged.
        /// </summary>
        private class Recorder : Processor<Workflow>
        {
            public Workflow Last { get; private set; }

            public override Workflow Process(Workflow input) => Last = input;
        }
    }
}
