/*
 * Builds the relative route for deleting workflow items that match optional target and workflow
 * criteria. Each With method adds one criterion to the inherited query string and returns the same
 * formatter so the calls chain, and Build joins whatever was collected onto the fixed path.
 */
using System;
using EPiServer.Social.Common.Rest;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Builds the routes used to reference the Remove Items By Criteria resource.
    /// </summary>
    public class RemoveWorkflowItemsByCriteriaRouteFormatter : CriteriaRouteFormatter
    {
        /// <summary>
        /// target.
        /// </summary>
        /// <param name="target">The target id.</param>
        /// <returns>RemoveWorkflowItemsByCriteriaRouteFormatter.</returns>
        public RemoveWorkflowItemsByCriteriaRouteFormatter WithTarget(string target)
        {
            // A null, empty or whitespace target is skipped, so the criterion is left out of the
            // route instead of being sent blank.
            if (!String.IsNullOrWhiteSpace(target))
            {
                queryString["target"] = target;
            }
            return this;
        }

        /// <summary>
        /// withes the workflow.
        /// </summary>
        /// <param name="workflow">The workflow id.</param>
        /// <returns>RemoveWorkflowItemsByCriteriaRouteFormatter.</returns>
        public RemoveWorkflowItemsByCriteriaRouteFormatter WithWorkflow(string workflow)
        {
            if (!String.IsNullOrWhiteSpace(workflow))
            {
                queryString["workflow"] = workflow;
            }
            return this;
        }

        public override string Build()
        {
            var route = "api/workflowitems";

            // With no criteria set, the route is the bare path "api/workflowitems" with no
            // question mark. With a target of "t1" it becomes "api/workflowitems?" followed by the
            // query string's text.
            if (queryString.Count > 0)
            {
                route += "?" + queryString.ToString();
            }

            return route;
        }
    }
}
