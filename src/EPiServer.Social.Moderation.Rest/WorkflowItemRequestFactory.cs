/*
 * Turns workflow item request contracts into HttpRequestMessage objects. Each method picks a route
 * formatter, feeds it the request's values through chained calls, and wraps the built relative
 * route in a message with the matching HTTP verb. Only Add carries a body, serialized as JSON; the
 * other methods put everything in the route. One filter adapter is created per factory and reused
 * by every GetByCriteria call.
 */
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using EPiServer.Social.Common.Rest;
using EPiServer.Social.Moderation.Rest.Contracts;

namespace EPiServer.Social.Moderation.Rest {
    /// <summary>
    /// Helps construct Adaptable Workflow resource message requests by adorning 
    /// the required headers.
    /// </summary>
    public class WorkflowItemRequestFactory : IWorkflowItemRequestFactory {
        private FilterExpressionAdapter filterExpressionAdapter;

        public WorkflowItemRequestFactory () {
            filterExpressionAdapter = new FilterExpressionAdapter ();
        }

        public HttpRequestMessage Add (AddWorkflowItemRequest addRequest) {
            var formatter = new AddWorkflowItemRouteFormatter ();

            var message = new HttpRequestMessage (HttpMethod.Post, formatter.Build ());

            // A new JSON formatter is made on each call, and ObjectContent serializes the request
            // with it when the content is written.
            var contentFormatter = new JsonMediaTypeFormatter ();
            message.Content = new ObjectContent (typeof (AddWorkflowItemRequest), addRequest, contentFormatter);

            return message;
        }

        public HttpRequestMessage Delete (string id) {
            var formatter = new RemoveWorkflowItemRouteFormatter (id);

            return new HttpRequestMessage (HttpMethod.Delete, formatter.Build ());
        }

        public HttpRequestMessage Delete (RemoveWorkflowItemsByCriteriaRequest request) {
            var formatter = new RemoveWorkflowItemsByCriteriaRouteFormatter ();

            // The request must not be null. The formatter drops blank Target or Workflow values,
            // so a request with neither set yields the bare collection route.
            var message = new HttpRequestMessage (HttpMethod.Delete, formatter.WithTarget (request.Target).WithWorkflow (request.Workflow).Build ());

            return message;
        }

        public HttpRequestMessage Get (string id, string extensionType = null) {
            var formatter = new GetWorkflowItemByIdRouteFormatter (id);

            return new HttpRequestMessage (HttpMethod.Get, formatter.WithExtensionType (extensionType).Build ());
        }

        public HttpRequestMessage GetByCriteria (GetWorkflowItemsByCriteriaRequest request) {
            var formatter = new GetWorkflowItemsByCriteriaRouteFormatter ();

            // A missing filter becomes an empty string rather than null, so WithExtensionFilter
            // always receives a string.
            var extensionFilter = request.ExtensionFilter != null ?
                filterExpressionAdapter.Adapt (request.ExtensionFilter) : String.Empty;

            // All criteria are chained in one expression. Offset and Size are passed as their
            // ToString text.
            var message = new HttpRequestMessage (HttpMethod.Get, formatter.WithTarget (request.Target).WithWorkflow (request.Workflow)
                .WithState (request.State).WithExcludeHistoricalItems (request.ExcludeHistoricalItems)
                .WithOffset (request.Offset.ToString ()).WithSize (request.Size.ToString ())
                .WithCalculateTotalCount (request.CalculateTotalCount).WithSort (request.Sort)
                .WithExtensionType (request.ExtensionType)
                .WithExtensionFilter (extensionFilter)
                .WithIncludeSubclasses (request.IncludeSubclasses)
                .Build ());

            return message;
        }
    }
}
