/*
 * Builds the relative route for fetching one workflow item by id, adding any query parameters held
 * by the base CriteriaRouteFormatter.
 */
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Route formatter for getting a workflow item by its id.
    /// </summary>
    public class GetWorkflowItemByIdRouteFormatter : CriteriaRouteFormatter
    {
        private string id;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">The id.</param>
        public GetWorkflowItemByIdRouteFormatter(string id)
        {
            this.id = id;
        }

        /// <summary>
        /// Build a route.
        /// </summary>
        /// <returns>The built route.</returns>
        public override string Build()
        {
            var route = "api/workflowitems/" + this.id;

            // The "?" is added only when at least one parameter is set, so with none the route is
            // just "api/workflowitems/" followed by the id.
            if (this.queryString.Count > 0)
            {
                route += "?" + this.queryString.ToString();
            }

            return route;
        }        
    }
}
