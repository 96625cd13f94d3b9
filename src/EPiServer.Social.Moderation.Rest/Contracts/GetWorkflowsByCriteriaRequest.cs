/*
 * Carries a workflow query as flat values for IWorkflowRequestFactory.GetByCriteria: a name to
 * match, an extension type and filter, a page given by offset and size, whether to count all
 * matches, and the order as one string.
 */
using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// A query for workflows.
    /// </summary>
    public class GetWorkflowsByCriteriaRequest
    {
        public string Name { get; set; }
        public bool CalculateTotalCount { get; set; }
        public int Offset { get; set; }
        public int Size { get; set; }
        public string Sort { get; set; }
        public string ExtensionType { get; set; }
        public FilterExpressionRequest ExtensionFilter { get; set; }
        public bool IncludeSubclasses { get; set; }
    }
}
