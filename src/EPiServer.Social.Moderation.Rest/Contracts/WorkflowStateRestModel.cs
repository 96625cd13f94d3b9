namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A workflow state as it travels to and from the service.
    /// </summary>
    public class WorkflowStateRestModel
    {
        public string Name { get; set; }
    }
}
