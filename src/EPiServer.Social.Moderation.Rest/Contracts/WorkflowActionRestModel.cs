namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A workflow action as it travels to and from the service.
    /// </summary>
    public class WorkflowActionRestModel
    {
        public string Name { get; set; }
    }
}
