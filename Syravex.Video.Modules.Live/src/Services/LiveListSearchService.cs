/*
 * Shows Live search results as a multi-column tree in the search pane's center workspace. Init
 * creates the view through the work item, shows it, hands it to the base tree service, then sets
 * up selection, sorting and the Name and Site columns. Each added camera or digital preset is
 * tagged with the event name used to display it live before the base class takes it. Opening a
 * context menu on a node is republished as a global topic for other modules to handle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Live.Constants;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Live.Services
{
    public class LiveListSearchService : BaseTreeViewService, ILiveListSearchService
    {
        #region Fields
        private LiveSearchListView m_View = null;
        #endregion

        public LiveListSearchService() { }

        #region Overrides
        /// <summary>
        /// The view must be created and shown before base.Init receives it. The Name column carries
        /// an ascending sort order and is also given to AutoSortFirstTimeColumn, with
        /// MaintainSortOrder turned on.
        /// </summary>
        protected override void Init()
        {
            this.m_View = base.m_WorkItem.SmartParts.AddNew<LiveSearchListView>();
            base.m_WorkItem.Workspaces[WorkspaceNames.LiveSearchPaneCenterWorkspace].Show(m_View);
            base.Init(this.m_View);

            this.m_View.ShowRootLines = false;
            this.m_View.AllowMouseBasedSelection = true;
            this.m_View.SelectionMode = Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeSelectionMode.MultiSelectAll;
            this.m_View.AllowSelectAllKeyboard = true;
            this.m_View.MaintainSortOrder = true;
            TreeColumnAdv nameTreeColumn = new TreeColumnAdv();
            nameTreeColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("Name");
            nameTreeColumn.Width = 120;
            nameTreeColumn.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            TreeColumnAdv siteTreeColumn = new TreeColumnAdv();
            siteTreeColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("Site");
            siteTreeColumn.Width = 90;
            
            this.m_View.UseBuffer = true;
            this.m_View.FitToWidth = true;
            this.m_View.AutoSortFirstTimeColumn = nameTreeColumn;
            
            this.m_View.Columns.AddRange(new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv[] { nameTreeColumn, siteTreeColumn });
        }

        /// <summary>
        /// Items that are neither cameras nor digital presets keep whatever DisplayEventName they
        /// had. An item matching both interfaces ends with the preset name, because that check runs
        /// second.
        /// </summary>
        protected override void OnDisplayableAdded(IDisplayable item, List<IDisplayable> list)
        {
            if (item is IReviewCamera)
                item.DisplayEventName = "DisplayLiveCamera";
            if (item is IReviewDigitalPreset)
                item.DisplayEventName = "DisplayLiveDigitalPreset";

            base.OnDisplayableAdded(item, list);
        }

        /// <summary>
        /// The node is not handled here. The topic is fired with global scope, so subscribers
        /// outside this work item also receive it.
        /// </summary>
        protected override void OnContextMenuOpening(NGTreeNode node)
        {
            m_WorkItem.EventTopics["LiveListResultsContextMenuOpening"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(node), m_WorkItem, PublicationScope.Global);
        }

        #endregion
    }
}
