using System.Collections.Generic;

namespace EPiServer.Social.Common.Rest.Contracts
{
    /// <summary>
    /// The body of a reply to a query: one page of results.
    /// </summary>
    /// <typeparam name="T">The type of the results.</typeparam>
    public class PagedResponse<T>
    {
        /// <summary>
        /// Gets or sets the results on the page.
        /// </summary>
        public List<T> Results { get; set; }

        /// <summary>
        /// Gets or sets the number of results of the whole query, when it was asked for.
        /// </summary>
        public long TotalCount { get; set; }

        /// <summary>
        /// Gets or sets whether results follow this page.
        /// </summary>
        public bool HasMore { get; set; }
    }
}
