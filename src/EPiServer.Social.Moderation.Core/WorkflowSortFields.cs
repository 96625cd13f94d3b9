using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Provides sort field clauses for sorting <see cref="Workflow" /> instances derived from a repository.
    /// </summary>
    public class WorkflowSortFields
    {
        /// <summary>
        /// Gets sort field clauses for sorting by <see cref="WorkflowId"/>.
        /// </summary>
        public static SortField Id
        {
            get { return idField; }
        }

        /// <summary>
        /// Gets sort field clauses for sorting by name.
        /// </summary>
        public static SortField Name
        {
            get { return nameField; }
        }


        #region Private members

        private static readonly SortField idField = new SortField(FieldExpressionBuilder<Workflow>.Create(w => w.Id));
        private static readonly SortField nameField = new SortField(FieldExpressionBuilder<Workflow>.Create(w => w.Name));

        #endregion
    }
}
