/*
 * Lists the current investigation's revisions in a three-column grid. On load the view takes the
 * controller's current investigation, builds a multi-site operation context for that
 * investigation's site, subscribes to the context's result event and then asks the investigation
 * service for the revisions. RevisionsAvailable receives the result, which may arrive on another
 * thread, and adds one row per revision, marshalling onto the UI thread when needed.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;

    /// <summary>
    /// The revision history of the current investigation (time, user, comment), read from its
    /// site when the view loads.
    /// </summary>
    [SmartPart]
    public class RevisionHistoryView : UserControl
    {
        private readonly ListView m_RevisionsListView = new ListView();

        public RevisionHistoryView()
        {
            Name = "RevisionHistoryView";
            m_RevisionsListView.Name = "RevisionsListView";
            m_RevisionsListView.View = View.Details;
            m_RevisionsListView.Dock = DockStyle.Fill;
            // Column widths are in pixels, and the column order must match the order of the three
            // strings each row is built from.
            m_RevisionsListView.Columns.Add(ReviewLocalizationManager.Instance.LocalizeString("TimeStamp"), 180);
            m_RevisionsListView.Columns.Add(ReviewLocalizationManager.Instance.LocalizeString("User"), 150);
            m_RevisionsListView.Columns.Add(ReviewLocalizationManager.Instance.LocalizeString("Comment"), 380);
            Controls.Add(m_RevisionsListView);
        }

        /// <summary>The module's WorkItem, whose controller holds the current investigation.</summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InvestigationModuleController controller = ((ControlledWorkItem<InvestigationModuleController>)WorkItem).Controller;
            IReviewInvestigation investigation = controller.CurrentInvestigation;
            // A one-element site list limits the operation to the site that the investigation
            // belongs to.
            IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { investigation.SiteID });
            // The handler is attached before the request starts, so a result raised during the
            // call itself is not missed.
            context.OnResultAvailable += new MultiSiteResultAvailableEventHandler(RevisionsAvailable);
            controller.InvService.GetInvestigationRevisions(context, investigation);
        }

        private void RevisionsAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            IMultiSiteExecutionResult result = e.Result;
            IList<IReviewInvestigationRevision> revisions = result == null ? null : result.Result as IList<IReviewInvestigationRevision>;
            // A missing result, a result of another type, or a view that is already disposed ends
            // the handler without touching the list.
            if (revisions == null || IsDisposed)
            {
                return;
            }
            MethodInvoker fill = delegate
            {
                foreach (IReviewInvestigationRevision revision in revisions)
                {
                    // The cells are, in column order, the creation time formatted with default
                    // ToString, the user name and the annotation.
                    m_RevisionsListView.Items.Add(new ListViewItem(new string[] { revision.CreationTime.ToString(), revision.UserName, revision.Annotation }));
                }
            };
            // BeginInvoke queues the fill on the UI thread without blocking the caller; the fill
            // runs directly when the event already arrives on that thread.
            if (InvokeRequired) BeginInvoke(fill); else fill();
        }
    }
}
