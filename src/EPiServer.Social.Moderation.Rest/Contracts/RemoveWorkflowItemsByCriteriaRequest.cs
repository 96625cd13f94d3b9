namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// Which workflow items to remove: those of a workflow, or those of a target.
    /// </summary>
    public class RemoveWorkflowItemsByCriteriaRequest
    {
        public string Workflow { get; set; }
        public string Target { get; set; }
    }
}
