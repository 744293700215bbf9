namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The database servers the data access layer can drive.
    /// </summary>
    public enum ServerTypes
    {
        /// <summary>Microsoft SQL Server, driven through System.Data.SqlClient.</summary>
        SQLServer,

        /// <summary>PostgreSQL, driven through Npgsql (token server type "PostgreSQL").</summary>
        PostgreSQL
    }
}
