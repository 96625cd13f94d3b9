using System.Collections.Generic;
using EPiServer.Social.Common.Rest.Contracts;
using Newtonsoft.Json.Linq;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Turns extension data and extension types into what requests carry.
    /// </summary>
    public class ExtensionRequestAdapter
    {
        /// <summary>
        /// Adapts extension data, with its runtime type and the classes that type derives from.
        /// </summary>
        public Extension AdaptToExtensionRequest<TExtension>(TExtension extension)
        {
            var type = extension.GetType();
            var baseTypes = new List<string>();
            for (var t = type.BaseType; t != null && t != typeof(object); t = t.BaseType)
            {
                baseTypes.Add(t.FullName);
            }

            return new Extension
            {
                Type = type.FullName,
                BaseTypes = baseTypes,
                Data = JToken.FromObject(extension)
            };
        }

        /// <summary>
        /// Returns the name under which extensions of type <typeparamref name="TExtension"/> are asked for.
        /// </summary>
        public string AdaptToExtensionType<TExtension>()
        {
            return typeof(TExtension).FullName;
        }
    }
}
