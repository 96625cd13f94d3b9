using System;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents an exception derived from a workflow which does not exist.
    /// </summary>
    public class WorkflowDoesNotExistException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowDoesNotExistException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public WorkflowDoesNotExistException(string message = "Specified workflow was not found.")
            : base(message)
        {
        }
    }
}
