using System.Threading.Tasks;
using EPiServer.Social.Common;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents the public API of a <see cref="Workflow" /> service.
    /// </summary>
    public interface IWorkflowService
    {
        /// <summary>
        /// Add a workflow.
        /// </summary>
        /// <param name="workflow">The workflow to add.</param>
        /// <returns>The workflow added.</returns>
        Workflow Add(Workflow workflow);

        /// <summary>
        /// Asynchronously add a workflow.
        /// </summary>
        /// <param name="workflow">The workflow to add.</param>
        /// <returns>The workflow added.</returns>
        Task<Workflow> AddAsync(Workflow workflow);

        /// <summary>
        /// Add a workflow along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow extension.</typeparam>
        /// <param name="workflow">The workflow to add.</param>
        /// <param name="extension">The associated data to be stored with the workflow.</param>
        /// <returns>The workflow and stored domain/application specific data.</returns>
        Composite<Workflow, TExtension> Add<TExtension>(Workflow workflow, TExtension extension) where TExtension : class;

        /// <summary>
        /// Asynchronously add a workflow along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow extension.</typeparam>
        /// <param name="workflow">The workflow to add.</param>
        /// <param name="extension">The associated data to be stored with the workflow.</param>
        /// <returns>The workflow and stored domain/application specific data.</returns>
        Task<Composite<Workflow, TExtension>> AddAsync<TExtension>(Workflow workflow, TExtension extension) where TExtension : class;

        /// <summary>
        /// Remove the workflow with the specified ID from the database.
        /// </summary>
        /// <param name="id">The id of the workflow to remove.</param>
        void Remove(WorkflowId id);

        /// <summary>
        /// Asynchronously remove the workflow with the specified ID from the database.
        /// </summary>
        /// <param name="id">The id of the workflow to remove.</param>
        Task RemoveAsync(WorkflowId id);

        /// <summary>
        /// Gets a workflow.
        /// </summary>
        /// <param name="id">The id of the workflow.</param>
        /// <returns>The workflow.</returns>
        Workflow Get(WorkflowId id);

        /// <summary>
        /// Asynchronously gets a workflow.
        /// </summary>
        /// <param name="id">The id of the workflow.</param>
        /// <returns>The workflow.</returns>
        Task<Workflow> GetAsync(WorkflowId id);

        /// <summary>
        /// Gets a workflow along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow extension.</typeparam>
        /// <param name="id">The id of the workflow.</param>
        /// <returns>The workflow and associated domain/application specific data.</returns>
        Composite<Workflow, TExtension> Get<TExtension>(WorkflowId id) where TExtension : class;

        /// <summary>
        /// Asynchronously gets a workflow along with domain/application specific data.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow extension.</typeparam>
        /// <param name="id">The id of the workflow.</param>
        /// <returns>The workflow and associated domain/application specific data.</returns>
        Task<Composite<Workflow, TExtension>> GetAsync<TExtension>(WorkflowId id) where TExtension : class;

        /// <summary>
        /// Gets workflows which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflows which match the criteria.</returns>
        ResultPage<Workflow> Get(Criteria<WorkflowFilter> criteria);

        /// <summary>
        /// Asynchronously gets workflows which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflows which match the criteria.</returns>
        Task<ResultPage<Workflow>> GetAsync(Criteria<WorkflowFilter> criteria);

        /// <summary>
        /// Gets workflows along with domain/application specific data, which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflows which match the criteria and their associated domain/application specific data.</returns>
        ResultPage<Composite<Workflow, TExtension>> Get<TExtension>(CompositeCriteria<WorkflowFilter, TExtension> criteria) where TExtension : class;

        /// <summary>
        /// Asynchronously gets workflows along with domain/application specific data, which match the specified <paramref name="criteria" />.
        /// </summary>
        /// <typeparam name="TExtension">The type of the workflow extension.</typeparam>
        /// <param name="criteria">The criteria.</param>
        /// <returns>Workflows which match the criteria and their associated domain/application specific data.</returns>
        Task<ResultPage<Composite<Workflow, TExtension>>> GetAsync<TExtension>(CompositeCriteria<WorkflowFilter, TExtension> criteria) where TExtension : class;

        /// <summary>
        /// Begins a transition session for the workflow and target combination.
        /// </summary>
        /// <param name="workflow">The unique ID of the workflow.</param>
        /// <param name="target">The reference to the item the workflow has been applied to.</param>
        /// <returns>A <see cref="TransitionSessionToken"/> instance.</returns>
        /// <remarks>This method will return a token for the workflow and target combination. This combination is significant since it is possible that
        /// transition sessions for the workflow and target combination may exist, but a transition session need not be started for multiple targets of the same
        /// workflow that exist in different places within the application.</remarks>
        TransitionSessionToken BeginTransitionSession(WorkflowId workflow, Reference target);

        /// <summary>
        /// Asynchronously begins a transition session for the workflow and target combination.
        /// </summary>
        /// <param name="workflow">The unique ID of the workflow.</param>
        /// <param name="target">The reference to the item the workflow has been applied to.</param>
        /// <returns>A <see cref="TransitionSessionToken"/> instance.</returns>
        /// <remarks>This method will return a token for the workflow and target combination. This combination is significant since it is possible that
        /// transition sessions for the workflow and target combination may exist, but a transition session need not be started for multiple targets of the same
        /// workflow that exist in different places within the application.</remarks>
        Task<TransitionSessionToken> BeginTransitionSessionAsync(WorkflowId workflow, Reference target);

        /// <summary>
        /// Ends a transition session which has also ended all moderation transitions which occurred within the session.
        /// </summary>
        /// <param name="token">The token of the session to stop.</param>
        /// <exception cref="TransitionSessionDeniedException">Thrown if the session could not be ended at the workflow level because the session was already expired for some reason.</exception>
        void EndTransitionSession(TransitionSessionToken token);

        /// <summary>
        /// Asynchronously ends a transition session which has also ended all moderation transitions which occurred within the session.
        /// </summary>
        /// <param name="token">The token of the session to stop.</param>
        Task EndTransitionSessionAsync(TransitionSessionToken token);

        /// <summary>
        /// Ends a transition session for the workflow and target combination.
        /// </summary>
        /// <param name="workflow">The unique ID of the workflow.</param>
        /// <param name="target">The reference to the item the workflow has been applied to.</param>
        /// <exception cref="TransitionSessionDeniedException">Thrown if the session could not be ended because the session was already expired at the workflow level.</exception>
        void EndTransitionSession(WorkflowId workflow, Reference target);

        /// <summary>
        /// Asynchronously ends a transition session for the workflow and target combination.
        /// </summary>
        /// <param name="workflow">The unique ID of the workflow.</param>
        /// <param name="target">The reference to the item the workflow has been applied to.</param>
        Task EndTransitionSessionAsync(WorkflowId workflow, Reference target);
    }
}
