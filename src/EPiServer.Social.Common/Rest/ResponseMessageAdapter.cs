using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Reads the JSON body of a reply into a contract type.
    /// </summary>
    public class ResponseMessageAdapter
    {
        /// <summary>
        /// Reads the body of <paramref name="httpResponseMessage"/> as <typeparamref name="T"/>; an empty body gives null.
        /// The body is read from its buffer, so a handler and its base may both read it.
        /// </summary>
        public async Task<T> Adapt<T>(HttpResponseMessage httpResponseMessage)
        {
            var body = await httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<T>(body);
        }
    }
}
