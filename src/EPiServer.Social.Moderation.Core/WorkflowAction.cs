namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents an action which may be performed on a workflow item.
    /// </summary>
    public class WorkflowAction
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowAction"/>.
        /// </summary>
        /// <param name="name">A unique name representing the action within the context of a workflow.</param>
        public WorkflowAction(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public string Name { get; private set; }
    }
}
