namespace EPiServer.Social.Common
{
    /// <summary>
    /// Criteria for items stored with extension data of type <typeparamref name="TExtension"/>.
    /// </summary>
    /// <typeparam name="TFilter">The type of the filter.</typeparam>
    /// <typeparam name="TExtension">The type of the extension data.</typeparam>
    public class CompositeCriteria<TFilter, TExtension> : Criteria<TFilter> where TFilter : new()
    {
        /// <summary>
        /// Gets or sets a condition on the extension data; null for none.
        /// </summary>
        public FilterExpression ExtensionFilter { get; set; }

        /// <summary>
        /// Gets or sets whether items whose extension is of a subclass of <typeparamref name="TExtension"/> are included.
        /// </summary>
        public bool IncludeSubclasses { get; set; }
    }
}
