using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using EPiServer.Social.Common;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Common.Rest.Contracts;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest
{
    public class WorkflowItemResponseMessageHandler : ResponseMessageHandler
    {
        private readonly WorkflowItemAdapter workflowItemAdapter;

        public WorkflowItemResponseMessageHandler()
        {
            workflowItemAdapter = new WorkflowItemAdapter();
        }

        public async Task<WorkflowItem> HandleAdd(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse>(httpResponseMessage).ConfigureAwait(false);

            return workflowItemAdapter.Adapt(response);
        }

        public async Task<Composite<WorkflowItem, TExtension>> HandleAdd<TExtension>(HttpResponseMessage httpResponseMessage) where TExtension : class
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse>(httpResponseMessage).ConfigureAwait(false);

            return workflowItemAdapter.AdaptToComposite<TExtension>(response);
        }

        public async Task HandleRemove(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }
        }

        public async Task<ResultPage<WorkflowItem>> HandleGetByCriteria(HttpResponseMessage httpResponseMessage, PageInfo pageInfo)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<PagedResponse<WorkflowItemResponse>>(httpResponseMessage)
                                                     .ConfigureAwait(false);

            return workflowItemAdapter.Adapt(response, pageInfo);
        }

        public async Task<ResultPage<Composite<WorkflowItem, TExtension>>> HandleGetByCriteria<TExtension>(
            HttpResponseMessage httpResponseMessage,
            PageInfo pageInfo) where TExtension : class
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<PagedResponse<WorkflowItemResponse>>(httpResponseMessage)
                                                     .ConfigureAwait(false);

            return workflowItemAdapter.Adapt<TExtension>(response, pageInfo);
        }

        public async Task<WorkflowItem> HandleGetById(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse>(httpResponseMessage).ConfigureAwait(false);

            return workflowItemAdapter.Adapt(response);
        }

        public async Task<Composite<WorkflowItem, TExtension>> HandleGetById<TExtension>(HttpResponseMessage httpResponseMessage) where TExtension : class
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse>(httpResponseMessage).ConfigureAwait(false);

            return workflowItemAdapter.AdaptToComposite<TExtension>(response);
        }

        public override async Task HandleUnsuccessful(HttpResponseMessage httpResponseMessage)
        {
            if (httpResponseMessage.StatusCode == HttpStatusCode.NotFound)
            {
                throw new WorkflowItemDoesNotExistException("Specified workflow item was not found.");
            }

            var error = await responseMessageAdapter.Adapt<ErrorResponse>(httpResponseMessage).ConfigureAwait(false);
            if (error?.Code == "INVALID_WORKFLOW_STATE")
            {
                throw new InvalidWorkflowStateException(error.Message);
            }
            if (error?.Code == "WORKFLOW_TRANSITION_SESSION_DENIED")
            {
                throw new TransitionSessionDeniedException(error.Message);
            }
            if (error?.Code == "WORKFLOW_NOT_FOUND")
            {
                throw new WorkflowDoesNotExistException(error.Message);
            }

            await base.HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
        }
    }
}
