/*
 * Builds the relative route for deleting one workflow by placing the constructor's id, as given,
 * after "api/workflows/".
 */
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest {
    /// <summary>
    /// Builds the routes used to reference the Remove Adaptable Workflow resource.
    /// </summary>
    public class RemoveWorkflowRouteFormatter : RouteFormatter {
        private string id;

        public RemoveWorkflowRouteFormatter (string id) {
            this.id = id;
        }

        public override string Build () {
            return "api/workflows/" + id;
        }
    }
}
