using System.Net.Http;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// Builds the requests for the service's workflow item endpoints.
    /// </summary>
    public interface IWorkflowItemRequestFactory
    {
        HttpRequestMessage Add(AddWorkflowItemRequest addRequest);
        HttpRequestMessage Delete(string id);
        HttpRequestMessage Delete(RemoveWorkflowItemsByCriteriaRequest request);
        HttpRequestMessage Get(string id, string extensionType = null);
        HttpRequestMessage GetByCriteria(GetWorkflowItemsByCriteriaRequest request);
    }
}
