using System;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A transition session token as the service issues it.
    /// </summary>
    public class TransitionSessionTokenResponse
    {
        public string Value { get; set; }
        public string Workflow { get; set; }
        public string Target { get; set; }
        public DateTime Issued { get; set; }
    }
}
