using Microsoft.Extensions.DependencyInjection;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Registers the shared services that the REST repositories use.
    /// </summary>
    public static class CommonServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the client factory and the message handlers; the caller registers a <see cref="ServiceSettings"/>.
        /// </summary>
        public static IServiceCollection AddSocialCommon(this IServiceCollection services)
        {
            services.AddTransient<IHttpClientFactory, HttpClientFactory>();
            services.AddTransient<AuthenticatingMessageHandler>();
            services.AddTransient<ClientVersionMessageHandler>();
            return services;
        }
    }
}
