using System;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Indicates an exception regarding unsupported data within a workflow item's extension.
    /// </summary>
    public class UnsupportedWorkflowItemDataException : Exception
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UnsupportedWorkflowItemDataException"/>.
        /// </summary>
        /// <param name="message">A message indicating this error.</param>
        /// <param name="inner">The inner exception.</param>
        public UnsupportedWorkflowItemDataException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
