/*
 * A panel, registered as a smart part, with a tool strip of "start all" and "clear all" buttons
 * above the pending exports tree. Each button first cancels any open edit in the tree, then asks
 * the presenter to publish a global topic. The panel also subscribes to DeletePendingTask, which
 * the tree's Delete menu item uses, and forwards the selected node to the presenter's RemoveTask.
 * Skin colors are applied in the constructor and again whenever the shared SkinManager raises
 * SkinChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Export.Interfaces;
using Syravex.Video.Modules.Export;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;


namespace Syravex.Video.Modules.Export
{
    [SmartPart]
    public class PendingExportsWrapperView : UserControl, IPendingQueueWrapperView
    {
        /// <summary>
        /// Kept so InitSkin can replace the background blend each time the skin changes.
        /// </summary>
        private ToolStripExtendedRenderer m_Renderer;
        private PendingExportsWrapperViewPresenter _presenter;
        private IContainer components;
        private ToolStrip m_ToolStrip;
        private ToolStripButton m_StartExport;
        private ToolStripButton m_btnClearAll;
        private ToolStripSeparator m_tsActions;
        private PendingExportsTreeView m_pendingQueueTreeView;
        #region Constuctor

        public PendingExportsWrapperView()
        {
            InitializeComponent();

            // Created after InitializeComponent, because ActionsToolStrip returns the
            // designer-built strip. It must also exist before InitSkin, which writes to it.
            m_Renderer = new ToolStripExtendedRenderer();
            ActionsToolStrip.Renderer = m_Renderer;

            //Initialize skin of all relevant controls
            InitSkin();

            //Attach our method to the event.
            SkinManager.Instance.SkinChanged += Instance_SkinChanged;
            // Localized texts replace the designer's "Start Export" and "Clear All".
            m_StartExport.Text = ReviewLocalizationManager.Instance.LocalizeString("start all");
            // Uses the control's Name, so the accessible name stays the same in every language.
            m_StartExport.AccessibleName = m_StartExport.Name;
            m_btnClearAll.Text = ReviewLocalizationManager.Instance.LocalizeString("clear all");
            m_btnClearAll.AccessibleName = m_btnClearAll.Name;
            m_StartExport.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("start all exports");
            m_btnClearAll.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("clear all exports");
        }
        #endregion
        /// <summary>
        /// Unlike the other views, this one has a getter, because the click and delete handlers
        /// call the presenter through it.
        /// </summary>
        [CreateNew]
        internal PendingExportsWrapperViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #region Properties

        //Get Pending treeview
        public PendingExportsTreeView PendingQueueTree
        {
            get { return m_pendingQueueTreeView; }
        }

        #endregion Properties

        #region Functions

        public void InitSkin()
        {
            // Skipped in the designer, so the designer never reaches SkinManager for the blend.
            // The foreground colors below are set in both modes.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                m_Renderer.BackGroundBlend = SkinManager.Instance.GetColorBlend("LoggerView", "ToolStripBackgroundColor");

                //Refersh control member
                Invalidate();
                m_ToolStrip.Invalidate();
            }
            m_StartExport.ForeColor = SkinManager.Instance.GetColor("PendingExportsButton", "ForeColor");
            m_btnClearAll.ForeColor = SkinManager.Instance.GetColor("PendingExportsButton", "ForeColor");
        }

        #endregion

        #region Event handlers

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }
        #endregion

        #region ActionsToolStrip

        public ToolStrip ActionsToolStrip
        {
            get { return m_ToolStrip; }
        }

        #endregion

        #region ToolStrip menu

        private void m_StartExport_Click(object sender, EventArgs e)
        {
            // Any open edit is cancelled first, so an uncommitted label change is dropped before
            // the export starts.
            if (PendingQueueTree.IsEditing)
                PendingQueueTree.CancelChanges();

            Presenter.StartExportAll();
        }
        private void m_btnClearAll_Click(object sender, EventArgs e)
        {
            if (PendingQueueTree.IsEditing)
                PendingQueueTree.CancelChanges();

            Presenter.ClearAll();
        }
        #endregion

        #region IPendingQueueWrapperView Members

        /// <summary>
        /// args.Data is the node that was selected when the menu opened. It is passed unchanged to
        /// RemoveTask.
        /// </summary>
        [EventSubscription("DeletePendingTask", ThreadOption.UserInterface)]
        public void OnDeletePendingTaskClicked(object sender, EventArgs<NGTreeNode> args)
        {
            Presenter.RemoveTask(args.Data);
        }
        #endregion

        #region Override Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (_presenter != null)
                    _presenter.Dispose();

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The tool strip is right-to-left, so the items, added as separator, clear all, start
        /// export, appear from the right edge leftward. The tree is added before the strip, so the
        /// strip docks first at the top and the tree fills the remaining space below it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PendingExportsWrapperView));
            TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new TreeNodeAdvStyleInfo();
            TreeNodeAdvSubItemStyleInfo treeNodeAdvSubItemStyleInfo1 = new TreeNodeAdvSubItemStyleInfo();
            TreeColumnAdvStyleInfo treeColumnAdvStyleInfo1 = new TreeColumnAdvStyleInfo();
            this.m_ToolStrip = new ToolStrip();
            this.m_StartExport = new ToolStripButton();
            this.m_tsActions = new ToolStripSeparator();
            this.m_btnClearAll = new ToolStripButton();
            this.m_pendingQueueTreeView = new PendingExportsTreeView();
            this.m_ToolStrip.SuspendLayout();
            ((ISupportInitialize)(this.m_pendingQueueTreeView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ToolStrip
            // 
            this.m_ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.m_ToolStrip.Items.AddRange(new ToolStripItem[] {
                this.m_tsActions,
                this.m_btnClearAll,
                this.m_StartExport});
            this.m_ToolStrip.Location = new Point(0, 0);
            this.m_ToolStrip.Name = "m_ExportToolstrip";
            this.m_ToolStrip.RightToLeft = RightToLeft.Yes;
            this.m_ToolStrip.Size = new Size(722, 25);
            this.m_ToolStrip.TabIndex = 1;
            // 
            // m_StartExport
            // 
            this.m_StartExport.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_StartExport.Image = ((Image)(resources.GetObject("m_StartExport.Image")));
            this.m_StartExport.ImageTransparentColor = Color.Magenta;
            this.m_StartExport.Name = "m_StartExport";
            this.m_StartExport.Size = new Size(71, 22);
            this.m_StartExport.Text = "Start Export";
            this.m_StartExport.ToolTipText = "Start Export";
            this.m_StartExport.Click += new EventHandler(this.m_StartExport_Click);
            // 
            // m_tsActions
            // 
            this.m_tsActions.Name = "m_tsActions";
            this.m_tsActions.Size = new Size(6, 25);
            // 
            // m_btnClearAll
            // 
            this.m_btnClearAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.m_btnClearAll.Image = ((Image)(resources.GetObject("m_btnClearAll.Image")));
            this.m_btnClearAll.ImageTransparentColor = Color.Magenta;
            this.m_btnClearAll.Name = "m_btnClearAll";
            this.m_btnClearAll.Size = new Size(55, 22);
            this.m_btnClearAll.Text = "Clear All";
            this.m_btnClearAll.ToolTipText = "Clear All";
            this.m_btnClearAll.Click += new EventHandler(this.m_btnClearAll_Click);
            // 
            // m_pendingQueueTreeView
            // 
            this.m_pendingQueueTreeView.AllowSelectAllKeyboard = false;
            this.m_pendingQueueTreeView.AutoAdjustMultiLineHeight = true;
            this.m_pendingQueueTreeView.AutoSortFirstTimeColumn = null;
            this.m_pendingQueueTreeView.BaseStylePairs.AddRange(new StyleNamePair[] {
                new StyleNamePair("Standard", treeNodeAdvStyleInfo1),
                new StyleNamePair("Standard - SubItem", treeNodeAdvSubItemStyleInfo1),
                new StyleNamePair("Standard - Column", treeColumnAdvStyleInfo1)});
            this.m_pendingQueueTreeView.CancelChangesOnEscapePressed = true;
            this.m_pendingQueueTreeView.CancelChangesOnLostFocus = true;
            this.m_pendingQueueTreeView.ColumnsHeaderBackground = new BrushInfo(SystemColors.Control);
            this.m_pendingQueueTreeView.DefaultCollapseImageIndex = 0;
            this.m_pendingQueueTreeView.DefaultExpandImageIndex = 2;
            this.m_pendingQueueTreeView.Dock = DockStyle.Fill;
            this.m_pendingQueueTreeView.FitToWidth = false;
            this.m_pendingQueueTreeView.Font = new Font("Segoe UI", 8.75F);
            this.m_pendingQueueTreeView.FullRowSelect = true;
            this.m_pendingQueueTreeView.HeaderHeight = 25;
            // 
            // 
            // 
            this.m_pendingQueueTreeView.HelpTextControl.BorderStyle = BorderStyle.FixedSingle;
            this.m_pendingQueueTreeView.HelpTextControl.Location = new Point(0, 0);
            this.m_pendingQueueTreeView.HelpTextControl.Name = "m_helpText";
            this.m_pendingQueueTreeView.HelpTextControl.Size = new Size(49, 15);
            this.m_pendingQueueTreeView.HelpTextControl.TabIndex = 0;
            this.m_pendingQueueTreeView.HelpTextControl.Text = "help text";
            this.m_pendingQueueTreeView.HideSelection = false;
            this.m_pendingQueueTreeView.InactiveSelectedNodeBackground = new BrushInfo(GradientStyle.Vertical, Color.FromArgb(250, 250, 251), Color.FromArgb(229, 229, 229));
            this.m_pendingQueueTreeView.ItemHeight = 20;
            this.m_pendingQueueTreeView.Location = new Point(0, 25);
            this.m_pendingQueueTreeView.MaintainSortOrder = false;
            this.m_pendingQueueTreeView.MinimumColumnWidth = 40;
            this.m_pendingQueueTreeView.Name = "m_pendingQueueTreeView";
            this.m_pendingQueueTreeView.NodeMargin = 0;
            this.m_pendingQueueTreeView.OwnerDrawNodes = true;
            this.m_pendingQueueTreeView.OwnerDrawNodesBackground = true;
            this.m_pendingQueueTreeView.SelectedNodeBackground = new BrushInfo(GradientStyle.Vertical, new Color[] {
                Color.FromArgb(193, 219, 252),
                Color.FromArgb(219, 234, 252),
                Color.FromArgb(235, 244, 253)});
            this.m_pendingQueueTreeView.SelectedNodeForeColor = Color.Black;
            this.m_pendingQueueTreeView.ShowDragNodeCue = false;
            this.m_pendingQueueTreeView.ShowLines = false;
            this.m_pendingQueueTreeView.Size = new Size(722, 233);
            this.m_pendingQueueTreeView.SortEnabled = true;
            this.m_pendingQueueTreeView.TabIndex = 2;
            this.m_pendingQueueTreeView.Text = "pendingQueueTreeView1";
            // 
            // 
            // 
            this.m_pendingQueueTreeView.ToolTipControl.BackColor = SystemColors.Info;
            this.m_pendingQueueTreeView.ToolTipControl.BorderStyle = BorderStyle.FixedSingle;
            this.m_pendingQueueTreeView.ToolTipControl.Location = new Point(0, 0);
            this.m_pendingQueueTreeView.ToolTipControl.Name = "m_toolTip";
            this.m_pendingQueueTreeView.ToolTipControl.Size = new Size(41, 15);
            this.m_pendingQueueTreeView.ToolTipControl.TabIndex = 1;
            this.m_pendingQueueTreeView.ToolTipControl.Text = "toolTip";
            this.m_pendingQueueTreeView.TransparentControls = true;
            // 
            // PendingExportsWrapperView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_pendingQueueTreeView);
            this.Controls.Add(this.m_ToolStrip);
            this.Name = "PendingExportsWrapperView";
            this.Size = new Size(722, 258);
            this.m_ToolStrip.ResumeLayout(false);
            this.m_ToolStrip.PerformLayout();
            ((ISupportInitialize)(this.m_pendingQueueTreeView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
