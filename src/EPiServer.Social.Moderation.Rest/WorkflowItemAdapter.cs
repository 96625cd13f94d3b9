using System.Linq;
using EPiServer.Social.Common;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Common.Rest.Contracts;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Adapters between <see cref="WorkflowItem"/> and its rest contracts.
    /// </summary>
    /// <example>
    /// adapter.Adapt(new WorkflowItem());
    /// </example>
    /// <see cref="WorkflowItem"/>
    /// <see cref="WorkflowItemResponse"/>
    public class WorkflowItemAdapter
    {
        private readonly ExtensionResponseAdapter extensionResponseAdapter;
        private readonly ExtensionRequestAdapter extensionRequestAdapter;
        public WorkflowItemAdapter()
        {
            extensionResponseAdapter = new ExtensionResponseAdapter();
            extensionRequestAdapter = new ExtensionRequestAdapter();
        }

        /// <summary>
        /// Adapts <see cref="WorkflowItem" /> to <see cref="AddWorkflowItemRequest"/>.
        /// </summary>
        /// <param name="item">The workflow item. Cannot be <c>null</c>.</param>
        /// <param name="token">The token. Cannot be <c>null</c>.</param>
        /// <returns><see cref="AddWorkflowItemRequest"/></returns>
        /// <see cref="AddWorkflowItemRequest"/>
        /// <see cref="WorkflowItem"/>
        public AddWorkflowItemRequest Adapt(WorkflowItem item, TransitionSessionToken token)
        {
            return new AddWorkflowItemRequest()
            {
                Workflow = Adapt(item.Workflow),
                State = Adapt(item.State),
                Target = Adapt(item.Target),
                Token = Adapt(token)
            };
        }

        /// <summary>
        /// Adapts <see cref="WorkflowItem" /> to <see cref="AddWorkflowItemRequest"/>.
        /// </summary>
        /// <param name="item">The workflow item. Cannot be <c>null</c>.</param>
        /// <returns><see cref="AddWorkflowItemRequest"/></returns>
        /// <see cref="AddWorkflowItemRequest"/>
        /// <see cref="WorkflowItem"/>
        public AddWorkflowItemRequest Adapt(WorkflowItem item)
        {
            return new AddWorkflowItemRequest()
            {
                Workflow = Adapt(item.Workflow),
                State = Adapt(item.State),
                Target = Adapt(item.Target)
            };
        }

        /// <summary>
        /// Adapts <see cref="WorkflowItemResponse"/> to <see cref="WorkflowItem"/>.
        /// </summary>
        /// <param name="response">Response to convert. Cannot be <c>null</c>.</param>
        /// <returns><see cref="WorkflowItem"/></returns>
        /// <see cref="WorkflowItem"/>
        /// <see cref="WorkflowItemResponse"/>
        public WorkflowItem Adapt(WorkflowItemResponse response)
        {
            return new WorkflowItem(WorkflowItemId.Create(response.Id),
                                    WorkflowId.Create(response.Workflow),
                                    Adapt(response.State),
                                    Reference.Create(response.Target),
                                    response.Created);
        }

        /// <summary>
        /// Adapts <see cref="WorkflowItemResponse"/> to <see cref="Composite{T,TExtension}"/> where <typeparamref name="T"/> is type of <see cref="WorkflowItem"/> and <typeparamref name="TExtension"/> is type of extension.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="response">The response result. Cannot be <c>null</c>.</param>
        /// <returns>Composite object of generic type  <see cref="WorkflowItemResponse"/> and  <see cref="Extension" /> if extension is not <c>null</c>. 
        /// Otherwise only <see cref="WorkflowItemResponse"/> is returned.</returns>
        public Composite<WorkflowItem, TExtension> AdaptToComposite<TExtension>(WorkflowItemResponse response) where TExtension : class
        {
            WorkflowItem w = Adapt(response);
            TExtension e = default(TExtension);
            if (HasExtension(response))
            {
                e = this.extensionResponseAdapter.AdaptFromExtensionResponse<TExtension>(response.Extension);
            }

            return new Composite<WorkflowItem, TExtension>(w, e);
        }

        /// <summary>
        /// Adapts response from server to <see cref="ResultPage{T}"/> of workflow items with page information.
        /// </summary>
        /// <param name="pagedWorkflowItemResponse">The paged workflow item response.  <see cref="PagedResponse{T}"/></param>
        /// <param name="pageInfo">The page information. <see cref="PageInfo"/>.</param>
        /// <returns><see cref="ResultPage{T}"/> of type <see cref="WorkflowItem"/>.</returns>
        /// <see cref="ResultPage{T}"/>
        /// <see cref="PageInfo"/>
        /// <see cref="PagedResponse{T}"/>
        /// <see cref="WorkflowItem"/> 
        /// <see cref="WorkflowItemResponse"/>
        public ResultPage<WorkflowItem> Adapt(PagedResponse<WorkflowItemResponse> pagedWorkflowItemResponse, PageInfo pageInfo)
        {
            return new ResultPage<WorkflowItem>(pagedWorkflowItemResponse.Results.Select(Adapt), pagedWorkflowItemResponse.TotalCount, pageInfo, pagedWorkflowItemResponse.HasMore);
        }
        /// <summary>
        /// Adapts to page result to composite of <see cref="WorkflowItem"/> and <see cref="Extension"/>
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension</typeparam>
        /// <param name="pagedWorkflowItemResponse">The response of workflow items</param>
        /// <param name="pageInfo">The page information.</param>
        /// <returns>ResultPage of type composite</returns>
        /// <see cref="ResultPage{WorkflowItem}"/>
        /// <see cref="WorkflowItemResponse"/>
        /// <see cref="PageInfo"/>
        /// <see cref="Extension"/>
        /// <see cref="Composite{WorkflowItem, TExtension}"/>
        public ResultPage<Composite<WorkflowItem, TExtension>> Adapt<TExtension>(PagedResponse<WorkflowItemResponse> pagedWorkflowItemResponse, PageInfo pageInfo) where TExtension : class
        {
            return new ResultPage<Composite<WorkflowItem, TExtension>>(pagedWorkflowItemResponse.Results.Select(this.AdaptToComposite<TExtension>), pagedWorkflowItemResponse.TotalCount, pageInfo, pagedWorkflowItemResponse.HasMore);
        }

        public TransitionSessionToken Adapt(TransitionSessionTokenResponse token)
        {
            return new TransitionSessionToken(token.Value,
                 WorkflowId.Create(token.Workflow),
                 Reference.Create(token.Target),
                 token.Issued);
        }

        private TransitionSessionTokenRequest Adapt(TransitionSessionToken token)
        {
            return new TransitionSessionTokenRequest()
            {
                Target = token.Target.Id,
                Workflow = token.Workflow.Id,
                Value = token.Value
            };
        }

        private bool HasExtension(WorkflowItemResponse response)
        {
            return response.Extension != null;
        }
        private WorkflowStateRestModel Adapt(WorkflowState state)
        {
            return new WorkflowStateRestModel()
            {
                Name = state.Name,
            };
        }
        private string Adapt(Reference target)
        {
            return target.ToString();
        }
        private string Adapt(WorkflowId id)
        {
            return id.ToString();
        }
        private WorkflowState Adapt(WorkflowStateRestModel state)
        {
            return new WorkflowState(state.Name);
        }
    }
}
