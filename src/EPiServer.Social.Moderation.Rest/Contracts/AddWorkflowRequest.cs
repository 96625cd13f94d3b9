using System.Collections.Generic;
using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// The body of a request to add a workflow.
    /// </summary>
    public class AddWorkflowRequest
    {
        public string Name { get; set; }
        public WorkflowStateRestModel InitialState { get; set; }
        public List<WorkflowTransitionRestModel> Transitions { get; set; }
        public Extension Extension { get; set; }
    }
}
