using EPiServer.Social.Common;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Adapts a transition session request to the rest contract
    /// </summary>
    public class BeginTransitionSessionAdapter
    {
        /// <summary>
        /// Adapts <see cref="BeginTransitionSessionRequest" />
        /// </summary>
        /// <param name="workflow">The workflow.  Cannot be <c>null</c>.</param>
        /// <param name="target">The target.</param>
        /// <returns><see cref="BeginTransitionSessionRequest"/></returns>
        public BeginTransitionSessionRequest Adapt(WorkflowId workflow, Reference target)
        {
            return new BeginTransitionSessionRequest()
            {
                Target = target.Id,
                Workflow = workflow.Id
            };
        }
    }
}
