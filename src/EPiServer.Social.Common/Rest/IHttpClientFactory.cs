using System.Net.Http;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Gives the repositories the client through which they reach the service.
    /// </summary>
    public interface IHttpClientFactory
    {
        /// <summary>
        /// Creates a client whose base address is the service's.
        /// </summary>
        HttpClient Create();
    }
}
