/*
 * Builds the investigation module's toolbars, ties their image buttons to named commands, and
 * handles several of those commands. ExtendMenu drives the setup. It creates the binder strip and
 * two attachment strips and registers them as extension sites on the root work item. When
 * multi-store is supported it also adds a connect-to-site strip. Last, it places an investigation
 * tab on the states bar and the main toolbar. A button click reaches a handler only through the
 * command name given to AddInvoker, and most handlers check CurrentInvestigation and the
 * management privilege for its site before raising an event topic, opening a view or starting a
 * delete.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.VideoSolutions.Business.Client;


namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : WorkItemController
    {

        #region Methods

        /// <summary>
        /// Creates three strips as smart parts of this work item and registers each under a site
        /// name. It then fills them with wrapped buttons by indexing the sites by those same names,
        /// so the registration has to come before the first Add.
        /// </summary>
        private void CreatUIExtentionStripBar()
        {
            // The view and search attachment strips get identical settings and differ only in the
            // site name they are registered under below.
            this.m_ViewAttachmentToolBarStrip = WorkItem.SmartParts.AddNew<ExtendedToolBarStrip>();
            this.m_ViewAttachmentToolBarStrip.BackColor = System.Drawing.Color.Transparent;
            this.m_ViewAttachmentToolBarStrip.LeftMargin = 0;
            this.m_ViewAttachmentToolBarStrip.Name = "AttachmentToolBarStrip";
            this.m_ViewAttachmentToolBarStrip.Space = 5;
            this.m_ViewAttachmentToolBarStrip.YPosition = 0;

            this.m_SearchAttachmentToolBarStrip = WorkItem.SmartParts.AddNew<ExtendedToolBarStrip>();
            this.m_SearchAttachmentToolBarStrip.BackColor = System.Drawing.Color.Transparent;
            this.m_SearchAttachmentToolBarStrip.LeftMargin = 0;
            this.m_SearchAttachmentToolBarStrip.Name = "AttachmentToolBarStrip";
            this.m_SearchAttachmentToolBarStrip.Space = 5;
            this.m_SearchAttachmentToolBarStrip.YPosition = 0;

            // Unlike the attachment strips, the binder strip gets an explicit location, size and
            // tab index, and no spacing between items.
            this.m_InvestigationBinderToolBarStrip = WorkItem.SmartParts.AddNew<ExtendedToolBarStrip>();
            this.m_InvestigationBinderToolBarStrip.BackColor = System.Drawing.Color.Transparent;
            this.m_InvestigationBinderToolBarStrip.LeftMargin = 0;
            this.m_InvestigationBinderToolBarStrip.Location = new System.Drawing.Point(203, 0);
            this.m_InvestigationBinderToolBarStrip.Name = "extendedToolBarStrip1";
            this.m_InvestigationBinderToolBarStrip.AccessibleName = "extendedToolBarStrip1";
            this.m_InvestigationBinderToolBarStrip.Size = new System.Drawing.Size(217, 22);
            this.m_InvestigationBinderToolBarStrip.Space = 0;
            this.m_InvestigationBinderToolBarStrip.TabIndex = 4;
            this.m_InvestigationBinderToolBarStrip.YPosition = 0;

            // Registering on RootWorkItem rather than this work item makes the sites reachable by
            // name from any code that holds the root work item, not just from this controller.
            WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("InvestigationBinderToolBar", this.m_InvestigationBinderToolBarStrip);
            WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("InvestigationBinderViewAttachmentToolBar", this.m_ViewAttachmentToolBarStrip);
            WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("InvestigationBinderSearchAttachmentToolBar", this.m_SearchAttachmentToolBarStrip);

            // Fixes the order of binder toolbar items by header name: new, delete, revision, burn,
            // save. No burn button is created in this method, so that slot is filled only if an
            // item with that header is added to the site.
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderToolBar"].OrderMenuItems((string)null, new string[] { "NewBinderMenuHeader", "DeleteBinderMenuHeader", "RevisionMenuHeader",  "BurnBinderMenuHeader", "SaveBinderMenuHeader" }); 

            //New Investigation button
            this.m_toolBarItemNewBinder = new NGImageButton("AddNewInvestigation.png", "AddNewInvestigation_Hover.png", "AddNewInvestigation_Disabled.png");
            // Text carries the same header name that is passed to the wrapper below and listed in
            // the ordering call above.
            this.m_toolBarItemNewBinder.Text = "NewBinderMenuHeader";
            this.m_toolBarItemNewBinder.AccessibleName = "NewInvestigation";
            this.m_toolBarItemNewBinder.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("New Binder");
            // Each button is wrapped as a header item so the extension site can place and order
            // it. This one local is reused for every wrapper that follows.
            ExtendedToolBarMenuItemWrapper menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_toolBarItemNewBinder, "NewBinderMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderToolBar"].Add(menuItem);
            // AddInvoker hooks the button's Click event to the named command. A click then runs
            // whichever method carries the matching CommandHandler attribute, such as the handlers
            // further down in this class.
            WorkItem.Commands["NewInvestigationCommand"].AddInvoker(this.m_toolBarItemNewBinder, "Click");

            //Delete Investigation button            
            this.m_toolBarItemDeleteBinder = new NGImageButton("DeleteNewInvestigation.png", "DeleteNewInvestigation_Hover.png", "DeleteNewInvestigation_Disabled.png");
            this.m_toolBarItemDeleteBinder.Text = "DeleteBinderMenuHeader";
            this.m_toolBarItemDeleteBinder.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Delete Investigation");
            this.m_toolBarItemDeleteBinder.AccessibleName = "DeleteInvestigation";
            menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_toolBarItemDeleteBinder, "DeleteBinderMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderToolBar"].Add(menuItem);
            WorkItem.Commands["InvestigationDeleteCommand"].AddInvoker(this.m_toolBarItemDeleteBinder, "Click");

            //Revision Investigation button            
            this.m_toolBarItemRevision = new NGImageButton("RevisionHistory.png", "RevisionHistory_Hover.png", "RevisionHistory_Disabled.png");
            this.m_toolBarItemRevision.Text = "RevisionMenuHeader";
            this.m_toolBarItemRevision.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Revision History");
            menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_toolBarItemRevision, "RevisionMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderToolBar"].Add(menuItem);
            WorkItem.Commands["InvestigationHistoryCommand"].AddInvoker(this.m_toolBarItemRevision, "Click");

            //Add Attachment button            
            this.m_toolBarItemViewAddAttachment = new NGImageButton("AddAttachment.png", "AddAttachment_Hover.png", "AddAttachment_Disabled.png");
            // The attachment buttons set no Text. They are identified only by the header name
            // given to the wrapper.
            this.m_toolBarItemViewAddAttachment.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("New Attachment");
            this.m_toolBarItemViewAddAttachment.AccessibleName = "AddAttachmentView";
            menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_toolBarItemViewAddAttachment, "AddAttachmentMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderViewAttachmentToolBar"].Add(menuItem);
            WorkItem.Commands["InvestigationAddAttachmentCommand"].AddInvoker(this.m_toolBarItemViewAddAttachment, "Click");

            //Delete Attachment button            
            this.m_toolBarItemViewDeleteAttachment = new NGImageButton("DeleteAttachment.png", "DeleteAttachment_Hover.png", "DeleteAttachment_Disabled.png");
            this.m_toolBarItemViewDeleteAttachment.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Delete Attachment");
            this.m_toolBarItemViewDeleteAttachment.AccessibleName = "DeleteAttachmentView";
            menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_toolBarItemViewDeleteAttachment, "DeleteAttachmentMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderViewAttachmentToolBar"].Add(menuItem);
            WorkItem.Commands["InvestigationDeleteAttachmentCommand"].AddInvoker(this.m_toolBarItemViewDeleteAttachment, "Click");

            //Add Attachment button            
            this.m_toolBarItemSearchAddAttachment = new NGImageButton("AddAttachment.png", "AddAttachment_Hover.png", "AddAttachment_Disabled.png");
            this.m_toolBarItemSearchAddAttachment.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("New Attachment");
            this.m_toolBarItemSearchAddAttachment.AccessibleName = "AddAttachmentSearch";
            menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_toolBarItemSearchAddAttachment, "AddAttachmentMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderSearchAttachmentToolBar"].Add(menuItem);
            // The view and search strips each get their own add and delete buttons, but both pairs
            // invoke the same two commands. A click on either strip therefore runs the same
            // handler.
            WorkItem.Commands["InvestigationAddAttachmentCommand"].AddInvoker(this.m_toolBarItemSearchAddAttachment, "Click");

            //Delete Attachment button            
            this.m_toolBarItemSearchDeleteAttachment = new NGImageButton("DeleteAttachment.png", "DeleteAttachment_Hover.png", "DeleteAttachment_Disabled.png");
            this.m_toolBarItemSearchDeleteAttachment.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Delete Attachment");
            this.m_toolBarItemSearchDeleteAttachment.AccessibleName = "DeleteAttachmentSearch";
            menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_toolBarItemSearchDeleteAttachment, "DeleteAttachmentMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderSearchAttachmentToolBar"].Add(menuItem);
            WorkItem.Commands["InvestigationDeleteAttachmentCommand"].AddInvoker(this.m_toolBarItemSearchDeleteAttachment, "Click");

            // Every button created so far except New is disabled here and stays that way until
            // other code sets Enabled. Save is created after this statement, so it is not part of
            // this chain.
            this.m_toolBarItemRevision.Enabled =
            this.m_toolBarItemDeleteBinder.Enabled =
            this.m_toolBarItemViewDeleteAttachment.Enabled =
            this.m_toolBarItemViewAddAttachment.Enabled =
            this.m_toolBarItemSearchAddAttachment.Enabled =
            this.m_toolBarItemSearchDeleteAttachment.Enabled = false;

            // Save is added to the binder site last, which matches its last place in the ordering
            // list above.
            m_SaveButton = new NGImageButton("InvestigationSave.png", "InvestigationSave_Hover.png", "InvestigationSave_Disabled.png");
            m_SaveButton.AccessibleName = "SaveInvestigation";
            m_SaveButton.Text = "SaveBinderMenuHeader";
            m_SaveButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Save");
            menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_SaveButton, "SaveBinderMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderToolBar"].Add(menuItem);
            WorkItem.Commands["SaveInvestigationCommand"].AddInvoker(m_SaveButton, "Click");
        }

        /// <summary>
        /// Wraps any control as a header item and adds it to the named site. The name must be one
        /// that was already registered, such as the sites registered in CreatUIExtentionStripBar or
        /// InitConncetToSiteToolBarStrip.
        /// </summary>
        private void AddControlToToolbarStrip(string toolbarStripName, Control control, string headerName)
        {
            ExtendedToolBarMenuItemWrapper menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(control, headerName);
            WorkItem.RootWorkItem.UIExtensionSites[toolbarStripName].Add(menuItem);
        }

        /// <summary>
        /// Fills the connect-to-site strip with 24 by 24 buttons. Add Site is created only when
        /// manual site adding is enabled, while Remove Site and Remove All Sites are always added
        /// and start disabled.
        /// </summary>
        private void AddConnectToSiteToolBar()
        {
            // Must run first, because it creates and registers the site that every button below is
            // added to.
            InitConncetToSiteToolBarStrip();

            if (SitesService.IsEnableAddSiteManually)
            {
                this.m_ToolbarItemAddSite = new NGImageButton("AddSite.png", "AddSite_Hover.png", "AddSite_Disable.png");
                this.m_ToolbarItemAddSite.Size = new System.Drawing.Size(24, 24);
                this.m_ToolbarItemAddSite.Text = "AddSiteMenuHeader";
                this.m_ToolbarItemAddSite.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Add Site");
                ExtendedToolBarMenuItemWrapper menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_ToolbarItemAddSite, "AddSiteMenuHeader");
                WorkItem.RootWorkItem.UIExtensionSites["InvestigationConnectToSiteToolBar"].Add(menuItem);
                WorkItem.Commands["AddSiteCommand"].AddInvoker(this.m_ToolbarItemAddSite, "Click");
            }
            
            this.m_ToolbarItemRemoveSite = new NGImageButton("RemoveSite.png", "RemoveSite_Hover.png", "RemoveSite_Disable.png");
            this.m_ToolbarItemRemoveSite.Size = new System.Drawing.Size(24, 24);
            this.m_ToolbarItemRemoveSite.Text = "RemoveSiteMenuHeader";
            this.m_ToolbarItemRemoveSite.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Remove Site");
            // A new local is needed here because the earlier menuItem is declared inside the if
            // block and is out of scope at this point.
            ExtendedToolBarMenuItemWrapper menuItem1 = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_ToolbarItemRemoveSite, "RemoveSiteMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationConnectToSiteToolBar"].Add(menuItem1);
            WorkItem.Commands["RemoveSiteCommand"].AddInvoker(this.m_ToolbarItemRemoveSite, "Click");
            this.m_ToolbarItemRemoveSite.Enabled = false;

            this.m_ToolbarItemRemoveAllSites = new NGImageButton("RemoveAllSites.png", "RemoveAllSites_Hover.png", "RemoveAllSites_Disable.png");
            this.m_ToolbarItemRemoveAllSites.Size = new System.Drawing.Size(24, 24);
            this.m_ToolbarItemRemoveAllSites.Text = "RemoveSiteMenuHeader";
            this.m_ToolbarItemRemoveAllSites.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Remove All Sites");
            ExtendedToolBarMenuItemWrapper menuItem2 = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(this.m_ToolbarItemRemoveAllSites, "RemoveAllSitesMenuHeader");
            WorkItem.RootWorkItem.UIExtensionSites["InvestigationConnectToSiteToolBar"].Add(menuItem2);
            WorkItem.Commands["RemoveAllSites"].AddInvoker(this.m_ToolbarItemRemoveAllSites, "Click");
            this.m_ToolbarItemRemoveAllSites.Enabled = false;
            
        }
        #endregion

        #region Event Hanlers - Tool bar

        /// <summary>
        /// Returns silently when no investigation is current or the user lacks the management
        /// privilege for that investigation's site. Otherwise it publishes a global save request
        /// carrying the current investigation. The save itself is left to whatever subscribes to
        /// that topic.
        /// </summary>
        [CommandHandler("SaveInvestigationCommand")]
        public void OnSaveInvestigation(object sender, EventArgs e)
        {            
            if (this.CurrentInvestigation == null)
                return;

            if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, this.CurrentInvestigation.SiteID, null)) 
                return;

            WorkItem.EventTopics["InvestigationSaveRequestEvent"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IReviewInvestigation>(CurrentInvestigation), WorkItem, PublicationScope.Global);
        }               

        /// <summary>
        /// The strip getters return the fields as they stand, so they give null if called before
        /// ExtendMenu has created the strips.
        /// </summary>
        public ExtendedToolBarStrip GetUIExtentionStripBar()
        {
            return this.m_InvestigationBinderToolBarStrip;
        }

        public ExtendedToolBarStrip GetUIExtentionViewAttachmentStripBar()
        {
            return this.m_ViewAttachmentToolBarStrip;
        }

        /// <summary>
        /// This strip is created only on the path where ExtendMenu finds multi-store support, so
        /// callers should be ready for it to be unset.
        /// </summary>
        internal ExtendedToolBarStrip GetUIConnectToSiteExtentionStripBar()
        {
            return this.m_ConnectToSiteToolBarStrip;
        }

        public ExtendedToolBarStrip GetUIExtentionSearchAttachmentStripBar()
        {
            return this.m_SearchAttachmentToolBarStrip;
        }

        /// <summary>
        /// Creates and registers the connect-to-site strip. RightToLeft set to Yes lays its items
        /// out from the right edge, and it is offset 20 pixels from the left.
        /// </summary>
        private void InitConncetToSiteToolBarStrip()
        {
            m_ConnectToSiteToolBarStrip = WorkItem.SmartParts.AddNew<ExtendedToolBarStrip>();
            m_ConnectToSiteToolBarStrip.BackColor = System.Drawing.Color.Transparent;
            m_ConnectToSiteToolBarStrip.LeftMargin = 0;
            m_ConnectToSiteToolBarStrip.Left = 20;
            m_ConnectToSiteToolBarStrip.Name = "extendedToolBarStrip4";
            m_ConnectToSiteToolBarStrip.Size = new System.Drawing.Size(217, 22);
            m_ConnectToSiteToolBarStrip.Space = 3;
            m_ConnectToSiteToolBarStrip.YPosition = 0;
            m_ConnectToSiteToolBarStrip.RightToLeft = System.Windows.Forms.RightToLeft.Yes;

            WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("InvestigationConnectToSiteToolBar", m_ConnectToSiteToolBarStrip);
        }

        /// <summary>
        /// Entry point for this module's UI setup: strips first, then the optional site strip, then
        /// the investigation tab view.
        /// </summary>
        private void ExtendMenu()
        {
            CreatUIExtentionStripBar();

            if (SitesService.IsMultiStoreSupported)
            {
                AddConnectToSiteToolBar();
            }           

            m_InvestigationTabView = WorkItem.SmartParts.AddNew<InvestigationTabView>();

            // The tab view is wrapped with a localized "Investigation" header and added to the
            // StatesBarStrip site.
            ExtendedToolBarMenuItemWrapper menuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_InvestigationTabView, ReviewLocalizationManager.Instance.LocalizeString("Investigation"));
            WorkItem.RootWorkItem.UIExtensionSites["StatesBarStrip"].Add(menuItem);

            IShellMainToolBarService mainToolbarService = WorkItem.RootWorkItem.Services.Get<IShellMainToolBarService>();
            // A missing main toolbar service skips only this step; the tab is still on the states
            // bar.
            if (mainToolbarService != null)
            {
                mainToolbarService.AddControl(m_InvestigationTabView);
            }

            // The first module to find ApplicationMode unset claims it. Here that sets
            // investigation management mode and presses the tab, making it the starting view. If a
            // mode is already set, the tab is added but not pressed.
            if (WorkItem.RootWorkItem.State["ApplicationMode"] == null)
            {
                WorkItem.RootWorkItem.State["ApplicationMode"] = ApplicationMode.InvestigationManagment;
                m_InvestigationTabView.Press();
            }
        }

        #endregion

        #region Event Handlers - Commands

        /// <summary>
        /// Forwards the request unchanged as a global AddSiteRequested event, passing the original
        /// args through.
        /// </summary>
        [CommandHandler("AddSiteCommand")]
        public void OnAddSite(object sender, EventArgs args)
        {
            WorkItem.EventTopics["AddSiteRequested"].Fire(this, args, WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Acts only when the selected node is a SiteTreeNode. No selection, or a node of another
        /// type, does nothing.
        /// </summary>
        [CommandHandler("RefreshSite")]
        public void OnRefershSite(object sender, EventArgs args)
        {
            SiteTreeNode treeNode = this.m_InvestigationSitesTreeViewService.SelectedNode as SiteTreeNode;

            if (treeNode != null)
            {
                // Published with WorkItem scope, so unlike the global events in this class it
                // reaches only subscribers within this work item.
                WorkItem.EventTopics["InvestigationSiteRefresh"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(treeNode), WorkItem, PublicationScope.WorkItem);
            }
        }

        /// <summary>
        /// Unlike save, a missing current investigation shows a message box before returning. A
        /// privilege failure still returns silently.
        /// </summary>
        [CommandHandler("InvestigationAddAttachmentCommand")]
        public void OnInvestigationAddAttachment(object sender, EventArgs e)
        {
            if (this.CurrentInvestigation == null)
            {
                System.Windows.Forms.MessageBox.Show("courrent investigation is null");
                return;
            }

            if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, this.CurrentInvestigation.SiteID, null))
                return;

            this.DisplayAddAttachment();
        }

        /// <summary>
        /// Relies on CurrentInvestigation being set when the command fires, since it reads the site
        /// ID from it before anything else.
        /// </summary>
        [CommandHandler("InvestigationHistoryCommand")]
        public void OnInvestigationHistory(object sender, EventArgs e)
        {            
            if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, this.CurrentInvestigation.SiteID, null)) 
                return;

            // The view is added under a fixed smart part id and then shown in a modal,
            // fixed-border window of 742 by 350, centered on its parent, through the
            // auto-disposing modal workspace.
            RevisionHistoryView revisionHistoryView = WorkItem.SmartParts.AddNew<RevisionHistoryView>("RevisionHistoryView");

            ExtendedWindowSmartPartInfo revisionInfo = new ExtendedWindowSmartPartInfo();
            revisionInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("Revision History");
            revisionInfo.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            revisionInfo.Modal = true;
            revisionInfo.MaximizeBox = false;
            revisionInfo.MinimizeBox = false;
            revisionInfo.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            revisionInfo.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            revisionInfo.Width = 742;
            revisionInfo.Height = 350;
            revisionInfo.DockStyle = DockStyle.Fill;
            revisionInfo.AccessibiltyName = "RevisionHistory";

            WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(revisionHistoryView, revisionInfo);
        }


        /// <summary>
        /// Asks for confirmation first. On OK, the service delete runs on a thread-pool thread
        /// through the delegate's BeginInvoke, and the UI is cleared at once without waiting for
        /// that delete to finish.
        /// </summary>
        [CommandHandler("InvestigationDeleteCommand")]
        public void OnInvestigationDeleteRequest(object sender, EventArgs e)
        {
            if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, this.CurrentInvestigation.SiteID, null)) 
                return;

            if (ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Do you really want to delete the investigation?  click ok and all of the linked attachments will be deleted."),  MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The investigation is captured before the shared state is cleared, so the
                // background delete and RemoveInvestigationfromUI both get the one that was
                // current when OK was clicked.
                IReviewInvestigation inv = CurrentInvestigation;
                OnDeleteInvestigationHandler handler = new OnDeleteInvestigationHandler((investigation) => { m_InvService.DeleteInvestigation(investigation); });
                // The handler is passed as the async state, so OnDeleteInvestigationCompleted can
                // reach it through the IAsyncResult. That callback runs on the worker thread, not
                // the UI thread.
                handler.BeginInvoke(inv, new AsyncCallback(OnDeleteInvestigationCompleted), handler);

                // Clears the application-wide current investigation in root state, then the
                // description context and current attachment, and then removes the investigation
                // from the UI, all while the delete may still be running.
                WorkItem.RootWorkItem.State["CurrentInvestigation"] = null;
                this.SetDescriptionContext(null);
                this.SetCurrentAttachment(null);
                RemoveInvestigationfromUI(inv);
            }

        }
        #endregion

    }
}
