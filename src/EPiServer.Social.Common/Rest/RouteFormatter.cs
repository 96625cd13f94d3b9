namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Builds the route of a request, relative to the service's address.
    /// </summary>
    public abstract class RouteFormatter
    {
        /// <summary>
        /// Build a route.
        /// </summary>
        /// <returns>The built route.</returns>
        public abstract string Build();
    }
}
