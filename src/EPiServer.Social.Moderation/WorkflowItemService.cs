using EPiServer.Social.Common;
using EPiServer.Social.Moderation.Core;
using System;
using System.Threading.Tasks;

namespace EPiServer.Social.Moderation
{
    /// <summary>
    /// Defines CRUD style associations between a target and a workflow.
    /// </summary>
    public class WorkflowItemService : IWorkflowItemService
    {
        private readonly IWorkflowItemRepository repository;

        /// <summary>
        /// Initializes an instance of the <see cref="WorkflowItemService"/> class.
        /// </summary>
        /// <param name="repository">The repository to use for fulfilling service calls.</param>
        public WorkflowItemService(IWorkflowItemRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Adds the specified workflow item.
        /// </summary>
        /// <param name="item">The workflow item to add.</param>
        /// <returns>The added item.</returns>
        public WorkflowItem Add(WorkflowItem item)
        {
            return AddAsync(item).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously adds the specified item.
        /// </summary>
        /// <param name="item">The workflow item to add.</param>
        /// <returns>A task containing the added workflow item.</returns>
        public Task<WorkflowItem> AddAsync(WorkflowItem item)
        {
            AssertForAdd(item);

            return repository.AddAsync(item);
        }

        /// <summary>
        /// Adds the specified workflow item before the provided transition token is ended.
        /// </summary>
        /// <param name="item">The item to add.</param>
        /// <param name="token">The transition token.</param>
        /// <returns>The added workflow item.</returns>
        public WorkflowItem Add(WorkflowItem item, TransitionSessionToken token)
        {
            return AddAsync(item, token).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously adds the specified workflow item before the provided transition token is ended.
        /// </summary>
        /// <param name="item">The workflow item to add.</param>
        /// <param name="token">The transition token.</param>
        /// <returns>A task containing the added workflow item.</returns>
        public Task<WorkflowItem> AddAsync(WorkflowItem item, TransitionSessionToken token)
        {
            AssertForAdd(item, token);

            return repository.AddAsync(item, token);
        }

        /// <summary>
        /// Adds the specified workflow item.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also add to storage.</typeparam>
        /// <param name="item">The workflow item to add.</param>
        /// <param name="extension">The extension to add for the workflow item.</param>
        /// <returns>A composite containing the added workflow item and extension.</returns>
        public Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem item, TExtension extension) where TExtension : class
        {
            return AddAsync<TExtension>(item, extension).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously adds the specified workflow item.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also add to storage.</typeparam>
        /// <param name="item">The workflow item to add.</param>
        /// <param name="extension">The extension to add for the workflow item.</param>
        /// <returns>A task containing a composite containing the added workflow item and extension.</returns>
        public Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem item, TExtension extension) where TExtension : class
        {
            AssertForAdd(item, extension);

            return repository.AddAsync(item, extension);
        }

        /// <summary>
        /// Adds the specified workflow item before the provided transition token is ended.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also add to storage.</typeparam>
        /// <param name="item">The workflow item to add.</param>
        /// <param name="extension">The extension to add for the workflow item.</param>
        /// <param name="token">The transition token.</param>
        /// <returns>The added workflow item.</returns>
        public Composite<WorkflowItem, TExtension> Add<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class
        {
            return AddAsync(item, extension, token).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously adds a workflow item before the provided transition token is ended.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also add to storage.</typeparam>
        /// <param name="item">The workflow item to add.</param>
        /// <param name="extension">The associated extension to also add.</param>
        /// <param name="token">The transition token.</param>
        /// <returns>A task containing the added workflow item.</returns>
        public Task<Composite<WorkflowItem, TExtension>> AddAsync<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token) where TExtension : class
        {
            AssertForAdd(item, extension, token);

            return repository.AddAsync(item, extension, token);
        }

        /// <summary>
        /// Gets the specified workflow item by its identifer.
        /// </summary>
        /// <param name="id">The identifier of the workflow item to get.</param>
        /// <returns>The returned workflow item.</returns>
        public WorkflowItem Get(WorkflowItemId id)
        {
            return GetAsync(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets the specified workflow item.
        /// </summary>
        /// <param name="id">The identifier of the workflow item to get.</param>
        /// <returns>A task containing the returned workflow item.</returns>
        public Task<WorkflowItem> GetAsync(WorkflowItemId id)
        {
            AssertForGet(id);

            return repository.GetAsync(id);
        }

        /// <summary>
        /// Gets the specified workflow item and associated extension.
        /// </summary>
        /// <typeparam name="TExtension">The associated extension type to also return.</typeparam>
        /// <param name="id">The identifier of the workflow item to get.</param>
        /// <returns>A composite containing the returned workflow item and extension.</returns>
        public Composite<WorkflowItem, TExtension> Get<TExtension>(WorkflowItemId id) where TExtension : class
        {
            return GetAsync<TExtension>(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets the specified workflow item and associated extension.
        /// </summary>
        /// <typeparam name="TExtension">The associated extension type to also return.</typeparam>
        /// <param name="id">The identifier of the workflow item to get.</param>
        /// <returns>A task containing a composite containing the returned workflow item and extension.</returns>
        public Task<Composite<WorkflowItem, TExtension>> GetAsync<TExtension>(WorkflowItemId id) where TExtension : class
        {
            AssertForGet(id);

            return repository.GetAsync<TExtension>(id);
        }

        /// <summary>
        /// Gets a page of workflow items according to the provided criteria.
        /// </summary>
        /// <param name="criteria">The criteria according to which workflow items are retrieved.</param>
        /// <returns>A result page of workflow items.</returns>
        public ResultPage<WorkflowItem> Get(Criteria<WorkflowItemFilter> criteria)
        {
            return GetAsync(criteria).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets a page of workflow items according to the provided criteria.
        /// </summary>
        /// <param name="criteria">The criteria according to which workflow items are retrieved.</param>
        /// <returns>A task containing a result page of workflow items.</returns>
        public Task<ResultPage<WorkflowItem>> GetAsync(Criteria<WorkflowItemFilter> criteria)
        {
            AssertForGet(criteria);

            return repository.GetAsync(criteria);
        }

        /// <summary>
        /// Gets a page of workflow items and associated extensions according to the provided criteria.
        /// </summary>
        /// <typeparam name="TExtension">The associated extension type to also return.</typeparam>
        /// <param name="criteria">The criteria according to which workflow items are retrieved.</param>
        /// <returns>A result page of composite items containing workflow items and extensions.</returns>
        public ResultPage<Composite<WorkflowItem, TExtension>> Get<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class
        {
            return GetAsync<TExtension>(criteria).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets a page of workflow items and associated extensions according to the provided criteria.
        /// </summary>
        /// <typeparam name="TExtension">The associated extension type to also return.</typeparam>
        /// <param name="criteria">The criteria according to which workflow items are retrieved.</param>
        /// <returns>A task containing a result page of composite items containing workflow items and extensions.</returns>
        public Task<ResultPage<Composite<WorkflowItem, TExtension>>> GetAsync<TExtension>(CompositeCriteria<WorkflowItemFilter, TExtension> criteria) where TExtension : class
        {
            AssertForGet(criteria);

            return repository.GetAsync<TExtension>(criteria);
        }

        /// <summary>
        /// Removes the specified workflow item.
        /// </summary>
        /// <param name="id">The identifier of the workflow item to remove.</param>
        public void Remove(WorkflowItemId id)
        {
            RemoveAsync(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously deletes the specified workflow item.
        /// </summary>
        /// <param name="id">The identifier of the workflow item to remove.</param>
        /// <returns>A task that represents the delete operation.</returns>
        public Task RemoveAsync(WorkflowItemId id)
        {
            AssertForDelete(id);

            return repository.DeleteAsync(id);
        }

        /// <summary>
        /// Removes the workflow items associated with the specified workflow.
        /// </summary>
        /// <param name="id">The identifier of the workflow.</param>
        public void Remove(WorkflowId id)
        {
            RemoveAsync(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously deletes the workflow items associated with the specified workflow.
        /// </summary>
        /// <param name="id">The identifier of the workflow.</param>
        /// <returns>A task that represents the delete operation.</returns>
        public Task RemoveAsync(WorkflowId id)
        {
            AssertForDelete(id);

            return repository.DeleteAsync(id);
        }

        /// <summary>
        /// Removes the workflow items associated with the specified target.
        /// </summary>
        /// <param name="target">The target.</param>
        public void Remove(Reference target)
        {
            RemoveAsync(target).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously removes the workflow items associated with the specified target.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>A task that represents the delete operation.</returns>
        public Task RemoveAsync(Reference target)
        {
            AssertForDelete(target);

            return repository.DeleteAsync(target);
        }

        private void AssertForGet(Criteria<WorkflowItemFilter> criteria)
        {
            if (criteria == null)
            {
                throw new ArgumentNullException("criteria");
            }

            if (criteria.PageInfo == null)
            {
                throw new InvalidPageInfoException("The PageInfo field is required.");
            }

            if (criteria.PageInfo.PageOffset < 0)
            {
                throw new InvalidPageInfoException("A page offset greater than or equal to 0 is required.");
            }

            if (criteria.PageInfo.PageSize < 0)
            {
                throw new InvalidPageInfoException("A page size greater than or equal to 0 is required.");
            }
        }

        private void AssertForAdd(WorkflowItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
        }

        private void AssertForAdd<TExtension>(WorkflowItem item, TExtension extension)
        {
            AssertForAdd(item);

            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
        }

        private void AssertForAdd<TExtension>(WorkflowItem item, TExtension extension, TransitionSessionToken token)
            where TExtension : class
        {
            AssertForAdd(item, extension);
            AssertTransitionToken(item, token);
        }

        private void AssertForAdd(WorkflowItem item, TransitionSessionToken token)
        {
            AssertForAdd(item);
            AssertTransitionToken(item, token);
        }

        private void AssertTransitionToken(WorkflowItem item, TransitionSessionToken token)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (token.Workflow != item.Workflow)
            {
                throw new ArgumentException("The workflow identified in the workflow item does not match the workflow identified in the transition token.");
            }

            if (token.Target != item.Target)
            {
                throw new ArgumentException("The target identified in the workflow item does not match the target identified in the transition token.");
            }
        }

        private void AssertForGet(WorkflowItemId id)
        {
            if (WorkflowItemId.IsNullOrEmpty(id))
            {
                throw new ArgumentException("A WorkflowItemId is requierd.");
            }
        }

        private void AssertForDelete(WorkflowItemId id)
        {
            if (WorkflowItemId.IsNullOrEmpty(id))
            {
                throw new ArgumentException("A WorkflowItemId is required.");
            }
        }

        private void AssertForDelete(WorkflowId id)
        {
            if (WorkflowId.IsNullOrEmpty(id))
            {
                throw new ArgumentException("A WorkflowId is required.");
            }
        }

        private void AssertForDelete(Reference target)
        {
            if (Reference.IsNullOrEmpty(target))
            {
                throw new ArgumentException("A target is required.");
            }
        }
    }
}
