namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A workflow transition as it travels to and from the service.
    /// </summary>
    public class WorkflowTransitionRestModel
    {
        public WorkflowStateRestModel From { get; set; }
        public WorkflowStateRestModel To { get; set; }
        public WorkflowActionRestModel Action { get; set; }
    }
}
