/*
 * Turns workflow request contracts into HttpRequestMessage objects for adding, deleting, fetching
 * and searching workflows, and for opening and closing transition sessions. Each method builds a
 * relative route with a formatter and pairs it with the HTTP verb. Create and
 * BeginTransitionSession also attach the request object as JSON content. One filter adapter is
 * built per factory and shared by GetByCriteria calls.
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
    public class WorkflowRequestFactory : IWorkflowRequestFactory {
        private FilterExpressionAdapter filterExpressionAdapter;

        public WorkflowRequestFactory () {
            filterExpressionAdapter = new FilterExpressionAdapter();
        }

        public HttpRequestMessage Create (AddWorkflowRequest addRequest) {
            var formatter = new AddWorkflowRouteFormatter ();

            var message = new HttpRequestMessage (HttpMethod.Post, formatter.Build ());

            var contentFormatter = new JsonMediaTypeFormatter ();
            message.Content = new ObjectContent (typeof (AddWorkflowRequest), addRequest, contentFormatter);

            return message;
        }

        public HttpRequestMessage Delete (string id) {
            var formatter = new RemoveWorkflowRouteFormatter (id);

            return new HttpRequestMessage (HttpMethod.Delete, formatter.Build ());
        }

        /// <summary>
        /// extensionType defaults to null and is handed to the formatter as is, which leaves the
        /// formatter to decide whether the route names a type.
        /// </summary>
        public HttpRequestMessage Get (string id, string extensionType = null) {
            var formatter = new GetWorkflowByIdRouteFormatter (id);

            return new HttpRequestMessage (HttpMethod.Get, formatter.WithExtensionType (extensionType).Build ());
        }

        public HttpRequestMessage GetByCriteria (GetWorkflowsByCriteriaRequest request) {
            var formatter = new GetWorkflowsByCriteriaRouteFormatter ();

            // A null filter is not adapted; it goes to the formatter as an empty string.
            var extensionFilter = request.ExtensionFilter != null ?
                filterExpressionAdapter.Adapt(request.ExtensionFilter) : String.Empty;

            // Unlike item searches, workflows are filtered only by Name. Offset and Size go in as
            // their ToString text.
            var message = new HttpRequestMessage (HttpMethod.Get, formatter.WithName (request.Name)
                .WithOffset (request.Offset.ToString ()).WithSize (request.Size.ToString ())
                .WithCalculateTotalCount (request.CalculateTotalCount).WithSort (request.Sort)
                .WithExtensionType (request.ExtensionType)
                .WithExtensionFilter (extensionFilter)
                .WithIncludeSubclasses (request.IncludeSubclasses)
                .Build ());

            return message;
        }

        public HttpRequestMessage BeginTransitionSession (BeginTransitionSessionRequest session) {
            // The workflow id goes into the route, and the whole session object, workflow
            // included, is also serialized as the body.
            var formatter = new BeginTransitionSessionRouteFormatter (session.Workflow);

            var message = new HttpRequestMessage (HttpMethod.Post, formatter.Build ());

            var contentFormatter = new JsonMediaTypeFormatter ();
            message.Content = new ObjectContent (typeof (BeginTransitionSessionRequest), session, contentFormatter);

            return message;
        }

        /// <summary>
        /// Closing a session sends no body, so the workflow and target in the route are all that
        /// identify the session.
        /// </summary>
        public HttpRequestMessage EndTransitionSession (string workflow, string target) {
            var formatter = new EndTransitionSessionRouteFormatter (workflow, target);

            return new HttpRequestMessage (HttpMethod.Delete, formatter.Build ());
        }
    }
}
