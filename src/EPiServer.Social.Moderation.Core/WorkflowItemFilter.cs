using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents criteria by which a result set of workflow items is filtered.
    /// </summary>
    public class WorkflowItemFilter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowItemFilter"/>.
        /// </summary>
        public WorkflowItemFilter()
        {
            Workflow = WorkflowId.Empty;
            ExcludeHistoricalItems = false;
            Target = Reference.Empty;
        }

        /// <summary>
        /// Gets or sets the parent workflow.
        /// </summary>
        public WorkflowId Workflow { get; set; }
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        public WorkflowState State { get; set; }
        /// <summary>
        /// Gets or sets the target reference on which the item exists.
        /// </summary>
        public Reference Target { get; set; }
        /// <summary>
        /// Gets or sets whether historical transitory workflow items should be excluded from results.
        /// </summary>
        public bool ExcludeHistoricalItems { get; set; }
    }
}
