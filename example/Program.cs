/*
 * The library's user: registers moderation, points the client at the service whose address it is
 * given, and runs a workflow through its life, printing what comes back.
 * Run: dotnet run --project example -- http://127.0.0.1:5080 example secret
 */
using EPiServer.Social.Common;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation;
using EPiServer.Social.Moderation.Core;
using Microsoft.Extensions.DependencyInjection;

namespace Example
{
    /// <summary>
    /// Plain extension data: it is stored alongside workflows and items, read back with
    /// Get&lt;Article&gt;, and queried by its Author field.
    /// </summary>
    public class Article
    {
        public string Author { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // The arguments are, in order, the service address, client ID and client secret, with
            // a default for each one missing. HttpClientFactory points the client at Address, and
            // AuthenticatingMessageHandler sends ClientId and ClientSecret as basic authorization
            // on each request.
            var services = new ServiceCollection()
                .AddModeration()
                .AddSingleton(new ServiceSettings { Address = new Uri(args.Length > 0 ? args[0] : "http://127.0.0.1:5080"), ClientId = args.Length > 1 ? args[1] : "example", ClientSecret = args.Length > 2 ? args[2] : "secret" })
                .BuildServiceProvider();
            var workflows = services.GetRequiredService<IWorkflowService>();
            var items = services.GetRequiredService<IWorkflowItemService>();

            WorkflowState pending = new WorkflowState("pending"), approved = new WorkflowState("approved");
            var transitions = new[] { new WorkflowTransition(pending, approved, new WorkflowAction("approve")) };
            // Add returns the workflow as stored, and later calls use its Id rather than the local
            // object.
            var workflow = workflows.Add(new Workflow("Articles", transitions, pending));
            Console.WriteLine($"Added workflow {workflow.Id} '{workflow.Name}', actions for pending: {string.Join(", ", workflow.ActionsFor(pending).Select(a => a.Name))}");
            // Adding with an extension returns a Composite, whose Data holds the workflow and
            // whose Extension holds the Article.
            var withExtension = workflows.Add(new Workflow("Comments", transitions, pending), new Article { Author = "ann" });
            Console.WriteLine($"Added workflow {withExtension.Data.Id} with extension by {withExtension.Extension.Author}");
            Console.WriteLine($"Got workflow {workflows.Get(workflow.Id).Name}, extension by {workflows.Get<Article>(withExtension.Data.Id).Extension.Author}");
            // TotalCount is filled only because CalculateTotalCount is set; the default PageInfo
            // returns the first 10 results.
            var byName = workflows.Get(new Criteria<WorkflowFilter> { Filter = new WorkflowFilter { Name = "Articles" }, PageInfo = new PageInfo { CalculateTotalCount = true } });
            Console.WriteLine($"Workflows named Articles: {byName.TotalCount}");
            // FilterExpressionAdapter sends the value "ann" as JSON, so the condition reads Author
            // = "ann".
            var byAuthor = workflows.Get(new CompositeCriteria<WorkflowFilter, Article> { ExtensionFilter = new FilterExpression("Author", "ann") });
            Console.WriteLine($"Workflows with an article by ann: {string.Join(", ", byAuthor.Results.Select(c => c.Data.Name))}");

            var target = Reference.Create("article/1");
            // The returned token carries the session's Value and its Target, and later item adds
            // pass it to act within the session.
            var token = workflows.BeginTransitionSession(workflow.Id, target);
            Console.WriteLine($"Began session {token.Value} for {token.Target}");
            try
            {
                // This catch handles only TransitionSessionDeniedException, so any other failure
                // of the second begin ends the program.
                workflows.BeginTransitionSession(workflow.Id, target);
            }
            catch (TransitionSessionDeniedException e)
            {
                Console.WriteLine($"Second session refused: {e.GetType().Name}: {e.Message}");
            }
            var item = items.Add(new WorkflowItem(workflow.Id, pending, target), token);
            var next = items.Add(new WorkflowItem(workflow.Id, workflow.Transition(item.State, new WorkflowAction("approve")), target), new Article { Author = "bob" }, token);
            workflows.EndTransitionSession(token);
            // Here a session is ended by workflow and target instead of by token.
            workflows.BeginTransitionSession(workflow.Id, target);
            workflows.EndTransitionSession(workflow.Id, target);
            Console.WriteLine($"Added item {item.Id} ({item.State}) and {next.Data.Id} ({next.Data.State}, by {next.Extension.Author}); session ended, by token and by workflow and target");
            Console.WriteLine($"Got item {items.Get(item.Id).State}, extension by {items.Get<Article>(next.Data.Id).Extension.Author}");
            // OrderBy is not replaced: the collection initializer adds to the list that the
            // Criteria constructor creates.
            var current = items.Get(new Criteria<WorkflowItemFilter>
            {
                Filter = new WorkflowItemFilter { Workflow = workflow.Id, Target = target, ExcludeHistoricalItems = true },
                PageInfo = new PageInfo { CalculateTotalCount = true },
                OrderBy = { new SortInfo(WorkflowItemSortFields.Created, false) }
            });
            Console.WriteLine($"Current items of {target}: {string.Join(", ", current.Results.Select(i => i.Id + " " + i.State))} (total {current.TotalCount})");

            try
            {
                // The workflow has no archived state, so this add is expected to fail, and any
                // exception type is caught.
                items.Add(new WorkflowItem(workflow.Id, new WorkflowState("archived"), Reference.Create("article/2")));
            }
            catch (Exception e)
            {
                Console.WriteLine($"Item in a state the workflow lacks: {e.GetType().FullName}: {e.Message}");
            }
            try
            {
                workflows.Remove(workflow.Id);
            }
            catch (Exception e)
            {
                Console.WriteLine($"Removing a workflow with items: {e.GetType().Name}: {e.Message}");
            }

            items.Remove(item.Id);
            items.Remove(target);
            items.Remove(withExtension.Data.Id);
            workflows.Remove(workflow.Id);
            workflows.Remove(withExtension.Data.Id);
            Console.WriteLine("Removed the items and both workflows");

            var repository = services.GetRequiredService<IWorkflowRepository>();
            // No Successor is set, so the base Processor ends the chain after this step and
            // returns what it is given.
            var processed = new AddWorkflowProcessor(repository).Process(new Workflow("Processed", transitions, pending));
            Console.WriteLine($"Processor chain added workflow {processed.Id}; has state approved: {processed.HasState(approved)}");
            new RemoveWorkflowProcessor(repository).Process(processed.Id);
            Console.WriteLine($"Processor chain removed workflow {processed.Id}");
        }
    }
}
