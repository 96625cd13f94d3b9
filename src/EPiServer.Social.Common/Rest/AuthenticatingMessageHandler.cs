using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Presents the client's credentials from <see cref="ServiceSettings"/> on every request, as basic authorization.
    /// </summary>
    public class AuthenticatingMessageHandler : DelegatingHandler
    {
        private readonly ServiceSettings settings;

        /// <summary>
        /// Initializes a new instance of <see cref="AuthenticatingMessageHandler"/>.
        /// </summary>
        public AuthenticatingMessageHandler(ServiceSettings settings)
        {
            this.settings = settings;
        }

        /// <inheritdoc/>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var credentials = Encoding.UTF8.GetBytes(settings.ClientId + ":" + settings.ClientSecret);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentials));
            return base.SendAsync(request, cancellationToken);
        }
    }
}
