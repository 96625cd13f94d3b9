namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A transition session token as a request presents it.
    /// </summary>
    public class TransitionSessionTokenRequest
    {
        public string Value { get; set; }
        public string Workflow { get; set; }
        public string Target { get; set; }
    }
}
