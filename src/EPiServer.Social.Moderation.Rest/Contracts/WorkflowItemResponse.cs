using System;
using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A workflow item as the service returns it.
    /// </summary>
    public class WorkflowItemResponse
    {
        public string Id { get; set; }
        public string Workflow { get; set; }
        public WorkflowStateRestModel State { get; set; }
        public string Target { get; set; }
        public DateTime Created { get; set; }
        public Extension Extension { get; set; }
    }
}
