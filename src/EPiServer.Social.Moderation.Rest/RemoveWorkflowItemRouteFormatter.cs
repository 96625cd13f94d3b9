/*
 * Builds the relative route for deleting one workflow item by appending the constructor's id,
 * unchanged, to the items path.
 */
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest {
    /// <summary>
    /// Builds the routes used to reference the Remove Adaptable Workflow Item endpoint.
    /// </summary>
    public class RemoveWorkflowItemRouteFormatter : RouteFormatter {
        private string id;

        public RemoveWorkflowItemRouteFormatter (string id) {
            this.id = id;
        }

        public override string Build () {
            // A null id concatenates as empty, which gives "api/workflowitems/".
            return "api/workflowitems/" + id;
        }
    }
}
