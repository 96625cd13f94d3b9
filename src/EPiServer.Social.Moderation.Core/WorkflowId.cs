using System;
using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Provides a strongly typed identifier for <see cref="Workflow"/>.
    /// </summary>
    public class WorkflowId : Identifier
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowId"/>.
        /// </summary>
        /// <param name="id">The raw ID value.</param>
        public WorkflowId(string id) : base(id) { }

        /// <summary>
        /// Check if a WorkflowId is null or equal to the empty id.
        /// </summary>
        /// <param name="id">The instance of <see cref="WorkflowId"/> to check.</param>
        /// <returns><see langword="true"/> if null or equal to empty, <see langword="false"/> otherwise.</returns>
        public static bool IsNullOrEmpty(WorkflowId id)
        {
            return id == null || id == Empty;
        }

        /// <summary>
        /// Create a <see cref="WorkflowId"/> from a raw <paramref name="id"/> value.
        /// </summary>
        /// <param name="id">The raw ID value.</param>
        /// <returns>A strongly typed <see cref="WorkflowId"/> instance.</returns>
        public static WorkflowId Create(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
                throw new ArgumentException("A value that is not null or empty is required to create a WorkflowId.");

            return new WorkflowId(id);
        }

        /// <summary>
        /// Create an empty <see cref="WorkflowId"/> to be used with calls to creational methods.
        /// </summary>
        /// <returns>An instance of <see cref="WorkflowId"/> with an empty Id field.</returns>
        public static WorkflowId Create()
        {
            return CreateEmptyWorkflowId();
        }

        /// <summary>
        /// Check if two <see cref="WorkflowId"/> instances are equal.
        /// </summary>
        /// <param name="a">The first instance.</param>
        /// <param name="b">The other instance.</param>
        /// <returns><see langword="true"/> if equal, <see langword="false"/> otherwise.</returns>
        public static bool operator ==(WorkflowId a, WorkflowId b)
        {
            if (ReferenceEquals(a, b))
                return true;

            if (((object)a == null) || ((object)b == null))
                return false;

            return a.Equals(b);
        }

        /// <summary>
        /// Check if two <see cref="WorkflowId"/> instances are not equal.
        /// </summary>
        /// <param name="a">The first instance.</param>
        /// <param name="b">The other instance.</param>
        /// <returns><see langword="true"/> if not equal, <see langword="false"/> otherwise.</returns>
        public static bool operator !=(WorkflowId a, WorkflowId b)
        {
            if (ReferenceEquals(a, b))
                return false;

            if (((object)a == null) || ((object)b == null))
                return true;

            return !a.Equals(b);
        }

        /// <summary>
        /// Determines whether the value of this instance is equal to the value of another instance.
        /// </summary>
        /// <param name="obj">The instance to compare to this instance.</param>
        /// <returns><see langword="true" /> if the value of the <paramref name="obj"/> parameter is the same as this instance's, <see langword="false" /> otherwise.</returns>
        public override bool Equals(object obj)
        {
            WorkflowId id = obj as WorkflowId;
            return id != null && Id.Equals(id.Id);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return string.Format("{0}-{1}", base.GetHashCode(), typeof(WorkflowId).FullName.GetHashCode()).GetHashCode();
        }

        /// <summary>
        /// Create an empty <see cref="WorkflowId"/> to be used with lookup methods, by both synchronous and asynchronous repositories.
        /// </summary>
        /// <remarks>The <see cref="Empty"/> value represents an immutable identifier.</remarks>
        public static WorkflowId Empty
        {
            get { return CreateEmptyWorkflowId(); }
        }

        private static WorkflowId CreateEmptyWorkflowId()
        {
            return new WorkflowId(string.Empty);
        }
    }
}
