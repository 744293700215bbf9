namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Splits a database connection string into the fields a log class needs to reach the same
    /// database. Made by <see cref="ConnectionParserFactory"/> for the server type.
    /// </summary>
    public interface IConnectionParser
    {
        /// <summary>
        /// Reads the fields of <paramref name="connectionString"/>. Returns false, leaving every
        /// field empty, when the string is null, empty or malformed.
        /// </summary>
        bool Parse(string connectionString);

        /// <summary>The database server (and instance).</summary>
        string Server { get; }

        /// <summary>The database (initial catalog).</summary>
        string Database { get; }

        /// <summary>The SQL login, empty with integrated security.</summary>
        string UserId { get; }

        /// <summary>The SQL login's password.</summary>
        string Password { get; }

        /// <summary>True when the connection signs in with the Windows account.</summary>
        bool IntegratedSecurity { get; }
    }
}
