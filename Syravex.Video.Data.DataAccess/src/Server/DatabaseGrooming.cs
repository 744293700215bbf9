/*
 * Deletes expired bookmarks and investigations and trims the audit table, each with a single
 * CallWriter statement whose result is returned to the caller.
 */
using System;
using System.Collections;

using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Removes the site's data that is past its retention.
    /// </summary>
    public class DatabaseGrooming : DataAccessBase, IDatabaseGrooming
    {
        /// <summary>
        /// A groomer working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public DatabaseGrooming(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <inheritdoc/>
        public int GroomBookmarks()
        {
            // Rows expiring exactly at the current time are kept, since the comparison is strict.
            return CallWriter("DELETE FROM bookmarks WHERE expirationtime < @now", Now());
        }

        /// <inheritdoc/>
        public int GroomInvestigations()
        {
            return CallWriter("DELETE FROM investigations WHERE expirationtime < @now", Now());
        }

        /// <inheritdoc/>
        public int GroomAudits(int threshold, int itemsToProcess)
        {
            // An audit row goes when it is older than the retention or when at least threshold
            // newer rows exist; with IDs 1 to 1500 and threshold 1000, IDs 1 to 500 qualify by
            // count, and itemsToProcess caps how many of the oldest qualifying rows go per call.
            return CallWriter(
                "DELETE FROM audit WHERE auditid IN (SELECT a.auditid FROM audit a WHERE " +
                "a.audittime < @oldest OR (SELECT COUNT(*) FROM audit n WHERE n.auditid > a.auditid) >= @threshold " +
                "ORDER BY a.auditid LIMIT @items)",
                new ArrayList
                {
                    new SyravexSqlParameter("@oldest", DateTime.UtcNow.AddDays(-RetentionDays())),
                    new SyravexSqlParameter("@threshold", threshold),
                    new SyravexSqlParameter("@items", itemsToProcess)
                });
        }

        private int RetentionDays()
        {
            // Read on every call; a missing setting converts to 0, which makes the cutoff the
            // current time.
            return Convert.ToInt32(CallGetScalar("SELECT settingvalue FROM auditsettings WHERE settingname = @name",
                new ArrayList { new SyravexSqlParameter("@name", "RetentionTime") }));
        }

        private static IList Now()
        {
            // A fresh list per call, with the time taken in UTC.
            return new ArrayList { new SyravexSqlParameter("@now", DateTime.UtcNow) };
        }
    }
}
