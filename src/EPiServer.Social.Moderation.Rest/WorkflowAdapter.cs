using System;
using System.Collections.Generic;
using System.Linq;
using EPiServer.Social.Common;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Common.Rest.Contracts;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Adapters between <see cref="Workflow"/> and its rest contracts.
    /// </summary>
    /// <example>
    /// adapter.Adapt(new Workflow());
    /// </example>
    /// <see cref="Workflow"/>
    /// <see cref="WorkflowResponse"/>
    public class WorkflowAdapter
    {
        private readonly ExtensionResponseAdapter extensionResponseAdapter;
        private readonly ExtensionRequestAdapter extensionRequestAdapter;
        public WorkflowAdapter()
        {
            extensionResponseAdapter = new ExtensionResponseAdapter();
            extensionRequestAdapter = new ExtensionRequestAdapter();
        }
        /// <summary>
        /// Adapts <see cref="Workflow" /> to <see cref="AddWorkflowRequest"/>.
        /// </summary>
        /// <param name="workflow">The workflow. Cannot be <c>null</c>.</param>
        /// <returns><see cref="AddWorkflowRequest"/></returns>
        /// <see cref="AddWorkflowRequest"/>
        /// <see cref="Workflow"/>
        public AddWorkflowRequest Adapt(Workflow workflow)
        {
            return new AddWorkflowRequest()
            {
                Name = workflow.Name,
                InitialState = Adapt(workflow.InitialState),
                Transitions = Adapt(workflow.Transitions)
            };
        }

        /// <summary>
        /// Adapts <see cref="WorkflowResponse"/> to <see cref="Workflow"/>.
        /// </summary>
        /// <param name="response">Response to convert. Cannot be <c>null</c>.</param>
        /// <returns><see cref="Workflow"/></returns>
        /// <see cref="Workflow"/>
        /// <see cref="WorkflowResponse"/>
        public Workflow Adapt(WorkflowResponse response)
        {
            return new Workflow(
                    WorkflowId.Create(response.Id),
                    response.Name,
                    Adapt(response.Transitions),
                    Adapt(response.InitialState),
                    Adapt(response.TransitionSessions)
               );
        }

        /// <summary>
        /// Adapts <see cref="WorkflowResponse"/> to <see cref="Composite{T,TExtension}"/> where <typeparamref name="T"/> is type of <see cref="Workflow"/> and <typeparamref name="TExtension"/> is type of extension.
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension.</typeparam>
        /// <param name="response">The response result. Cannot be <c>null</c>.</param>
        /// <returns>Composite object of generic type  <see cref="WorkflowResponse"/> and  <see cref="Extension" /> if extension is not <c>null</c>. 
        /// Otherwise only <see cref="WorkflowResponse"/> is returned.</returns>
        public Composite<Workflow, TExtension> AdaptToComposite<TExtension>(WorkflowResponse response) where TExtension : class
        {
            Workflow w = Adapt(response);
            TExtension e = default(TExtension);
            if (HasExtension(response))
            {
                e = this.extensionResponseAdapter.AdaptFromExtensionResponse<TExtension>(response.Extension);
            }

            return new Composite<Workflow, TExtension>(w, e);
        }

        /// <summary>
        /// Adapts response from server to <see cref="ResultPage{T}"/> of workflows with page information.
        /// </summary>
        /// <param name="pagedWorkflowResponse">The paged workflow response.  <see cref="PagedResponse{T}"/></param>
        /// <param name="pageInfo">The page information. <see cref="PageInfo"/>.</param>
        /// <returns><see cref="ResultPage{T}"/> of type <see cref="Workflow"/>.</returns>
        /// <see cref="ResultPage{T}"/>
        /// <see cref="PageInfo"/>
        /// <see cref="PagedResponse{T}"/>
        /// <see cref="Workflow"/> 
        /// <see cref="WorkflowResponse"/>
        public ResultPage<Workflow> Adapt(PagedResponse<WorkflowResponse> pagedWorkflowResponse, PageInfo pageInfo)
        {
            return new ResultPage<Workflow>(pagedWorkflowResponse.Results.Select(Adapt), pagedWorkflowResponse.TotalCount, pageInfo, pagedWorkflowResponse.HasMore);
        }
        /// <summary>
        /// Adapts to page result to composite of <see cref="Workflow"/> and <see cref="Extension"/>
        /// </summary>
        /// <typeparam name="TExtension">The type of the extension</typeparam>
        /// <param name="pagedWorkflowResponse">The response of workflows</param>
        /// <param name="pageInfo">The page information.</param>
        /// <returns>ResultPage of type composite</returns>
        /// <see cref="ResultPage{Workflow}"/>
        /// <see cref="WorkflowResponse"/>
        /// <see cref="PageInfo"/>
        /// <see cref="Extension"/>
        /// <see cref="Composite{Workflow, TExtension}"/>
        public ResultPage<Composite<Workflow, TExtension>> Adapt<TExtension>(PagedResponse<WorkflowResponse> pagedWorkflowResponse, PageInfo pageInfo) where TExtension : class
        {
            return new ResultPage<Composite<Workflow, TExtension>>(pagedWorkflowResponse.Results.Select(this.AdaptToComposite<TExtension>), pagedWorkflowResponse.TotalCount, pageInfo, pagedWorkflowResponse.HasMore);
        }

        public TransitionSessionToken Adapt(TransitionSessionTokenResponse token)
        {
            return new TransitionSessionToken(token.Value,
                 WorkflowId.Create(token.Workflow),
                 Reference.Create(token.Target),
                 token.Issued);
        }

        private bool HasExtension(WorkflowResponse response)
        {
            return response.Extension != null;
        }
        private WorkflowStateRestModel Adapt(WorkflowState state)
        {
            return new WorkflowStateRestModel()
            {
                Name = state.Name,
            };
        }
        private List<WorkflowTransitionRestModel> Adapt(IEnumerable<WorkflowTransition> transitions)
        {
            return transitions.Select(t => Adapt(t)).ToList();
        }
        private WorkflowTransitionRestModel Adapt(WorkflowTransition transition)
        {
            return new WorkflowTransitionRestModel()
            {
                From = new WorkflowStateRestModel() { Name = transition.From.Name },
                To = new WorkflowStateRestModel() { Name = transition.To.Name },
                Action = new WorkflowActionRestModel() { Name = transition.Action.Name },
            };
        }
        private IEnumerable<WorkflowTransition> Adapt(List<WorkflowTransitionRestModel> transitions)
        {
            return transitions.Select(t => Adapt(t));
        }
        private WorkflowTransition Adapt(WorkflowTransitionRestModel transition)
        {
            return new WorkflowTransition(new WorkflowState(transition.From.Name),
                                              new WorkflowState(transition.To.Name),
                                              new WorkflowAction(transition.Action.Name));

        }
        private WorkflowState Adapt(WorkflowStateRestModel state)
        {
            return new WorkflowState(state.Name);
        }
        private IEnumerable<TransitionSessionToken> Adapt(List<TransitionSessionTokenResponse> sessions)
        {
            return sessions.Select(s => Adapt(s));
        }
    }
}
