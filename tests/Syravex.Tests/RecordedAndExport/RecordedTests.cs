/*
 * Drives a running client through recorded mode, each test opening its own shell through Start,
 * which switches to recorded mode and checks the mode before handing the shell back. A test asks
 * for a camera's recorded video, either by double-clicking it in the recorded list or with
 * DisplayRecorded, fills the modal query dialog with QueryRange and presses its buttons. Both
 * requests only post work to the UI thread, so the dialog helpers wait for the dialog before
 * touching it. The client updates on its own, so results are polled with Eventually or Until. The
 * last test runs two shells in a row on one files folder to check what the first one saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Xunit;

namespace Syravex.Tests.RecordedAndExport
{
    /// <summary>
    /// The recorded mode (032) in the running client, on the site stand-in and the renderer
    /// stand-in: the video query dialog, the tile it plays in and the recent playbacks. Each test
    /// starts its own client.
    /// </summary>
    public class RecordedTests
    {
        /// <summary>A client started in recorded mode, with its files in <paramref name="files"/> (a new folder for null).</summary>
        private static RunningShell<RecordedSession> Start(string files)
        {
            // With null the default shell is used; otherwise WithFiles points the client at the
            // given folder, which lets a later shell reopen the same files.
            RunningShell<RecordedSession> shell = files == null ? new RunningShell<RecordedSession>() : RunningShell<RecordedSession>.WithFiles(files);
            // RecordedMode clicks the Recorded tab and reads the mode from the root's state, so a
            // tab that did not switch fails here, before the test itself runs.
            Assert.Equal(ApplicationMode.Recorded, shell.Session.RecordedMode());
            return shell;
        }

        [Fact]
        public void RecordedTreeListsTheSiteCamerasAndOneDoubleClickedPlaysInATile()
        {
            using (RunningShell<RecordedSession> shell = Start(null))
            {
                RecordedSession client = shell.Session;
                // The tree fills after the client starts, so it is polled until it shows the
                // expected texts.
                Assert.Equal(new[] { "All Cameras" }, PlayerTilesTests.Eventually(() => client.RecordedTree("Stand-in Site"), "All Cameras"));
                client.SelectRecorded("Stand-in Site", "All Cameras");
                Assert.Equal(new[] { "Entrance", "Inside", "Loading Dock", "Outside", "Parking" },
                    PlayerTilesTests.Eventually(client.RecordedList, "Entrance", "Inside", "Loading Dock", "Outside", "Parking"));
                // The recorded list shows all five cameras, while the tree under the same node
                // shows only these two children.
                Assert.Equal(new[] { "Inside", "Outside" }, PlayerTilesTests.Eventually(() => client.RecordedTree("Stand-in Site", "All Cameras"), "Inside", "Outside"));

                // Only posts the click and returns, because the dialog it opens is modal;
                // QueryRange then waits for that dialog.
                client.DoubleClickInRecordedList("Parking");
                // A null end selects a duration: a start of 08:10 site time and 10 minutes ask for
                // video up to 08:20.
                client.QueryRange(new DateTime(2024, 3, 1, 8, 10, 0), null, 10);
                client.Press("OK");
                Assert.True(client.DialogClosed());
                Assert.Equal(new[] { "0,0 Parking Recorded Play" }, PlayerTilesTests.Eventually(client.Tiles, "0,0 Parking Recorded Play"));
                // The live tree keeps its own groups beside the recorded one.
                Assert.Equal(new[] { "All Cameras", "Monitors" }, client.Tree("Stand-in Site"));
            }
        }

        [Fact]
        public void SoleSiteConnectedAgainStaysCheckedInTheSearchSites()
        {
            using (RunningShell<RecordedSession> shell = Start(null))
            {
                RecordedSession client = shell.Session;
                // The sole site is checked, and "choose False" is the drop-down's Enabled state,
                // which SearchSites appends after the sites.
                Assert.Equal(new[] { "Stand-in Site True", "choose False" }, PlayerTilesTests.Eventually(client.SearchSites, "Stand-in Site True", "choose False"));

                // Fires SiteRemoved and then SiteAdded for the same site; the next assertion
                // checks that the site's check and the drop-down state are unchanged.
                client.SiteRemovedAndAdded();
                Assert.Equal(new[] { "Stand-in Site True", "choose False" }, PlayerTilesTests.Eventually(client.SearchSites, "Stand-in Site True", "choose False"));
            }
        }

        [Fact]
        public void ReversedRangeIsRefused()
        {
            using (RunningShell<RecordedSession> shell = Start(null))
            {
                RecordedSession client = shell.Session;
                DateTime start = new DateTime(2024, 3, 1, 8, 10, 0);
                client.DisplayRecorded("101");
                // Sets a manual end five minutes before the start; because an end is given, the
                // minutes argument of 0 is not used.
                client.QueryRange(start, start.AddMinutes(-5), 0);
                client.Press("OK");

                Assert.Equal(new[] { "invalid stop time: stop time must be bigger than start time." }, client.Dialog());
                // The first OK closes the error message and Cancel closes the query dialog, so no
                // tile may open.
                client.Press("OK");
                client.Press("Cancel");
                Assert.True(client.DialogClosed());
                Assert.Empty(client.Tiles());
            }
        }

        [Fact]
        public void QueryDialogShowsItsTimeViewAndOpensAgainAfterItClosed()
        {
            using (RunningShell<RecordedSession> shell = Start(null))
            {
                RecordedSession client = shell.Session;
                client.DisplayRecorded("102");
                // QueryTimeSize returns Size.Empty when no modal dialog is open, so a positive
                // height means the time view was laid out.
                Size first = client.QueryTimeSize();
                client.Press("Cancel");
                Assert.True(client.DialogClosed());
                // Asserted only after the dialog has been cancelled and closed, so a failure here
                // does not leave the modal dialog open.
                Assert.True(first.Height > 0, "the time view is " + first);

                client.DisplayRecorded("102");
                Assert.NotEqual(Size.Empty, client.QueryTimeSize());
                client.QueryRange(new DateTime(2024, 3, 1, 8, 10, 0), null, 10);
                client.Press("OK");
                Assert.True(client.DialogClosed());
                Assert.Equal(new[] { "0,0 Parking Recorded Play" }, PlayerTilesTests.Eventually(client.Tiles, "0,0 Parking Recorded Play"));
            }
        }

        [Fact]
        public void RangeEditedAndCancelledIsNotShownAgain()
        {
            using (RunningShell<RecordedSession> shell = Start(null))
            {
                RecordedSession client = shell.Session;
                DateTime start = new DateTime(2024, 3, 1, 8, 10, 0);
                client.DisplayRecorded("102");
                client.QueryRange(start, null, 10);
                client.Press("Cancel");
                Assert.True(client.DialogClosed());

                client.DisplayRecorded("102");
                DateTime shown = client.QueryStart();
                client.Press("Cancel");
                Assert.True(client.DialogClosed());
                // Reopening must not show the cancelled 08:10 start, so an edited and cancelled
                // range is not kept.
                Assert.NotEqual(start, shown);
            }
        }

        [Fact]
        public void QueriedRangePlaysInATileAndIsListedInTheRecentPlaybacksAfterARestart()
        {
            // A fresh folder for each run; it is not created here, so the cleanup checks that it
            // exists before deleting it.
            string files = Path.Combine(Path.GetTempPath(), "syravex-recent-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (RunningShell<RecordedSession> shell = Start(files))
                {
                    RecordedSession client = shell.Session;
                    client.DisplayRecorded("102");
                    client.QueryRange(new DateTime(2024, 3, 1, 8, 10, 0), null, 10);
                    client.Press("OK");

                    Assert.True(client.DialogClosed());
                    Assert.Equal(new[] { "0,0 Parking Recorded Play" }, PlayerTilesTests.Eventually(client.Tiles, "0,0 Parking Recorded Play"));
                    DateTime first = client.Position("Parking");
                    // Waits for the position to move past its first reading, which shows the video
                    // is playing and not just opened.
                    Assert.True(PlayerTilesTests.Until(() => client.Position("Parking") > first));
                    string recent = Path.Combine(files, "Review", "RecentPlayback.xml");
                    // Waits until the recent playbacks file mentions Parking before this shell is
                    // disposed, so the restarted client can read it.
                    Assert.True(PlayerTilesTests.Until(() => File.Exists(recent) && File.ReadAllText(recent).Contains("Parking")));
                }
                // A second client on the same folder must list the playback it read from that
                // file, as its site and camera columns.
                using (RunningShell<RecordedSession> shell = RunningShell<RecordedSession>.WithFiles(files))
                    Assert.Equal(new[] { "Stand-in Site Parking" }, PlayerTilesTests.Eventually(shell.Session.RecentPlaybacks, "Stand-in Site Parking"));
            }
            finally
            {
                if (Directory.Exists(files))
                    Directory.Delete(files, true);
            }
        }
    }
}
