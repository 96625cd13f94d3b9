/*
 * Builds the query route for listing workflow items. Each With method may add one query parameter
 * to the base formatter's query string and returns the same formatter, so calls can be chained. A
 * parameter is added only when its input carries a value, so null, empty or whitespace strings and
 * a false flag leave the query unchanged. Build then appends whatever parameters were collected to
 * the base path.
 */
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Route formatter for getting workflow items based on criteria.
    /// </summary>
    public class GetWorkflowItemsByCriteriaRouteFormatter : CriteriaRouteFormatter
    {
        /// <summary>
        /// Set the criteria to get by a workflow.
        /// </summary>
        /// <param name="id">The id of the Workflow.</param>
        /// <returns>The route formatter.</returns>
        public GetWorkflowItemsByCriteriaRouteFormatter WithWorkflow(string id)
        {
            // Null, empty or whitespace-only ids are skipped, so an id of "   " adds no workflow
            // parameter.
            if (!string.IsNullOrWhiteSpace(id))
            {
                queryString["workflow"] = id;
            }
            return this;
        }

        /// <summary>
        /// Set the criteria to get by a target.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>The route formatter.</returns>
        public GetWorkflowItemsByCriteriaRouteFormatter WithTarget(string target)
        {
            if (!string.IsNullOrWhiteSpace(target))
            { 
                queryString["target"] = target;
            }
            return this;
        }

        /// <summary>
        /// Set the criteria to get by a state.
        /// </summary>
        /// <param name="state">The <see cref="WorkflowStateRestModel"/>.</param>
        /// <returns>The route formatter.</returns>
        public GetWorkflowItemsByCriteriaRouteFormatter WithState(WorkflowStateRestModel state)
        {
            // A state whose Name is blank is skipped just like a null state, and only the Name is
            // sent.
            if (state != null && !string.IsNullOrWhiteSpace(state.Name))
            { 
                queryString["state"] = state.Name;
            }
            return this;
        }

        /// <summary>
        /// Sets whether or not to exclude historical items.
        /// </summary>
        /// <param name="excludeHistoricalItems">The flag dictating whether or not to exclude historical items.</param>
        /// <returns>The route formatter.</returns>
        public GetWorkflowItemsByCriteriaRouteFormatter WithExcludeHistoricalItems(bool excludeHistoricalItems)
        {
            // Only true is sent, as the string "True" from bool.ToString(); false adds nothing, so
            // the request then carries no excludeHistoricalItems parameter at all.
            if (excludeHistoricalItems)
            {
                queryString["excludeHistoricalItems"] = excludeHistoricalItems.ToString();
            }
            return this;
        }

        /// <summary>
        /// Build a route.
        /// </summary>
        /// <returns>The built route.</returns>
        public override string Build()
        {
            var route = "api/workflowitems";

            // With no parameters set, the route is just "api/workflowitems" with no trailing "?".
            if (this.queryString.Count > 0)
            {
                route += "?" + this.queryString.ToString();
            }

            return route;
        }
    }
}
