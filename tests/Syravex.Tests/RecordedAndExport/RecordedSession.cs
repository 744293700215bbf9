using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Video.Modules.Recorded;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Tests.RecordedAndExport
{
    /// <summary>
    /// The running client's recorded mode (032) and exports (004), as a user works them: the
    /// Recorded tab, the video query dialog and the tiles it fills.
    /// </summary>
    public class RecordedSession : PlayerSession
    {
        /// <summary>Clicks the Recorded tab (the mode changes on the mouse-up).</summary>
        public ApplicationMode RecordedMode()
        {
            return OnUI(() =>
            {
                Control tab = Controls(Shell).Single(c => c.GetType().Name == "RecordedTabView");
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(tab, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                return (ApplicationMode)Root.State["ApplicationMode"];
            });
        }

        /// <summary>The texts of the recorded tree's nodes under the node at the path of texts (the top level for none).</summary>
        public string[] RecordedTree(params string[] path)
        {
            return OnUI(() =>
            {
                TreeNodeAdv node = RecordedNode(path);
                IEnumerable<TreeNodeAdv> level = path.Length == 0 ? Root.Services.Get<IRecordedTreeViewService>().Nodes.Cast<TreeNodeAdv>()
                    : node == null ? new TreeNodeAdv[0] : node.Nodes.Cast<TreeNodeAdv>();
                return level.Select(n => n.Text).OrderBy(t => t).ToArray();
            });
        }

        private TreeNodeAdv RecordedNode(string[] path)
        {
            TreeNodeAdv node = null;
            IEnumerable<TreeNodeAdv> level = Root.Services.Get<IRecordedTreeViewService>().Nodes.Cast<TreeNodeAdv>();
            foreach (string text in path)
            {
                node = level.FirstOrDefault(n => n.Text == text);
                if (node == null)
                    return null;
                level = node.Nodes.Cast<TreeNodeAdv>();
            }
            return node;
        }

        /// <summary>Selects the recorded tree's node at the path, as a click on it does.</summary>
        public void SelectRecorded(params string[] path)
        {
            OnUI(() =>
            {
                Root.Services.Get<IRecordedTreeViewService>().Select((NGTreeNode)RecordedNode(path));
                return true;
            });
        }

        /// <summary>The texts of the recorded list (the content of the node selected in the recorded tree).</summary>
        public string[] RecordedList()
        {
            return OnUI(() => Root.Services.Get<IRecordedListViewService>().Nodes.Cast<TreeNodeAdv>().Select(n => n.Text).OrderBy(t => t).ToArray());
        }

        /// <summary>
        /// Double-clicks the camera in the recorded list (the list's window gets the message) once
        /// the list shows it where the click lands; the query dialog it opens is modal, so this
        /// returns as the click is posted.
        /// </summary>
        public void DoubleClickInRecordedList(string name)
        {
            for (int i = 0; i < 100; i++)
            {
                Point point = Point.Empty;
                TreeNodeAdv node = OnUI(() =>
                {
                    TreeNodeAdv shown = Root.Services.Get<IRecordedListViewService>().Nodes.Cast<TreeNodeAdv>().SingleOrDefault(n => n.Text == name);
                    if (shown == null || shown.Bounds.Height == 0)
                        return null;
                    point = new Point(shown.Bounds.X + 5, shown.Bounds.Y + shown.Bounds.Height / 2);
                    return shown.TreeView.GetNodeAtPoint(point) == shown ? shown : null;
                });
                if (node != null)
                {
                    Shell.BeginInvoke((MethodInvoker)delegate
                    {
                        Message message = Message.Create(node.TreeView.Handle, 515, IntPtr.Zero, (IntPtr)((point.Y << 16) | point.X));
                        typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(node.TreeView, new object[] { message });
                    });
                    return;
                }
                Thread.Sleep(100);
            }
            throw new InvalidOperationException(name + " is not shown in the recorded list");
        }

        /// <summary>The frame time the camera's tile shows (its playback position).</summary>
        public DateTime Position(string camera)
        {
            return OnUI(() => WorkSpaceTiles().Single(t => t.PlayingItem != null && t.PlayingItem.ContentItem.Name == camera).CurrentFrameTime);
        }

        private IEnumerable<Syravex.Video.Modules.Infrastructure.Interface.IPlayerTile> WorkSpaceTiles()
        {
            return Root.Services.Get<IWorkSpaceService>().GetOpenedTiles<Syravex.Video.Modules.Infrastructure.Interface.IPlayerTile>();
        }

        /// <summary>
        /// Asks for the camera's recorded video as a double-click on it in the recorded tree or
        /// list does (its display event is the recorded one); the query dialog it opens is
        /// modal, so the request runs after this returns.
        /// </summary>
        public void DisplayRecorded(string cameraID)
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                IReviewCamera camera = Root.Services.Get<ICamerasManagerService>().GetCameraByResourceID(Site.SiteID, cameraID);
                camera.DisplayEventName = "DisplayRecordedCamera";
                camera.Display();
            });
        }

        /// <summary>
        /// Opens the recorded search pane; the sites of its site drop-down: text and whether
        /// checked, then whether the drop-down lets the user choose.
        /// </summary>
        public string[] SearchSites()
        {
            return OnUI(() =>
            {
                Root.WorkItems["RecordedWorkItem"].Commands["ShowSearchPane"].Execute();
                Control view = Controls(Shell).Single(c => c.GetType().Name == "RecordedSearchView");
                var tree = ((IRecordedSearchView)view).Tree;
                return tree.Nodes.Cast<TreeNodeAdv>().Select(n => n.Text + " " + n.Checked).Concat(new[] { "choose " + view.Controls.Find("SitesDropDown", true).Single().Enabled }).ToArray();
            });
        }

        /// <summary>The site is announced removed, then added again (its connection came back).</summary>
        public void SiteRemovedAndAdded()
        {
            OnUI(() =>
            {
                var site = Root.Services.Get<ISitesManagerService>().GetSiteInformation();
                Root.EventTopics["SiteRemoved"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>(site.SiteID), Root, PublicationScope.Global);
                Root.EventTopics["SiteAdded"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewSiteInformation>(site), Root, PublicationScope.Global);
                return true;
            });
        }

        /// <summary>The rows of the recent playbacks list: site and camera columns.</summary>
        public string[] RecentPlaybacks()
        {
            return OnUI(() => Root.WorkItems["RecordedWorkItem"].Services.Get<Syravex.Video.Modules.Recorded.Interfaces.IRecentPlaybackService>()
                .Nodes.Select(n => n.Text + " " + (n.SubItems.Count > 1 ? n.SubItems[1].Text : "")).ToArray());
        }

        private IRecordedQueryTimeView QueryTime()
        {
            Form dialog = Application.OpenForms.Cast<Form>().Last(f => f != Shell && f.Visible && f.Modal);
            return Controls(dialog).OfType<IRecordedQueryTimeView>().Single();
        }

        /// <summary>The size of the open video query dialog's time view (empty when no dialog opens).</summary>
        public Size QueryTimeSize()
        {
            Dialog();
            return OnUI(() => Application.OpenForms.Cast<Form>().Any(f => f != Shell && f.Visible && f.Modal) ? ((Control)QueryTime()).Size : Size.Empty);
        }

        /// <summary>
        /// In the open video query dialog: the start (site time), and the end, given (Manual) or
        /// as a duration in minutes (null end).
        /// </summary>
        public void QueryRange(DateTime start, DateTime? end, int minutes)
        {
            Dialog();
            OnUI(() =>
            {
                IRecordedQueryTimeView view = QueryTime();
                view.SiteTimeZoneBtn.Checked = true;
                view.StartDateTimePicker.Value = start.Date;
                view.StartTimePicker.Value = start;
                if (end.HasValue)
                {
                    view.ManualCheckBox.Checked = true;
                    view.EndDateTimePicker.Value = end.Value.Date;
                    view.EndTimePicker.Value = end.Value;
                }
                else
                {
                    view.DurationStopTime.Checked = true;
                    view.DurationPicker.Value = minutes;
                }
                return true;
            });
        }
        /// <summary>The start the open video query dialog shows (its date and time pickers).</summary>
        public DateTime QueryStart()
        {
            Dialog();
            return OnUI(() =>
            {
                IRecordedQueryTimeView view = QueryTime();
                return view.StartDateTimePicker.Value.Date + view.StartTimePicker.Value.TimeOfDay;
            });
        }

            /// <summary>
        /// Sets the export markers of the camera's tile (as the timeline's markers do) and asks to
        /// export the tile, as its Export button does.
        /// </summary>
        public void ExportTile(string camera, DateTime start, DateTime end)
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                Syravex.Video.Modules.Infrastructure.Interface.IPlayerTile tile = WorkSpaceTiles().Single(t => t.PlayingItem != null && t.PlayingItem.ContentItem.Name == camera);
                ((Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer)tile).StartExportMarker = start;
                ((Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer)tile).EndExportMarker = end;
                Root.EventTopics["ExportEvent"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<Syravex.Video.Modules.Infrastructure.Interface.ITile>(tile), Root, PublicationScope.Global);
            });
        }

        /// <summary>The texts of the rows of the pending exports list.</summary>
        public string[] PendingExports()
        {
            return OnUI(() => Root.Services.Get<IPendingExportsTreeViewService>().Nodes.Cast<TreeNodeAdv>().Select(Row).ToArray());
        }

        /// <summary>The texts of the rows of the export queue (the exports running).</summary>
        public string[] ExportQueue()
        {
            return OnUI(() => Root.Services.Get<IExportQueueService>().Nodes.Cast<TreeNodeAdv>().Select(Row).ToArray());
        }

        private static string Row(TreeNodeAdv node)
        {
            return string.Join(" | ", new[] { node.Text }.Concat(node.SubItems.Cast<TreeNodeAdvSubItem>().Select(s => s.Text)));
        }

        /// <summary>Starts the pending exports (Start all), gives the folder in the dialog that opens and presses its Start.</summary>
        public void StartPendingExports(string folder)
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                Root.EventTopics["StartAllPendingExports"].Fire(this, EventArgs.Empty, Root, PublicationScope.Global);
            });
            Dialog();
            OnUI(() =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().Last(f => f != Shell && f.Visible && f.Modal);
                Controls(dialog).Single(c => c.Name == "textBoxExportFolderPending").Text = folder;
                return true;
            });
            Press("&Start");
        }
    }
}
