/*
 * Deletes a workflow by its id through the repository, then passes the same id on to the next
 * processor in the chain and returns that processor's result.
 */
using EPiServer.Social.Common;
using EPiServer.Social.Moderation.Core;

namespace EPiServer.Social.Moderation
{
    /// <summary>
    /// Represents a processor for removing a workflow from a repository.
    /// </summary>
    public class RemoveWorkflowProcessor : Processor<WorkflowId>
    {
        /// <summary>
        /// Set once by the constructor and used only for the delete.
        /// </summary>
        private readonly IWorkflowRepository repository;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveWorkflowProcessor"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository that is used to remove the workflow.
        /// </param>
        public RemoveWorkflowProcessor(IWorkflowRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Use the workflow repository to remove a specific workflow.
        /// </summary>
        /// <param name="idOfWorkflowToRemove">
        /// The <see cref="WorkflowId"/> of the workflow to remove.
        /// </param>
        /// <returns>
        /// The result of the next processor in the chain.
        /// </returns>
        public override WorkflowId Process(WorkflowId idOfWorkflowToRemove)
        {
            // The delete runs before the successor, so later steps get an id whose workflow has
            // already been removed.
            this.repository.Delete(idOfWorkflowToRemove);
            return base.Successor.Process(idOfWorkflowToRemove);
        }
    }
}
