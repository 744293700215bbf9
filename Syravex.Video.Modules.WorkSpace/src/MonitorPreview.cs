/*
 * Acts as an image button with a caption. On hover it asks the workspace controller to show a tab
 * preview at the button's screen position and sets the preview service's on flag; when the pointer
 * leaves, it clears the flag again. The controller and service are found through the root work
 * item under the name WorkspaceWorkItem, so the injected presenter must be set before any mouse
 * event. The label handles the same enter and leave events because it covers part of the button.
 * Failures while reaching the controller are logged, not thrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI;

namespace Syravex.Video.Modules.WorkSpace
{
    [SmartPart]
    public class MonitorPreview : NGImageButton, IMonitorPreview
    {
        MonitorPreviewPresenter _presenter;
        private System.ComponentModel.IContainer components = null;
        private Label label1;

        public MonitorPreview()
        {
            InitializeComponent();

            MouseEnter += new EventHandler(MonitorPreview_MouseEnter);
            // Moving from the button onto the label raises leave on the button and then enter on
            // the label, so the flag ends up on again.
            label1.MouseEnter += new EventHandler(MonitorPreview_MouseEnter);
            
            MouseLeave += new EventHandler(MonitorPreview_MouseLeave);
            label1.MouseLeave += new EventHandler(MonitorPreview_MouseLeave);
        }

        void MonitorPreview_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Post preview image on/off event
                ControlledWorkItem<WorkspaceModuleController> ctrl = _presenter.WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                ctrl.Services.Get<IWorkspacePreviewService>().PreivewBtnOn = false;
            }
            catch (Exception ex)
            {
                // Logging instead of rethrowing keeps exceptions inside this mouse event handler.
                // A missing work item or service ends up here.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        void MonitorPreview_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Get location for preview
                Point p = PointToScreen(Point.Empty);
                ControlledWorkItem<WorkspaceModuleController> ctrl = _presenter.WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                ctrl.Controller.ShowTabPreview(p,false);

                // Post preview image on/off event
                ctrl.Services.Get<IWorkspacePreviewService>().PreivewBtnOn = true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// A presenter is created for the view
        /// </summary>
        [CreateNew]
        public MonitorPreviewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
           _presenter.OnViewReady();
            // The normal, hover and pressed states share one image, and only the disabled state
            // has its own. These names are assigned before InitSkin runs.
            m_DefaultImageName    = "MainMonitor_Normal.png";
            m_HoverImageName      = "MainMonitor_Normal.png";
            m_PressedImageName    = "MainMonitor_Normal.png";
            m_DisabledImageName   = "MainMonitor_Disable.png";
            InitSkin();
            base.OnLoad(e);
        }
        public string TabTitle
        {
            get
            {
                // The caption shows "Default" from InitializeComponent until a title is assigned.
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }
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

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = SystemColors.WindowText;
            this.label1.Location = new Point(29, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Default";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MonitorPreview
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "MonitorPreview";
            this.Size = new Size(119, 32);
            this.ResumeLayout(false);
        }

    }
}
