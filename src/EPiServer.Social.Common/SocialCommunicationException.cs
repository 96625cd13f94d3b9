using System;

namespace EPiServer.Social.Common
{
    /// <summary>
    /// Indicates that a request could not be sent to the service or that no reply came back.
    /// </summary>
    public class SocialCommunicationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SocialCommunicationException"/>.
        /// </summary>
        /// <param name="inner">The failure of the send.</param>
        public SocialCommunicationException(Exception inner)
            : base("Communication with the service failed: " + inner.Message, inner)
        {
        }
    }
}
