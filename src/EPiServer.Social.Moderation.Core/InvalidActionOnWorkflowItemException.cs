using System;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Indicates that there has been an attempt to perform an action on a workflow item which isn't supported in the item's
    /// current state.
    /// </summary>
    public class InvalidActionOnWorkflowItemException : Exception
    {
        /// <summary>
        /// Initializes a new instance of <see cref="InvalidActionOnWorkflowItemException"/>.
        /// </summary>
        public InvalidActionOnWorkflowItemException()
        {
        }
    }
}
