using System.Collections.Generic;

namespace EPiServer.Social.Common
{
    /// <summary>
    /// One page of the results of a query.
    /// </summary>
    /// <typeparam name="T">The type of the results.</typeparam>
    public class ResultPage<T>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ResultPage{T}"/>.
        /// </summary>
        /// <param name="results">The results on this page.</param>
        /// <param name="totalCount">The number of results of the whole query, when it was asked for.</param>
        /// <param name="pageInfo">The page that was asked for.</param>
        /// <param name="hasMore">Whether results follow this page.</param>
        public ResultPage(IEnumerable<T> results, long totalCount, PageInfo pageInfo, bool hasMore)
        {
            Results = new List<T>(results);
            TotalCount = totalCount;
            PageInfo = pageInfo;
            HasMore = hasMore;
        }

        /// <summary>
        /// Gets the results on this page.
        /// </summary>
        public IReadOnlyList<T> Results { get; private set; }

        /// <summary>
        /// Gets the number of results of the whole query; 0 unless <see cref="Common.PageInfo.CalculateTotalCount"/> was set.
        /// </summary>
        public long TotalCount { get; private set; }

        /// <summary>
        /// Gets the page that was asked for.
        /// </summary>
        public PageInfo PageInfo { get; private set; }

        /// <summary>
        /// Gets whether results follow this page.
        /// </summary>
        public bool HasMore { get; private set; }
    }
}
