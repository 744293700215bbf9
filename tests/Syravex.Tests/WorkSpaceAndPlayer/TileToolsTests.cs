/*
 * Extends PlayerSession with UI actions that tests need beyond the base session. These are tearing
 * tiles off and back, reading a torn-off tile's top bar, pressing keys in the main window,
 * clicking tree context menus, clearing the live list and reading the client's log. Every action
 * runs on the client's UI thread, either through OnUI, which waits for a result, or through
 * BeginInvoke, which returns at once. Private handlers are reached by reflection. TileToolsTests
 * shares one running session; before each test it opens Entrance in 0,0 and Parking in 1,0, then
 * checks what each user action does to those tiles, to the site's state or to the client's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Xunit;

namespace Syravex.Tests.WorkSpaceAndPlayer
{
    /// <summary>
    /// The running client's tiles as a user works them: torn off and returned, the Show Tile
    /// Toolbar switch and its F4, the tiles' shortcuts, the monitors' menus, a recorded playback's log.
    /// </summary>
    public class TileToolsSession : PlayerSession
    {
        /// <summary>
        /// Single throws unless exactly one open tile is playing a content item with this name.
        /// </summary>
        private IPlayerTile Tile(string camera)
        {
            return Root.Services.Get<IWorkSpaceService>().GetOpenedTiles<IPlayerTile>().Single(t => t.PlayingItem != null && t.PlayingItem.ContentItem.Name == camera);
        }

        /// <summary>Runs the job on the UI thread; the texts of the message boxes it showed (answered).</summary>
        private string[] Told(MethodInvoker job)
        {
            // The job runs asynchronously, so this thread stays free to answer any message box the
            // job opens.
            IAsyncResult done = Shell.BeginInvoke(job);
            List<string> told = new List<string>();
            // Every 200 ms, if the job is still running, the loop checks for a visible modal form
            // other than the main window. It reads that form's texts and presses OK, which lets
            // the blocked job continue.
            while (!done.AsyncWaitHandle.WaitOne(200))
            {
                if (OnUI(() => Application.OpenForms.Cast<Form>().Any(f => f != Shell && f.Visible && f.Modal)))
                {
                    told.AddRange(Dialog());
                    Press("OK");
                }
            }
            // An empty array means the job finished without showing any message box.
            return told.ToArray();
        }

        /// <summary>Tears the camera's tile off (its Tear Off); the message boxes shown.</summary>
        public string[] TearOff(string camera)
        {
            return Told(() => Tile(camera).TearOff());
        }

        /// <summary>Clicks the torn-off tile's Return To Workspace; the message boxes shown.</summary>
        public string[] Return(string camera)
        {
            // The Return To Workspace click handler is private, so reflection calls it with a null
            // sender and empty event arguments. The tile is looked up again for the call.
            return Told(() => Tile(camera).GetType().GetMethod("m_ReturnToTile_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tile(camera), new object[] { null, EventArgs.Empty }));
        }

        /// <summary>The torn-off tile's top bar: whether it shows, its Tools menu's items, its PTZ buttons.</summary>
        public string[] TornOffBar(string camera)
        {
            return OnUI(() =>
            {
                IPlayerTile tile = Tile(camera);
                ExtendedToolBarStrip bar = ((Tile)tile).TopBar;
                // Each Tools item is looked up under "Tools" plus the tile's ID. The result lists
                // the items found, in this fixed order.
                string[] tools = new[] { "Loop Video", "Close Tile", "Tear Off Tile", "Play Live" }.Where(i => bar.GetMenuItem("Tools" + tile.TileID, i) != null).ToArray();
                // This counts the top bar's image buttons whose tooltip is "Show Ptz bar", so "PTZ
                // 0" means the button is gone.
                int ptz = Controls(bar).OfType<NGImageButton>().Count(b => b.ToolTip == "Show Ptz bar");
                return new[] { bar.Visible.ToString(), string.Join(",", tools), "PTZ " + ptz };
            });
        }

        /// <summary>Whether the main window's tile top bar shows.</summary>
        public bool TileTopBarShown()
        {
            return OnUI(() => Shell.TileTopBar.Visible);
        }

        /// <summary>Presses Ctrl and the letter in the main window.</summary>
        public void PressCtrl(Keys letter)
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                // The key is packed into a window message for the main window's handle, and the
                // Ctrl+letter combination is passed as the key data.
                Message key = Message.Create(Shell.Handle, 0x100, (IntPtr)letter, IntPtr.Zero);
                // ProcessCmdKey is protected on Form, so reflection calls it as the window would
                // when the combination is pressed.
                typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Shell, new object[] { key, Keys.Control | letter });
            });
        }

        /// <summary>Presses the key (no modifier) on the main window's tool strip: the window's menu shortcuts first, then the key message.</summary>
        public void PressKey(Keys key)
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                Message down = Message.Create(Shell.ToolBarStrip.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
                // PreProcessMessage gives the window's shortcuts the first chance at the key. Only
                // if none handles it does the message go to the tool strip's protected WndProc.
                if (!Shell.ToolBarStrip.PreProcessMessage(ref down))
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Shell.ToolBarStrip, new object[] { down });
            });
        }

        /// <summary>Clicks the item of the context menu of the node (of the live list, or of the tree's path).</summary>
        public void ClickNodeMenu(string item, params string[] path)
        {
            OnUI(() =>
            {
                // With more than one path element, the node is looked up in the tree by its path.
                // With one element, it is the live list node whose text matches exactly.
                TreeNodeAdv node = path.Length > 1 ? Find(path) : Root.Services.Get<ILiveListViewService>().Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == path[0]);
                NGTree tree = (NGTree)node.TreeView;
                // The right click lands 5 pixels inside the node's left edge at its vertical
                // middle, so the menu is built for that node.
                typeof(NGTree).GetMethod("ShowNodeContextMenu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree,
                    new object[] { new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2, 0) });
                // Raising ItemClicked on the context menu runs the item's handler without a real
                // click. Single throws if no item, or more than one, has the text.
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree.ContextMenuStrip,
                    new object[] { new ToolStripItemClickedEventArgs(tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item)) });
                tree.ContextMenuStrip.Close();
                // OnUI expects a result, so the lambda returns true.
                return true;
            });
        }

        /// <summary>Empties the live list.</summary>
        public void ClearList()
        {
            OnUI(() => { Root.Services.Get<ILiveListViewService>().Clear(); return true; });
        }

        /// <summary>The client's log.</summary>
        public string Log()
        {
            // Every .log file under the client's logs folder is read and the texts are joined.
            // Sharing ReadWrite lets the files be read while the client still holds them open for
            // writing.
            return string.Concat(Directory.GetFiles(Path.Combine(Application.StartupPath, "logs"), "*.log").Select(f =>
            {
                using (StreamReader reader = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return reader.ReadToEnd();
            }));
        }
    }

    public class TileToolsTests : IClassFixture<RunningShell<TileToolsSession>>
    {
        private readonly TileToolsSession m_Shell;

        public TileToolsTests(RunningShell<TileToolsSession> shell)
        {
            // The session is shared by the class, and each test starts with Entrance live in 0,0
            // and Parking live in 1,0.
            m_Shell = shell.Session;
            m_Shell.CloseAllTiles();
            m_Shell.ShowAllCameras();
            PlayerTilesTests.Until(() => m_Shell.List().Contains("Parking"));
            m_Shell.DoubleClickInList("Entrance");
            m_Shell.DoubleClickInList("Parking");
            PlayerTilesTests.Eventually(m_Shell.Tiles, "0,0 Entrance Live Play", "1,0 Parking Live Play");
        }

        [Fact]
        public void ATileTornOffTwiceShowsItsToolsWithoutErrorAndReturnsWithoutItsPtzButton()
        {
            // An empty result means no message box came up while tearing off or returning.
            Assert.Empty(m_Shell.TearOff("Entrance"));
            Assert.Equal(new[] { "True", "Loop Video,Close Tile,Tear Off Tile,Play Live", "PTZ 1" }, m_Shell.TornOffBar("Entrance"));
            Assert.Empty(m_Shell.Return("Entrance"));
            // After the return, the tile's top bar is expected to have no PTZ button.
            Assert.Equal("PTZ 0", m_Shell.TornOffBar("Entrance")[2]);

            // The second tear off must behave like the first, with the same Tools items and the
            // PTZ button back.
            Assert.Empty(m_Shell.TearOff("Entrance"));
            Assert.Equal(new[] { "True", "Loop Video,Close Tile,Tear Off Tile,Play Live", "PTZ 1" }, m_Shell.TornOffBar("Entrance"));
            Assert.Empty(m_Shell.Return("Entrance"));
        }

        [Fact]
        public void ShowTileToolbarHidesAndShowsTheTilesToolBars()
        {
            m_Shell.TearOff("Parking");

            // The View menu switch hides the main window's tile top bar and the torn-off tile's
            // bar, and a second click shows both again.
            m_Shell.ClickMenu(false, "ViewMenuHeader", "Show Tile Toolbar");
            Assert.True(PlayerTilesTests.Until(() => !m_Shell.TileTopBarShown()));
            Assert.Equal("False", m_Shell.TornOffBar("Parking")[0]);

            m_Shell.ClickMenu(false, "ViewMenuHeader", "Show Tile Toolbar");
            Assert.True(PlayerTilesTests.Until(m_Shell.TileTopBarShown));
            Assert.Equal("True", m_Shell.TornOffBar("Parking")[0]);
            // Parking is returned to the workspace at the end of the test.
            m_Shell.Return("Parking");
        }

        [Fact]
        public void F4HidesAndShowsTheTilesToolBar()
        {
            // F4 goes through PressKey, so the window's shortcuts see it before the tool strip
            // does.
            m_Shell.PressKey(Keys.F4);
            Assert.True(PlayerTilesTests.Until(() => !m_Shell.TileTopBarShown()));

            m_Shell.PressKey(Keys.F4);
            Assert.True(PlayerTilesTests.Until(m_Shell.TileTopBarShown));
        }

        [Fact]
        public void CtrlQPlaysTheSelectedLiveTilesLastMinutes()
        {
            m_Shell.SelectTile("Parking");
            // The shortcut needs video in the selected tile, so the test waits for it to load. The
            // result of that wait is not asserted.
            PlayerTilesTests.Until(() => m_Shell.VideoLoaded("Parking"));

            m_Shell.PressCtrl(Keys.Q);

            // Only the selected Parking tile changes to recorded play.
            Assert.Equal(new[] { "0,0 Entrance Live Play", "1,0 Parking Recorded Play" }, PlayerTilesTests.Eventually(m_Shell.Tiles, "0,0 Entrance Live Play", "1,0 Parking Recorded Play"));
        }

        [Fact]
        public void CtrlIOpensTheSelectedTilesFrame()
        {
            // The file may be left from an earlier run, so it is deleted first to keep it from
            // satisfying the wait. File.Delete does nothing when the file is absent.
            string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp0.ini");
            File.Delete(settings);
            m_Shell.SelectTile("Parking");
            PlayerTilesTests.Until(() => m_Shell.VideoLoaded("Parking"));

            m_Shell.PressCtrl(Keys.I);

            // The wait needs both the file and a CameraName line, because the file may appear
            // before its content is written.
            Assert.True(PlayerTilesTests.Until(() => File.Exists(settings) && File.ReadAllText(settings).Contains("CameraName=")));
            Assert.Contains("CameraName=Parking", File.ReadAllLines(settings));
            // The editor the stand-in started for it ends.
            foreach (string process in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
            {
                try
                {
                    string command = File.ReadAllText(process + "/cmdline");
                    // The trailing slash is trimmed so the base folder still matches inside the
                    // command line.
                    if (command.Contains("ImageToolKit_en.exe") && command.Contains(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')))
                        System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
                }
                catch (IOException)
                {
                }
            }
        }

        [Fact]
        public void ClearVideoReachesTheSiteAndRefreshListsTheMonitorsAgain()
        {
            // Reflection reaches the site server's static Sessions.Data and its private
            // MonitorStates dictionary, so the test can set and read a monitor's state directly.
            object data = typeof(SiteServerHost).Assembly.GetTypes().Single(t => t.Name == "Sessions").GetField("Data").GetValue(null);
            System.Collections.IDictionary states = (System.Collections.IDictionary)data.GetType().GetField("MonitorStates", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(data);
            object wallLeft = states[201];
            FieldInfo camera = wallLeft.GetType().GetField("CameraID");
            // The entry under key 201 is given camera 101, so Wall Left has video to clear. Its
            // CameraID field is read again after the clear.
            camera.SetValue(wallLeft, 101);
            m_Shell.Select("Stand-in Site", "Monitors");
            PlayerTilesTests.Until(() => m_Shell.List().Contains("Wall Left"));

            m_Shell.ClickNodeMenu("Clear video", "Wall Left");
            // The clear must reach the site, where it sets that monitor's CameraID to null.
            Assert.True(PlayerTilesTests.Until(() => camera.GetValue(wallLeft) == null));

            // The list is emptied first, so the monitors shown afterwards can only come from the
            // Refresh.
            m_Shell.ClearList();
            m_Shell.ClickNodeMenu("Refresh", "Stand-in Site", "Monitors");
            Assert.Equal(new[] { "Wall Left", "Wall Right" }, PlayerTilesTests.Eventually(m_Shell.List, "Wall Left", "Wall Right"));
        }

        [Fact]
        public void ARecordedPlaybackLogsNoSettingError()
        {
            m_Shell.PlayRecorded("Entrance", new DateTime(2024, 3, 1, 8, 0, 0), new DateTime(2024, 3, 1, 12, 0, 0));
            // Parking's tile is untouched, so the expected list still shows it live.
            PlayerTilesTests.Eventually(m_Shell.Tiles, "0,0 Entrance Recorded Play", "1,0 Parking Live Play");

            // The whole client log must not mention RecentPlaybackMax after a recorded playback.
            Assert.DoesNotContain("RecentPlaybackMax", m_Shell.Log());
        }
    }
}
