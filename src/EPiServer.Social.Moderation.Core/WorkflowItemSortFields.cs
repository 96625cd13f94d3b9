using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Provides sort field clauses for sorting <see cref="WorkflowItem"/> instances derived from a repository.
    /// </summary>
    public class WorkflowItemSortFields
    {
        /// <summary>
        /// Gets sort field clauses for sorting by <see cref="WorkflowItemId"/>.
        /// </summary>
        public static SortField Id
        {
            get { return idField; }
        }

        /// <summary>
        /// Gets sort field clauses for sorting by created date.
        /// </summary>
        public static SortField Created
        {
            get { return createdField; }
        }

        /// <summary>
        /// Gets sort field clauses for sorting by workflow state.
        /// </summary>
        public static SortField State
        {
            get { return stateField; }
        }

        /// <summary>
        /// Gets sort field clauses for sorting by workflow.
        /// </summary>
        public static SortField Workflow
        {
            get { return workflowField; }
        }

        /// <summary>
        /// Gets sort field clauses for sorting by target.
        /// </summary>
        public static SortField Target
        {
            get { return targetField; }
        }


        #region Private members

        private static readonly SortField idField = new SortField(FieldExpressionBuilder<WorkflowItem>.Create(wi => wi.Id));
        private static readonly SortField createdField = new SortField(FieldExpressionBuilder<WorkflowItem>.Create(wi => wi.Created));
        private static readonly SortField stateField = new SortField(FieldExpressionBuilder<WorkflowItem>.Create(wi => wi.State));
        private static readonly SortField workflowField = new SortField(FieldExpressionBuilder<WorkflowItem>.Create(wi => wi.Workflow));
        private static readonly SortField targetField = new SortField(FieldExpressionBuilder<WorkflowItem>.Create(wi => wi.Target));

        #endregion
    }
}
