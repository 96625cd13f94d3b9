using System.Collections.Generic;

namespace EPiServer.Social.Common
{
    /// <summary>
    /// Says which results of a query to return, in which order.
    /// </summary>
    /// <typeparam name="TFilter">The type of the filter.</typeparam>
    public class Criteria<TFilter> where TFilter : new()
    {
        /// <summary>
        /// Initializes a new instance of <see cref="Criteria{TFilter}"/> with an empty filter, the first page and no order.
        /// </summary>
        public Criteria()
        {
            Filter = new TFilter();
            PageInfo = new PageInfo();
            OrderBy = new List<SortInfo>();
        }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        public TFilter Filter { get; set; }

        /// <summary>
        /// Gets or sets the page to return.
        /// </summary>
        public PageInfo PageInfo { get; set; }

        /// <summary>
        /// Gets or sets the order of the results, the first entry first.
        /// </summary>
        public List<SortInfo> OrderBy { get; set; }
    }
}
