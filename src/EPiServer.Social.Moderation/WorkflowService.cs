using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EPiServer.Social.Common;
using EPiServer.Social.Moderation.Core;

namespace EPiServer.Social.Moderation
{
    /// <summary>
    /// Default implementation of the <see cref="IWorkflowService"/> interface.
    /// </summary>
    public class WorkflowService : IWorkflowService
    {
        private readonly IWorkflowRepository repository;

        /// <summary>
        /// Initializes an instance of the <see cref="WorkflowService"/> class.
        /// </summary>
        /// <param name="repository">The repository to use for service fulfillment.</param>
        public WorkflowService(IWorkflowRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Creates the specified workflow.
        /// </summary>
        /// <param name="workflow">The workflow to add.</param>
        /// <returns>The added workflow.</returns>
        public Workflow Add(Workflow workflow)
        {
            return AddAsync(workflow).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously add the specified workflow.
        /// </summary>
        /// <param name="workflow">The workflow to add.</param>
        /// <returns>A task containing the added workflow.</returns>
        public Task<Workflow> AddAsync(Workflow workflow)
        {
            AssertForCreate(workflow);

            return repository.CreateAsync(workflow);
        }

        /// <summary>
        /// Creates the specified workflow.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to add.</typeparam>
        /// <param name="workflow">The workflow to add.</param>
        /// <param name="extension">The extension to add.</param>
        /// <returns>The added workflow.</returns>
        public Composite<Workflow, TExtension> Add<TExtension>(Workflow workflow, TExtension extension) where TExtension : class
        {
            return AddAsync<TExtension>(workflow, extension).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously creates the specified workflow.
        /// </summary>
        /// <typeparam name="TExtension">The type of workflow extension.</typeparam>
        /// <param name="workflow">The workflow to add.</param>
        /// <param name="extension">The extension to add.</param>
        /// <returns>A task containing the added workflow.</returns>
        public Task<Composite<Workflow, TExtension>> AddAsync<TExtension>(Workflow workflow, TExtension extension) where TExtension : class
        {
            AssertForCreate(workflow, extension);

            return repository.CreateAsync(workflow, extension);
        }

        /// <summary>
        /// Removes the specified workflow.
        /// </summary>
        /// <param name="id">The identifier of the workflow to remove.</param>
        public void Remove(WorkflowId id)
        {
            RemoveAsync(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously removes the specified workflow.
        /// </summary>
        /// <param name="id">The identifier of the workflow to remove.</param>
        /// <returns>A task that represents the remove operation.</returns>
        public Task RemoveAsync(WorkflowId id)
        {
            AssertForDelete(id);

            return repository.DeleteAsync(id);
        }

        /// <summary>
        /// Gets the specified workflow.
        /// </summary>
        /// <param name="id">The identifier of the workflow to get.</param>
        /// <returns>The returned workflow.</returns>
        public Workflow Get(WorkflowId id)
        {
            return GetAsync(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets the specified workflow.
        /// </summary>
        /// <param name="id">The identifier of the workflow to get.</param>
        /// <returns>A task containing the returned workflow.</returns>
        public Task<Workflow> GetAsync(WorkflowId id)
        {
            AssertForGet(id);

            return repository.GetAsync(id);
        }

        /// <summary>
        /// Gets the specified workflow and extension.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also return.</typeparam>
        /// <param name="id">The identifier of the workflow to get.</param>
        /// <returns>A composite containing the returned workflow and extension.</returns>
        public Composite<Workflow, TExtension> Get<TExtension>(WorkflowId id) where TExtension : class
        {
            return GetAsync<TExtension>(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets the specified workflow and extension.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also get.</typeparam>
        /// <param name="id">The identifier of the workflow to get.</param>
        /// <returns>A task containing the returned composite workflow and extension.</returns>
        public Task<Composite<Workflow, TExtension>> GetAsync<TExtension>(WorkflowId id) where TExtension : class
        {
            AssertForGet(id);

            return repository.GetAsync<TExtension>(id);
        }

        /// <summary>
        /// Gets a page of workflows according to the provided criteria.
        /// </summary>
        /// <param name="criteria">The criteria according to which workflows are retrieved.</param>
        /// <returns>The return page of workflows.</returns>
        public ResultPage<Workflow> Get(Criteria<WorkflowFilter> criteria)
        {
            return GetAsync(criteria).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets a page of workflows according to the provided criteria.
        /// </summary>
        /// <param name="criteria">The criteria according to which workflows are retrieved.</param>
        /// <returns>A task containing the returned page of workflows.</returns>
        public Task<ResultPage<Workflow>> GetAsync(Criteria<WorkflowFilter> criteria)
        {
            AssertForGet(criteria);
            return repository.GetAsync(criteria);
        }

        /// <summary>
        /// Gets a page of workflows and associated extensions according to the provided criteria.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also return.</typeparam>
        /// <param name="criteria">The criteria according to which workflows are retrieved.</param>
        /// <returns>The returned page of composite items containing workflows and extensions.</returns>
        public ResultPage<Composite<Workflow, TExtension>> Get<TExtension>(CompositeCriteria<WorkflowFilter, TExtension> criteria) where TExtension : class
        {
            return GetAsync<TExtension>(criteria).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously gets a page of workflows and associated extensions according to the provided criteria.
        /// </summary>
        /// <typeparam name="TExtension">The extension type to also return.</typeparam>
        /// <param name="criteria">The criteria according to which workflows are retrieved.</param>
        /// <returns>A task containing the returned page of composite items containing workflows and extensions.</returns>
        public Task<ResultPage<Composite<Workflow, TExtension>>> GetAsync<TExtension>(CompositeCriteria<WorkflowFilter, TExtension> criteria) where TExtension : class
        {
            AssertForGet(criteria);

            return repository.GetAsync<TExtension>(criteria);
        }
        
        /// <summary>
        /// Begins a transition session on a target for a particular workflow.
        /// </summary>
        /// <param name="workflow">The workflow identifier that defines the transition.</param>
        /// <param name="target">The target on which the transition occurs.</param>
        /// <returns>A token that identifies the target and workflow for which the transaction session is being applied.</returns>
        public TransitionSessionToken BeginTransitionSession(WorkflowId workflow, Reference target)
        {
            return BeginTransitionSessionAsync(workflow, target).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously begins a transition session on the target for a particular workflow.
        /// </summary>
        /// <param name="workflow">The workflow identifier that defines the transition.</param>
        /// <param name="target">The target on which the transition occurs.</param>
        /// <returns>A task containing a token that identifies the target and workflow for which the transaction session is being applied.</returns>
        public Task<TransitionSessionToken> BeginTransitionSessionAsync(WorkflowId workflow, Reference target)
        {
            AssertForBeginTransitionSession(workflow, target);

            return repository.BeginTransitionSessionAsync(workflow, target);
        }
        
        /// <summary>
        /// Ends the specified transition session token, allowing for additional requests to proceed while the token is invalidated.
        /// </summary>
        /// <param name="token">The token to end.</param>
        public void EndTransitionSession(TransitionSessionToken token)
        {
            EndTransitionSessionAsync(token).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously ends the specified transition session token, allowing for additional requests to proceed while the token is invalidated.
        /// </summary>
        /// <param name="token">The token to end.</param>
        /// <returns>A task that represents the transition session endsession.</returns>
        public Task EndTransitionSessionAsync(TransitionSessionToken token)
        {
            AssertForEndTransitionSession(token);
            return repository.EndTransitionSessionAsync(token.Workflow, token.Target);
        }

        /// <summary>
        /// Ends any transition session token on the target for the specified workflow, allowing for additional workflow items to be added.
        /// </summary>
        /// <param name="workflow">The workflow identifier.</param>
        /// <param name="target">The target reference.</param>
        public void EndTransitionSession(WorkflowId workflow, Reference target)
        {
            EndTransitionSessionAsync(workflow, target).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Asynchronously ends any transition session token on the target for the specified workflow, allowing for additional workflow items to be added.
        /// </summary>
        /// <param name="workflow">The workflow identifier.</param>
        /// <param name="target">The target reference.</param>
        /// <returns>A task that represents the transition session end operation.</returns>
        public Task EndTransitionSessionAsync(WorkflowId workflow, Reference target)
        {
            AssertForEndTransitionSession(workflow, target);

            return repository.EndTransitionSessionAsync(workflow, target);
        }

        private void AssertForCreate(Workflow workflow)
        {
            if (workflow == null)
            {
                throw new ArgumentNullException("workflow");
            }

            AssertTransitionsForCreate(workflow.Transitions);

            if (HasUnsupportedInitialState(workflow.InitialState, workflow.Transitions))
            {
                throw new ArgumentException("workflow.InitialState name must match the From or To state of at least one of the workflow transitions.");
            }
        }

        private void AssertForCreate<TExtension>(Workflow workflow, TExtension extension) where TExtension : class
        {
            AssertForCreate(workflow);

            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
        }

        private void AssertForDelete(WorkflowId id)
        {
            if (WorkflowId.IsNullOrEmpty(id))
            {
                throw new ArgumentException("A workflow ID is required.");
            }
        }

        private void AssertForGet(WorkflowId id)
        {
            if (WorkflowId.IsNullOrEmpty(id))
            {
                throw new ArgumentException("A workflow ID is required.");
            }
        }

        private void AssertForGet(Criteria<WorkflowFilter> criteria)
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

        private void AssertForBeginTransitionSession(WorkflowId workflow, Reference target)
        {
            if (WorkflowId.IsNullOrEmpty(workflow))
            {
                throw new ArgumentException("A workflow ID is required.");
            }

            if (Reference.IsNullOrEmpty(target))
            {
                throw new ArgumentException("A target is required.");
            }
        }

        private void AssertForEndTransitionSession(TransitionSessionToken token)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            AssertForEndTransitionSession(token.Workflow, token.Target);
        }

        private void AssertForEndTransitionSession(WorkflowId workflow, Reference target)
        {
            if (WorkflowId.IsNullOrEmpty(workflow))
            {
                throw new ArgumentException("A workflow ID is required.");
            }

            if (Reference.IsNullOrEmpty(target))
            {
                throw new ArgumentException("A target is required.");
            }
        }

        private void AssertTransitionsForCreate(IEnumerable<WorkflowTransition> transitions)
        {
            if (HasEmptyTransitions(transitions))
            {
                throw new ArgumentException("workflow.Transitions must be non-null and non-empty list of transitions.");
            }

            if (HasNullOrEmptyTransitionState(transitions))
            {
                throw new ArgumentException("Each transition in workflow.Transitions must have a non-null and non-empty From and To states.");
            }

            if (HasNullOrEmptyTransitionAction(transitions))
            {
                throw new ArgumentException("Each transition in workflow.Transitions must have a non-null and non-empty action name.");
            }

            if (HasDuplicateTransitions(transitions))
            {
                throw new ArgumentException("workflow.Transitions cannot contain duplicate transitions with identical combinations of From and To state.");
            }
        }

        private bool HasUnsupportedInitialState(WorkflowState initialState, IEnumerable<WorkflowTransition> transitions)
        {
            return !transitions.Any(t => t.From == initialState || t.To == initialState);
        }

        private bool HasEmptyTransitions(IEnumerable<WorkflowTransition> transitions)
        {
            return transitions == null || transitions.Count() == 0;
        }

        private bool HasNullOrEmptyTransitionState(IEnumerable<WorkflowTransition> transitions)
        {
            return transitions.Any(t => String.IsNullOrWhiteSpace(t.From.Name) || String.IsNullOrWhiteSpace(t.To.Name));
        }

        private bool HasNullOrEmptyTransitionAction(IEnumerable<WorkflowTransition> transitions)
        {
            return transitions.Any(t => String.IsNullOrWhiteSpace(t.Action.Name));
        }

        private bool HasDuplicateTransitions(IEnumerable<WorkflowTransition> transitions)
        {
            return (transitions.Distinct().Count() != transitions.Count());
        }
    }
}
