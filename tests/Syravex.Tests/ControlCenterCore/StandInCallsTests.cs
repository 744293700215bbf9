/*
 * Checks that several control center data calls get answers from the fixture's site: recorders
 * read from the site database, alarm monitor groups, camera tampering states, schedule usage and
 * new device metadata.
 */
using System.Collections.Generic;
using System.Linq;
using Syravex.Tests.DataAccess;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Xunit;

namespace Syravex.Tests.ControlCenterCore
{
    /// <summary>The control center's callers of the calls the site stand-in once refused, each reading what the site holds.</summary>
    public class StandInCallsTests : IClassFixture<ControlCenterSite>
    {
        public StandInCallsTests(ControlCenterSite site)
        {
        }

        [Fact]
        public void RecordersAlarmMonitorGroupsTamperingStatesAndCoverageUsersAreServed()
        {
            DataAccessBase db = new DataAccessBase(PostgreSqlDataPathTests.SiteToken());
            // Recorder 970 is inserted straight into the database, so GetRecorderBusinessObjects
            // has to read it from there. The finally block deletes it even when the assertion
            // fails.
            db.CallWriter("INSERT INTO recorders (recid, recname) VALUES (970, 'Recorder Z')", null);
            try
            {
                Dictionary<int, BusinessObjectRecorder> recorders = new Dictionary<int, BusinessObjectRecorder>();
                BusinessLogicDalManager.Instance.GetRecorderBusinessObjects(recorders);
                Assert.Equal("Recorder Z", recorders[970].Name);
            }
            finally
            {
                db.CallWriter("DELETE FROM recorders WHERE recid = 970", null);
            }

            Dictionary<int, VMAlarmMonitorGroup> groups = null;
            // groups starts as null and is filled through ref. Single expects exactly one group,
            // whose monitors are Wall Left and Wall Right in that order.
            UserManager.Instance.LoadAlarmMonitorGroups(ref groups);
            Assert.Equal(new[] { "Wall Left", "Wall Right" }, groups.Values.Single().Monitors.Select(m => m.Name));

            // Tampering states are keyed by the camera's GUID string.
            Assert.Equal("Tampered", ServicesManager.GetInstance().GetCamerasTamperedState()["CA3E0000-0000-0000-0000-000000000103"]);
            Assert.Contains("Door Forced Response", ScheduleManager.Instance.GetScheduleUsage(1).AllKeys);
            // The site reports no new device metadata, so the list is empty.
            Assert.Empty(BusinessLogicDalManager.Instance.GetNewDevicesMetaData());
        }
    }
}
