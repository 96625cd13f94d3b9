using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Tells the service, on every request, which version of the client library sends it.
    /// </summary>
    public class ClientVersionMessageHandler : DelegatingHandler
    {
        /// <summary>
        /// The name of the header that carries the version.
        /// </summary>
        public const string HeaderName = "X-Client-Version";

        private static readonly string version = typeof(ClientVersionMessageHandler).Assembly.GetName().Version.ToString();

        /// <inheritdoc/>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Add(HeaderName, version);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
