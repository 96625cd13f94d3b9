/*
 * Carries a workflow item query as flat values for IWorkflowItemRequestFactory.GetByCriteria: what
 * to match (workflow, target, state, extension type and filter), whether to drop historical items,
 * which page, whether to count all matches, and the order as one string.
 */
using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A query for workflow items.
    /// </summary>
    public class GetWorkflowItemsByCriteriaRequest
    {
        public string Workflow { get; set; }
        public string Target { get; set; }
        public WorkflowStateRestModel State { get; set; }
        public bool ExcludeHistoricalItems { get; set; }
        public bool CalculateTotalCount { get; set; }
        public int Offset { get; set; }
        public int Size { get; set; }
        public string Sort { get; set; }
        public string ExtensionType { get; set; }
        public FilterExpressionRequest ExtensionFilter { get; set; }
        public bool IncludeSubclasses { get; set; }
    }
}
