using System.Collections.Specialized;
using System.Web;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// A route formatter that collects query parameters; each With method adds one parameter when its input carries
    /// a value, and returns the same formatter so that the calls chain.
    /// </summary>
    public abstract class CriteriaRouteFormatter : RouteFormatter
    {
        /// <summary>
        /// The parameters collected; its ToString gives them URL-encoded, joined by '&amp;'.
        /// </summary>
        protected NameValueCollection queryString = HttpUtility.ParseQueryString(string.Empty);

        /// <summary>
        /// Asks for extension data of the named type.
        /// </summary>
        public CriteriaRouteFormatter WithExtensionType(string extensionType)
        {
            return With("extensionType", extensionType);
        }

        /// <summary>
        /// Sets the number of results to skip.
        /// </summary>
        public CriteriaRouteFormatter WithOffset(string offset)
        {
            return With("offset", offset);
        }

        /// <summary>
        /// Sets the largest number of results to return.
        /// </summary>
        public CriteriaRouteFormatter WithSize(string size)
        {
            return With("size", size);
        }

        /// <summary>
        /// Asks for the number of results of the whole query.
        /// </summary>
        public CriteriaRouteFormatter WithCalculateTotalCount(bool calculateTotalCount)
        {
            return With("calculateTotalCount", calculateTotalCount);
        }

        /// <summary>
        /// Sets the order of the results, as <see cref="SortInfoAdapter"/> writes it.
        /// </summary>
        public CriteriaRouteFormatter WithSort(string sort)
        {
            return With("sort", sort);
        }

        /// <summary>
        /// Sets a condition on extension data, as <see cref="FilterExpressionAdapter"/> writes it.
        /// </summary>
        public CriteriaRouteFormatter WithExtensionFilter(string extensionFilter)
        {
            return With("extensionFilter", extensionFilter);
        }

        /// <summary>
        /// Includes results whose extension is of a subclass of the extension type.
        /// </summary>
        public CriteriaRouteFormatter WithIncludeSubclasses(bool includeSubclasses)
        {
            return With("includeSubclasses", includeSubclasses);
        }

        private CriteriaRouteFormatter With(string name, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                queryString[name] = value;
            }
            return this;
        }

        private CriteriaRouteFormatter With(string name, bool value)
        {
            return With(name, value ? value.ToString() : null);
        }
    }
}
