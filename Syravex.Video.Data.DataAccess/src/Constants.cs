namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Names shared by the data access classes.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The CallContext slot holding the <see cref="Session"/> of the current logical call.
        /// </summary>
        public const string DatabaseSession = "Syravex.Video.Data.DataAccess.DatabaseSession";
    }
}
