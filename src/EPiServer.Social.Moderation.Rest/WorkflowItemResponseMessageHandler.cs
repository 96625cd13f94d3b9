/*
 * Checks workflow item responses and turns them into domain results. Each Handle method first asks
 * WasUnsuccessful and, if so, awaits HandleUnsuccessful, which maps known failures to specific
 * exceptions. Only when the call succeeded, or that step returns without throwing, does the method
 * read the body through the inherited response adapter and hand it to the workflow item adapter.
 * Generic variants yield composites that carry an extension of type TExtension, and the paged
 * variants pass the caller's PageInfo through to the adapter.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using EPiServer.Social.Common;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Common.Rest.Contracts;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest {
    /// <summary>
    /// Verifies and converts workflow item response messages into the
    /// appropriate type.
    /// </summary>
    public class WorkflowItemResponseMessageHandler : ResponseMessageHandler {
        /// <summary>
        /// Created once per handler and shared by every Handle method to map response contracts to
        /// workflow items.
        /// </summary>
        private readonly WorkflowItemAdapter workflowItemAdapter;

        public WorkflowItemResponseMessageHandler () {
            workflowItemAdapter = new WorkflowItemAdapter ();
        }

        public async Task<WorkflowItem> HandleAdd (HttpResponseMessage httpResponseMessage) {
            if (WasUnsuccessful (httpResponseMessage)) {
                await HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
            }

            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context, here and in every await below.
            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse> (httpResponseMessage).ConfigureAwait (false);

            return workflowItemAdapter.Adapt (response);
        }

        public async Task<Composite<WorkflowItem, TExtension>> HandleAdd<TExtension> (HttpResponseMessage httpResponseMessage)
            where TExtension : class {

            if (WasUnsuccessful (httpResponseMessage)) {
                await HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse> (httpResponseMessage).ConfigureAwait (false);

            return workflowItemAdapter.AdaptToComposite<TExtension> (response);
        }

        /// <summary>
        /// A successful removal needs no body, so nothing is read or returned.
        /// </summary>
        public async Task HandleRemove (HttpResponseMessage httpResponseMessage) {
            if (WasUnsuccessful (httpResponseMessage)) {
                await HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
            }
        }

        public async Task<ResultPage<WorkflowItem>> HandleGetByCriteria (HttpResponseMessage httpResponseMessage, PageInfo pageInfo) {
            if (WasUnsuccessful (httpResponseMessage)) {
                await HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
            }

            // The body is read as a PagedResponse of item responses. pageInfo is not checked here;
            // it is passed on to shape the result page.
            var response = await responseMessageAdapter.Adapt<PagedResponse<WorkflowItemResponse>> (httpResponseMessage).ConfigureAwait (false);

            return workflowItemAdapter.Adapt (response, pageInfo);
        }

        public async Task<ResultPage<Composite<WorkflowItem, TExtension>>> HandleGetByCriteria<TExtension> (HttpResponseMessage httpResponseMessage, PageInfo pageInfo)
            where TExtension : class {

            if (WasUnsuccessful (httpResponseMessage)) {
                await HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
            }

            var response = await responseMessageAdapter.Adapt<PagedResponse<WorkflowItemResponse>> (httpResponseMessage).ConfigureAwait (false);

            return workflowItemAdapter.Adapt<TExtension> (response, pageInfo);
        }

        public async Task<WorkflowItem> HandleGetById (HttpResponseMessage httpResponseMessage) {
            if (WasUnsuccessful (httpResponseMessage)) {
                await HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse> (httpResponseMessage).ConfigureAwait (false);

            return workflowItemAdapter.Adapt (response);
        }

        public async Task<Composite<WorkflowItem, TExtension>> HandleGetById<TExtension> (HttpResponseMessage httpResponseMessage)
            where TExtension : class {

            if (WasUnsuccessful (httpResponseMessage)) {
                await HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
            }

            var response = await responseMessageAdapter.Adapt<WorkflowItemResponse> (httpResponseMessage).ConfigureAwait (false);

            return workflowItemAdapter.AdaptToComposite<TExtension> (response);
        }

        /// <summary>
        /// Maps a failure to the most specific exception available and falls back to the base
        /// handling for anything it does not recognize.
        /// </summary>
        public override async Task HandleUnsuccessful (HttpResponseMessage httpResponseMessage) {
            // Not Found is tested before the body is read, so every 404 becomes
            // WorkflowItemDoesNotExistException, even one whose error code is WORKFLOW_NOT_FOUND.
            if (httpResponseMessage.StatusCode == HttpStatusCode.NotFound) {
                throw new WorkflowItemDoesNotExistException ("Specified workflow item was not found.");
            }

            var response = await responseMessageAdapter.Adapt<ErrorResponse> (httpResponseMessage).ConfigureAwait (false);

            // If the adapter returns null, Code is null, no branch matches and control falls to
            // the base call. For example, a 400 response with code INVALID_WORKFLOW_STATE throws
            // InvalidWorkflowStateException carrying the server's message.
            if (response?.Code == "INVALID_WORKFLOW_STATE") {
                throw new InvalidWorkflowStateException (response.Message);
            } else if (response?.Code == "WORKFLOW_TRANSITION_SESSION_DENIED") {
                throw new TransitionSessionDeniedException (response.Message);
            } else if (response?.Code == "WORKFLOW_NOT_FOUND") {
                throw new WorkflowDoesNotExistException (response.Message);
            }

            // Reached for any other status or code. What the base does with the response decides
            // whether callers see an exception.
            await base.HandleUnsuccessful (httpResponseMessage).ConfigureAwait (false);
        }
    }
}
