using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// The body of a request to add a workflow item.
    /// </summary>
    public class AddWorkflowItemRequest
    {
        public string Workflow { get; set; }
        public WorkflowStateRestModel State { get; set; }
        public string Target { get; set; }
        public TransitionSessionTokenRequest Token { get; set; }
        public Extension Extension { get; set; }
    }
}
