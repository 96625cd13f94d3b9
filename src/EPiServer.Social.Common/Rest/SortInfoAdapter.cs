using System;
using System.Collections.Generic;
using System.Linq;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Writes an order of results as the sort parameter of a query.
    /// </summary>
    public class SortInfoAdapter
    {
        private readonly Dictionary<SortField, string> sortFields;

        /// <summary>
        /// Initializes a new instance of <see cref="SortInfoAdapter"/>.
        /// </summary>
        /// <param name="sortFields">The name the service knows each sortable field by.</param>
        public SortInfoAdapter(Dictionary<SortField, string> sortFields)
        {
            this.sortFields = sortFields;
        }

        /// <summary>
        /// Writes the order as "name:asc" or "name:desc" entries, joined by commas, the first entry first.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown for a field that these results cannot be sorted by.</exception>
        public string Adapt(IEnumerable<SortInfo> orderBy)
        {
            return string.Join(",", orderBy.Select(s =>
            {
                if (!sortFields.TryGetValue(s.Field, out var name))
                    throw new ArgumentException("The results cannot be sorted by " + s.Field.Field + ".");

                return name + (s.Ascending ? ":asc" : ":desc");
            }));
        }
    }
}
