/*
 * Declares how each workflow operation becomes an HttpRequestMessage; these members only build
 * messages, and none of them sends one. A transition session is begun with a request body but
 * ended by workflow and target alone.
 */
using System.Net.Http;

namespace EPiServer.Social.Moderation.Rest.Contracts
{
    /// <summary>
    /// Builds the requests for the service's workflow endpoints.
    /// </summary>
    public interface IWorkflowRequestFactory
    {
        HttpRequestMessage Create(AddWorkflowRequest addRequest);
        HttpRequestMessage Delete(string id);
        HttpRequestMessage Get(string id, string extensionType = null);
        HttpRequestMessage GetByCriteria(GetWorkflowsByCriteriaRequest request);
        HttpRequestMessage BeginTransitionSession(BeginTransitionSessionRequest session);
        HttpRequestMessage EndTransitionSession(string workflow, string target);
    }
}
