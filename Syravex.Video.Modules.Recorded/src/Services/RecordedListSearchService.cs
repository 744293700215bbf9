/*
 * Builds and configures the multi-column result list for the recorded search pane. Init creates
 * the view, shows it in a named workspace and hands it to the base class. It then sets the
 * selection and sorting options and adds the Name and Site columns. Displayable items added later
 * get a display event name chosen by their type. Opening a context menu is republished as a global
 * event topic for other modules to handle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.Collections;

using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded.Services
{
    public class RecordedListSearchService : BaseTreeViewService, IRecordedListSearchService
    {
        #region Members

        /// <summary>
        /// The list control created in Init; it stays null until Init runs.
        /// </summary>
        private RecordedSearchListView m_View;

        #endregion  // Members

        #region Constructor

        public RecordedListSearchService()
        {
        }

        #endregion  // Constructor

        #region Methods

        protected override void Init()
        {
            // The view is created through the work item's smart-part collection and shown in the
            // search pane's center workspace before the base class receives it.
            m_View = m_WorkItem.SmartParts.AddNew<RecordedSearchListView>();
            m_WorkItem.Workspaces["RecordedSearchPaneCenterWorkspace"].Show(m_View);

            base.Init(m_View);

            m_View.ShowRootLines = false;
            m_View.AllowMouseBasedSelection = true;
            // MultiSiblings allows several nodes to be selected together, but only nodes that
            // share a parent.
            m_View.SelectionMode = TreeSelectionMode.MultiSiblings;
            m_View.AllowSelectAllKeyboard = true;
            m_View.MaintainSortOrder = true;

            // Name sorts ascending and is also set as AutoSortFirstTimeColumn below, so with
            // MaintainSortOrder the list first appears ordered by name.
            TreeColumnAdv columnName = new TreeColumnAdv();
            columnName.Text = ReviewLocalizationManager.Instance.LocalizeString("Name");
            columnName.Width = 120;
            columnName.SortOrder = SortOrder.Ascending;

            TreeColumnAdv columnSite = new TreeColumnAdv();
            columnSite.Text = ReviewLocalizationManager.Instance.LocalizeString("Site");
            columnSite.Width = 90;

            m_View.UseBuffer = true;
            m_View.FitToWidth = true;
            m_View.AutoSortFirstTimeColumn = columnName;

            m_View.Columns.AddRange(new TreeColumnAdv[] { columnName, columnSite  });
        }

        protected override void OnDisplayableAdded(IDisplayable item, List<IDisplayable> list)
        {
            // Cameras and digital presets are tagged with the recorded-mode display event names
            // before the base class processes the item; items of any other type keep whatever name
            // they already have.
            if (item != null && item is IReviewCamera)
                item.DisplayEventName = "DisplayRecordedCamera";
            if (item != null && item is IReviewDigitalPreset)
                item.DisplayEventName = "DisplayRecordedDigitalPreset";

            base.OnDisplayableAdded(item, list);
        }

        protected override void OnContextMenuOpening(NGTreeNode node)
        {
            // The node travels in the event args with global scope, so subscribers in any work
            // item, not only this one, can fill the menu.
            m_WorkItem.EventTopics["RecordedListResultsContextMenuOpening"].Fire(this, new  Infrastructure.Interface.EventArgs<NGTreeNode>(node), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        #endregion  // Methods
    }
}
