namespace EPiServer.Social.Moderation.Rest
{
    public static class RouteFormat
    {
        public const string Workflowitems = "api/workflowitems";
        public const string Workflows = "api/workflows";
    }
}
