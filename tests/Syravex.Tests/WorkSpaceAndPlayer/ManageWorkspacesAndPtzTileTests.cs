using System;
using System.IO;
using System.Linq;
using Syravex.Tests.Shell;
using Xunit;

namespace Syravex.Tests.WorkSpaceAndPlayer
{
    /// <summary>
    /// A workspace saved with its tiles is loaded from Manage Workspaces after the client's restart.
    /// </summary>
    public class ManageWorkspacesLoadTests
    {
        [Fact]
        public void SavedWorkspaceIsLoadedFromManageWorkspacesAfterARestart()
        {
            string files = Path.Combine(Path.GetTempPath(), "syravex-files-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (RunningShell<PlayerSession> first = RunningShell<PlayerSession>.WithFiles(files))
                {
                    PlayerSession shell = first.Session;
                    shell.ShowAllCameras();
                    PlayerTilesTests.Until(() => shell.List().Contains("Parking"));
                    shell.DropOnCell("Entrance", 0, 0);
                    shell.DropOnCell("Parking", 1, 1);
                    PlayerTilesTests.Eventually(shell.Tiles, "0,0 Entrance Live Play", "1,1 Parking Live Play");
                    shell.ClickMenu(false, "WorkSpacesMenuHeader", "Save workspace");
                    shell.Dialog();
                    shell.Enter("Lobby 3x3");
                    shell.Press("Save");
                    Assert.True(shell.DialogClosed());
                }

                using (RunningShell<PlayerSession> second = RunningShell<PlayerSession>.WithFiles(files))
                {
                    PlayerSession shell = second.Session;
                    shell.ClickMenu(false, "WorkSpacesMenuHeader", "Manage Workspaces");
                    Assert.Equal(new[] { "Lobby 3x3" }, shell.Dialog());
                    shell.Enter("Lobby 3x3");
                    shell.Press("Load");

                    Assert.True(shell.DialogClosed());
                    Assert.Equal(new[] { "0,0 Entrance Live Play", "1,1 Parking Live Play" },
                        PlayerTilesTests.Eventually(shell.Tiles, "0,0 Entrance Live Play", "1,1 Parking Live Play"));
                }
            }
            finally
            {
                if (Directory.Exists(files))
                    Directory.Delete(files, true);
            }
        }
    }
}

namespace Syravex.Tests.WorkSpaceAndPlayer
{
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;

    /// <summary>
    /// The running client's PTZ tile and bar, clicked where the window system delivers a click:
    /// to the innermost shown control at the point.
    /// </summary>
    public class PtzTileSession : PlayerSession
    {
        private IWorkSpaceService WorkSpaces
        {
            get { return Root.Services.Get<IWorkSpaceService>(); }
        }

        /// <summary>The innermost shown control at the screen point.</summary>
        private static Control At(Control window, Point screen)
        {
            Control target = window;
            for (Control child = target; child != null; )
            {
                target = child;
                child = target.Controls.Cast<Control>().FirstOrDefault(c => c.Visible && c.Bounds.Contains(target.PointToClient(screen)));
            }
            return target;
        }

        /// <summary>Presses and lets go the left mouse button on the innermost shown control at the screen point.</summary>
        private static Control LeftClick(Control window, Point screen)
        {
            Control target = At(window, screen);
            Point point = target.PointToClient(screen);
            IntPtr position = (IntPtr)((point.Y << 16) | point.X);
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            wndProc.Invoke(target, new object[] { Message.Create(target.Handle, 0x201, (IntPtr)1, position) });
            wndProc.Invoke(target, new object[] { Message.Create(target.Handle, 0x202, IntPtr.Zero, position) });
            return target;
        }

        /// <summary>Left-clicks the middle of the camera's tile.</summary>
        public void LeftClickTile(string camera)
        {
            OnUI(() =>
            {
                Control tile = (Control)WorkSpaces.GetOpenedTiles<IPlayerTile>().Single(t => t.PlayingItem != null && t.PlayingItem.ContentItem.Name == camera);
                return LeftClick(Shell, tile.PointToScreen(new Point(tile.Width / 2, tile.Height / 2)));
            });
        }

