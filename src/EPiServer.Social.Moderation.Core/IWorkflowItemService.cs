using System.Threading.Tasks;
using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents the public API of a <see cref="WorkflowItem" /> service.
    /// </summary>
    public interface IWorkflowItemService
    {
        /// <summary>
        /// Add a workflow item to the specified workflow.
        /// </summary>
        /// <param name="item">The workflow item to add.</param>
        /// <returns>The workflow item added.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        WorkflowItem Add(WorkflowItem item);

        /// <summary>
        /// Asynchronously add a workflow item to the specified workflow.
        /// </summary>
        /// <param name="item">The workflow item to add.</param>
        /// <returns>The workflow item added.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        Task<WorkflowItem> AddAsync(WorkflowItem item);

        /// <summary>
        /// Add a workflow item to the specified workflow.
        /// </summary>
        /// <param name="item">The workflow item to add.</param>
        /// <returns>The workflow item added.</returns>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        WorkflowItem Add(WorkflowItem item, TransitionSessionToken token);

        /// <summary>
        /// Asynchronously add a workflow item to the specified workflow.
        /// </summary>
        /// <param name="item">The workflow item to add.</param>
        /// <returns>The workflow item added.</returns>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        Task<WorkflowItem> AddAsync(WorkflowItem item, TransitionSessionToken token);

        /// <summary>
        /// Add a workflow item along with domain/application specific data to the specified workflow.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="workflowItem">The workflow item to add.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <returns>The workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem workflowItem, TExtension extension) where TExtension : class;

        /// <summary>
        /// Asynchronously add a workflow item along with domain/application specific data to the specified workflow.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="workflowItem">The workflow item to add.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <returns>The workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem workflowItem, TExtension extension) where TExtension : class;

        /// <summary>
        /// Add a workflow item along with domain/application specific data to the specified workflow.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="item">The workflow item to add.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <returns>The workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class;

        /// <summary>
        /// Asynchronously add a workflow item along with domain/application specific data to the specified workflow.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="item">The workflow item to add.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <returns>The workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to add the item to does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class;

        /// <summary>
        /// Gets a workflow item.
        /// </summary>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item.</returns>
        WorkflowItem Get(WorkflowItemId id);

        /// <summary>
        /// Asynchronously gets a workflow item.
        /// </summary>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item.</returns>
        Task<WorkflowItem> GetAsync(WorkflowItemId id);

        /// <summary>
        /// Gets a workflow item along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item and associated domain/application specific data.</returns>
        Composite<WorkflowItem, TExtension> Get<TExtension>(WorkflowItemId id) where TExtension : class;

        /// <summary>
        /// Asynchronously gets a workflow item along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item and associated domain/application specific data.</returns>
        Task<Composite<WorkflowItem, TExtension>> GetAsync<TExtension>(WorkflowItemId id) where TExtension : class;

        /// <summary>
        /// Gets workflow items which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state.</returns>
        ResultPage<WorkflowItem> Get(Criteria<WorkflowItemFilter> criteria);

        /// <summary>
        /// Asynchronously gets workflow items which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state.</returns>
        Task<ResultPage<WorkflowItem>> GetAsync(Criteria<WorkflowItemFilter> criteria);

        /// <summary>
        /// Gets workflow items along with domain/application specific data, which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state and their associated domain/application specific data.</returns>
        ResultPage<Composite<WorkflowItem, TExtension>> Get<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class;

        /// <summary>
        /// Asynchronously gets workflow items along with domain/application specific data, which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state and their associated domain/application specific data.</returns>
        Task<ResultPage<Composite<WorkflowItem, TExtension>>> GetAsync<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class;

        /// <summary>
        /// Remove the workflow item with the specified ID from the database.
        /// </summary>
        /// <param name="id">The id of the workflow to remove.</param>
        void Remove(WorkflowItemId id);

        /// <summary>
        /// Asynchronously remove the workflow item with the specified ID from the database.
        /// </summary>
        /// <param name="id">The id of the workflow to remove.</param>
        Task RemoveAsync(WorkflowItemId id);

        /// <summary>
        /// Deletes a workflow item.
        /// </summary>
        /// <param name="id">A reference to the workflow to delete all items from.</param>
        void Remove(WorkflowId id);

        /// <summary>
        /// Asynchronously deletes a workflow item.
        /// </summary>
        /// <param name="id">A reference to the workflow to delete all items from.</param>
        Task RemoveAsync(WorkflowId id);

        /// <summary>
        /// Deletes a workflow item.
        /// </summary>
        /// <param name="target">A reference to the target object which has had a workflow applied to it.</param>
        void Remove(Reference target);

        /// <summary>
        /// Asynchronously deletes a workflow item.
        /// </summary>
        /// <param name="target">A reference to the target object which has had a workflow applied to it.</param>
        Task RemoveAsync(Reference target);
    }
}
