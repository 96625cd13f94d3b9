namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents a state within a <see cref="Workflow" />.
    /// </summary>
    public class WorkflowState
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowState"/>.
        /// </summary>
        /// <param name="state">The state name.</param>
        public WorkflowState(string state)
        {
            Name = state;
        }

        /// <summary>
        /// Gets the name of the state.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Check if two <see cref="WorkflowState"/> instances are equal.
        /// </summary>
        /// <param name="a">The first instance.</param>
        /// <param name="b">The other instance.</param>
        /// <returns><see langword="true"/> if equal, <see langword="false"/> otherwise.</returns>
        public static bool operator ==(WorkflowState a, WorkflowState b)
        {
            if (ReferenceEquals(a, b))
                return true;

            if (((object)a == null) || ((object)b == null))
                return false;

            return a.Equals(b);
        }

        /// <summary>
        /// Check if two <see cref="WorkflowState"/> instances are not equal.
        /// </summary>
        /// <param name="a">The first instance.</param>
        /// <param name="b">The other instance.</param>
        /// <returns><see langword="true"/> if not equal, <see langword="false"/> otherwise.</returns>
        public static bool operator !=(WorkflowState a, WorkflowState b)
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
            WorkflowState state = obj as WorkflowState;
            return state != null && Name == state.Name;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <summary>
        /// Provides a string representation of the state.
        /// </summary>
        /// <returns>The state name.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
