namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents criteria by which a result set of workflows is filtered.
    /// </summary>
    public class WorkflowFilter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowFilter"/>.
        /// </summary>
        public WorkflowFilter()
        {
            Name = string.Empty;
        }

        /// <summary>
        /// Gets or sets the workflow name.
        /// </summary>
        public string Name { get; set; }
    }
}
