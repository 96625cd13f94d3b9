using System;
using System.Net.Http;
using System.Net.Http.Headers;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Rest.Contracts;
using Newtonsoft.Json;
using FilterExpressionAdapter = EPiServer.Social.Common.Rest.FilterExpressionAdapter;

namespace EPiServer.Social.Moderation.Rest
{
    public class WorkflowRequestFactory : IWorkflowRequestFactory
    {
        private readonly FilterExpressionAdapter filterExpressionAdapter;

        public WorkflowRequestFactory()
        {
            filterExpressionAdapter = new FilterExpressionAdapter();
        }

        public HttpRequestMessage Create(AddWorkflowRequest addRequest)
        {
            var routeFormatter = new AddWorkflowRouteFormatter();

            var httpRequest = new HttpRequestMessage(HttpMethod.Post, routeFormatter.Build());
            var jsonString = JsonConvert.SerializeObject(addRequest);

            var content = new StringContent(jsonString);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

            // Set content/serialization
            httpRequest.Content = content;

            return httpRequest;
        }

        public HttpRequestMessage Delete(string id)
        {
            var routeFormatter = new RemoveWorkflowRouteFormatter(id);

            return new HttpRequestMessage(HttpMethod.Delete, routeFormatter.Build());
        }

        public HttpRequestMessage Get(string id, string extensionType = null)
        {
            var routeFormatter = new GetWorkflowByIdRouteFormatter(id);

            return new HttpRequestMessage(HttpMethod.Get, routeFormatter.WithExtensionType(extensionType).Build());
        }

        public HttpRequestMessage GetByCriteria(GetWorkflowsByCriteriaRequest request)
        {
            var routeFormatter = new GetWorkflowsByCriteriaRouteFormatter();

            var filter = request.ExtensionFilter == null ? string.Empty : filterExpressionAdapter.Adapt(request.ExtensionFilter);

            return new HttpRequestMessage(
                HttpMethod.Get,
                routeFormatter.WithName(request.Name)
                              .WithOffset(request.Offset.ToString())
                              .WithSize(request.Size.ToString())
                              .WithCalculateTotalCount(request.CalculateTotalCount)
                              .WithSort(request.Sort)
                              .WithExtensionType(request.ExtensionType)
                              .WithExtensionFilter(filter)
                              .WithIncludeSubclasses(request.IncludeSubclasses)
                              .Build());
        }

        public HttpRequestMessage BeginTransitionSession(BeginTransitionSessionRequest session)
        {
            var routeFormatter = new BeginTransitionSessionRouteFormatter(session.Workflow);

            var httpRequest = new HttpRequestMessage(HttpMethod.Post, routeFormatter.Build());
            var jsonString = JsonConvert.SerializeObject(session);

            var content = new StringContent(jsonString);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

            // Set content/serialization
            httpRequest.Content = content;

            return httpRequest;
        }

        public HttpRequestMessage EndTransitionSession(string workflow, string target)
        {
            var routeFormatter = new EndTransitionSessionRouteFormatter(workflow, target);

            return new HttpRequestMessage(HttpMethod.Delete, routeFormatter.Build());
        }
    }
}
