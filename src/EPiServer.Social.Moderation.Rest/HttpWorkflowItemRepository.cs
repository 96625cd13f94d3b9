/*
 * Sends workflow item operations to the remote moderation service over HTTP and turns the replies
 * into domain objects, in the way HttpWorkflowRepository does for workflows: an adapter turns the
 * arguments into a request model, the request factory builds the message, the one shared client
 * sends it, and WorkflowItemResponseMessageHandler reads the reply. Failures during the send are
 * wrapped in SocialCommunicationException; exceptions raised by the handler pass through unchanged.
 * Each synchronous method blocks on its async counterpart, and both messages are disposed after
 * every call.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using EPiServer.Social.Common;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Http repository for WorkflowItem data.
    /// </summary>
    public class HttpWorkflowItemRepository : IWorkflowItemRepository
    {
        private readonly WorkflowItemAdapter workflowItemAdapter;
        private readonly WorkflowItemCriteriaAdapter workflowItemCriteriaAdapter;
        private readonly ExtensionRequestAdapter extensionRequestAdapter;
        private readonly WorkflowItemResponseMessageHandler responseMessageHandler;
        private readonly IWorkflowItemRequestFactory requestFactory;
        private readonly HttpClient httpClient;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="httpClientFactory">The http client factory.</param>
        /// <param name="requestFactory">The request factory.</param>
        public HttpWorkflowItemRepository(IHttpClientFactory httpClientFactory, IWorkflowItemRequestFactory requestFactory)
        {
            // The factory is asked for a client once, here, so all calls on this repository share
            // that one client. Only the per-call messages are disposed, never the client.
            this.httpClient = httpClientFactory.Create();
            this.requestFactory = requestFactory;
            // The adapters and the reply handler are built here rather than passed in, so the
            // constructor offers no way to replace them. All calls on this instance share them.
            this.workflowItemAdapter = new WorkflowItemAdapter();
            this.workflowItemCriteriaAdapter = new WorkflowItemCriteriaAdapter();
            this.extensionRequestAdapter = new ExtensionRequestAdapter();
            this.responseMessageHandler = new WorkflowItemResponseMessageHandler();
        }

        /// <inheritdoc/>
        public WorkflowItem Add(WorkflowItem item)
        {
            // GetAwaiter().GetResult() waits for both the send and the reading of the reply. It
            // rethrows the original exception, such as SocialCommunicationException, rather than
            // an AggregateException as Task.Result would.
            return AddAsync(item).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public WorkflowItem Add(WorkflowItem item, TransitionSessionToken token)
        {
            return AddAsync(item, token).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem item, TExtension extension) where TExtension : class
        {
            return AddAsync(item, extension).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class
        {
            return AddAsync(item, extension, token).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public WorkflowItem Get(WorkflowItemId id)
        {
            return GetAsync(id).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public Composite<WorkflowItem, TExtension> Get<TExtension>(WorkflowItemId id) where TExtension : class
        {
            return GetAsync<TExtension>(id).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public ResultPage<WorkflowItem> Get(Criteria<WorkflowItemFilter> criteria)
        {
            return GetAsync(criteria).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public ResultPage<Composite<WorkflowItem, TExtension>> Get<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class
        {
            return GetAsync(criteria).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public void Delete(WorkflowItemId id)
        {
            DeleteAsync(id).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public void Delete(WorkflowId id)
        {
            DeleteAsync(id).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public void Delete(Reference target)
        {
            DeleteAsync(target).GetAwaiter().GetResult();
        }

        /// <inheritdoc/>
        public Task<WorkflowItem> AddAsync(WorkflowItem item)
        {
            // Adapt and requestFactory.Add run before any await, so an exception from either is
            // thrown by AddAsync itself rather than through the returned task. It is never wrapped
            // in SocialCommunicationException, and it leaves no message to dispose.
            var request = this.workflowItemAdapter.Adapt(item);
            return SendAsync(this.requestFactory.Add(request), this.responseMessageHandler.HandleAdd);
        }

        /// <inheritdoc/>
        public Task<WorkflowItem> AddAsync(WorkflowItem item, TransitionSessionToken token)
        {
            // Works like AddAsync(item), except that the adapter also receives the transition
            // session token.
            var request = this.workflowItemAdapter.Adapt(item, token);
            return SendAsync(this.requestFactory.Add(request), this.responseMessageHandler.HandleAdd);
        }

        /// <inheritdoc/>
        public Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem item, TExtension extension) where TExtension : class
        {
            var request = this.workflowItemAdapter.Adapt(item);
            // The extension is assigned after adapting, so it replaces whatever Extension the
            // adapter left on the request. HandleAdd<TExtension> must then produce a Composite of
            // the item and its extension.
            request.Extension = this.extensionRequestAdapter.AdaptToExtensionRequest(extension);
            return SendAsync(this.requestFactory.Add(request), this.responseMessageHandler.HandleAdd<TExtension>);
        }

        /// <inheritdoc/>
        public Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class
        {
            var request = this.workflowItemAdapter.Adapt(item, token);
            request.Extension = this.extensionRequestAdapter.AdaptToExtensionRequest(extension);
            return SendAsync(this.requestFactory.Add(request), this.responseMessageHandler.HandleAdd<TExtension>);
        }

        /// <inheritdoc/>
        public Task<WorkflowItem> GetAsync(WorkflowItemId id)
        {
            // Null is the factory's default for the extension type, so this request names no
            // extension type and the handler returns a bare WorkflowItem.
            return SendAsync(this.requestFactory.Get(id.Id, null), this.responseMessageHandler.HandleGetById);
        }

        /// <inheritdoc/>
        public Task<Composite<WorkflowItem, TExtension>> GetAsync<TExtension>(WorkflowItemId id) where TExtension : class
        {
            // The string that the adapter derives from TExtension goes to the factory along with
            // the id. HandleGetById<TExtension> then reads the reply as a Composite of the item
            // and a TExtension.
            var extensionType = this.extensionRequestAdapter.AdaptToExtensionType<TExtension>();
            return SendAsync(this.requestFactory.Get(id.Id, extensionType), this.responseMessageHandler.HandleGetById<TExtension>);
        }

        /// <inheritdoc/>
        public Task<ResultPage<WorkflowItem>> GetAsync(Criteria<WorkflowItemFilter> criteria)
        {
            var request = this.workflowItemCriteriaAdapter.Adapt(criteria);
            // The lambda captures criteria so that the handler receives the caller's own PageInfo,
            // which the ResultPage constructor requires.
            return SendAsync(this.requestFactory.GetByCriteria(request),
                response => this.responseMessageHandler.HandleGetByCriteria(response, criteria.PageInfo));
        }

        /// <inheritdoc/>
        public Task<ResultPage<Composite<WorkflowItem, TExtension>>> GetAsync<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class
        {
            var request = this.workflowItemCriteriaAdapter.Adapt<TExtension>(criteria);
            return SendAsync(this.requestFactory.GetByCriteria(request),
                response => this.responseMessageHandler.HandleGetByCriteria<TExtension>(response, criteria.PageInfo));
        }

        /// <inheritdoc/>
        public Task DeleteAsync(WorkflowItemId id)
        {
            // An item id goes straight to Delete(string). The workflow and target overloads below
            // first turn their argument into a RemoveWorkflowItemsByCriteriaRequest for the other
            // Delete overload. All three read the reply with HandleRemove.
            return SendAsync(this.requestFactory.Delete(id.Id), HandleRemove);
        }

        /// <inheritdoc/>
        public Task DeleteAsync(WorkflowId id)
        {
            var request = this.workflowItemCriteriaAdapter.Adapt(id);
            return SendAsync(this.requestFactory.Delete(request), HandleRemove);
        }

        /// <inheritdoc/>
        public Task DeleteAsync(Reference target)
        {
            var request = this.workflowItemCriteriaAdapter.Adapt(target);
            return SendAsync(this.requestFactory.Delete(request), HandleRemove);
        }

        /// <summary>
        /// Lets the delete paths use the generic SendAsync. The handler's remove task is awaited so
        /// that its exceptions propagate, and the fixed true only satisfies Task&lt;T&gt;.
        /// DeleteAsync hands the task back as a plain Task, so callers never see the value.
        /// </summary>
        private async Task<bool> HandleRemove(HttpResponseMessage httpResponseMessage)
        {
            await this.responseMessageHandler.HandleRemove(httpResponseMessage).ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// Sends the request, wrapping a failure of the send itself in SocialCommunicationException, and reads
        /// the reply with <paramref name="handle"/>; both messages are disposed whatever happens.
        /// </summary>
        private async Task<T> SendAsync<T>(HttpRequestMessage httpRequestMessage, Func<HttpResponseMessage, Task<T>> handle)
        {
            // Starts as null so that the finally block can tell whether a reply arrived. It stays
            // null when the send throws.
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                // This inner try covers only the send. If handle were moved inside it, errors
                // raised while reading a reply would also become SocialCommunicationException.
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    // Catches every exception from the send, including the TaskCanceledException
                    // that HttpClient throws when it times out. The new exception repeats the
                    // inner message and keeps the original as InnerException.
                    throw new SocialCommunicationException(communicationException);
                }

                // Awaited inside the try, so the finally block runs, and disposes the response,
                // only after handle has finished reading it.
                return await handle(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                // The request is disposed even when the send failed, and the response only when
                // one was received. Neither message may be used after this method returns.
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }
        }
    }
}
