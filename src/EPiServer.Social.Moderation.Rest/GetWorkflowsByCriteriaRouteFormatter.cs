/*
 * Builds the query route for listing workflows, optionally filtered by name through a chainable
 * WithName call. Build appends any collected parameters after "api/workflows".
 */
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Route formatter for getting workflows based on criteria.
    /// </summary>
    public class GetWorkflowsByCriteriaRouteFormatter : CriteriaRouteFormatter
    {
        /// <summary>
        /// Set the criteria to get by a name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The route formatter.</returns>
        public GetWorkflowsByCriteriaRouteFormatter WithName(string name)
        {
            // A null, empty or whitespace-only name is ignored, leaving the query without a name
            // parameter.
            if (!string.IsNullOrWhiteSpace(name))
            {
                queryString["name"] = name;
            }
            return this;
        }

        /// <summary>
        /// Build a route.
        /// </summary>
        /// <returns>The built route.</returns>
        public override string Build()
        {
            var route = "api/workflows";

            // The "?" is added only when a parameter exists, so with no name set the route is
            // plain "api/workflows".
            if (this.queryString.Count > 0)
            {
                route += "?" + this.queryString.ToString();
            }

            return route;
        }
    }
}