        /// <summary>The camera of the selected tile.</summary>
        public string SelectedCamera()
        {
            return OnUI(() =>
            {
                IPlayerTile tile = WorkSpaces.SelectedTile as IPlayerTile;
                return tile == null || tile.PlayingItem == null ? null : tile.PlayingItem.ContentItem.Name;
            });
        }

        /// <summary>
        /// The text of the control the window system finds in the middle of the image (the
        /// skin's blank image, 16x16) of the PTZ bar's button with the text; with
        /// <paramref name="click"/> it is left-clicked there.
        /// </summary>
        public string PtzBarButtonAt(string text, bool click)
        {
            return OnUI(() =>
            {
                Control bar = Controls(Shell).First(c => c.GetType().Name == "PtzToolBarView" && c.Visible);
                Point screen = Controls(bar).Single(c => c.Text == text).PointToScreen(new Point(8, 8));
                return (click ? LeftClick(Shell, screen) : At(Shell, screen)).Text;
            });
        }

        /// <summary>The items of the PTZ bar's presets menu when it is open (none when it is not).</summary>
        public string[] PresetsMenu()
        {
            return OnUI(() =>
            {
                Control bar = Controls(Shell).First(c => c.GetType().Name == "PtzToolBarView" && c.Visible);
                NGDropDownImageButton presets = (NGDropDownImageButton)bar.GetType().GetProperty("CmbPresets").GetValue(bar, null);
                ToolStripItem[] items = presets.MenuItems.Cast<ToolStripItem>().ToArray();
                return items.Length > 0 && items[0].Owner.Visible ? items.Select(i => i.Text).ToArray() : new string[0];
            });
        }
    }
}

namespace Syravex.Tests.WorkSpaceAndPlayer
{
    /// <summary>A PTZ camera's tile and the PTZ bar in the running client, clicked as a user clicks them.</summary>
    public class PtzTileTests : IClassFixture<RunningShell<PtzTileSession>>
    {
        private readonly PtzTileSession m_Shell;

        public PtzTileTests(RunningShell<PtzTileSession> shell)
        {
            m_Shell = shell.Session;
            m_Shell.CloseAllTiles();
            m_Shell.ShowAllCameras();
            PlayerTilesTests.Until(() => m_Shell.List().Contains("Parking"));
            m_Shell.DoubleClickInList("Parking");
            m_Shell.DoubleClickInList("Entrance");
            PlayerTilesTests.Eventually(m_Shell.Tiles, "0,0 Parking Live Play", "1,0 Entrance Live Play");
            PlayerTilesTests.Until(() => m_Shell.SelectedCamera() == "Entrance");
        }

        [Fact]
        public void ALeftClickSelectsAPtzCamerasTile()
        {
            m_Shell.LeftClickTile("Parking");

            Assert.True(PlayerTilesTests.Until(() => m_Shell.SelectedCamera() == "Parking"));
            Assert.True(PlayerTilesTests.Until(m_Shell.PtzBarVisible));
        }

        [Fact]
        public void ThePtzBarsButtonsTakeTheClickAndAPresetMovesTheCamera()
        {
            m_Shell.LeftClickTile("Parking");
            Assert.True(PlayerTilesTests.Until(m_Shell.PtzBarVisible));

            // The bar lays out its buttons once it shows.
            foreach (string button in new[] { "PTZ Lock", "Camera Menu", "PTZ Presets", "PTZ Patterns", "Auxiliary" })
                Assert.True(PlayerTilesTests.Until(() => m_Shell.PtzBarButtonAt(button, false) == button), button + " is not where its image is");
            Assert.Equal("PTZ Presets", m_Shell.PtzBarButtonAt("PTZ Presets", true));
            Assert.Contains("Lot", m_Shell.PresetsMenu());
            m_Shell.ChoosePreset("Lot");

            Assert.Equal(new[] { "120 -20 2.5" }, PlayerTilesTests.Eventually(() => new[] { m_Shell.PtzPosition("Parking") }, "120 -20 2.5"));
        }
    }
}
