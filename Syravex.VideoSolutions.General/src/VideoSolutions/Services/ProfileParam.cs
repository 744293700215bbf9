namespace Syravex.VideoSolutions
{
    /// <summary>The names of the initialization parameters a service's profile carries.</summary>
    public static class ProfileParam
    {
        /// <summary>The session the service was registered in.</summary>
        public const string SessionId = "SessionId";
    }
}
