using System;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Where the service is and the credentials to present to it; the caller registers one instance.
    /// </summary>
    public class ServiceSettings
    {
        /// <summary>
        /// Gets or sets the address of the service.
        /// </summary>
        public Uri Address { get; set; }

        /// <summary>
        /// Gets or sets the client's id.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets the client's secret.
        /// </summary>
        public string ClientSecret { get; set; }
    }
}
