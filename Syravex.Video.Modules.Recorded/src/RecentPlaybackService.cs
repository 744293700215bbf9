/*
 * Shows a capped list of recent playbacks in a tab of the shell's bottom workspace. Init builds
 * the wrapper view and its presenter, registers the tab, hands the inner view to the base tree
 * service and sets up five columns sorted on the last one. Insert, Remove and Clear re-post
 * themselves to the tree's UI thread when called from another thread, then keep m_QueuedNodes in
 * step with the tree. Every inserted node is queued, and once both the queue and the node count
 * would pass RecentPlaybackMax, the node Dequeue returns is removed first.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Microsoft.Practices.CompositeUI.SmartParts;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;

using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Recorded.UIEntities;
using Syravex.Video.Modules.Recorded.Interfaces;

namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// Recorded Playback PopulateTree logic placed here
    /// </summary>
	public class RecentPlaybackService : BaseTreeViewService, IRecentPlaybackService
    {
        /// <summary>
        /// The inner recent playback view, taken from the wrapper in Init and handed to base.Init.
        /// </summary>
        RecordedRecentPlaybackView m_View;
        RecordedRecentPlaybackWrapperView m_RecordedRecentPlaybackWrapperView;

        //Used to keep the view in sync when items
        //get removed
        private SynchronizedListEx<NGTreeNode> m_QueuedNodes = new SynchronizedListEx<NGTreeNode>();

        public RecentPlaybackService()
        {

        }

        #region Overriden Methods

        protected override void Init()
        {
            // The wrapper is created as a smart part of the work item under this id and given a
            // new presenter bound to the same WorkItem before its inner view is read.
            m_RecordedRecentPlaybackWrapperView = m_WorkItem.SmartParts.AddNew<RecordedRecentPlaybackWrapperView>("RecentPlaybackWrapperView");
            m_RecordedRecentPlaybackWrapperView.Presenter = new RecordedRecentPlaybackWrapperViewPresenter();
            m_RecordedRecentPlaybackWrapperView.Presenter.WorkItem = WorkItem;

            m_View = m_RecordedRecentPlaybackWrapperView.RecentPlaybackView;

            // The localized title serves both as the tab caption and as the name passed to
            // ShowBottomMainWorkSpace.
            string RIGHT_PANE_WORK_SPACE_TITLE = ReviewLocalizationManager.Instance.LocalizeString("recent playbacks");

            SmartPartInfo spInfo = new SmartPartInfo(RIGHT_PANE_WORK_SPACE_TITLE, RIGHT_PANE_WORK_SPACE_TITLE);

            IShellLayoutViewService shellLayoutViewService = WorkItem.Services.Get<IShellLayoutViewService>();

            // Without the shell layout service no tab is added, but the tree is still set up
            // below.
            if (shellLayoutViewService!=null)
            {
                shellLayoutViewService.AddNewTab(m_RecordedRecentPlaybackWrapperView, RIGHT_PANE_WORK_SPACE_TITLE, "RecentPlaybackTab");
                shellLayoutViewService.ShowBottomMainWorkSpace(RIGHT_PANE_WORK_SPACE_TITLE);
            }

            // m_Tree is only touched after base.Init(m_View), so this call has to stay ahead of
            // the column setup.
            base.Init(m_View);

            m_View.SelectionMode = TreeSelectionMode.Single;
            m_Tree.ShowRootLines = false;

            TreeColumnAdv c1 = new TreeColumnAdv();
            c1.Text = ReviewLocalizationManager.Instance.LocalizeString("Site");
            c1.Width = 340;

            TreeColumnAdv c2 = new TreeColumnAdv();
            c2.Text = ReviewLocalizationManager.Instance.LocalizeString("camera name");
            c2.Width = 200;

            NGCustomTreeColumn c3 = new NGCustomTreeColumn();
            c3.Text = ReviewLocalizationManager.Instance.LocalizeString("start time");
            c3.Width = 340;
            c3.SortOrder = SortOrder.Descending;

            NGCustomTreeColumn c4 = new NGCustomTreeColumn();
            c4.Text = ReviewLocalizationManager.Instance.LocalizeString("end time");
            c4.Width = 340;
            c4.SortOrder = SortOrder.Descending;

            NGCustomTreeColumn c5 = new NGCustomTreeColumn();
            c5.Text = ReviewLocalizationManager.Instance.LocalizeString("viewed on");
            c5.Width = 340;
            c5.SortOrder = SortOrder.Descending;

            // AddRange order fixes the column indexes: Site 0, camera name 1, start time 2, end
            // time 3, viewed on 4.
            m_Tree.Columns.AddRange(new TreeColumnAdv[] { c1, c2, c3, c4, c5 });

            //Auto-Sort on the last column
            m_Tree.AutoSortFirstTimeColumn = c5;

            RecentPlaybackTreeDateComparer comparer = new RecentPlaybackTreeDateComparer();
            // 4 is the index of c5, "viewed on", in the AddRange above; adding or reordering
            // columns means changing this number.
            comparer.ColumnNumber = 4;

            m_Tree.CustomComparer = comparer;
        }

        protected override void OnAfterSelect(Object sender, EventArgs e)
        {

        }

        protected override void OnContextMenuOpening(NGTreeNode node)
        {
            
        }

        public override void Insert(NGTreeNode parent, NGTreeNode child, int index)
        {
            // Off the UI thread the call is re-posted with BeginInvoke and returns at once, so the
            // node is not yet in the tree when the caller resumes.
            if (m_Tree.InvokeRequired)
            {
                GenericEventHandler<NGTreeNode, NGTreeNode, int> method = new GenericEventHandler<NGTreeNode, NGTreeNode, int>(Insert);
                m_Tree.BeginInvoke(method, new object[] { parent, child, index });

                return;
            }

            // Example with RecentPlaybackMax 10: with 10 nodes shown and 10 queued, 10 + 1 > 10
            // holds for both, so one queued node is removed and the count stays at 10 after the
            // insert; with 9 shown nothing is removed.
            int node_count = this.Nodes.Count;
            //If starting to over-flow always remove the last node to make
            //room for the new one to insert at Zero
            if (m_QueuedNodes.Count + 1 > RecentPlaybackMax &&
                node_count + 1 > RecentPlaybackMax)
            {
                NGTreeNode node = m_QueuedNodes.Dequeue();
                // If Dequeue yields null nothing is removed and the list grows by one.
                if (node != null)
                {
                    Remove(node);
                }
            }

            //Insert the node
            base.Insert(null, child, index);

            //Add it at the end always
            m_QueuedNodes.Enqueue(child);
        }

        public override void Remove(NGTreeNode node)
        {
            // Same re-posting as Insert; a Remove called from Insert's eviction already runs on
            // the UI thread and goes straight on.
            if (m_Tree.InvokeRequired)
            {
                GenericEventHandler<NGTreeNode> method = new GenericEventHandler<NGTreeNode>(Remove);
                m_Tree.BeginInvoke(method, new object[] { node });

                return;
            }

            // Dropping the node from the queue as well keeps it from being dequeued later; any
            // exception is logged by its message only and not rethrown.
            try
            {
                m_QueuedNodes.Remove(node);
                base.Remove(node);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
            }
        }

        public override void Clear()
        {
            if (m_Tree.InvokeRequired)
            {
                GenericEventHandler method = new GenericEventHandler(Clear);
                m_Tree.BeginInvoke(method);

                return;
            }

            // The queue is emptied together with the tree so the eviction count starts again from
            // zero.
            m_QueuedNodes.Clear();
            base.Clear();
        }

        #endregion

        #region Public Properties

        private const int RECENTPLAYBACKMIN = 10;
        private const int RECENTPLAYBACKMAX = 50;
        private const int RECENTPLAYBACKDEFAULT = 10;
        public int RecentPlaybackMax
        {
            get 
            {
                // Read from settings on every access, so a changed setting applies to the next
                // Insert. Values below RECENTPLAYBACKMIN are logged and raised to it: a setting of
                // 5 gives 10, while a setting of 30 is returned as is.
                int max = ReviewHelper.Instance.Settings.GetInt("RecentPlaybackMaxNumber");
                if(max < RECENTPLAYBACKMIN) 
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "RecentPlaybackMax cannot be smaller than " + RECENTPLAYBACKMIN.ToString() + ".");
                    max = RECENTPLAYBACKMIN;
                }
                else if (max > RECENTPLAYBACKMAX)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "RecentPlaybackMax cannot be larger than " + RECENTPLAYBACKMAX.ToString() + ".");
                    max = RECENTPLAYBACKMIN;
                }
                return max;
            }
        }

        #endregion
    }
}
