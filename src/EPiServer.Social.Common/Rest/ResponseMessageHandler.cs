using System.Net.Http;
using System.Threading.Tasks;
using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Base of the handlers that turn the service's replies into results or exceptions.
    /// </summary>
    public abstract class ResponseMessageHandler
    {
        /// <summary>
        /// Reads reply bodies into contract types.
        /// </summary>
        protected readonly ResponseMessageAdapter responseMessageAdapter = new ResponseMessageAdapter();

        /// <summary>
        /// Returns true when the reply's status is not a success.
        /// </summary>
        protected bool WasUnsuccessful(HttpResponseMessage httpResponseMessage)
        {
            return !httpResponseMessage.IsSuccessStatusCode;
        }

        /// <summary>
        /// Throws for an unsuccessful reply, with the service's error code and message when the body holds them.
        /// </summary>
        /// <exception cref="HttpRequestException">Always.</exception>
        public virtual async Task HandleUnsuccessful(HttpResponseMessage httpResponseMessage)
        {
            var error = await responseMessageAdapter.Adapt<ErrorResponse>(httpResponseMessage).ConfigureAwait(false);
            var message = error == null
                ? "The service answered " + (int)httpResponseMessage.StatusCode + " " + httpResponseMessage.ReasonPhrase + "."
                : error.Code + ": " + error.Message;

            throw new HttpRequestException(message, null, httpResponseMessage.StatusCode);
        }
    }
}
