/*
 * Builds the relative route for beginning a transition session on one workflow, from the id given
 * to the constructor.
 */
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Route formatter for beginning a workflow transition session.
    /// </summary>
    public class BeginTransitionSessionRouteFormatter : RouteFormatter
    {
        private string id;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">The id.</param>
        public BeginTransitionSessionRouteFormatter(string id)
        {
            this.id = id;
        }

        /// <summary>
        /// Build a route.
        /// </summary>
        /// <returns>The built route.</returns>
        public override string Build()
        {
            // For id "w1", Build returns "api/workflows/w1/sessions"; no query string is ever
            // added.
            return "api/workflows/" + this.id + "/sessions";
        }
    }
}
