/*
 * Drives the running client through PlayerSession and checks what its tiles, menus and hosted
 * services do with the site's cameras. A tile reads as "column,row camera mode state", for example
 * "0,0 Entrance Live Play". PlayerTilesTests share one running shell through the class fixture;
 * each test starts from closed tiles and a camera list that holds "Parking". Until and Eventually
 * poll the UI for about 30 seconds, because every action takes effect asynchronously.
 * WorkspaceFileTests starts the client twice on the same private files folder to check saving,
 * reloading and deleting a workspace. LayoutGridTests drives the layout editor's grid directly
 * through its protected input handlers.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Xunit;

namespace Syravex.Tests.WorkSpaceAndPlayer
{
    /// <summary>
    /// The workspace's tiles (007) and the player (018) in the running client, on the site
    /// stand-in and the renderer stand-in: cameras played in tiles, and what the tile top bar, the
    /// Tools menu and the hosted services do with them.
    /// </summary>
    public class PlayerTilesTests : IClassFixture<RunningShell<PlayerSession>>
    {
        /// <summary>
        /// This is the one session shared by every test in the class, through the fixture.
        /// </summary>
        private readonly PlayerSession m_Shell;

        public PlayerTilesTests(RunningShell<PlayerSession> shell)
        {
            m_Shell = shell.Session;
            // Since the shell is shared, tiles left open by an earlier test are closed first.
            // Otherwise cell positions and the expected tile lists would differ from test to test.
            m_Shell.CloseAllTiles();
            m_Shell.ShowAllCameras();
            // This waits until the camera list has loaded, so the first double-click or drop finds
            // its camera.
            Until(() => m_Shell.List().Contains("Parking"));
        }

        /// <summary>Whether <paramref name="condition"/> came true (within 30 seconds).</summary>
        internal static bool Until(Func<bool> condition)
        {
            // There are at most 300 checks 100 ms apart, which is about 30 seconds. The loop stops
            // as soon as the condition holds.
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(100);
            // The condition is checked once more, so a state reached during the last sleep still
            // counts as true.
            return condition();
        }

        /// <summary>What <paramref name="read"/> gives once it gives <paramref name="expected"/> (or after 30 seconds).</summary>
        internal static T[] Eventually<T>(Func<T[]> read, params T[] expected)
        {
            T[] seen = read();
            // SequenceEqual compares order as well as content, so tiles must appear in the
            // expected order.
            for (int i = 0; i < 300 && !seen.SequenceEqual(expected); i++)
            {
                Thread.Sleep(100);
                seen = read();
            }
            // The last value read is returned even after a timeout. The caller's Assert.Equal then
            // shows what was actually on screen.
            return seen;
        }

        [Fact]
        public void LayoutShowsAndADoubleClickedCameraPlaysLiveInATile()
        {
            // The fixture's client starts with a 2x2 layout of 4 cells.
            Assert.Equal("2x2 4", m_Shell.Layout());

            m_Shell.DoubleClickInList("Entrance");

            // The tile list must contain exactly this one tile, in the first cell.
            Assert.Equal(new[] { "0,0 Entrance Live Play" }, Eventually(m_Shell.Tiles, "0,0 Entrance Live Play"));
            Assert.True(Until(() => m_Shell.VideoLoaded("Entrance")));
        }

        [Fact]
        public void CameraDroppedOnACellPlaysLiveThere()
        {
            // The cell is given as column 1, row 1, and the tile string reports it in the same
            // order.
            m_Shell.DropOnCell("Parking", 1, 1);

            Assert.Equal(new[] { "1,1 Parking Live Play" }, Eventually(m_Shell.Tiles, "1,1 Parking Live Play"));
        }

        [Fact]
        public void PtzCamerasTileShowsThePtzBarAndAPresetChosenThereReachesTheSite()
        {
            m_Shell.DoubleClickInList("Parking");
            // The wait must finish before the PTZ bar is checked, because the bar belongs to the
            // tile that is now playing.
            Eventually(m_Shell.Tiles, "0,0 Parking Live Play");

            Assert.True(Until(m_Shell.PtzBarVisible));
            m_Shell.ChoosePreset("Lot");

            // The position is read back from the site, so the preset must have travelled from the
            // tile's bar to the site.
            Assert.Equal(new[] { "120 -20 2.5" }, Eventually(() => new[] { m_Shell.PtzPosition("Parking") }, "120 -20 2.5"));
        }

        [Fact]
        public void OutputRelayBarSwitchesARelayOfTheSelectedTilesCamera()
        {
            m_Shell.DoubleClickInList("Entrance");
            m_Shell.DoubleClickInList("Parking");
            // The first camera fills cell 0,0 and the second fills cell 1,0. Entrance is then
            // selected so the top bar acts on its relays.
            Eventually(m_Shell.Tiles, "0,0 Entrance Live Play", "1,0 Parking Live Play");
            m_Shell.SelectTile("Entrance");

            m_Shell.ClickTopBarButton("toggle output relays");

            // Dialog returns the texts of the open relay dialog. The relay starts out closed.
            Assert.Contains("Door Strike output relay closed", m_Shell.Dialog());
            m_Shell.Enter("Door Strike");
            m_Shell.Press("open relay");
            // Each press is followed by a wait for the site's relay state, and only then is the
            // next button pressed.
            Assert.True(Until(() => m_Shell.RelayOn("Entrance", "Door Strike")));
            m_Shell.Press("close relay");
            Assert.True(Until(() => !m_Shell.RelayOn("Entrance", "Door Strike")));
            m_Shell.Press("Close");
            // DialogClosed is checked right after Close without polling.
            Assert.True(m_Shell.DialogClosed());
        }

        [Fact]
        public void PlayLiveOfTheToolsMenuSwitchesARecordedPlayerToLive()
        {
            m_Shell.DoubleClickInList("Entrance");
            Eventually(m_Shell.Tiles, "0,0 Entrance Live Play");
            // The four-hour recorded range turns the live tile into a recorded one in the same
            // cell. That change is confirmed before Play Live is used.
            m_Shell.PlayRecorded("Entrance", new DateTime(2024, 3, 1, 8, 0, 0), new DateTime(2024, 3, 1, 12, 0, 0));
            Assert.Equal(new[] { "0,0 Entrance Recorded Play" }, Eventually(m_Shell.Tiles, "0,0 Entrance Recorded Play"));
            m_Shell.SelectTile("Entrance");

            m_Shell.ClickMenu(true, "Tools", "Play Live");

            Assert.Equal(new[] { "0,0 Entrance Live Play" }, Eventually(m_Shell.Tiles, "0,0 Entrance Live Play"));
        }

        [Fact]
        public void PlayLiveTakesATileOutOfItsSyncGroupToShowItsLiveTime()
        {
            m_Shell.DoubleClickInList("Entrance");
            m_Shell.DoubleClickInList("Parking");
            Eventually(m_Shell.Tiles, "0,0 Entrance Live Play", "1,0 Parking Live Play");
            DateTime start = new DateTime(2024, 3, 1, 8, 0, 0);
            m_Shell.PlayRecorded("Entrance", start, start.AddHours(1));
            m_Shell.PlayRecorded("Parking", start, start.AddHours(1));
            Eventually(m_Shell.Tiles, "0,0 Entrance Recorded Play", "1,0 Parking Recorded Play");
            // Both tiles must be playing recorded video before they are synchronized. The test
            // waits until Parking reports a sync group name.
            m_Shell.Synchronize("Entrance", "Parking");
            Assert.True(Until(() => !string.IsNullOrEmpty(m_Shell.SyncGroupAndTime("Parking").Item1)));
            m_Shell.SelectTile("Parking");

            m_Shell.ClickMenu(true, "Tools", "Play Live");

            // Only the selected tile changes. Entrance stays recorded in its sync group.
            Assert.Equal(new[] { "0,0 Entrance Recorded Play", "1,0 Parking Live Play" }, Eventually(m_Shell.Tiles, "0,0 Entrance Recorded Play", "1,0 Parking Live Play"));
            // Item1 is the sync group and Item2 the tile's time. Leaving the group and showing
            // live means an empty group and a time within 5 seconds of the clock.
            Assert.True(Until(() => string.IsNullOrEmpty(m_Shell.SyncGroupAndTime("Parking").Item1)
                && Math.Abs((m_Shell.SyncGroupAndTime("Parking").Item2 - DateTime.Now).TotalSeconds) < 5));
        }

        /// <summary>
        /// The Services module's hosted DisplayLive shows the site's camera in a free panel; a
        /// camera the site does not know gets no task and no tile.
        /// </summary>
        [Fact]
        public void DisplayLiveShowsACameraInAPanelAndRefusesAnUnknownCamera()
        {
            // This connects to the review application service that the client hosts over net.tcp
            // on port 8742, with no transport security.
            ChannelFactory<IReviewApplicationService> factory = new ChannelFactory<IReviewApplicationService>(
                new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://127.0.0.1:8742/ReviewApplication"));
            try
            {
                IReviewApplicationService service = factory.CreateChannel();
                // The service needs a login before it answers, and the site's resource ID comes
                // from the logged-in session.
                service.Login("operator", "operator");
                string site = service.GetLoginSite().ResourceID;

                DisplayLiveTaskInfo task = service.DisplayLive(new CameraID { ResourceID = "102", SiteResourceID = site });
                Assert.NotNull(task);
                // Resource "102" on the login site is expected to play as Parking in the first
                // cell.
                Assert.Equal(new[] { "0,0 Parking Live Play" }, Eventually(m_Shell.Tiles, "0,0 Parking Live Play"));

                // A camera the site does not have is refused before anything is shown or posted.
                Assert.Null(service.DisplayLive(new CameraID { ResourceID = "999", SiteResourceID = site }));
                // The tile list is read once without polling, because an unknown camera must leave
                // the tiles exactly as they were.
                Assert.Equal(new[] { "0,0 Parking Live Play" }, m_Shell.Tiles());

                // A service login hides the client's error messages; the other tests want them.
                service.SetShowErrorMessages(true);
            }
            finally
            {
                // Abort closes the factory without a closing handshake, and it runs even when an
                // assertion failed.
                factory.Abort();
            }
        }

        /// <summary>
        /// The hosted DisplayVideo gives a recorded entry for a camera the site does not know a
        /// null task, as DisplayLive does, and shows nothing.
        /// </summary>
        [Fact]
        public void DisplayVideoGivesAnUnknownRecordedCameraANullTask()
        {
            ChannelFactory<IReviewApplicationService> factory = new ChannelFactory<IReviewApplicationService>(
                new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://127.0.0.1:8742/ReviewApplication"));
            try
            {
                IReviewApplicationService service = factory.CreateChannel();
                service.Login("operator", "operator");
                string site = service.GetLoginSite().ResourceID;
                DateTime start = new DateTime(2024, 3, 1, 8, 0, 0);

                // One recorded entry for the unknown camera is sent to cell 0,0 of the workspace
                // named "Workspace".
                DisplayTaskInfo[] tasks = service.DisplayVideo(new DisplayInfo[] {
                    new DisplayRecordedInfo(new CellInfo(0, 0, null), new CameraID { ResourceID = "999", SiteResourceID = site }, start, start.AddHours(1)) },
                    new ReviewWorkspaceID { ResourceID = "Workspace" });

                // The result keeps one slot per requested entry. The unknown camera's slot is null
                // instead of being dropped.
                Assert.Equal(new DisplayTaskInfo[] { null }, tasks);
                // The tile list is read once without polling, so no tile may have appeared by
                // then.
                Assert.Empty(m_Shell.Tiles());

                service.SetShowErrorMessages(true);
            }
            finally
            {
                factory.Abort();
            }
        }
    }

    /// <summary>
    /// A workspace saved in the client's workspaces file, applied again after the client's
    /// restart, and deleted from the file.
    /// </summary>
    public class WorkspaceFileTests
    {
        [Fact]
        public void WorkspaceIsSavedLoadedAfterARestartAndDeletedInItsFile()
        {
            // A unique folder name keeps this test's client files apart from other runs, and the
            // finally block removes it.
            string files = Path.Combine(Path.GetTempPath(), "syravex-files-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The first client saves the workspace and is disposed at the end of this block.
                // The second client can only see the workspace through the file.
                using (RunningShell<PlayerSession> first = RunningShell<PlayerSession>.WithFiles(files))
                {
                    PlayerSession shell = first.Session;
                    shell.ShowAllCameras();
                    PlayerTilesTests.Until(() => shell.List().Contains("Entrance"));
                    shell.DropOnCell("Entrance", 0, 1);
                    PlayerTilesTests.Eventually(shell.Tiles, "0,1 Entrance Live Play");

                    shell.ClickMenu(false, "WorkSpacesMenuHeader", "Save workspace");
                    // The save dialog is read only to wait for it to open. Its texts are not
                    // checked.
                    shell.Dialog();
                    shell.Enter("Lobby");
                    shell.Press("Save");
                    Assert.True(shell.DialogClosed());
                    // ClientFile can give null while the file does not exist yet, so null is
                    // treated as an empty text while polling.
                    Assert.True(PlayerTilesTests.Until(() => (shell.ClientFile("WorkSpaces.xml") ?? "").Contains("<WorkSpaceName>Lobby</WorkSpaceName>")));
                    Assert.Contains("<Name>Entrance</Name>", shell.ClientFile("WorkSpaces.xml"));
                }

                // This second client uses the same files folder, so it starts with the saved
                // workspace listed but no tiles open.
                using (RunningShell<PlayerSession> second = RunningShell<PlayerSession>.WithFiles(files))
                {
                    PlayerSession shell = second.Session;
                    Assert.Empty(shell.Tiles());
                    // Choosing the saved name from the Workspaces menu restores the tile to cell
                    // 0,1.
                    shell.ClickMenu(false, "WorkSpacesMenuHeader", "Lobby");
                    Assert.Equal(new[] { "0,1 Entrance Live Play" }, PlayerTilesTests.Eventually(shell.Tiles, "0,1 Entrance Live Play"));

                    shell.ClickMenu(false, "WorkSpacesMenuHeader", "Manage Workspaces");
                    Assert.Equal(new[] { "Lobby" }, shell.Dialog());
                    shell.Enter("Lobby");
                    shell.Press("Delete");
                    // The question opens over Manage Workspaces, which Dialog finds open already.
                    Assert.True(PlayerTilesTests.Until(() => shell.Dialog().Contains("Are you sure you want to delete current workspace?")));
                    shell.Press("Yes");
                    // The file is polled until the name is gone, because the delete is written
                    // after the Yes answer is handled.
                    Assert.True(PlayerTilesTests.Until(() => !shell.ClientFile("WorkSpaces.xml").Contains("Lobby")));
                    shell.Press("Cancel");
                    Assert.True(shell.DialogClosed());
                }
            }
            finally
            {
                // Directory.Delete with true removes the client files recursively, but only if the
                // client created the folder.
                if (Directory.Exists(files))
                    Directory.Delete(files, true);
            }
        }
    }
}

namespace Syravex.Tests.WorkSpaceAndPlayer
{
    using System.Drawing;
    using System.Windows.Forms;
    using Syravex.Video.Modules.WorkSpace;

    /// <summary>
    /// The layout editor's grid (007): cells dragged over with the left button and merged with
    /// the Space key, as a user merges them.
    /// </summary>
    public class LayoutGridTests
    {
        /// <summary>
        /// Grid subclasses the configurator only to reach its protected mouse and key handlers.
        /// </summary>
        private class Grid : WorkSpaceLayoutConfigurator
        {
            /// <summary>Drags with the left button from one point to the other, then presses Space.</summary>
            public void DragAndMerge(Point from, Point to)
            {
                // The down, move and up events mimic a left-button drag that selects every cell
                // between the two points.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
                // An empty Message is enough here, because the key comes through the keyData
                // argument.
                Message key = new Message();
                ProcessCmdKey(ref key, Keys.Space);
            }

            /// <summary>Presses Ctrl+Z (undo the last merge).</summary>
            public void Undo()
            {
                Message key = new Message();
                ProcessCmdKey(ref key, Keys.Control | Keys.Z);
            }
        }

        [Fact]
        public void AMergedRowMergedWithTheRowAboveLeavesOneCellAndUndoRestoresThree()
        {
            using (Grid grid = new Grid())
            {
                // The grid starts as 2 by 2, and the MergeCell call leaves 3 cells.
                grid.Init(2, 2);
                grid.MergeCell(1, 0, 1, 2);
                Assert.Equal(3, grid.TotalCellCount);

                // The drag runs from 2 pixels inside the top left corner to 3 pixels inside the
                // bottom right, so every cell is selected. Space then merges them into one.
                grid.DragAndMerge(new Point(2, 2), new Point(grid.Width - 3, grid.Height - 3));

                Assert.Equal(1, grid.TotalCellCount);
                // Undo takes back only the drag merge and returns to the 3 cells left by
                // MergeCell.
                grid.Undo();
                Assert.Equal(3, grid.TotalCellCount);
            }
        }
    }
}
