using System.Net.Http;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Creates the "socialmoderation" named client, with the handlers registered for that name, pointed at
    /// <see cref="ServiceSettings.Address"/>.
    /// </summary>
    public class HttpClientFactory : IHttpClientFactory
    {
        private const string ClientName = "socialmoderation";

        private readonly System.Net.Http.IHttpClientFactory namedClientFactory;
        private readonly ServiceSettings settings;

        /// <summary>
        /// Initializes a new instance of <see cref="HttpClientFactory"/>.
        /// </summary>
        public HttpClientFactory(System.Net.Http.IHttpClientFactory namedClientFactory, ServiceSettings settings)
        {
            this.namedClientFactory = namedClientFactory;
            this.settings = settings;
        }

        /// <inheritdoc/>
        public HttpClient Create()
        {
            var client = namedClientFactory.CreateClient(ClientName);
            client.BaseAddress = settings.Address;
            return client;
        }
    }
}
