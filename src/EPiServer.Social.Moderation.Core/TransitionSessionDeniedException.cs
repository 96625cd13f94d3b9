using System;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Indicates that the caller does not have ownership of the <see cref="TransitionSessionToken"/> that was
    /// presented.
    /// </summary>
    public class TransitionSessionDeniedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransitionSessionDeniedException"/> class.
        /// </summary>
        /// <param name="message">An error message.</param>
        public TransitionSessionDeniedException(string message) : base(message)
        {
        }
    }
}
