using System;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents an exception derived from the scenario where <see cref="WorkflowState" /> fails validation.
    /// </summary>
    public class InvalidWorkflowStateException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidWorkflowStateException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidWorkflowStateException(string message) : base(message)
        {
        }
    }
}
