using EPiServer.Social.Common.Rest.Contracts;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Turns the extension of a reply back into extension data.
    /// </summary>
    public class ExtensionResponseAdapter
    {
        /// <summary>
        /// Reads the extension's data as <typeparamref name="TExtension"/>.
        /// </summary>
        public TExtension AdaptFromExtensionResponse<TExtension>(Extension extension)
        {
            return extension.Data.ToObject<TExtension>();
        }
    }
}
