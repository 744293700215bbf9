using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Tests.RecordedAndExport;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.InvestigationManagement;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Tests.InvestigationManagement
{
    /// <summary>
    /// The running client's investigation module (026): each member does on the shell's UI thread
    /// what a user does in the investigation pane, or reads what it shows; it plays recorded clips
    /// as the recorded mode does.
    /// </summary>
    public class InvestigationSession : RecordedSession
    {
        private InvestigationModuleController Controller
        {
            get { return ((ControlledWorkItem<InvestigationModuleController>)Root.WorkItems[WorkItemNames.InvestigationWorkItem]).Controller; }
        }

        /// <summary>Clicks the Investigation tab; whether the application is then in investigation mode.</summary>
        public bool ShowInvestigations()
        {
            return OnUI(() =>
            {
                Control tab = Controls(Shell).Single(c => c is InvestigationTabView);
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(tab, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                return (ApplicationMode)Root.State[StateNames.ApplicationMode] == ApplicationMode.InvestigationManagement;
            });
        }

        /// <summary>
        /// The image buttons of the binder toolbar and the attachment strip that do not lie
        /// wholly inside the investigation pane (by accessible name or text).
        /// </summary>
        public string[] ButtonsOutsideThePane()
        {
            return OnUI(() =>
            {
                Control pane = (Control)Controller.WorkItem.SmartParts["InvestigationPaneView"];
                return Controls(Controller.GetUIExtentionStripBar()).Concat(Controls(Controller.GetUIExtentionViewAttachmentStripBar()))
                    .OfType<NGImageButton>()
                    .Where(b => !pane.ClientRectangle.Contains(pane.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))))
                    .Select(b => b.AccessibleName ?? b.Text).ToArray();
            });
        }

        /// <summary>The texts of the investigation pane's sites tree (top level).</summary>
        public string[] Sites()
        {
            return OnUI(() => Root.Services.Get<IInvestigationSitesTreeViewService>().Nodes.Select(n => n.Text).ToArray());
        }

        /// <summary>
        /// The investigation search's site drop-down: each site, whether checked; the sites a
        /// search takes; whether the drop-down lets the user choose.
        /// </summary>
        public string[] SearchSites()
        {
            return OnUI(() =>
            {
                Control view = (Control)Controller.WorkItem.SmartParts["InvestigationSearchView"];
                IInvestigationSearchView search = (IInvestigationSearchView)view;
                return search.Tree.Nodes.Cast<TreeNodeAdv>().Select(n => n.Text + " " + n.Checked)
                    .Concat(new[] { "search " + string.Join(",", search.GetCheckedSites().Select(n => n.Text)), "choose " + Controls(view).Single(c => c.AccessibleName == "m_SitesTreeDropDown").Enabled }).ToArray();
            });
        }

        /// <summary>The investigations the sites tree shows under the site.</summary>
        public string[] Investigations()
        {
            return OnUI(() => Root.Services.Get<IInvestigationSitesTreeViewService>().Nodes.First().Nodes.Cast<TreeNodeAdv>()
                .Where(n => n is InvestigationTreeNode).Select(n => n.Text).OrderBy(t => t).ToArray());
        }
    
        /// <summary>
        /// Presses New (the investigation toolbar's new binder), types the name and description
        /// into the new investigation window and presses its OK; the text of the message box the
        /// window then shows (which is closed, with the window), or null when none came.
        /// </summary>
        public string NewInvestigation(string name, string description)
        {
            Post(() => Controller.WorkItem.Commands["NewInvestigationCommand"].Execute());
            Control view = WaitFor<AddNewInvestigationView>();
            OnUI(() =>
            {
                view.Controls.Find("txtName", true).Single().Text = name;
                view.Controls.Find("txtDescription", true).Single().Text = description;
                Post(() => Click(view.Controls.Find("btnSubmit", true).Single()));
                return true;
            });
            string message = null;
            for (int i = 0; i < 50 && message == null && !view.IsDisposed; i++)
            {
                message = OnUI(() =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is ExtendedMessageBox && f.Visible);
                    if (box == null)
                        return null;
                    string text = string.Join(" ", Controls(box).OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)));
                    box.Close();
                    view.FindForm().Close();
                    return text;
                });
                System.Threading.Thread.Sleep(100);
            }
            return message;
        }

        /// <summary>The names of the site's investigations, as the site itself has them.</summary>
        public string[] OnSite()
        {
            IInvestigationManager manager = (IInvestigationManager)Site.GetObject("6DBDC3EF-DD53-4e50-B5D7-7DA310396CE3");
            return manager.GetAllInvestigations().Cast<IInvestigation>().Select(i => i.Name).OrderBy(n => n).ToArray();
        }

        /// <summary>The name of the investigation now open (the current one), or null.</summary>
        public string Current()
        {
            return OnUI(() =>
            {
                IReviewInvestigation current = Root.State["CurrentInvestigation"] as IReviewInvestigation;
                return current == null ? null : current.Name;
            });
        }

        /// <summary>
        /// Presses Add Attachment, picks File, gives the file, its title and its note and presses
        /// Finish.
        /// </summary>
        public void AddFileAttachment(string path, string title, string note)
        {
            Post(() => Controller.WorkItem.Commands["InvestigationAddAttachmentCommand"].Execute());
            Control add = WaitFor<AddAttachmentView>();
            OnUI(() => ((RadioButton)add.Controls.Find("radioButtonFile", true).Single()).Checked = true);
            Control file = WaitFor<FileAttachmentView>();
            OnUI(() =>
            {
                file.Controls.Find("txtAttachment", true).Single().Text = path;
                file.Controls.Find("txtTitle", true).Single().Text = title;
                file.Controls.Find("txtAnnotation", true).Single().Text = note;
                Post(() => Click(file.Controls.Find("btnFinish", true).Single()));
                return true;
            });
            for (int i = 0; i < 300 && OnUI(() => !add.IsDisposed && add.Visible); i++)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Presses Add Attachment, picks Picture, loads the image file as its browse button does,
        /// types the title and the note and presses Finish.
        /// </summary>
        public void AddImageAttachment(string path, string title, string note)
        {
            Post(() => Controller.WorkItem.Commands["InvestigationAddAttachmentCommand"].Execute());
            Control add = WaitFor<AddAttachmentView>();
            for (int i = 0; i < 300 && !OnUI(() => add.Created); i++)
                System.Threading.Thread.Sleep(100);
            OnUI(() => ((RadioButton)add.Controls.Find("radioButtonPicture", true).Single()).Checked = true);
            ImageAttachmentView image = WaitFor<ImageAttachmentView>();
            OnUI(() =>
            {
                image.Presenter.LoadImage(path);
                image.Controls.Find("txtTitle", true).Single().Text = title;
                image.Controls.Find("txtDescription", true).Single().Text = note;
                Post(() => Click(image.Controls.Find("btnFinish", true).Single()));
                return true;
            });
            for (int i = 0; i < 300 && OnUI(() => !add.IsDisposed && add.Visible); i++)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Presses Add Attachment, picks the currently open videos, moves every one listed to the
        /// right and presses Next; the texts the left list showed. When the attach window is
        /// still open 30 seconds later, its windows (the media unavailable list over it, say) are
        /// closed and this throws.
        /// </summary>
        public string[] AddOpenClips()
        {
            Post(() => Controller.WorkItem.Commands["InvestigationAddAttachmentCommand"].Execute());
            Control add = WaitFor<AddAttachmentView>();
            string[] offered = null;
            Exception failure = null;
            try
            {
                // The window's load shows the video page: the page is picked after it.
                for (int i = 0; i < 300 && !OnUI(() => add.Created); i++)
                    System.Threading.Thread.Sleep(100);
                OnUI(() => ((RadioButton)add.Controls.Find("radioButtonPlayingItem", true).Single()).Checked = true);
                Control open = WaitFor<AddCurrentlyOpenVideosView>();
                offered = OnUI(() =>
                {
                    ListBox left = (ListBox)open.Controls.Find("LeftVideoList", true).Single();
                    string[] texts = left.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    for (int i = 0; i < left.Items.Count; i++)
                        left.SetSelected(i, true);
                    Click(open.Controls.Find("btnAdd", true).Single());
                    Post(() => Click(open.Controls.Find("btnNext", true).Single()));
                    return texts;
                });
                for (int i = 0; i < 300 && OnUI(() => !add.IsDisposed && add.Visible); i++)
                    System.Threading.Thread.Sleep(100);
            }
            catch (Exception ex)
            {
                failure = ex;
            }
            if (OnUI(() => !add.IsDisposed && add.Visible))
                throw new InvalidOperationException("The attach window stayed open; closed: " + string.Join(" / ", CloseDialogs()), failure);
            if (failure != null)
                throw new InvalidOperationException("The attach failed", failure);
            return offered;
        }

        /// <summary>Closes the open dialogs, the topmost first, until no dialog's loop runs; their titles.</summary>
        private string[] CloseDialogs()
        {
            List<string> closed = new List<string>();
            for (int i = 0; i < 100; i++)
            {
                bool open = OnUI(() =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Shell && f.Visible && f.Modal);
                    if (top != null)
                    {
                        closed.Add(top.Text);
                        top.Close();
                    }
                    return top != null || new System.Diagnostics.StackTrace().GetFrames().Any(f => f.GetMethod().Name == "ShowDialog");
                });
                if (!open)
                    break;
                System.Threading.Thread.Sleep(200);
            }
            return closed.ToArray();
        }

        /// <summary>The texts of the investigations list (the open investigation's attachments when one is open).</summary>
        public string[] Listed()
        {
            return OnUI(() => Root.Services.Get<IInvestigationListViewService>().Nodes.Select(n => n.Text).OrderBy(t => t).ToArray());
        }

        /// <summary>Presses Save and gives the comment the save asks for, then OK.</summary>
        public void Save(string comment)
        {
            Post(() => Controller.WorkItem.Commands["SaveInvestigationCommand"].Execute());
            InvestigationAddCommentView view = WaitFor<InvestigationAddCommentView>();
            OnUI(() =>
            {
                view.Comment = comment;
                Control ok = view.Controls.Find("OkButton", true).Single();
                if (!view.ClientRectangle.Contains(view.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle))))
                    throw new InvalidOperationException("The save comment window does not show its OK button.");
                Post(() => Click(ok));
                return true;
            });
        }

        /// <summary>
        /// The site's own record of the investigation: its attachments (name: note, the
        /// attachment's description) and the
        /// comments of its saves, oldest first.
        /// </summary>
        public string[] OnSite(string name)
        {
            IInvestigationManager manager = (IInvestigationManager)Site.GetObject("6DBDC3EF-DD53-4e50-B5D7-7DA310396CE3");
            IInvestigation investigation = manager.GetAllInvestigations().Cast<IInvestigation>().Single(i => i.Name == name);
            return investigation.Attachments.Cast<IInvestigationAttachment>()
                .Select(a => a.Name + ": " + a.Description)
                .Concat(manager.GetRevisionHistory(investigation).Cast<IInvestigationRevision>().Select(r => "saved: " + r.Annotation))
                .ToArray();
        }

        /// <summary>
        /// The site's own record of the investigation's clips: camera, start and end, in the site
        /// time the client shows.
        /// </summary>
        public string[] ClipsOnSite(string name)
        {
            IInvestigationManager manager = (IInvestigationManager)Site.GetObject("6DBDC3EF-DD53-4e50-B5D7-7DA310396CE3");
            IInvestigation investigation = manager.GetAllInvestigations().Cast<IInvestigation>().Single(i => i.Name == name);
            return investigation.Attachments.OfType<IInvestigationVideoAttachment>()
                .Select(a => a.Camera.Name + " " + SiteTimeShown(a.Start).ToString("yyyy-MM-dd HH:mm") + " - " + SiteTimeShown(a.End).ToString("HH:mm"))
                .ToArray();
        }

        /// <summary>
        /// Opens the investigation again from the site: refreshes the site in the sites tree, waits
        /// for the list of the site's investigations and selects the investigation in the tree.
        /// </summary>
        public void Open(string name)
        {
            OnUI(() =>
            {
                IInvestigationSitesTreeViewService tree = Root.Services.Get<IInvestigationSitesTreeViewService>();
                tree.Select(tree.Nodes.First());
                Controller.WorkItem.Commands["RefreshSite"].Execute();
                return true;
            });
            for (int i = 0; i < 300 && !OnUI(() => Root.Services.Get<IInvestigationSitesTreeViewService>().SelectedNode is SiteTreeNode
                && ((SiteTreeNode)Root.Services.Get<IInvestigationSitesTreeViewService>().SelectedNode).LoadingStatus == NodeLoadingStatus.Loaded); i++)
                System.Threading.Thread.Sleep(100);
            for (int i = 0; i < 300 && !Listed().Contains(name); i++)
                System.Threading.Thread.Sleep(100);
            for (int i = 0; i < 300; i++)
            {
                bool selected = OnUI(() =>
                {
                    IInvestigationSitesTreeViewService tree = Root.Services.Get<IInvestigationSitesTreeViewService>();
                    TreeNodeAdv node = tree.Nodes.First().Nodes.Cast<TreeNodeAdv>().FirstOrDefault(n => n.Text == name);
                    if (node == null)
                        return false;
                    tree.Select((NGTreeNode)node);
                    return true;
                });
                if (selected)
                    return;
                System.Threading.Thread.Sleep(100);
            }
            throw new TimeoutException(name + " is not in the sites tree");
        }

        /// <summary>Presses Delete and answers OK to the question it asks.</summary>
        public void Delete()
        {
            Post(() => Controller.WorkItem.Commands["InvestigationDeleteCommand"].Execute());
            ExtendedMessageBox box = WaitFor<ExtendedMessageBox>();
            OnUI(() =>
            {
                box.DialogResult = DialogResult.OK;
                box.Close();
                return true;
            });
        }

        /// <summary>Runs <paramref name="job"/> on the shell's UI thread without waiting for it (it may open a modal window).</summary>
        private void Post(Action job)
        {
            Shell.BeginInvoke(job);
        }

        /// <summary>The first visible <typeparamref name="T"/> in an open window (waits up to 30 seconds).</summary>
        private T WaitFor<T>() where T : Control
        {
            for (int i = 0; i < 300; i++)
            {
                T found = OnUI(() => Application.OpenForms.Cast<Form>().SelectMany(f => new Control[] { f }.Concat(Controls(f))).OfType<T>().FirstOrDefault(c => c.Visible));
                if (found != null)
                    return found;
                System.Threading.Thread.Sleep(100);
            }
            throw new TimeoutException(typeof(T).Name + " did not show");
        }

        /// <summary>Clicks the control, as the mouse does.</summary>
        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }
}
}
