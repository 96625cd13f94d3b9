namespace EPiServer.Social.Common
{
    /// <summary>
    /// Sorts results by one field, in one direction.
    /// </summary>
    public class SortInfo
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SortInfo"/>.
        /// </summary>
        /// <param name="field">The field to sort by.</param>
        /// <param name="ascending">True for ascending order, false for descending.</param>
        public SortInfo(SortField field, bool ascending)
        {
            Field = field;
            Ascending = ascending;
        }

        /// <summary>
        /// Gets the field to sort by.
        /// </summary>
        public SortField Field { get; private set; }

        /// <summary>
        /// Gets whether the order is ascending.
        /// </summary>
        public bool Ascending { get; private set; }
    }
}
