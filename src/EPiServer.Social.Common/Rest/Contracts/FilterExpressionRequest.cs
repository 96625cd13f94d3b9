namespace EPiServer.Social.Common.Rest.Contracts
{
    /// <summary>
    /// A condition on extension data as a query sends it: the field at <see cref="Field"/> equals <see cref="Value"/>.
    /// </summary>
    public class FilterExpressionRequest
    {
        /// <summary>
        /// Gets or sets the path of the field.
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets the value that the field must equal, as JSON.
        /// </summary>
        public string Value { get; set; }
    }
}
