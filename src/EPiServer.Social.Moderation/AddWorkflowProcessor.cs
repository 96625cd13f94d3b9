/*
 * Creates a workflow, alone or with extension data, through the repository and hands the stored
 * result to the next processor in the chain. Both Process overloads call the repository first and
 * then the successor. The successor receives what the repository returned rather than the caller's
 * input, and its result is what the caller gets back.
 */
using EPiServer.Social.Common;
using EPiServer.Social.Moderation.Core;

namespace EPiServer.Social.Moderation
{
    /// <summary>
    /// Represents a processor for adding a workflow to a repository.
    /// </summary>
    public class AddWorkflowProcessor : Processor<Workflow>
    {
        /// <summary>
        /// Set once by the constructor and used by both Process overloads.
        /// </summary>
        private readonly IWorkflowRepository repository;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddWorkflowProcessor"/> class.
        /// </summary>
        /// <param name="repository">
        /// The workflow repository to be used to create the new <see cref="Workflow"/>.
        /// </param>
        public AddWorkflowProcessor(IWorkflowRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Create a new <see cref="Workflow"/> using the <see cref="IWorkflowRepository"/>.
        /// </summary>
        /// <param name="workflowToAdd">
        /// The workflow that is to be added.
        /// </param>
        /// <returns>
        /// The created <see cref="Workflow"/>.
        /// </returns>
        public override Workflow Process(Workflow workflowToAdd)
        {
            // The repository's returned workflow, not workflowToAdd, is passed on, so later steps
            // see the stored version.
            Workflow workflow = this.repository.Create(workflowToAdd);
            return base.Successor.Process(workflow);
        }

        /// <summary>
        /// Create a new <see cref="Workflow"/> using the <see cref="IWorkflowRepository"/>.
        /// </summary>
        /// <typeparam name="TExtension">
        /// The type of extension data.
        /// </typeparam>
        /// <param name="composite">
        /// The composite workflow and extension data to add.
        /// </param>
        /// <returns>
        /// The created <see cref="Workflow"/> and <typeparamref name="TExtension"/> data.
        /// </returns>
        public override Composite<Workflow, TExtension> Process<TExtension>(Composite<Workflow, TExtension> composite)
        {
            // The composite is split into its data and extension for the repository, whose
            // returned composite replaces the input for the successor.
            Composite<Workflow, TExtension> input = this.repository.Create<TExtension>(composite.Data, composite.Extension);
            return base.Successor.Process<TExtension>(input);
        }
    }
}
