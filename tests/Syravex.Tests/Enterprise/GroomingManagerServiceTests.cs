/*
 * Runs the grooming service end to end against the site database. It clears the audit table,
 * inserts five entries, starts the service with an audit groomer that keeps two, polls until the
 * table shrinks and checks that the two newest survive. The wait is bounded, so a service that
 * never grooms fails on the final assertion rather than hanging.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Enterprise.Services;
using Xunit;

namespace Syravex.Tests.Enterprise
{
    /// <summary>
    /// The grooming service the agent starts loads the groomer plug-ins and runs them: the audit
    /// groomer keeps only the newest entries of the site's audit trail.
    /// </summary>
    public class GroomingManagerServiceTests
    {
        [Fact]
        public void GroomingService_RunsTheAuditGroomerOverTheAuditTrail()
        {
            DataAccessBase site = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            site.CallWriter("DELETE FROM audit", null);
            // generate_series yields n = 1 to 5, giving messages entry 1 to entry 5 in insert
            // order, all stamped with the current UTC time.
            site.CallWriter("INSERT INTO audit (audittime, username, message) SELECT now() at time zone 'utc', 'operator', 'entry ' || n FROM generate_series(1, 5) n", null);

            using (GroomingManagerService service = new GroomingManagerService())
            {
                // The interval is an hour, so the test depends on a grooming pass taking place
                // soon after Initialize rather than after the first interval.
                service.Initialize(new Hashtable
                {
                    { GroomingManagerService.GroomingIntervalKey, 3600 },
                    { GroomingManagerService.ConfiguredGroomersKey, "<ConfiguredGroomers><Audit><Property name=\"Threshold\" value=\"2\" /><Property name=\"ItemsToProcess\" value=\"10\" /></Audit></ConfiguredGroomers>" },
                });
                Stopwatch watch = Stopwatch.StartNew();
                // Polls every 100 ms for at most 20 s; the loop ends quietly either way.
                while (Convert.ToInt32(site.CallGetScalar("SELECT COUNT(*) FROM audit", null)) > 2 && watch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Thread.Sleep(100);
                }
            }

            // Ordered by auditid, the survivors of five entries with a threshold of 2 must be
            // entry 4 and entry 5.
            Assert.Equal(new[] { "entry 4", "entry 5" }, ((string)site.CallGetScalar("SELECT string_agg(message, ',' ORDER BY auditid) FROM audit", null)).Split(','));
        }
    }
}
