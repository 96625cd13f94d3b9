/*
 * Supplies the fixed relative route used when adding a workflow; Build takes no input and returns
 * the same string on every call.
 */
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Route formatter for adding a workflow.
    /// </summary>
    public class AddWorkflowRouteFormatter : RouteFormatter
    {
        /// <summary>
        /// Build a route.
        /// </summary>
        /// <returns>The built route.</returns>
        public override string Build()
        {
            return "api/workflows";
        }
    }
}
