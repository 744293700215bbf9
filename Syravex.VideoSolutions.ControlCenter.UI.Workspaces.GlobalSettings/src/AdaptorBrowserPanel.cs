/*
 * Fills a list view with the non-group nodes found under whatever is selected in the manager's
 * ADAPTORS tree, and writes the list's own selection back to the manager under BROWSER. The
 * manager arrives through Subject, which subscribes to its tree-selection event, so Subject must
 * be set before the list selection can change. On each ADAPTORS change the handler clears the
 * BROWSER selection and the list, walks each selected node depth first through ShowElements2 and
 * ShowElement, updates the title panel, and selects the first item, which reports back through
 * SelectedIndexChanged. Two toolbar items switch the list between large-icon and list view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.Video.Data.TypedDataSet;
using AssemblyStrings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;



namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Lists the devices under the adaptors picked in the ADAPTORS tree, and reports list picks
    /// back to the manager under the BROWSER tree.
    /// </summary>
    public class AdaptorBrowserPanel : ControlCenterUserControl, ISubject, IObserver
    {
        #region Non User Interface Variables
        /// <summary>
        /// Set only by Subject and null until then. browserList_SelectedIndexChanged uses it
        /// without a check.
        /// </summary>
        private AdaptorManager m_adaptorManager;

        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Encapsulated User Interface Components

        private ControlCenterXPToolbar deviceBrowserToolBar;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem1;
        private System.Windows.Forms.ImageList m_toolBarImageList;
        /// <summary>
        /// Each item's Tag holds the DataNode it shows, which is how picks are reported back to the
        /// manager.
        /// </summary>
        private ControlCenterListView browserList;
        private System.Windows.Forms.ImageList m_smallIconList;
        private System.Windows.Forms.ImageList m_largeIconList;
        /// <summary>
        /// The title shows the name of the last adaptor walked, and the subtitle shows the number
        /// of listed items.
        /// </summary>
        private ControlCenterGradientTitlePanel m_gradientLabel;
        /// <summary>
        /// Its checked state mirrors browserList.View, which is kept in step by the two click
        /// handlers.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemIconView;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemListView;

        #endregion

        public AdaptorBrowserPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Localize any labels on the controller
            InitializeLabels();

            barItemIconView.Click += new EventHandler(barItemIconView_Click);
            barItemListView.Click += new EventHandler(barItemListView_Click);
        }

        private void InitializeLabels()
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The three image lists were created with components, so disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AdaptorBrowserPanel));
            this.deviceBrowserToolBar = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterXPToolbar();
            this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.m_toolBarImageList = new System.Windows.Forms.ImageList(this.components);
            this.barItemIconView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemListView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
            this.browserList = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterListView();
            this.m_largeIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_gradientLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterGradientTitlePanel();
            this.SuspendLayout();
            // 
            // deviceBrowserToolBar
            // 
            this.deviceBrowserToolBar.AccessibleDescription = resources.GetString("deviceBrowserToolBar.AccessibleDescription");
            this.deviceBrowserToolBar.AccessibleName = resources.GetString("deviceBrowserToolBar.AccessibleName");
            this.deviceBrowserToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("deviceBrowserToolBar.Anchor")));
            this.deviceBrowserToolBar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(((Syncfusion.Drawing.GradientStyle)(4)), System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(232)), ((System.Byte)(248))), System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(184)), ((System.Byte)(248))));
            this.deviceBrowserToolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceBrowserToolBar.BackgroundImage")));
            this.deviceBrowserToolBar.Bar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(null, "", ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)(81)), null, null);
            this.deviceBrowserToolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("deviceBrowserToolBar.Dock")));
            this.deviceBrowserToolBar.Enabled = ((bool)(resources.GetObject("deviceBrowserToolBar.Enabled")));
            this.deviceBrowserToolBar.Font = ((System.Drawing.Font)(resources.GetObject("deviceBrowserToolBar.Font")));
            this.deviceBrowserToolBar.ForeColor = System.Drawing.Color.White;
            this.deviceBrowserToolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("deviceBrowserToolBar.ImeMode")));
            this.deviceBrowserToolBar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.parentBarItem1});
            this.deviceBrowserToolBar.Location = ((System.Drawing.Point)(resources.GetObject("deviceBrowserToolBar.Location")));
            this.deviceBrowserToolBar.Name = "deviceBrowserToolBar";
            this.deviceBrowserToolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("deviceBrowserToolBar.RightToLeft")));
            this.deviceBrowserToolBar.Size = ((System.Drawing.Size)(resources.GetObject("deviceBrowserToolBar.Size")));
            this.deviceBrowserToolBar.Style = ((Syncfusion.Windows.Forms.VisualStyle)(2));
            this.deviceBrowserToolBar.TabIndex = ((int)(resources.GetObject("deviceBrowserToolBar.TabIndex")));
            this.deviceBrowserToolBar.Text = resources.GetString("deviceBrowserToolBar.Text");
            this.deviceBrowserToolBar.Visible = ((bool)(resources.GetObject("deviceBrowserToolBar.Visible")));
            // 
            // parentBarItem1
            // 
            this.parentBarItem1.CategoryIndex = -1;
            this.parentBarItem1.CloseOnClick = ((bool)(resources.GetObject("parentBarItem1.CloseOnClick")));
            this.parentBarItem1.Enabled = ((bool)(resources.GetObject("parentBarItem1.Enabled")));
            this.parentBarItem1.ID = "View";
            this.parentBarItem1.ImageIndex = ((int)(resources.GetObject("parentBarItem1.ImageIndex")));
            this.parentBarItem1.ImageList = this.m_toolBarImageList;
            this.parentBarItem1.IsRecentlyUsedItem = ((bool)(resources.GetObject("parentBarItem1.IsRecentlyUsedItem")));
            this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemIconView,
            this.barItemListView});
            this.parentBarItem1.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("parentBarItem1.PaintStyle")));
            this.parentBarItem1.ParentStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItemStyle)(resources.GetObject("parentBarItem1.ParentStyle")));
            this.parentBarItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("parentBarItem1.Shortcut")));
            this.parentBarItem1.ShortcutText = resources.GetString("parentBarItem1.ShortcutText");
            this.parentBarItem1.Text = resources.GetString("parentBarItem1.Text");
            this.parentBarItem1.Tooltip = resources.GetString("parentBarItem1.Tooltip");
            this.parentBarItem1.UsePartialMenus = ((bool)(resources.GetObject("parentBarItem1.UsePartialMenus")));
            this.parentBarItem1.Visible = ((bool)(resources.GetObject("parentBarItem1.Visible")));
            // 
            // m_toolBarImageList
            // 
            this.m_toolBarImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_toolBarImageList.ImageSize")));
            this.m_toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_toolBarImageList.ImageStream")));
            this.m_toolBarImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // barItemIconView
            // 
            this.barItemIconView.CategoryIndex = -1;
            this.barItemIconView.Checked = true;
            this.barItemIconView.Enabled = ((bool)(resources.GetObject("barItemIconView.Enabled")));
            this.barItemIconView.ID = "Icon View";
            this.barItemIconView.ImageIndex = ((int)(resources.GetObject("barItemIconView.ImageIndex")));
            this.barItemIconView.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItemIconView.IsRecentlyUsedItem")));
            this.barItemIconView.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItemIconView.PaintStyle")));
            this.barItemIconView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItemIconView.Shortcut")));
            this.barItemIconView.ShortcutText = ((string)(resources.GetObject("barItemIconView.ShortcutText")));
            this.barItemIconView.Text = resources.GetString("barItemIconView.Text");
            this.barItemIconView.Tooltip = resources.GetString("barItemIconView.Tooltip");
            this.barItemIconView.Visible = ((bool)(resources.GetObject("barItemIconView.Visible")));
            // 
            // barItemListView
            // 
            this.barItemListView.CategoryIndex = -1;
            this.barItemListView.Enabled = ((bool)(resources.GetObject("barItemListView.Enabled")));
            this.barItemListView.ID = "List View";
            this.barItemListView.ImageIndex = ((int)(resources.GetObject("barItemListView.ImageIndex")));
            this.barItemListView.IsRecentlyUsedItem = ((bool)(resources.GetObject("barItemListView.IsRecentlyUsedItem")));
            this.barItemListView.PaintStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle)(resources.GetObject("barItemListView.PaintStyle")));
            this.barItemListView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("barItemListView.Shortcut")));
            this.barItemListView.ShortcutText = ((string)(resources.GetObject("barItemListView.ShortcutText")));
            this.barItemListView.Text = resources.GetString("barItemListView.Text");
            this.barItemListView.Tooltip = resources.GetString("barItemListView.Tooltip");
            this.barItemListView.Visible = ((bool)(resources.GetObject("barItemListView.Visible")));
            // 
            // m_smallIconList
            // 
            this.m_smallIconList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_smallIconList.ImageSize")));
            this.m_smallIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconList.ImageStream")));
            this.m_smallIconList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // browserList
            // 
            this.browserList.AccessibleDescription = resources.GetString("browserList.AccessibleDescription");
            this.browserList.AccessibleName = resources.GetString("browserList.AccessibleName");
            this.browserList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("browserList.Alignment")));
            this.browserList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("browserList.Anchor")));
            this.browserList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("browserList.BackgroundImage")));
            this.browserList.blockEvent = false;
            this.browserList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("browserList.Dock")));
            this.browserList.Enabled = ((bool)(resources.GetObject("browserList.Enabled")));
            this.browserList.Font = ((System.Drawing.Font)(resources.GetObject("browserList.Font")));
            this.browserList.HelpID = null;
            this.browserList.HideSelection = false;
            this.browserList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("browserList.ImeMode")));
            this.browserList.LabelWrap = ((bool)(resources.GetObject("browserList.LabelWrap")));
            this.browserList.LargeImageList = this.m_largeIconList;
            this.browserList.Location = ((System.Drawing.Point)(resources.GetObject("browserList.Location")));
            this.browserList.MultiSelect = false;
            this.browserList.Name = "browserList";
            this.browserList.ParentWorkspace = null;
            this.browserList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("browserList.RightToLeft")));
            this.browserList.Size = ((System.Drawing.Size)(resources.GetObject("browserList.Size")));
            this.browserList.SmallImageList = this.m_smallIconList;
            this.browserList.TabIndex = ((int)(resources.GetObject("browserList.TabIndex")));
            this.browserList.Text = resources.GetString("browserList.Text");
            this.browserList.Visible = ((bool)(resources.GetObject("browserList.Visible")));
            this.browserList.SelectedIndexChanged += new System.EventHandler(this.browserList_SelectedIndexChanged);
            // 
            // m_largeIconList
            // 
            this.m_largeIconList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_largeIconList.ImageSize")));
            this.m_largeIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconList.ImageStream")));
            this.m_largeIconList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_gradientLabel
            // 
            this.m_gradientLabel.AccessibleDescription = resources.GetString("gradientLabel1.AccessibleDescription");
            this.m_gradientLabel.AccessibleName = resources.GetString("gradientLabel1.AccessibleName");
            this.m_gradientLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gradientLabel1.Anchor")));
            this.m_gradientLabel.AutoScroll = ((bool)(resources.GetObject("gradientLabel1.AutoScroll")));
            this.m_gradientLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("gradientLabel1.AutoScrollMargin")));
            this.m_gradientLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("gradientLabel1.AutoScrollMinSize")));
            this.m_gradientLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gradientLabel1.BackgroundImage")));
            this.m_gradientLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gradientLabel1.Dock")));
            this.m_gradientLabel.Enabled = ((bool)(resources.GetObject("gradientLabel1.Enabled")));
            this.m_gradientLabel.Font = ((System.Drawing.Font)(resources.GetObject("gradientLabel1.Font")));
            this.m_gradientLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gradientLabel1.ImeMode")));
            this.m_gradientLabel.Location = ((System.Drawing.Point)(resources.GetObject("gradientLabel1.Location")));
            this.m_gradientLabel.Name = "gradientLabel1";
            this.m_gradientLabel.OnlyTitle = false;
            this.m_gradientLabel.PanelIcon = ((System.Drawing.Image)(resources.GetObject("gradientLabel1.PanelIcon")));
            this.m_gradientLabel.PanelSubTitle = "";
            this.m_gradientLabel.PanelTitle = "";
            this.m_gradientLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gradientLabel1.RightToLeft")));
            this.m_gradientLabel.Size = ((System.Drawing.Size)(resources.GetObject("gradientLabel1.Size")));
            this.m_gradientLabel.TabIndex = ((int)(resources.GetObject("gradientLabel1.TabIndex")));
            this.m_gradientLabel.Visible = ((bool)(resources.GetObject("gradientLabel1.Visible")));
            // 
            // AdaptorBrowserPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.browserList);
            this.Controls.Add(this.deviceBrowserToolBar);
            this.Controls.Add(this.m_gradientLabel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "AdaptorBrowserPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// Write-only, so the panel gives no way to read the manager back.
        /// </summary>
        public ISubject Subject
        {
            set
            {
                // The cast throws if the subject is not an AdaptorManager. Each set adds one more
                // handler, so setting it twice refreshes the list twice per tree change.
                m_adaptorManager = (AdaptorManager)value;
                m_adaptorManager.TreeSelectionChangedEvent += new Syravex.VideoSolutions.ControlCenter.Core.Subject.TreeSelectionChangedEventHandler(m_adaptorManager_TreeSelectionChangedEvent);
            }
        }
        #endregion

        #region Private Methods

        private void ShowElement(DataNode element)
        {
            // The item is built before the duplicate scan, so a duplicate is simply dropped and
            // never added.
            ListViewItem newitem = new ListViewItem();
            newitem.Tag    = element;
            newitem.Text   = element.NodeName;

            // Type 0 gets image 0 and every other type gets image 5. Both image lists must hold at
            // least six images.
            if (element.Type == 0)
            {
                newitem.StateImageIndex = 0;
                newitem.ImageIndex      = 0;
            }
            else
            {
                newitem.StateImageIndex = 5;
                newitem.ImageIndex      = 5;
            }

            // Adding a check not to add the node twice.

            foreach (ListViewItem item in browserList.Items)
            {
                // Every item carries a DataNode tag, because items only come from ShowElement.
                DataNode itemNode = item.Tag as DataNode;
 
                // A node counts as already listed when an existing non-group item has the same
                // NodeID and Type. For example, a child with NodeID 7 and Type 1 reached through
                // two selected adaptors is listed once. A node with NodeID 7 and Type 0 is still
                // added. The scan is linear, so each add costs one pass over the current items.
                if (itemNode.NodeID == element.NodeID &&
                    itemNode.IsGroup == false &&
                    itemNode.Type == element.Type)
                    return;
            }
            browserList.Items.Add(newitem);
        }
        /// <summary>
        /// Depth first, so a parent is listed before its children. Groups are skipped but still
        /// walked, so devices inside a group still show.
        /// </summary>
        private void ShowElements2(DataNode node)
        {
            // Groups never get a list item, but their children are still walked below.
            if (node.IsGroup == false)
            {
                ShowElement(node);
            }

            foreach (DataNode elm in node.Childs)
            {
                // The recursion goes as deep as the tree.
                ShowElements2(elm);
            }
        }
        #endregion

        #region Manager Event Handlers

        #region Devices
        private void m_adaptorManager_TreeSelectionChangedEvent(string treeName)
        {
            // Other tree changes, including this panel's own BROWSER selection, are ignored, so
            // reporting list picks cannot start a refresh loop.
            if (treeName == AdaptorManager.ADAPTORS)
            {
                // Only the ADAPTORS selection feeds the list. It can hold several nodes, and each
                // one is expanded in turn.
                DataNode[] datacontainer = m_adaptorManager.SelectedNodes(treeName);
                // The browser selection is cleared before the list is emptied, so the manager
                // never keeps nodes that are no longer shown.
                m_adaptorManager.ClearSelectionNodes(AdaptorManager.BROWSER);
                browserList.Items.Clear();

                if (datacontainer != null)
                {
                    // PanelTitle is overwritten for each node, so with adaptors A and B selected
                    // the title reads B.
                    foreach (DataNode node in datacontainer)
                    {
                        //Update label with adaptor information

                        this.m_gradientLabel.PanelTitle = node.NodeName;

                        // If an adaptor has a group holding devices D1 and D2, the list gets the
                        // adaptor, then D1, then D2, in that order.
                        ShowElements2(node);
                    }
                    // The plural word is used above one item, so 2 items read "Total: 2 adaptors"
                    // and 1 reads "Total: 1 adaptor". The count covers every listed node, not just
                    // adaptors.
                    if (browserList.Items.Count > 1)
                     this.m_gradientLabel.PanelSubTitle = AssemblyStrings.UserInterface.Total + ": " + browserList.Items.Count + " " + AssemblyStrings.UserInterface.Adaptors.ToString().ToLower();
                    else
                     this.m_gradientLabel.PanelSubTitle = AssemblyStrings.UserInterface.Total + ": " + browserList.Items.Count + " " + AssemblyStrings.UserInterface.Adaptor.ToString().ToLower();

                    // Picking the first item fires SelectedIndexChanged, which reports it to the
                    // manager under BROWSER.
                    if (browserList.Items.Count > 0)
                        browserList.Items[0].Selected = true;

                    // An empty selection leaves the title blank and the count at zero. A null
                    // selection leaves both labels as they were.
                    if(datacontainer.Length == 0)
                    {
                        this.m_gradientLabel.PanelTitle = String.Empty;
                        this.m_gradientLabel.PanelSubTitle = AssemblyStrings.UserInterface.Total + ": 0 " + AssemblyStrings.UserInterface.Adaptor.ToString().ToLower();
                    }
                }
            }
     
  
        }
        #endregion

        #endregion

        #region UI Event Handlers

        #region Device Browser

        /// <summary>
        /// This also fires when an item loses its selection, so the manager can receive an empty
        /// BROWSER list.
        /// </summary>
        private void browserList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so the list has at most one entry. Clearing the list reports an
            // empty selection.
            List<DataNode> selectionNodes = new List<DataNode>(browserList.SelectedItems.Count);
            foreach (ListViewItem item in browserList.SelectedItems)
            {
                // Items whose Tag is not a DataNode are skipped instead of being sent as null.
                if (item.Tag is DataNode)
                    selectionNodes.Add(item.Tag as DataNode);
            }

            // The manager receives a new list on every call, so the panel keeps no reference to
            // the nodes it reports.
            m_adaptorManager.SetSelectionNodes(AdaptorManager.BROWSER, selectionNodes);
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// Only one of the two view items is ever checked.
        /// </summary>
        private void barItemIconView_Click(object sender, EventArgs e)
        {
            barItemListView.Checked = false;
            barItemIconView.Checked = true;
            // LargeIcon draws from m_largeIconList. The list view in the other handler draws from
            // m_smallIconList.
            browserList.View = View.LargeIcon;
        }
        
        private void barItemListView_Click(object sender, EventArgs e)
        {
            // The two items swap their checked state here in the reverse order of the icon
            // handler. The result is the same either way.
            barItemListView.Checked = true;
            barItemIconView.Checked = false;
            browserList.View = View.List;
        }

        #endregion

        #endregion

    }
}
