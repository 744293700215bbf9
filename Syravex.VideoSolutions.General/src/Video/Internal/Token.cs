using System;
using Syravex.VideoSolutions;

namespace Syravex.Video.Internal
{
    /// <summary>
    /// The token a signed-in identity gets: who it is (user, host, application), its security id
    /// in the site's database, and the database it works on.
    /// </summary>
    [Serializable]
    public class Token : ISecurityToken
    {
        /// <summary>The security id of the services' own identity.</summary>
        public const int SystemSid = 0;

        /// <summary>A token with those values.</summary>
        public Token(string username, string hostName, string applicationName, int sid, string dbConnectionString, string databaseServerType)
        {
            Username = username;
            HostName = hostName;
            ApplicationName = applicationName;
            SID = sid;
            DBConnectionString = dbConnectionString;
            DatabaseServerType = databaseServerType;
        }

        /// <inheritdoc />
        public string Username { get; private set; }

        /// <inheritdoc />
        public string HostName { get; private set; }

        /// <inheritdoc />
        public string ApplicationName { get; private set; }

        /// <summary>The identity's security id in the site's database.</summary>
        public int SID { get; private set; }

        /// <summary>The connection string of the site's database.</summary>
        public string DBConnectionString { get; private set; }

        /// <summary>The kind of database server ("SQL Server").</summary>
        public string DatabaseServerType { get; private set; }
    }
}
