/*
 * Sends workflow operations to a remote moderation service over HTTP and turns the replies into
 * domain objects. Each async method follows the same path: an adapter or a plain string conversion
 * turns the arguments into a request model, the request factory builds an HttpRequestMessage from
 * it, and the one shared HttpClient sends it. The response handler then reads the reply into a
 * Workflow, a composite, a page or a session token. Failures during the send are wrapped in
 * SocialCommunicationException, while exceptions raised by the response handler pass through
 * unchanged. Each synchronous method blocks on its async counterpart, and both messages are
 * disposed after every call whether it succeeds or fails.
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
    /// Http repository for Workflow data.
    /// </summary>
    public class HttpWorkflowRepository : IWorkflowRepository
    {
        /// <summary>
        /// Converts a domain Workflow into the request model that the request factory's Create
        /// method accepts.
        /// </summary>
        private WorkflowAdapter workflowAdapter;
        /// <summary>
        /// Converts plain and composite criteria into the request model that GetByCriteria accepts.
        /// </summary>
        private WorkflowCriteriaAdapter workflowCriteriaAdapter;
        /// <summary>
        /// Combines a workflow id and a target reference into the one model sent when beginning a
        /// transition session.
        /// </summary>
        private BeginTransitionSessionAdapter beginTransitionSessionAdapter;
        /// <summary>
        /// Builds every HttpRequestMessage this class sends; no method here constructs a request
        /// message itself.
        /// </summary>
        private IWorkflowRequestFactory requestFactory;
        private IHttpClientFactory httpClientFactory;
        /// <summary>
        /// A single client, created once in the constructor and reused by every request this
        /// instance sends, so it is not disposed per call.
        /// </summary>
        private HttpClient httpClient;
        /// <summary>
        /// Turns extension data into the extension request attached on create, and turns an
        /// extension type into the value sent when getting by id.
        /// </summary>
        private ExtensionRequestAdapter extensionRequestAdapter;
        /// <summary>
        /// Reads each HTTP response into the result type of the matching operation; it is called
        /// only after SendAsync has returned a response.
        /// </summary>
        private WorkflowResponseMessageHandler responseMessageHandler;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="httpClientFactory">The http client factory.</param>
        /// <param name="requestFactory">The request factory.</param>
        public HttpWorkflowRepository(IHttpClientFactory httpClientFactory, IWorkflowRequestFactory requestFactory)
        {
            this.httpClientFactory = httpClientFactory;
            // The client is taken from the factory once here, so whatever configuration the
            // factory gives it stays fixed for the lifetime of this repository.
            this.httpClient = this.httpClientFactory.Create();
            // The adapters and the response handler are created directly rather than passed in, so
            // only the client factory and the request factory can be substituted from outside.
            this.workflowAdapter = new WorkflowAdapter();
            this.workflowCriteriaAdapter = new WorkflowCriteriaAdapter();
            this.beginTransitionSessionAdapter = new BeginTransitionSessionAdapter();
            this.requestFactory = requestFactory;
            this.extensionRequestAdapter = new ExtensionRequestAdapter();
            this.responseMessageHandler = new WorkflowResponseMessageHandler();
        }

        /// <summary>
        /// Create a workflow in the database.
        /// </summary>
        /// <param name="workflowToAdd">The Workflow to be added.</param>
        /// <returns>The created Workflow.</returns>
        public Workflow Create(Workflow workflowToAdd)
        {
            // Blocks until the async version finishes; GetAwaiter().GetResult() rethrows the
            // original exception, such as SocialCommunicationException, instead of wrapping it in
            // an AggregateException. The awaits inside use ConfigureAwait(false), so their
            // continuations do not need the blocked caller's synchronization context to resume.
            return CreateAsync(workflowToAdd).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously create a workflow in the database.
        /// </summary>
        /// <param name="workflowToAdd">The Workflow to be added.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the created Workflow.</returns>
        public async Task<Workflow> CreateAsync(Workflow workflowToAdd)
        {
            // The workflow is adapted first because the request factory takes the request model,
            // not the domain Workflow.
            var request = this.workflowAdapter.Adapt(workflowToAdd);
            var httpRequestMessage = this.requestFactory.Create(request);
            // Starts as null so the finally block can tell whether a response was ever received;
            // if SendAsync throws, there is no response to dispose.
            HttpResponseMessage httpResponseMessage = null;
            Workflow workflowAdded = null;

            try
            {
                // Only the send sits in this inner try, so only failures while sending, such as
                // connection errors, timeouts or cancellation, are wrapped as
                // SocialCommunicationException.
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // This call is outside the inner catch, so any exception thrown while reading the
                // response reaches the caller exactly as the handler threw it.
                workflowAdded = await this.responseMessageHandler.HandleAdd(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                // Runs on success and failure alike; the request is never null here because it was
                // built before the try began.
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }
            
            return workflowAdded;
        }

        /// <summary>
        /// Creates a <see cref="Workflow"/> in the database decorated with an extension.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="workflowToAdd">The Workflow to be added.</param>
        /// <param name="extension">The extension data.</param>
        /// <returns>A composite of the created Workflow and its decorating extension.</returns>
        public Composite<Workflow, TExtension> Create<TExtension>(Workflow workflowToAdd, TExtension extension) where TExtension : class
        {
            // Same blocking wrapper as the plain Create, for the extension-decorated variant.
            return this.CreateAsync<TExtension>(workflowToAdd, extension).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously create a workflow in the database decorated with an extension.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="workflowToAdd">The Workflow to be added.</param>
        /// <param name="extension">The extension data.</param>
        /// <returns>
        /// A task that represents the asynchronous operation. The task result contains a composite of the created Workflow and its decorating extension.
        /// </returns>
        public async Task<Composite<Workflow, TExtension>> CreateAsync<TExtension>(Workflow workflowToAdd, TExtension extension) where TExtension : class
        {
            var adaptedWorkflow = this.workflowAdapter.Adapt(workflowToAdd);
            // The extension is attached to the adapted workflow before the request is built, so
            // the workflow and its extension travel in a single request and one response carries
            // both back.
            adaptedWorkflow.Extension = this.extensionRequestAdapter.AdaptToExtensionRequest(extension);

            var httpRequestMessage = this.requestFactory.Create(adaptedWorkflow);
            HttpResponseMessage httpResponseMessage = null;
            Composite<Workflow, TExtension> workflowComposite = null;

            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // The generic handler reads the workflow and its TExtension data from the same
                // response into one composite.
                workflowComposite = await this.responseMessageHandler.HandleAdd<TExtension>(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }

            return workflowComposite;
        }

        /// <summary>
        /// Delete a workflow from the database.
        /// </summary>
        /// <param name="workflowId">The id of the Workflow to be deleted.</param>
        public void Delete(WorkflowId workflowId)
        {
            // Blocks on DeleteAsync; since nothing is returned, any failure can reach the caller
            // only as an exception.
            DeleteAsync(workflowId).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously delete a workflow from the database.
        /// </summary>
        /// <param name="workflowId">The id of the Workflow to be deleted.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task DeleteAsync(WorkflowId workflowId)
        {
            // The id goes to the factory in its string form; no adapter is used for a delete.
            var httpRequestMessage = this.requestFactory.Delete(workflowId.ToString());
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // Awaited even though it yields no value, so any exception the handler raises on
                // reading the reply is still thrown to the caller.
                await this.responseMessageHandler.HandleRemove(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }        
        }

        /// <summary>
        /// Begin a <see cref="Workflow"/> transition session.
        /// </summary>
        /// <param name="workflow">The workflow to operate on.</param>
        /// <param name="target">The target to operate on.</param>
        /// <returns>A session token.</returns>
        public TransitionSessionToken BeginTransitionSession(WorkflowId workflow, Reference target)
        {
            // Blocks on the async version and hands back the token it produces.
            return BeginTransitionSessionAsync(workflow, target).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously begin a <see cref="Workflow"/> transition session.
        /// </summary>
        /// <param name="workflow">The workflow to operate on.</param>
        /// <param name="target">The target to operate on.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a session token.</returns>
        public async Task<TransitionSessionToken> BeginTransitionSessionAsync(WorkflowId workflow, Reference target)
        {
            // The workflow id and the target reference are combined into one request model because
            // the factory's BeginTransitionSession takes a single argument.
            var request = this.beginTransitionSessionAdapter.Adapt(workflow, target);
            var httpRequestMessage = this.requestFactory.BeginTransitionSession(request);
            HttpResponseMessage httpResponseMessage = null;
            // Returned only after the handler has produced it; if the send or the handler throws,
            // the method exits through the exception instead.
            TransitionSessionToken token = null;

            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // The handler builds the session token from the reply.
                token = await this.responseMessageHandler.HandleBeginTransitionSession(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }

            return token;
        }

        /// <summary>
        /// End a transition session.
        /// </summary>
        /// <param name="workflow">The workflow to operate on.</param>
        /// <param name="target">The target to operate on.</param>
        public void EndTransitionSession(WorkflowId workflow, Reference target)
        {
            // Blocks on the async version; like Delete, it reports failure only by throwing.
            EndTransitionSessionAsync(workflow, target).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously end a workflow transition session.
        /// </summary>
        /// <param name="workflow">The workflow to operate on.</param>
        /// <param name="target">The target to operate on.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task EndTransitionSessionAsync(WorkflowId workflow, Reference target)
        {
            // Unlike beginning a session, no adapter is used here: the workflow id and the target
            // are each turned into strings and passed straight to the factory.
            var httpRequestMessage = this.requestFactory.EndTransitionSession(workflow.ToString(), target.ToString());
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // Awaited so that any exception the handler raises while reading the reply reaches
                // the caller.
                await this.responseMessageHandler.HandleEndTransitionSession(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets a page of workflows based on a specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>A page of workflows.</returns>
        public ResultPage<Workflow> Get(Criteria<WorkflowFilter> criteria)
        {
            // Blocks on the async version and returns the page it produces.
            return GetAsync(criteria).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously get a page of workflows based on a specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a page of workflows.</returns>
        public async Task<ResultPage<Workflow>> GetAsync(Criteria<WorkflowFilter> criteria)
        {
            // The criteria adapter turns the criteria into the request model that the query
            // request is built from.
            var request = this.workflowCriteriaAdapter.Adapt(criteria);
            var httpRequestMessage = this.requestFactory.GetByCriteria(request);
            HttpResponseMessage httpResponseMessage = null;
            ResultPage<Workflow> resultPage = null;

            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // The criteria's PageInfo is passed to the handler along with the response,
                // because the handler builds the ResultPage and is not given the criteria itself.
                resultPage = await this.responseMessageHandler.HandleGetByCriteria(httpResponseMessage, criteria.PageInfo).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }

            return resultPage;
        }

        /// <summary>
        /// Gets a page of composites of workflows decorated with extension data based on a specified criteria.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>A page of composites of workflows and extension data.</returns>
        public ResultPage<Composite<Workflow, TExtension>> Get<TExtension>(CompositeCriteria<WorkflowFilter, TExtension> criteria) 
            where TExtension : class
        {
            // Blocks on the generic async overload for composite criteria.
            return this.GetAsync(criteria).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets a page of composites of workflows decorated with extension data based on a specified criteria.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>
        /// A task that represents the asynchronous operation. The task result contains a page of composites of workflows and extension data.
        /// </returns>
        public async Task<ResultPage<Composite<Workflow, TExtension>>> GetAsync<TExtension>(CompositeCriteria<WorkflowFilter, TExtension> criteria)
            where TExtension : class
        {
            // The generic Adapt overload is used so the composite criteria, with its TExtension
            // type, shapes the query.
            var request = this.workflowCriteriaAdapter.Adapt<TExtension>(criteria);
            var httpRequestMessage = this.requestFactory.GetByCriteria(request);
            HttpResponseMessage httpResponseMessage = null;
            ResultPage<Composite<Workflow, TExtension>> resultPage = null;

            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // The generic handler reads each result as a composite of a workflow and its
                // TExtension data, using the same PageInfo as the plain query.
                resultPage = await this.responseMessageHandler.HandleGetByCriteria<TExtension>(httpResponseMessage, criteria.PageInfo).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }

            return resultPage;
        }

        /// <summary>
        /// Get a <see cref="Workflow"/> by its id.
        /// </summary>
        /// <param name="workflowId">The id of the workflow to get.</param>
        /// <returns>The requested <see cref="Workflow"/>.</returns>
        public Workflow Get(WorkflowId workflowId)
        {
            // Blocks on the async version and returns the workflow it produces.
            return GetAsync(workflowId).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously get a <see cref="Workflow"/> by its id.
        /// </summary>
        /// <param name="workflowId">The id of the workflow to get.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a <see cref="Workflow"/>.</returns>
        public async Task<Workflow> GetAsync(WorkflowId workflowId)
        {
            // Passes the raw Id and null as the extension type, since a plain get asks for no
            // extension; the generic overload sends an extension type in that place.
            var httpRequestMessage = this.requestFactory.Get(workflowId.Id, null);
            HttpResponseMessage httpResponseMessage = null;
            Workflow workflow = null;

            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // The handler reads the single workflow from the reply.
                workflow = await this.responseMessageHandler.HandleGetById(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }

            return workflow;
        }

        /// <summary>
        /// Gets a <see cref="Workflow"/> by its id decorated with an extension.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="id">The id of the workflow to get.</param>
        /// <returns>A composite of <see cref="Workflow"/> and its decorating extension.</returns>
        public Composite<Workflow, TExtension> Get<TExtension>(WorkflowId id) where TExtension : class
        {
            // Blocks on the generic async version and returns its composite.
            return this.GetAsync<TExtension>(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets a <see cref="Workflow"/> by its id decorated with an extension.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="id">The id of the workflow to get.</param>
        /// <returns>
        /// A task that represents the asynchronous operation. The task result contains a composite of <see cref="Workflow"/> and its decorating extension.
        /// </returns>
        public async Task<Composite<Workflow, TExtension>> GetAsync<TExtension>(WorkflowId id) where TExtension : class
        {
            // The extension type comes from TExtension alone, with no instance needed, and is sent
            // with the id so that the reply can be read as a composite of the workflow and its
            // TExtension data.
            var extensionType = this.extensionRequestAdapter.AdaptToExtensionType<TExtension>();
            var httpRequestMessage = this.requestFactory.Get(id.ToString(), extensionType);
            HttpResponseMessage httpResponseMessage = null;
            Composite<Workflow, TExtension> workflowComposite = null;

            try
            {
                try
                {
                    httpResponseMessage = await this.httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);
                }
                catch (Exception communicationException)
                {
                    throw new SocialCommunicationException(communicationException);
                }

                // The generic handler reads both the workflow and its extension from this one
                // reply.
                workflowComposite = await this.responseMessageHandler.HandleGetById<TExtension>(httpResponseMessage).ConfigureAwait(false);
            }
            finally
            {
                httpRequestMessage.Dispose();
                if (httpResponseMessage != null)
                {
                    httpResponseMessage.Dispose();
                }
            }

            return workflowComposite;
        }
    }
}
