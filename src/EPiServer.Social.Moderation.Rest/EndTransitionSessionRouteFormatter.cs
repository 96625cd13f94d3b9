/*
 * Builds the relative route for ending a transition session from a workflow string and a target
 * string. Both are given to the constructor and stored for Build.
 */
using System;
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Route formatter for ending a workflow transition session.
    /// </summary>
    public class EndTransitionSessionRouteFormatter : RouteFormatter
    {
        private string workflow;
        private string target;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workflow">The string workflow.</param>
        /// <param name="target">The string target.</param>
        public EndTransitionSessionRouteFormatter(string workflow, string target)
        {
            this.workflow = workflow;
            this.target = target;
        }

        /// <summary>
        /// Build a route.
        /// </summary>
        /// <returns>The built route.</returns>
        public override string Build()
        {
            // The target is escaped as a query value: workflow "w1" with target "t?a=1" gives
            // "api/workflows/w1/sessions?target=t%3Fa%3D1".
            return "api/workflows/" + workflow + "/sessions?target=" + Uri.EscapeDataString(target);
        }
    }
}
