using System;
using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents an item within a workflow.
    /// </summary>
    public class WorkflowItem
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowItem"/>.
        /// </summary>
        /// <param name="workflowId">The id of the workflow the item will be associated with.</param>
        /// <param name="state">The initial state of the item.</param>
        /// <param name="target">A reference to the item within its context, which will have the workflow applied.</param>
        public WorkflowItem(WorkflowId workflowId, WorkflowState state, Reference target)
            : this(WorkflowItemId.Empty, workflowId, state, target, DateTime.UtcNow)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="WorkflowItem"/>.
        /// </summary>
        /// <param name="id">The identifier of the workflow item.</param>
        /// <param name="workflowId">The id of the workflow the item will be associated with.</param>
        /// <param name="state">The initial state of the item.</param>
        /// <param name="target">A reference to the item within its context, which will have the workflow applied.</param>
        /// <param name="created">The UTC date and time that represents when the workflow item was created.</param>
        public WorkflowItem(WorkflowItemId id, WorkflowId workflowId, WorkflowState state, Reference target, DateTime created)
        {
            AssertForCtor(workflowId, state, target);

            Id = id;
            Workflow = workflowId;
            State = state;
            Target = target;
            Created = created;
        }

        /// <summary>
        /// Gets the id of the workflow item.
        /// </summary>
        public WorkflowItemId Id { get; private set; }

        /// <summary>
        /// Gets the creation date of the workflow item.
        /// </summary>
        public DateTime Created { get; private set; }

        /// <summary>
        /// Gets the id of the workflow this workflow item is associated with.
        /// </summary>
        public WorkflowId Workflow { get; private set; }

        /// <summary>
        /// Gets the state of the item.
        /// </summary>
        public WorkflowState State { get; private set; }

        /// <summary>
        /// Gets the target this workflow item represents.
        /// </summary>
        public Reference Target { get; private set; }

        private void AssertForCtor(WorkflowId workflowId, WorkflowState state, Reference target)
        {
            if(WorkflowId.IsNullOrEmpty(workflowId))
                throw new ArgumentException("An ID for the corresponding workflow is required.");
            if(state == null)
                throw new ArgumentNullException(nameof(state));
            if (Reference.IsNullOrEmpty(target))
                throw new ArgumentException("A target reference for the item within the workflow is required.");
        }
    }
}
