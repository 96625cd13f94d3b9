using System;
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
    public class WorkflowResponseMessageHandler : ResponseMessageHandler
    {
        private readonly WorkflowAdapter workflowAdapter;

        public WorkflowResponseMessageHandler()
        {
            workflowAdapter = new WorkflowAdapter();
        }

        public async Task<Core.Workflow> HandleAdd(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowResponse>(httpResponseMessage)
                                                     .ConfigureAwait(false);

            return workflowAdapter.Adapt(response);
        }

        public async Task<Composite<Core.Workflow, TExtension>> HandleAdd<TExtension>(HttpResponseMessage httpResponseMessage) where TExtension : class
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowResponse>(httpResponseMessage)
                                                     .ConfigureAwait(false);

            return workflowAdapter.AdaptToComposite<TExtension>(response);
        }

        public async Task<TransitionSessionToken> HandleBeginTransitionSession(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<TransitionSessionTokenResponse>(httpResponseMessage).ConfigureAwait(false);

            return workflowAdapter.Adapt(response);
        }

        public async Task HandleEndTransitionSession(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }
        }

        public async Task<ResultPage<Core.Workflow>> HandleGetByCriteria(HttpResponseMessage httpResponseMessage, PageInfo pageInfo)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<PagedResponse<WorkflowResponse>>(httpResponseMessage)
                                                     .ConfigureAwait(false);

            return workflowAdapter.Adapt(response, pageInfo);
        }

        public async Task<ResultPage<Composite<Core.Workflow, TExtension>>> HandleGetByCriteria<TExtension>(
            HttpResponseMessage httpResponseMessage,
            PageInfo pageInfo) where TExtension : class
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<PagedResponse<WorkflowResponse>>(httpResponseMessage)
                                                     .ConfigureAwait(false);

            return workflowAdapter.Adapt<TExtension>(response, pageInfo);
        }

        public async Task<Core.Workflow> HandleGetById(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowResponse>(httpResponseMessage).ConfigureAwait(false);

            return workflowAdapter.Adapt(response);
        }

        public async Task<Composite<Core.Workflow, TExtension>> HandleGetById<TExtension>(HttpResponseMessage httpResponseMessage) where TExtension : class
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowResponse>(httpResponseMessage).ConfigureAwait(false);

            return workflowAdapter.AdaptToComposite<TExtension>(response);
        }

        public async Task HandleRemove(HttpResponseMessage httpResponseMessage)
        {
            if (WasUnsuccessful(httpResponseMessage))
            {
                await HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
            }
        }

        public override async Task HandleUnsuccessful(HttpResponseMessage httpResponseMessage)
        {
            if (httpResponseMessage.StatusCode == HttpStatusCode.NotFound)
            {
                throw new WorkflowDoesNotExistException("Specified workflow was not found.");
            }

            var error = await responseMessageAdapter.Adapt<ErrorResponse>(httpResponseMessage).ConfigureAwait(false);
            if (error?.Code == "WORKFLOW_ITEMS_EXIST")
            {
                throw new InvalidOperationException(error.Message);
            }
            if (error?.Code == "WORKFLOW_TRANSITION_SESSION_DENIED")
            {
                throw new TransitionSessionDeniedException(error.Message);
            }

            await base.HandleUnsuccessful(httpResponseMessage).ConfigureAwait(false);
        }
    }
}
