/*
 * Lays out the live search pane as a horizontal split container above a bottom panel. The split's
 * upper half holds the top workspace; its lower half holds a header label over the center
 * workspace; the bottom panel holds a triangle-shaped frame around the bottom workspace. Clicking
 * the localized header label collapses or restores the upper half. Background color and the header
 * and bottom panel paddings come from the skin manager and are re-read on every skin change. The
 * presenter is injected through the Presenter property and notified on load, and
 * RegisterWorkSpaces publishes the three workspaces to the root work item by name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Drawing.Drawing2D;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public class LiveSearchPaneView : UserControl, ILiveSearchPaneView
    {
        #region Private Attributes

        private LinearGradientBrush m_Brush;
        private ColorBlend m_BackgroundBlend;
        private LiveSearchPaneViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer m_SplitContainer;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_CenterWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_BottomWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_TopWorkspace;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGHotLabel m_ExtenderButton;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape ngTriangleShape1;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGTriangleControlContainer ngTriangleControlContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        #endregion
        #region Public Constructor

        public LiveSearchPaneView()
        {
            InitializeComponent();
            m_CenterWorkspace.AccessibleName = "m_CenterWorkspace";
            m_BottomWorkspace.AccessibleName = "m_BottomWorkspace";
            // Applies the current skin once before subscribing, so the pane is colored even if the
            // skin never changes.
            InitSkin();
            Infrastructure.Interface.UI.SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);

            // The header text is looked up through the localization manager with Search Results as
            // its key.
            m_ExtenderButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Search Results");

            // Copies each triangle control's current height into its RightHeight, so the right
            // edge height matches the size the control has after InitializeComponent.
            ngTriangleShape1.RightHeight = ngTriangleShape1.Height;
            ngTriangleControlContainer1.RightHeight = ngTriangleControlContainer1.Height;
        }
        #endregion
        #region Private Functions

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// When the NGHotLabel skin section sets AddMargin, the header panel gets padding 6 left
        /// and 7 right and the bottom panel 7 on each side; otherwise both paddings are zero.
        /// Invalidate repaints with the new color.
        /// </summary>
        public void InitSkin()
        {
            BackColor = SkinManager.Instance.GetColor("LiveSearchPaneView", "BackgroundColor");
            if (SkinManager.Instance.GetBool("NGHotLabel", "AddMargin"))
            {
                this.panel1.Padding = new System.Windows.Forms.Padding(6, 0, 7, 0);
                this.panel2.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
            }
            else
            {
                this.panel1.Padding = new System.Windows.Forms.Padding(0);
                this.panel2.Padding = new System.Windows.Forms.Padding(0);
            }
            Invalidate();
        }

        #endregion

        /// <summary>
        /// The presenter must already be set; it is notified before the base Load event is raised.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #region Control Presenter

        /// <summary>
        /// Presenter property
        /// </summary>
        [CreateNew]
        public LiveSearchPaneViewPresenter Presenter
        {
            get { return _presenter; }
            // Links the injected presenter back to this view so it can reach the view through its
            // View property.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// On explicit dispose the presenter and components container are disposed first, each only
        /// if set, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_TopWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.m_CenterWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.m_ExtenderButton = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGHotLabel();
            this.ngTriangleShape1 = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape();
            this.m_BottomWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.ngTriangleControlContainer1 = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGTriangleControlContainer();
            ((System.ComponentModel.ISupportInitialize)(this.m_SplitContainer)).BeginInit();
            this.m_SplitContainer.Panel1.SuspendLayout();
            this.m_SplitContainer.Panel2.SuspendLayout();
            this.m_SplitContainer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.ngTriangleShape1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SplitContainer
            // 
            this.m_SplitContainer.BackColor = System.Drawing.Color.Transparent;
            this.m_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_SplitContainer.Name = "m_SplitContainer";
            this.m_SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_SplitContainer.Panel1
            // 
            this.m_SplitContainer.Panel1.Controls.Add(this.m_TopWorkspace);
            this.m_SplitContainer.Panel1MinSize = 150;
            // 
            // m_SplitContainer.Panel2
            // 
            this.m_SplitContainer.Panel2.Controls.Add(this.m_CenterWorkspace);
            this.m_SplitContainer.Panel2.Controls.Add(this.panel1);
            this.m_SplitContainer.Panel2MinSize = 150;
            this.m_SplitContainer.Size = new System.Drawing.Size(235, 517);
            this.m_SplitContainer.SplitterDistance = 189;
            this.m_SplitContainer.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_ExtenderButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(235, 25);
            this.panel1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ngTriangleShape1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 517);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(235, 38);
            this.panel2.TabIndex = 13;
            // 
            // m_TopWorkspace
            // 
            this.m_TopWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.m_TopWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TopWorkspace.Location = new System.Drawing.Point(0, 0);
            this.m_TopWorkspace.Name = "m_TopWorkspace";
            this.m_TopWorkspace.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.m_TopWorkspace.Size = new System.Drawing.Size(235, 189);
            this.m_TopWorkspace.TabIndex = 8;
            this.m_TopWorkspace.Click += new System.EventHandler(this.m_TopWorkspace_Click);
            // 
            // m_CenterWorkspace
            // 
            this.m_CenterWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.m_CenterWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CenterWorkspace.Location = new System.Drawing.Point(0, 25);
            this.m_CenterWorkspace.Name = "m_CenterWorkspace";
            this.m_CenterWorkspace.Padding = new System.Windows.Forms.Padding(7, 0, 7, 7);
            this.m_CenterWorkspace.Size = new System.Drawing.Size(235, 299);
            this.m_CenterWorkspace.TabIndex = 7;
            this.m_CenterWorkspace.Click += new System.EventHandler(this.m_CenterWorkspace_Click);
            // 
            // m_ExtenderButton
            // 
            this.m_ExtenderButton.BackColor = System.Drawing.Color.Transparent;
            this.m_ExtenderButton.Collapsed = false;
            this.m_ExtenderButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ExtenderButton.Location = new System.Drawing.Point(0, 0);
            this.m_ExtenderButton.Name = "m_ExtenderButton";
            this.m_ExtenderButton.Size = new System.Drawing.Size(235, 25);
            this.m_ExtenderButton.TabIndex = 9;
            this.m_ExtenderButton.Click += new System.EventHandler(this.m_ExtenderButton_Click);
            // 
            // ngTriangleShape1
            // 
            this.ngTriangleShape1.Controls.Add(this.m_BottomWorkspace);
            this.ngTriangleShape1.Controls.Add(this.ngTriangleControlContainer1);
            this.ngTriangleShape1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ngTriangleShape1.DrawSeparator = true;
            this.ngTriangleShape1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
            this.ngTriangleShape1.ImageLocation = new System.Drawing.Point(170, 2);
            this.ngTriangleShape1.ImageName = null;
            this.ngTriangleShape1.Location = new System.Drawing.Point(0, 0);
            this.ngTriangleShape1.Name = "ngTriangleShape1";
            this.ngTriangleShape1.RightHeight = 38;
            this.ngTriangleShape1.SeparatorX = -1;
            this.ngTriangleShape1.Size = new System.Drawing.Size(235, 38);
            this.ngTriangleShape1.TabIndex = 13;
            this.ngTriangleShape1.TriangleWidth = 235;
            // 
            // m_BottomWorkspace
            // 
            this.m_BottomWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BottomWorkspace.BackColor = System.Drawing.Color.White;
            this.m_BottomWorkspace.Location = new System.Drawing.Point(18, 14);
            this.m_BottomWorkspace.Name = "m_BottomWorkspace";
            this.m_BottomWorkspace.Size = new System.Drawing.Size(205, 14);
            this.m_BottomWorkspace.TabIndex = 8;
            // 
            // ngTriangleControlContainer1
            // 
            this.ngTriangleControlContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ngTriangleControlContainer1.BackColor = System.Drawing.Color.Transparent;
            this.ngTriangleControlContainer1.Location = new System.Drawing.Point(10, 7);
            this.ngTriangleControlContainer1.Name = "ngTriangleControlContainer1";
            this.ngTriangleControlContainer1.RightHeight = 25;
            this.ngTriangleControlContainer1.Size = new System.Drawing.Size(218, 25);
            this.ngTriangleControlContainer1.TabIndex = 12;
            this.ngTriangleControlContainer1.Text = "ngTriangleControlContainer1";
            // 
            // LiveSearchPaneView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_SplitContainer);
            this.Controls.Add(this.panel2);
            this.Name = "LiveSearchPaneView";
            this.AccessibleName = "LiveSearchPaneView";
            this.Size = new System.Drawing.Size(235, 555);
            this.m_SplitContainer.Panel1.ResumeLayout(false);
            this.m_SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_SplitContainer)).EndInit();
            this.m_SplitContainer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ngTriangleShape1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Publishes the top, center and bottom workspaces under LiveSearchPaneTopWorkspace,
        /// LiveSearchPaneCenterWorkspace and LiveSearchPaneBottomWorkspace; the presenter and its
        /// work item must be set.
        /// </summary>
        public void RegisterWorkSpaces()
        {
            this._presenter.WorkItem.RootWorkItem.Workspaces.Add(m_TopWorkspace, "LiveSearchPaneTopWorkspace");
            this._presenter.WorkItem.RootWorkItem.Workspaces.Add(m_CenterWorkspace, "LiveSearchPaneCenterWorkspace");
            this._presenter.WorkItem.RootWorkItem.Workspaces.Add(m_BottomWorkspace, "LiveSearchPaneBottomWorkspace");
        }
        #endregion

        #region m_ExtenderButton.Click

        /// <summary>
        /// Toggles the upper split panel; while it is collapsed, the lower panel with the header
        /// and center workspace takes the whole split container.
        /// </summary>
        private void m_ExtenderButton_Click(object sender, EventArgs e)
        {
            m_SplitContainer.Panel1Collapsed = !m_SplitContainer.Panel1Collapsed;
        }

        #endregion

        #region m_CenterWorkspace.Click

        private void m_CenterWorkspace_Click(object sender, EventArgs e)
        {

        }

        #endregion

        private void m_TopWorkspace_Click(object sender, EventArgs e)
        {

        }
    }
}
