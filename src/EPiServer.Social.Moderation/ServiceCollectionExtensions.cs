/*
 * Wires moderation into a service collection in one call and returns the same collection for
 * chaining. Shared common services come first, then the named HTTP client pipeline, then the
 * transient factories, repositories and services.
 */
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Core;
using EPiServer.Social.Moderation.Rest;
using EPiServer.Social.Moderation.Rest.Contracts;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;

namespace EPiServer.Social.Moderation
{
    /// <summary>
    /// Factory to register dependency injection services with <see cref="IServiceCollection"/>.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers service to <see cref="IServiceCollection"/>.
        /// </summary>
        public static IServiceCollection AddModeration(this IServiceCollection services)
        {
            services.AddSocialCommon();
            // Handlers run in the order added, so the authenticating handler wraps the version
            // handler on outgoing requests; both types are resolved from the container, and only
            // clients created under this exact name get them.
            services
                .AddHttpClient("socialmoderation")
                .AddHttpMessageHandler<AuthenticatingMessageHandler>()
                .AddHttpMessageHandler<ClientVersionMessageHandler>();

            // Transient lifetime gives every resolution a new instance.
            services.AddTransient<IWorkflowRequestFactory, WorkflowRequestFactory>();
            services.AddTransient<IWorkflowItemRequestFactory, WorkflowItemRequestFactory>();
            services.AddTransient<IWorkflowRepository, HttpWorkflowRepository>();
            services.AddTransient<IWorkflowItemRepository, HttpWorkflowItemRepository>();
            services.AddTransient<IWorkflowService, WorkflowService>();
            services.AddTransient<IWorkflowItemService, WorkflowItemService>();
            return services;
        }
    }
}
