/*
 * Turns workflow query criteria into GetWorkflowsByCriteriaRequest objects for the REST layer. The
 * plain Adapt copies the filter name and paging settings, and it translates the ordering through a
 * fixed map of sort fields to request names. The generic Adapt first runs the plain one, then adds
 * the extension filter, the subclass flag and the extension type to the same request. The three
 * helper adapters are built once per instance in the constructor and reused on every call.
 */
using System.Collections.Generic;
using System.Linq;
using EPiServer.Social.Common;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest
{
    public class WorkflowCriteriaAdapter
    {
        /// <summary>
        /// Maps each workflow sort field to the name written into the request; the SortInfoAdapter
        /// is built from this map.
        /// </summary>
        private static readonly Dictionary<SortField, string> workflowSortFields = new Dictionary<SortField, string>()
        {
            { WorkflowSortFields.Id, "id" },
            { WorkflowSortFields.Name, "name" }
            
        };

        private readonly FilterExpressionAdapter filterAdapter;
        private readonly SortInfoAdapter sortInfoAdapter;
        private readonly ExtensionRequestAdapter extensionRequestAdapter;
        public WorkflowCriteriaAdapter()
        {
            sortInfoAdapter = new SortInfoAdapter(workflowSortFields);
            filterAdapter = new FilterExpressionAdapter();
            extensionRequestAdapter = new ExtensionRequestAdapter();
        }
        /// <summary>
        /// Adapts <see cref="Criteria{TFilter}"/> to <see cref="GetWorkflowsByCriteriaRequest"/>.
        /// </summary>
        /// <param name="criteria">The criteria. Cannot be <c>null</c>.</param>
        /// <returns><see cref="GetWorkflowsByCriteriaRequest"/></returns>
        /// <see cref="Criteria{TFilter}"/>
        /// <see cref="GetWorkflowsByCriteriaRequest"/>
        public GetWorkflowsByCriteriaRequest Adapt(Criteria<WorkflowFilter> criteria)
        {
            // Sort stays null when OrderBy is null or has no entries, so sortInfoAdapter only ever
            // gets at least one sort entry; for example, an empty ordering gives Sort = null.
            // Offset and Size are copied unchanged from PageInfo.
            return new GetWorkflowsByCriteriaRequest()
            {
                Name = criteria.Filter.Name,
                CalculateTotalCount = criteria.PageInfo.CalculateTotalCount,
                Offset = criteria.PageInfo.PageOffset,
                Size = criteria.PageInfo.PageSize,
                Sort = criteria.OrderBy != null && criteria.OrderBy.Count() > 0 ? sortInfoAdapter.Adapt(criteria.OrderBy) : null
            };
        }

        /// <summary>
        /// Adapts <see cref="CompositeCriteria{TFilter,TExtension}" /> to <see cref="GetWorkflowsByCriteriaRequest"/>.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="criteria">The criteria to convert to request. Cannot be <c>null</c>.</param>
        /// <returns><see cref="GetWorkflowsByCriteriaRequest"/></returns>
        /// <see cref="CompositeCriteria{TFilter,TExtension}"/>
        /// <see cref="GetWorkflowsByCriteriaRequest"/>
        public GetWorkflowsByCriteriaRequest Adapt<TExtension>(CompositeCriteria<WorkflowFilter, TExtension> criteria)
        {
            // The composite criteria goes through the non-generic overload first, which fills the
            // shared fields; the extension fields are then set on that same request.
            var request = Adapt((Criteria<WorkflowFilter>)criteria);
            // A missing extension filter stays null instead of going through filterAdapter.
            request.ExtensionFilter = criteria.ExtensionFilter != null ? this.filterAdapter.Adapt(criteria.ExtensionFilter) : null;
            request.IncludeSubclasses = criteria.IncludeSubclasses;
            // The extension type comes from TExtension alone, so it is set even when no extension
            // filter was given.
            request.ExtensionType = this.extensionRequestAdapter.AdaptToExtensionType<TExtension>();
            return request;
        }
    }
}
