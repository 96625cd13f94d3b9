using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace EPiServer.Social.Common.Rest.Contracts
{
    /// <summary>
    /// Extension data as it travels to and from the service, with its type.
    /// </summary>
    public class Extension
    {
        /// <summary>
        /// Gets or sets the full name of the data's type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the full names of the classes the data's type derives from, nearest first.
        /// </summary>
        public List<string> BaseTypes { get; set; }

        /// <summary>
        /// Gets or sets the data as JSON.
        /// </summary>
        public JToken Data { get; set; }
    }
}
