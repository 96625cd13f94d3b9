using System.Threading.Tasks;
using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Defines the public methods on a workflow item repository.
    /// </summary>
    public interface IWorkflowItemRepository
    {
        /// <summary>
        /// Put a workflow item in a new or existing workflow, into the initial state of the workflow.
        /// </summary>
        /// <param name="item">The workflow item to put.</param>
        /// <returns>The put workflow item.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        WorkflowItem Add(WorkflowItem item);

        /// <summary>
        /// Put a workflow item in a new or existing workflow, into the initial state of the workflow.
        /// </summary>
        /// <param name="item">The workflow item to put.</param>
        /// <returns>The put workflow item.</returns>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        WorkflowItem Add(WorkflowItem item, TransitionSessionToken token);

        /// <summary>
        /// Put a workflow item along with domain/application specific data in a new or existing workflow, into the initial state of the workflow.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="item">The workflow item to put.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <returns>The put workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem item, TExtension extension) where TExtension : class;

        /// <summary>
        /// Put a workflow item along with domain/application specific data in a new or existing workflow, into the initial state of the workflow..
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="item">The workflow item to put.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <returns>The put workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class;

        /// <summary>
        /// Get a workflow item.
        /// </summary>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item.</returns>
        WorkflowItem Get(WorkflowItemId id);

        /// <summary>
        /// Get a workflow item along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item and associated domain/application specific data.</returns>
        Composite<WorkflowItem, TExtension> Get<TExtension>(WorkflowItemId id) where TExtension : class;

        /// <summary>
        /// Get workflow items which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state.</returns>
        ResultPage<WorkflowItem> Get(Criteria<WorkflowItemFilter> criteria);

        /// <summary>
        /// Gets workflow items along with domain/application specific data, which match the specified <paramref name="criteria"/>.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state and their associated domain/application specific data.</returns>
        ResultPage<Composite<WorkflowItem, TExtension>> Get<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class;

        /// <summary>
        /// Delete a workflow item.
        /// </summary>
        /// <param name="id">The id of the workflow item to delete.</param>
        void Delete(WorkflowItemId id);

        /// <summary>
        /// Deletes a workflow item.
        /// </summary>
        /// <param name="id">A reference to the workflow to delete all items from.</param>
        void Delete(WorkflowId id);

        /// <summary>
        /// Deletes a workflow item.
        /// </summary>
        /// <param name="target">A reference to the target object which has had a workflow applied to it.</param>
        void Delete(Reference target);


        /// <summary>
        /// Asynchronously put a workflow item in a new or existing workflow, into the initial state of the workflow.
        /// </summary>
        /// <param name="item">The workflow item to put.</param>
        /// <returns>The put workflow item.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        Task<WorkflowItem> AddAsync(WorkflowItem item);

        /// <summary>
        /// Asynchronously put a workflow item in a new or existing workflow, into the initial state of the workflow.
        /// </summary>
        /// <param name="item">The workflow item to put.</param>
        /// <returns>The put workflow item.</returns>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        Task<WorkflowItem> AddAsync(WorkflowItem item, TransitionSessionToken token);

        /// <summary>
        /// Asynchronously put a workflow item along with domain/application specific data in a new or existing workflow,
        /// into the initial state of the workflow.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="item">The workflow item to put.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <returns>The put workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem item, TExtension extension) where TExtension : class;

        /// <summary>
        /// Asynchronously put a workflow item along with domain/application specific data in a new or existing workflow, into the initial state of the workflow..
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="item">The workflow item to put.</param>
        /// <param name="extension">The associated data to be stored with the workflow item.</param>
        /// <param name="token">The resulting transition session token if a session has been begun.</param>
        /// <returns>The put workflow item and stored domain/application specific data.</returns>
        /// <exception cref="WorkflowDoesNotExistException">Thrown when the workflow to put the item in does not exist.</exception>
        /// <remarks><paramref name="token"/> is supplied as an argument here to enable returning the workflow item in the same call. The caller of this API will
        /// be able to check for the existence in the token, before assuming the call to begin the session in the repository succeeded. The guarantee
        /// here is that the token, when supplied, will match the token stored in the workflow.</remarks>
        Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class;

        /// <summary>
        /// Asynchronously get a workflow item.
        /// </summary>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item.</returns>
        Task<WorkflowItem> GetAsync(WorkflowItemId id);

        /// <summary>
        /// Asynchronously get a workflow item along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="id">The id of the workflow item.</param>
        /// <returns>The workflow item and associated domain/application specific data.</returns>
        Task<Composite<WorkflowItem, TExtension>> GetAsync<TExtension>(WorkflowItemId id) where TExtension : class;

        /// <summary>
        /// Asynchronously get workflow items which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state.</returns>
        Task<ResultPage<WorkflowItem>> GetAsync(Criteria<WorkflowItemFilter> criteria);

        /// <summary>
        /// Asynchronously gets workflow items along with domain/application specific data, which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow item extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflow items which belong to the specified workflow and are @state and their associated domain/application specific data.</returns>
        Task<ResultPage<Composite<WorkflowItem, TExtension>>> GetAsync<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class;

        /// <summary>
        /// Asynchronously delete a workflow item.
        /// </summary>
        /// <param name="id">The id of the workflow item to delete.</param>
        Task DeleteAsync(WorkflowItemId id);

        /// <summary>
        /// Asynchronously deletes a workflow item.
        /// </summary>
        /// <param name="id">A reference to the workflow to delete all items from.</param>
        Task DeleteAsync(WorkflowId id);

        /// <summary>
        /// Asynchronously deletes a workflow item.
        /// </summary>
        /// <param name="target">A reference to the target object which has had a workflow applied to it.</param>
        Task DeleteAsync(Reference target);
    }
}
