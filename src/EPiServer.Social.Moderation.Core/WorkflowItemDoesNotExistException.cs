using System;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents an exception derived from a workflow item which does not exist.
    /// </summary>
    public class WorkflowItemDoesNotExistException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowItemDoesNotExistException" /> class.
        /// </summary>
        /// <param name="message">A message indicating why the exception is thrown.</param>
        public WorkflowItemDoesNotExistException(string message = "Specified workflow item was not found.")
            : base(message)
        {
        }
    }
}
