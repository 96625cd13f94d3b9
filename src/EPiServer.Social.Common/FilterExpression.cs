namespace EPiServer.Social.Common
{
    /// <summary>
    /// A condition on extension data: the field at <see cref="Field"/> equals <see cref="Value"/>.
    /// </summary>
    public class FilterExpression
    {
        /// <summary>
        /// Initializes a new instance of <see cref="FilterExpression"/>.
        /// </summary>
        /// <param name="field">The path of the field, as <see cref="FieldExpressionBuilder{T}.Create"/> returns it.</param>
        /// <param name="value">The value that the field must equal.</param>
        public FilterExpression(string field, object value)
        {
            Field = field;
            Value = value;
        }

        /// <summary>
        /// Gets the path of the field.
        /// </summary>
        public string Field { get; private set; }

        /// <summary>
        /// Gets the value that the field must equal.
        /// </summary>
        public object Value { get; private set; }
    }
}
