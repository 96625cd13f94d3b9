namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// The body of a request to begin a transition session.
    /// </summary>
    public class BeginTransitionSessionRequest
    {
        public string Workflow { get; set; }
        public string Target { get; set; }
    }
}
