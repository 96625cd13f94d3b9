namespace EPiServer.Social.Common
{
    /// <summary>
    /// Says which page of a query's results to return.
    /// </summary>
    public class PageInfo
    {
        /// <summary>
        /// Initializes a new instance of <see cref="PageInfo"/>: the first 10 results.
        /// </summary>
        public PageInfo()
        {
            PageSize = 10;
        }

        /// <summary>
        /// Gets or sets the number of results to skip.
        /// </summary>
        public int PageOffset { get; set; }

        /// <summary>
        /// Gets or sets the largest number of results on the page.
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets whether the number of results of the whole query is counted.
        /// </summary>
        public bool CalculateTotalCount { get; set; }
    }
}
