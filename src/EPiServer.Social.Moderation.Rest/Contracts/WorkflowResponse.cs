/*
 * Mirrors AddWorkflowRequest, with an Id and the transition session tokens that the reply lists
 * for the workflow added; each token carries the time it was issued.
 */
using System.Collections.Generic;
using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A workflow as the service returns it.
    /// </summary>
    public class WorkflowResponse
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public WorkflowStateRestModel InitialState { get; set; }
        public List<WorkflowTransitionRestModel> Transitions { get; set; }
        public List<TransitionSessionTokenResponse> TransitionSessions { get; set; }
        public Extension Extension { get; set; }
    }
}
