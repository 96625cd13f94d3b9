/*
 * Starts the moderation service in process with ModerationService.Service.Build, bound to port 0
 * so the system picks a free port, and reads back the bound address once it has started. xUnit
 * creates the fixture once for the "service" collection, calling InitializeAsync before those
 * tests and DisposeAsync after them. Each Provider call builds a new container through
 * AddModeration, with ServiceSettings pointing at that address and carrying the client
 * credentials. The shared states and NewWorkflow are also used statically by the rule tests.
 */
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Core;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace EPiServer.Social.Moderation.Tests
{
    /// <summary>
    /// Starts the stand-in service on a free port of 127.0.0.1 and joins the library to it as a caller does.
    /// </summary>
    public sealed class ServiceFixture : IAsyncLifetime
    {
        private WebApplication service;

        public Uri Address { get; private set; }

        public async Task InitializeAsync()
        {
            // ClientId and ClientSecret given here must match what Provider sends, or the service
            // refuses the caller.
            service = ModerationService.Service.Build(["--urls", "http://127.0.0.1:0", "--ClientId", "tests", "--ClientSecret", "secret"]);
            await service.StartAsync();
            // Urls is read only after StartAsync, because the real port is known only once the
            // service is bound.
            Address = new Uri(service.Urls.First());
        }

        public Task DisposeAsync() => service.DisposeAsync().AsTask();

        /// <summary>
        /// A different secret gives a caller the service will refuse.
        /// </summary>
        public IServiceProvider Provider(string secret = "secret") =>
            new ServiceCollection()
                .AddModeration()
                .AddSingleton(new ServiceSettings { Address = Address, ClientId = "tests", ClientSecret = secret })
                .BuildServiceProvider();

        /// <summary>
        /// Each access builds a new provider, so no resolved service is shared between calls.
        /// </summary>
        public IWorkflowService Workflows => Provider().GetRequiredService<IWorkflowService>();

        public IWorkflowItemService Items => Provider().GetRequiredService<IWorkflowItemService>();

        public static readonly WorkflowState Pending = new WorkflowState("pending"), Approved = new WorkflowState("approved"), Rejected = new WorkflowState("rejected");

        /// <summary>A workflow in which a pending item is approved or rejected.</summary>
        public static Workflow NewWorkflow(string name) => new Workflow(name, new[]
        {
            new WorkflowTransition(Pending, Approved, new WorkflowAction("approve")),
            new WorkflowTransition(Pending, Rejected, new WorkflowAction("reject"))
        }, Pending);
    }

    /// <summary>
    /// The name must match [Collection("service")] on the test classes for them to share the
    /// fixture.
    /// </summary>
    [CollectionDefinition("service")]
    public class StandInCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
