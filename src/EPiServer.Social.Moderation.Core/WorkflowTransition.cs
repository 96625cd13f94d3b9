using System;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents a transition between two <see cref="WorkflowState"/>.
    /// </summary>
    public class WorkflowTransition
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowTransition"/>.
        /// </summary>
        /// <param name="from">The transition state.</param>
        /// <param name="to">The target state.</param>
        /// <param name="action">The action transitioned through.</param>
        public WorkflowTransition(WorkflowState from, WorkflowState to, WorkflowAction action)
        {
            if (from == null)
                throw new ArgumentNullException(nameof(from));
            if (to == null)
                throw new ArgumentNullException(nameof(to));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            From = from;
            To = to;
            Action = action;
        }

        /// <summary>
        /// Gets the transition state.
        /// </summary>
        public WorkflowState From { get; private set; }

        /// <summary>
        /// Gets the target state.
        /// </summary>
        public WorkflowState To { get; private set; }

        /// <summary>
        /// Gets the transition action.
        /// </summary>
        public WorkflowAction Action { get; private set; }

        /// <summary>
        /// Check if another object is equal to this instance.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns><see langword="true"/> if the two objects are equal, <see langword="false"/> otherwise.</returns>
        public override bool Equals(object obj)
        {
            var transition = obj as WorkflowTransition;
            return (transition != null && From == transition.From && To == transition.To);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return string.Format("{0}-{1}", From.GetHashCode(), To.GetHashCode()).GetHashCode();
        }
    }
}
