namespace EPiServer.Social.Common
{
    /// <summary>
    /// A field that results may be sorted by.
    /// </summary>
    public class SortField
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SortField"/>.
        /// </summary>
        /// <param name="field">The path of the field, as <see cref="FieldExpressionBuilder{T}.Create"/> returns it.</param>
        public SortField(string field)
        {
            Field = field;
        }

        /// <summary>
        /// Gets the path of the field.
        /// </summary>
        public string Field { get; private set; }
    }
}
