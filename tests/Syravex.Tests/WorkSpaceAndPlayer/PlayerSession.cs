using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Tests.WorkSpaceAndPlayer
{
    /// <summary>
    /// The running client's tiles, as a user works them: the cameras of the live list
    /// double-clicked or dropped on a cell, the tile top bar's buttons, the dialogs and menus they
    /// open; and what the tiles and the site then show.
    /// </summary>
    public class PlayerSession : ShellSession
    {
        private IWorkSpaceService WorkSpaces
        {
            get { return Root.Services.Get<IWorkSpaceService>(); }
        }

        /// <summary>The layout of the active workspace and the number of its cells.</summary>
        public string Layout()
        {
            return OnUI(() => WorkSpaces.ActiveWorkSpace.CurrentWorkSpaceLayout + " " + WorkSpaces.GetLayoutPanels().Count);
        }

        /// <summary>Closes every tile of the active workspace (View > Close All Tiles).</summary>
        public void CloseAllTiles()
        {
            IAsyncResult closing = Shell.BeginInvoke((Func<bool>)(() => { WorkSpaces.CloseAllTiles(); return true; }));
            // A module's background work for a tile being closed (its relays' load, say) can end
            // in the module's error box; the clean-up between tests answers it.
            while (!closing.AsyncWaitHandle.WaitOne(500))
                OnUI(() => { Form box = OpenDialog(); if (box != null) box.Close(); return true; });
            Shell.EndInvoke(closing);
        }

        /// <summary>
        /// The player tiles of the active workspace: "x,y camera mode state" for each, in cell
        /// order.
        /// </summary>
        public string[] Tiles()
        {
            return OnUI(() => WorkSpaces.GetOpenedTiles<IPlayerTile>()
                .Where(t => t.PlayingItem != null && !t.IsTearOff)
                .Select(t =>
                {
                    Cell cell = WorkSpaces.GetTileLocation(t);
                    string mode = t.PlayMode == ContentType.Live ? "Live" : t.PlayMode == ContentType.Recorded ? "Recorded" : t.PlayMode.ToString();
                    return string.Format("{0},{1} {2} {3} {4}", cell.X, cell.Y, t.PlayingItem.ContentItem.Name, mode, t.PlaybackState);
                })
                .OrderBy(s => s).ToArray());
        }

        /// <summary>Shows the cameras of the site's "All Cameras" group in the live list.</summary>
        public void ShowAllCameras()
        {
            Select("Stand-in Site", "All Cameras");
        }

        private TreeNodeAdv ListNode(string name)
        {
            return Root.Services.Get<ILiveListViewService>().Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == name);
        }

        /// <summary>
        /// Double-clicks the camera in the live list (the list's window gets the message), once the
        /// list shows it where the click lands (the list is filled again after a selection in the tree).
        /// </summary>
        public void DoubleClickInList(string name)
        {
            bool clicked = false;
            for (int i = 0; i < 100 && !clicked; i++)
            {
                clicked = OnUI(() =>
                {
                    TreeNodeAdv node = Root.Services.Get<ILiveListViewService>().Nodes.Cast<TreeNodeAdv>().SingleOrDefault(n => n.Text == name);
                    if (node == null || node.Bounds.Height == 0)
                        return false;
                    Point point = new Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2);
                    if (node.TreeView.GetNodeAtPoint(point) != node)
                        return false;
                    Message message = Message.Create(node.TreeView.Handle, 515, IntPtr.Zero, (IntPtr)((point.Y << 16) | point.X));
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(node.TreeView, new object[] { message });
                    return true;
                });
                if (!clicked)
                    Thread.Sleep(100);
            }
            if (!clicked)
                throw new InvalidOperationException(name + " is not shown in the live list");
        }

        /// <summary>
        /// Drops the camera of the live list on the cell, with what the list's drag carries (its
        /// displayable items and content type).
        /// </summary>
        public void DropOnCell(string name, int x, int y)
        {
            OnUI(() =>
            {
                object service = Root.Services.Get<ILiveListViewService>();
                List<IDisplayable> items = new List<IDisplayable>();
                service.GetType().GetMethod("Add", BindingFlags.Instance | BindingFlags.NonPublic, null,
                    new[] { typeof(NGTreeNode), typeof(List<IDisplayable>) }, null).Invoke(service, new object[] { ListNode(name), items });
                DataObject data = new DataObject();
                data.SetData(typeof(List<IDisplayable>), items);
                data.SetData(typeof(ContentType), ContentType.Live);
                Control panel = (Control)WorkSpaces.GetLayoutPanelByCell(new Cell(x, y, WorkSpaces.ActiveWorkSpace.Name));
                Point screen = panel.PointToScreen(new Point(5, 5));
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel,
                    new object[] { new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Copy) });
                return true;
            });
        }

        private IPlayerTile Tile(string camera)
        {
            return WorkSpaces.GetOpenedTiles<IPlayerTile>().Single(t => t.PlayingItem != null && t.PlayingItem.ContentItem.Name == camera);
        }

        /// <summary>Clicks the camera's tile (selects it).</summary>
        public void SelectTile(string camera)
        {
            OnUI(() => { Tile(camera).Select(); return true; });
        }

        /// <summary>Whether the camera's tile showed its first frame.</summary>
        public bool VideoLoaded(string camera)
        {
            return OnUI(() => Tile(camera).VideoLoaded);
        }

        /// <summary>Plays the camera's recording of the range in its tile, as the recorded module asks a player to.</summary>
        public void PlayRecorded(string camera, DateTime start, DateTime end)
        {
            OnUI(() =>
            {
                IPlayerTile tile = Tile(camera);
                tile.PlayRecorded(new ReviewRecordedMediaContent((IReviewCamera)tile.PlayingItem.ContentItem, start, end, false));
                return true;
            });
        }

        /// <summary>Queues the cameras' tiles as a new sync group, as the player's sync menus do.</summary>
        public void Synchronize(params string[] cameras)
        {
            OnUI(() =>
            {
                Root.Services.Get<IPlayerSynchronizationManagerService>().AddToWaitingList(cameras.Select(c => (IPlayer)Tile(c)).ToList());
                return true;
            });
        }

        /// <summary>The sync group of the camera's tile and the time it shows.</summary>
        public Tuple<string, DateTime> SyncGroupAndTime(string camera)
        {
            return OnUI(() => Tuple.Create(Tile(camera).SyncGroupName, Tile(camera).CurrentFrameTime));
        }

        private Control TopBarButton(Func<NGImageButton, bool> which)
        {
            return Controls(Shell.TileTopBar).OfType<NGImageButton>().Single(which);
        }

        /// <summary>
        /// Clicks the tile top bar's button whose tooltip starts with <paramref name="toolTip"/>, once
        /// it is enabled; the click runs after this returns (it may open a dialog).
        /// </summary>
        public void ClickTopBarButton(string toolTip)
        {
            Func<NGImageButton, bool> which = b => b.ToolTip != null && b.ToolTip.StartsWith(toolTip, StringComparison.OrdinalIgnoreCase);
            for (int i = 0; i < 300 && !OnUI(() => TopBarButton(which).Enabled); i++)
                Thread.Sleep(100);
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                Control button = TopBarButton(which);
                MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);
                Raise(button, "OnMouseDown", left);
                Raise(button, "OnClick", EventArgs.Empty);
                Raise(button, "OnMouseUp", left);
            });
        }

        private static void Raise(Control control, string method, EventArgs args)
        {
            MethodInfo raise = control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { args.GetType() }, null)
                ?? typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null);
            raise.Invoke(control, new object[] { args });
        }

        /// <summary>Whether the main PTZ bar is shown.</summary>
        public bool PtzBarVisible()
        {
            return OnUI(() => Controls(Shell).Any(c => c.GetType().Name == "PtzToolBarView" && c.Visible));
        }

        /// <summary>Chooses the preset in the PTZ bar's presets menu.</summary>
        public void ChoosePreset(string name)
        {
            OnUI(() =>
            {
                Control bar = Controls(Shell).First(c => c.GetType().Name == "PtzToolBarView" && c.Visible);
                NGDropDownImageButton presets = (NGDropDownImageButton)bar.GetType().GetProperty("CmbPresets").GetValue(bar, null);
                presets.MenuItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
                return true;
            });
        }

        /// <summary>The position the site gives for the camera's PTZ, "pan tilt zoom".</summary>
        public string PtzPosition(string camera)
        {
            return OnUI(() =>
            {
                IPtzPosition position = Tile(camera).PtzOverlay.PtzManager.Commands.GetPosition();
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", position.Pan, position.Tilt, position.Zoom);
            });
        }

        /// <summary>Whether the site has the camera's output relay on.</summary>
        public bool RelayOn(string camera, string relay)
        {
            return OnUI(() => Root.Services.Get<IOutputRelayService>()
                .GetOutputRelaysFromCamera((IReviewCamera)Tile(camera).PlayingItem.ContentItem).Single(r => r.Name == relay).State);
        }

        /// <summary>Clicks the menu item of a tool strip's menu (header, item text); the click runs after this returns.</summary>
        public void ClickMenu(bool tileTopBar, string header, string item)
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                ExtendedToolBarStrip strip = tileTopBar ? Shell.TileTopBar : Shell.ToolBarStrip;
                ToolStripMenuItem menuItem = (ToolStripMenuItem)strip.GetMenuItem(header, item);
                if (menuItem == null)
                {
                    menuItem = ((ToolStripMenuItem)strip.GetMenuItem(header, "Recent Workspaces")).DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Text == item);
                }
                menuItem.PerformClick();
            });
        }

        private Form OpenDialog()
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Shell && f.Visible && f.Modal);
        }

        /// <summary>
        /// Waits for a dialog (or message box) and gives the texts of its labels and lists.
        /// </summary>
        public string[] Dialog()
        {
            for (int i = 0; i < 300 && !OnUI(() => OpenDialog() != null); i++)
                Thread.Sleep(100);
            return OnUI(() =>
            {
                Form dialog = OpenDialog();
                if (dialog == null)
                    return new string[0];
                List<string> texts = new List<string>();
                foreach (Control control in Controls(dialog))
                {
                    if (control is Label && !string.IsNullOrEmpty(control.Text))
                        texts.Add(control.Text);
                    if (control is ListBox)
                        texts.AddRange(((ListBox)control).Items.Cast<object>().Select(o => o.ToString()));
                    if (control is ListView)
                        texts.AddRange(((ListView)control).Items.Cast<ListViewItem>().Select(o => o.Text + " " + o.SubItems[1].Text));
                }
                return texts.ToArray();
            });
        }

        /// <summary>In the open dialog: types the text in the text box, or selects the list's item.</summary>
        public void Enter(string text)
        {
            OnUI(() =>
            {
                Form dialog = OpenDialog();
                Control box = Controls(dialog).FirstOrDefault(c => c is TextBox);
                if (box != null)
                {
                    box.Text = text;
                    return true;
                }
                ListBox list = Controls(dialog).OfType<ListBox>().FirstOrDefault();
                if (list != null)
                {
                    list.SelectedItem = list.Items.Cast<object>().Single(o => o.ToString() == text);
                    return true;
                }
                ListView view = Controls(dialog).OfType<ListView>().Single();
                view.Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true;
                return true;
            });
        }

        /// <summary>In the open dialog: clicks the button with the text; the click runs after this returns.</summary>
        public void Press(string text)
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                Button button = Controls(OpenDialog()).OfType<Button>().Single(b => b.Text == text && b.Visible);
                typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
            });
        }

        /// <summary>Whether no dialog is open any more (after up to 30 seconds).</summary>
        public bool DialogClosed()
        {
            for (int i = 0; i < 300 && !OnUI(NoDialog); i++)
                Thread.Sleep(100);
            return OnUI(NoDialog);
        }

        /// <summary>
        /// Whether no dialog shows and no dialog's own message loop still runs (a window closed
        /// while one runs does not end the client's loop under Mono).
        /// </summary>
        private bool NoDialog()
        {
            return OpenDialog() == null && !new System.Diagnostics.StackTrace().GetFrames().Any(f => f.GetMethod().Name == "ShowDialog");
        }

        /// <summary>The content of the file of the client's files folder (null when there is none).</summary>
        public string ClientFile(string name)
        {
            string path = Path.Combine(ReviewHelperFolder(), name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        private static string ReviewHelperFolder()
        {
            return Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.ReviewFilesFolder.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
