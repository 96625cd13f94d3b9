using System;
using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents a transition session which may be used to ignore moderation events on put and delete operations.
    /// </summary>
    public class TransitionSessionToken
    {
        /// <summary>
        /// Initializes a new instance of <see cref="TransitionSessionToken"/>.
        /// </summary>
        /// <param name="value">A unique value to represent the session which has been initiated.</param>
        /// <param name="workflow">The workflow associated with the session.</param>
        /// <param name="target">A reference to the target of the transition session.</param>
        /// <param name="issued">The UTC date and time at which the token was issued.</param>
        public TransitionSessionToken(string value, WorkflowId workflow, Reference target, DateTime issued)
        {
            if (string.IsNullOrWhiteSpace(value))
                throw new ArgumentException("A 'value' is required.");
            if (WorkflowId.IsNullOrEmpty(workflow))
                throw new ArgumentException("A 'workflow' is required.");
            if (Reference.IsNullOrEmpty(target))
                throw new ArgumentException("A 'target' is required.");

            Value = value;
            Workflow = workflow;
            Target = target;
            Issued = issued;
        }

        /// <summary>
        /// A value of the session token.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// The workflow ID associated with the session token.
        /// </summary>
        public WorkflowId Workflow { get; private set; }

        /// <summary>
        /// A reference to the target associated with the session token.
        /// </summary>
        public Reference Target { get; private set; }

        /// <summary>
        /// The UTC date and time at which the token was issued.
        /// </summary>
        public DateTime Issued { get; private set; }

        /// <summary>
        /// Check if another object is equal to this instance.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns><see langword="true"/> if the two objects are equal, <see langword="false"/> otherwise.</returns>
        public override bool Equals(object obj)
        {
            var objAsToken = obj as TransitionSessionToken;
            return (objAsToken != null && objAsToken.Target == Target && objAsToken.Workflow == Workflow && objAsToken.Value == Value);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            int result = 13;
            result = ((result * 27 + Target.GetHashCode()) * 27 + Workflow.GetHashCode()) * 27 + Value.GetHashCode();
            return result;
        }
    }
}
