using System;
using System.Collections.Generic;
using System.Linq;

namespace EPiServer.Social.Moderation.Core
{
    /// <summary>
    /// Represents a workflow which an item is found within.
    /// </summary>
    public class Workflow
    {
        /// <summary>
        /// Initializes a new instance of <see cref="Workflow"/>.
        /// </summary>
        /// <param name="name">The name of the workflow.</param>
        /// <param name="transitions">The transitions which comprise a workflow.</param>
        /// <param name="initialState">The first state of an item within the workflow.</param>
        public Workflow(string name, IEnumerable<WorkflowTransition> transitions, WorkflowState initialState)
            : this(WorkflowId.Empty, name, transitions, initialState)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Workflow"/>.
        /// </summary>
        /// <param name="id">The identifier of the workflow.</param>
        /// <param name="name">The name of the workflow.</param>
        /// <param name="transitions">The transitions which comprise a workflow.</param>
        /// <param name="initialState">The first state of an item within the workflow.</param>
        public Workflow(WorkflowId id, string name, IEnumerable<WorkflowTransition> transitions, WorkflowState initialState)
            : this(id, name, transitions, initialState, new List<TransitionSessionToken>())
        { }


        /// <summary>
        /// Initializes a new instance of <see cref="Workflow"/>.
        /// </summary>
        /// <param name="id">The identifier of the workflow.</param>
        /// <param name="name">The name of the workflow.</param>
        /// <param name="transitions">The transitions which comprise a workflow.</param>
        /// <param name="initialState">The first state of an item within the workflow.</param>
        /// <param name="transitionSessions">The transition sessions currently open for the workflow.</param>
        public Workflow(WorkflowId id, string name, IEnumerable<WorkflowTransition> transitions, WorkflowState initialState, IEnumerable<TransitionSessionToken> transitionSessions)
        {
            if (id == null)
                throw new ArgumentNullException(nameof(id));
            if (transitions == null)
                throw new ArgumentNullException(nameof(transitions));
            if (initialState == null)
                throw new ArgumentNullException(nameof(initialState));
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("A name is required.");
            if (transitionSessions == null)
                throw new ArgumentNullException(nameof(transitionSessions));

            Id = id;
            Name = name;
            Transitions = new List<WorkflowTransition>(transitions);
            InitialState = initialState;
            TransitionSessions = new List<TransitionSessionToken>(transitionSessions);
        }

        /// <summary>
        /// Gets the ID of the workflow.
        /// </summary>
        public WorkflowId Id { get; private set; }

        /// <summary>
        /// Gets the name of the workflow.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the transitions of the workflow.
        /// </summary>
        public IReadOnlyCollection<WorkflowTransition> Transitions { get; private set; }

        /// <summary>
        /// Gets the transition sessions currently open for the workflow.
        /// </summary>
        public IReadOnlyCollection<TransitionSessionToken> TransitionSessions { get; private set; }

        /// <summary>
        /// Gets the initial state of the workflow.
        /// </summary>
        public WorkflowState InitialState { get; private set; }

        /// <summary>
        /// Returns actions defined for the specified <paramref name="state"/>.
        /// </summary>
        /// <param name="state">The state to retrieve actions for.</param>
        /// <returns>The actions.</returns>
        public IEnumerable<WorkflowAction> ActionsFor(WorkflowState state)
        {
            return from t in Transitions where t.From.Name == state.Name select t.Action;
        }

        /// <summary>
        /// Transition on behalf of an action, through the current state.
        /// </summary>
        /// <param name="state">The state to transition from.</param>
        /// <param name="action">The action being transitioned by.</param>
        /// <returns>The target state of the transition.</returns>
        /// <exception cref="InvalidActionOnWorkflowItemException">Thrown if there does not exist a transition between the state being transitioned from and the resulting state.</exception>
        public WorkflowState Transition(WorkflowState state, WorkflowAction action)
        {
            var result = (from t in Transitions where (t.From.Name == state.Name && t.Action.Name == action.Name) select t.To).FirstOrDefault();
            if (result == null)
                throw new InvalidActionOnWorkflowItemException();

            return result;
        }

        /// <summary>
        /// Returns <see langword="true"/> if the <paramref name="state"/> provided is used within this workflow, else <see langword="false"/>.
        /// </summary>
        /// <param name="state">The state to check against the workflow states.</param>
        /// <returns>A boolean value indicating whether the state is a member of the workflow or not.</returns>
        public bool HasState(WorkflowState state)
        {
            return Transitions.Any(t => t.To == state || t.From == state);
        }
    }
}
