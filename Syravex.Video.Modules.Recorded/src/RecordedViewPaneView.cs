/*
 * Smart part user control that lays out the recorded pane. A horizontal split holds a top deck
 * workspace above a navigation strip and a center workspace, and a bottom strip holds a triangle
 * header with another deck workspace. ObjectBuilder injects the presenter, which is linked back
 * through the Presenter setter. On load, the view notifies the presenter and then subscribes to
 * the collapse/expand topic. RegisterWorkSpaces publishes the four workspaces under fixed names,
 * and skin settings are reapplied on every skin change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public class RecordedViewPaneView : UserControl, IRecordedViewPaneView
    {
        private RecordedViewPaneViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private DeckWorkspace m_LiveViewPaneTopDeckWorkspace;
        private DeckWorkspace m_LiveViewPaneBottomDeckWorkspace;
        private DeckWorkspace m_NavigationWorkspace;
        public DeckWorkspace m_LiveViewPaneCenterDeckWorkspace;
        private Panel panel1;
        private NGTriangleShape ngTriangleShape1;
        private NGTriangleControlContainer ngTriangleControlContainer1;
        private Panel panel2;

        public RecordedViewPaneView()
        {
            InitializeComponent();

            InitSkin();
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            // Copies the heights after InitializeComponent has run, so the right heights follow
            // the controls' actual sizes rather than the fixed designer values of 38 and 25.
            this.ngTriangleShape1.RightHeight = this.ngTriangleShape1.Height;
            this.ngTriangleControlContainer1.RightHeight = this.ngTriangleControlContainer1.Height;
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }
        void RegisterToEvents()
        {
            // The subscription binds by method name on the UI thread. It needs _presenter and its
            // WorkItem, which is why it runs from OnLoad and not from the constructor.
            _presenter.WorkItem.EventTopics["CollapseExpandRecordedView"].AddSubscription(this, "OnRecordedViewCollapseExpand", _presenter.WorkItem, ThreadOption.UserInterface);
        }
        public void InitSkin()
        {
            this.BackColor = SkinManager.Instance.GetColor("RecordedViewPaneView", "BackgroundColor");
            // The skin flag switches a 7-pixel left and right margin on the bottom strip on or
            // off, to match panel1's fixed padding of 7.
            if (SkinManager.Instance.GetBool("NGHotLabel", "AddMargin"))
            {
                panel2.Padding = new Padding(7, 0, 7, 0);
            }
            else
                panel2.Padding = new Padding(0);
            this.Invalidate();
        }
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad raises Load, and the event subscription
            // is made only after both have run.
            _presenter.OnViewReady();
            base.OnLoad(e);
            RegisterToEvents();
        }

        /// <summary>
        /// CreateNew makes ObjectBuilder build a fresh presenter for this property. The setter
        /// points the presenter's View back at this control, so a null value would throw.
        /// </summary>
        [CreateNew]
        public RecordedViewPaneViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void RegisterWorkSpaces()
        {
            // Other code looks these workspaces up by these names in the root work item. The
            // bottom workspace sits in the triangle strip, not in the split container.
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_LiveViewPaneTopDeckWorkspace, "RecordedViewPaneTopWorkspace");
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_NavigationWorkspace, "RecordedViewPaneNavigationWorkspace");
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_LiveViewPaneCenterDeckWorkspace, "RecordedViewPaneCenterWorkspace");
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(m_LiveViewPaneBottomDeckWorkspace, "RecordedViewPaneBottomWorkspace");
        }
       
        public void OnRecordedViewCollapseExpand(object sender, EventArgs e)
        {
            // Collapses or restores only the top panel; Panel2's navigation and center workspaces
            // then take up the freed space.
            splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view owns its presenter, so the presenter is disposed along with the
                // control.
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

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.panel1 = new Panel();
            this.m_LiveViewPaneTopDeckWorkspace = new DeckWorkspace();
            this.m_LiveViewPaneCenterDeckWorkspace = new DeckWorkspace();
            this.m_NavigationWorkspace = new DeckWorkspace();
            this.m_LiveViewPaneBottomDeckWorkspace = new DeckWorkspace();
            this.ngTriangleShape1 = new NGTriangleShape();
            this.ngTriangleControlContainer1 = new NGTriangleControlContainer();
            this.panel2 = new Panel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.ngTriangleShape1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = Color.Transparent;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1MinSize = 150;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = Color.Transparent;
            this.splitContainer1.Panel2.Controls.Add(this.m_LiveViewPaneCenterDeckWorkspace);
            this.splitContainer1.Panel2.Controls.Add(this.m_NavigationWorkspace);
            this.splitContainer1.Panel2MinSize = 150;
            this.splitContainer1.Size = new Size(235, 517);
            this.splitContainer1.SplitterDistance = 217;
            this.splitContainer1.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_LiveViewPaneTopDeckWorkspace);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(7, 0, 7, 0);
            this.panel1.Size = new Size(235, 217);
            this.panel1.TabIndex = 7;
            // 
            // m_LiveViewPaneTopDeckWorkspace
            // 
            this.m_LiveViewPaneTopDeckWorkspace.BackColor = Color.Transparent;
            this.m_LiveViewPaneTopDeckWorkspace.Dock = DockStyle.Fill;
            this.m_LiveViewPaneTopDeckWorkspace.Location = new Point(7, 0);
            this.m_LiveViewPaneTopDeckWorkspace.Name = "m_LiveViewPaneTopDeckWorkspace";
            this.m_LiveViewPaneTopDeckWorkspace.Size = new Size(221, 217);
            this.m_LiveViewPaneTopDeckWorkspace.TabIndex = 6;
            // 
            // m_LiveViewPaneCenterDeckWorkspace
            // 
            this.m_LiveViewPaneCenterDeckWorkspace.BackColor = Color.Transparent;
            this.m_LiveViewPaneCenterDeckWorkspace.Dock = DockStyle.Fill;
            this.m_LiveViewPaneCenterDeckWorkspace.Location = new Point(0, 53);
            this.m_LiveViewPaneCenterDeckWorkspace.Name = "m_LiveViewPaneCenterDeckWorkspace";
            this.m_LiveViewPaneCenterDeckWorkspace.Padding = new Padding(7, 0, 7, 7);
            this.m_LiveViewPaneCenterDeckWorkspace.Size = new Size(235, 243);
            this.m_LiveViewPaneCenterDeckWorkspace.TabIndex = 7;
            // 
            // m_NavigationWorkspace
            // 
            this.m_NavigationWorkspace.BackColor = Color.Transparent;
            this.m_NavigationWorkspace.Dock = DockStyle.Top;
            this.m_NavigationWorkspace.Location = new Point(0, 0);
            this.m_NavigationWorkspace.Name = "m_NavigationWorkspace";
            this.m_NavigationWorkspace.Size = new Size(235, 53);
            this.m_NavigationWorkspace.TabIndex = 10;
            // 
            // m_LiveViewPaneBottomDeckWorkspace
            // 
            this.m_LiveViewPaneBottomDeckWorkspace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_LiveViewPaneBottomDeckWorkspace.BackColor = Color.White;
            this.m_LiveViewPaneBottomDeckWorkspace.Location = new Point(16, 14);
            this.m_LiveViewPaneBottomDeckWorkspace.Name = "m_LiveViewPaneBottomDeckWorkspace";
            this.m_LiveViewPaneBottomDeckWorkspace.Size = new Size(206, 15);
            this.m_LiveViewPaneBottomDeckWorkspace.TabIndex = 9;
            // 
            // ngTriangleShape1
            // 
            this.ngTriangleShape1.Controls.Add(this.m_LiveViewPaneBottomDeckWorkspace);
            this.ngTriangleShape1.Controls.Add(this.ngTriangleControlContainer1);
            this.ngTriangleShape1.Dock = DockStyle.Fill;
            this.ngTriangleShape1.DrawSeparator = true;
            this.ngTriangleShape1.Font = new Font("Microsoft Sans Serif", 8.75F);
            this.ngTriangleShape1.ImageLocation = new Point(170, 2);
            this.ngTriangleShape1.ImageName = "";
            this.ngTriangleShape1.ImeMode = ImeMode.Off;
            this.ngTriangleShape1.Location = new Point(0, 0);
            this.ngTriangleShape1.Name = "ngTriangleShape1";
            this.ngTriangleShape1.RightHeight = 38;
            this.ngTriangleShape1.SeparatorX = -1;
            this.ngTriangleShape1.Size = new Size(235, 38);
            this.ngTriangleShape1.TabIndex = 13;
            this.ngTriangleShape1.TriangleWidth = 235;
            // 
            // ngTriangleControlContainer1
            // 
            this.ngTriangleControlContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ngTriangleControlContainer1.BackColor = Color.Transparent;
            this.ngTriangleControlContainer1.Location = new Point(10, 7);
            this.ngTriangleControlContainer1.Name = "ngTriangleControlContainer1";
            this.ngTriangleControlContainer1.RightHeight = 25;
            this.ngTriangleControlContainer1.Size = new Size(218, 25);
            this.ngTriangleControlContainer1.TabIndex = 12;
            this.ngTriangleControlContainer1.Text = "ngTriangleControlContainer1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ngTriangleShape1);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 517);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(235, 38);
            this.panel2.TabIndex = 13;
            // 
            // RecordedViewPaneView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel2);
            this.Name = "RecordedViewPaneView";
            this.Size = new Size(235, 555);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ngTriangleShape1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
