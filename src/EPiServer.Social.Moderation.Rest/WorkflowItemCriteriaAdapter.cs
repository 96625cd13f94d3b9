/*
 * Builds request objects for querying and removing workflow items. The criteria Adapt turns an
 * item filter into string target and workflow values, an optional state model, the
 * historical-items flag, paging and an optional sort. The generic overload reuses that result and
 * adds the extension filter, the subclass flag and the extension type. Two further Adapt overloads
 * build removal requests keyed by a workflow or by a target. Each of them sets only that one
 * field. The sort map is static and shared by all instances, while the helper adapters are created
 * per instance.
 */
using System.Collections.Generic;
using System.Linq;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;
using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Rest
{
    public class WorkflowItemCriteriaAdapter
    {
        /// <summary>
        /// Maps the five sortable item fields (id, state, target, workflow, created) to their
        /// request names for SortInfoAdapter.
        /// </summary>
        private static readonly Dictionary<SortField, string> workflowSortFields = new Dictionary<SortField, string>()
        {
            { WorkflowItemSortFields.Id, "id" },
            { WorkflowItemSortFields.State, "state" },
            { WorkflowItemSortFields.Target, "target"},
            { WorkflowItemSortFields.Workflow, "workflow" },
            { WorkflowItemSortFields.Created, "created" }
        };

        private readonly FilterExpressionAdapter filterAdapter;
        private readonly SortInfoAdapter sortInfoAdapter;
        private readonly ExtensionRequestAdapter extensionRequestAdapter;
        public WorkflowItemCriteriaAdapter()
        {
            sortInfoAdapter = new SortInfoAdapter(workflowSortFields);
            filterAdapter = new FilterExpressionAdapter();
            extensionRequestAdapter = new ExtensionRequestAdapter();
        }
        /// <summary>
        /// Adapts <see cref="Criteria{TFilter}"/> to <see cref="GetWorkflowItemsByCriteriaRequest"/>.
        /// </summary>
        /// <param name="criteria">The criteria. Cannot be <c>null</c>.</param>
        /// <returns><see cref="GetWorkflowItemsByCriteriaRequest"/></returns>
        /// <see cref="Criteria{TFilter}"/>
        /// <see cref="GetWorkflowItemsByCriteriaRequest"/>
        public GetWorkflowItemsByCriteriaRequest Adapt(Criteria<WorkflowItemFilter> criteria)
        {
            // An absent target or workflow becomes an empty string, but an absent state becomes
            // null, so the two kinds of "no filter" are sent differently. Values that are present
            // are sent through ToString. Sort is null unless OrderBy has at least one entry.
            return new GetWorkflowItemsByCriteriaRequest()
            {
                Target = Reference.IsNullOrEmpty(criteria.Filter.Target) ? string.Empty : criteria.Filter.Target.ToString(),
                Workflow = WorkflowId.IsNullOrEmpty(criteria.Filter.Workflow) ? string.Empty : criteria.Filter.Workflow.ToString(),
                State = criteria.Filter.State == null ? null : new WorkflowStateRestModel() { Name = criteria.Filter.State.Name },
                ExcludeHistoricalItems = criteria.Filter.ExcludeHistoricalItems,
                CalculateTotalCount = criteria.PageInfo.CalculateTotalCount,
                Offset = criteria.PageInfo.PageOffset,
                Size = criteria.PageInfo.PageSize,
                Sort = criteria.OrderBy != null && criteria.OrderBy.Count() > 0 ? sortInfoAdapter.Adapt(criteria.OrderBy) : null
            };
        }

        /// <summary>
        /// Adapts <see cref="CompositeCriteria{TFilter,TExtension}" /> to <see cref="GetWorkflowItemsByCriteriaRequest"/>.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="criteria">The criteria to convert to request. Cannot be <c>null</c>.</param>
        /// <returns><see cref="GetWorkflowItemsByCriteriaRequest"/></returns>
        /// <see cref="CompositeCriteria{TFilter,TExtension}"/>
        /// <see cref="GetWorkflowItemsByCriteriaRequest"/>
        public GetWorkflowItemsByCriteriaRequest Adapt<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria)
        {
            // The base overload fills the filter, paging and sort fields first; the lines below
            // add only the extension-specific fields to the same request.
            var request = Adapt((Criteria<WorkflowItemFilter>)criteria);
            // A null extension filter is passed on as null rather than being adapted.
            request.ExtensionFilter = criteria.ExtensionFilter != null ? this.filterAdapter.Adapt(criteria.ExtensionFilter) : null;
            request.IncludeSubclasses = criteria.IncludeSubclasses;
            // The extension type is derived from TExtension even when no extension filter is
            // present.
            request.ExtensionType = this.extensionRequestAdapter.AdaptToExtensionType<TExtension>();
            return request;
        }

        /// <summary>
        /// Sends the workflow's Id value, not its ToString form as the criteria path does; Target
        /// is left unset on this request.
        /// </summary>
        public RemoveWorkflowItemsByCriteriaRequest Adapt(WorkflowId workflow)
        {
            return new RemoveWorkflowItemsByCriteriaRequest()
            {
                Workflow = workflow.Id
            };
        }

        /// <summary>
        /// Only Target is set, from the reference's Id; Workflow is left unset, so the request
        /// removes by target alone.
        /// </summary>
        public RemoveWorkflowItemsByCriteriaRequest Adapt(Reference target)
        {
            return new RemoveWorkflowItemsByCriteriaRequest()
            {
                Target = target.Id
            };
        }
    }
}
