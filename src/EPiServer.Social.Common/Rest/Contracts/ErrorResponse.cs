namespace EPiServer.Social.Common.Rest.Contracts
{
    /// <summary>
    /// The body of an unsuccessful reply from the service.
    /// </summary>
    public class ErrorResponse
    {
        /// <summary>
        /// Gets or sets the service's error code, such as WORKFLOW_NOT_FOUND.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the service's description of the error.
        /// </summary>
        public string Message { get; set; }
    }
}
