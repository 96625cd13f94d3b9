namespace EPiServer.Social.Moderation.Rest
{
    /// <summary>
    /// Encapsulates the route format of various public methods.
    /// </summary>
    public static class RouteFormat
    {
        /// <summary>
        /// The route format of the workflow item methods.
        /// </summary>
        public const string Workflowitems = "api/workflowitems";

        /// <summary>
        /// The route format of the workflow methods.
        /// </summary>
        public const string Workflows = "api/workflows";
    }
}
