/*
 * Hosts a GlobalUserGeneralPage on the single tab of a tab control that fills this panel. The
 * constructor runs the base constructor before building the controls. Dispose frees the designer
 * container before the base class cleans up.
 */
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GlobalUserEditorPanel : SitePagesEditor
    {
        public GlobalUserEditorPanel() : base()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl controlCenterTabControl1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv1;
        private Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.GlobalUserGeneralPage globalUserGeneralPage1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the panel, the tab control and the tab page until every child and
        /// resource has been applied, and then each is resumed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalUserEditorPanel));
            this.controlCenterTabControl1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl();
            this.tabPageAdv1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.globalUserGeneralPage1 = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.GlobalUserGeneralPage();
            ((System.ComponentModel.ISupportInitialize)(this.controlCenterTabControl1)).BeginInit();
            this.controlCenterTabControl1.SuspendLayout();
            this.tabPageAdv1.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterTabControl1
            // 
            this.controlCenterTabControl1.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.controlCenterTabControl1, "controlCenterTabControl1");
            this.controlCenterTabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.controlCenterTabControl1.Controls.Add(this.tabPageAdv1);
            this.controlCenterTabControl1.FixedSingleBorderColor = System.Drawing.Color.Navy;
            this.controlCenterTabControl1.FocusOnTabClick = false;
            this.controlCenterTabControl1.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.controlCenterTabControl1.Name = "controlCenterTabControl1";
            this.controlCenterTabControl1.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.controlCenterTabControl1.ThemesEnabled = true;
            // 
            // tabPageAdv1
            // 
            this.tabPageAdv1.Controls.Add(this.globalUserGeneralPage1);
            this.tabPageAdv1.HelpID = null;
            resources.ApplyResources(this.tabPageAdv1, "tabPageAdv1");
            this.tabPageAdv1.Name = "tabPageAdv1";
            this.tabPageAdv1.PageControlsDisabled = false;
            this.tabPageAdv1.ThemesEnabled = true;
            // 
            // globalUserGeneralPage1
            // 
            resources.ApplyResources(this.globalUserGeneralPage1, "globalUserGeneralPage1");
            this.globalUserGeneralPage1.HelpID = null;
            this.globalUserGeneralPage1.Name = "globalUserGeneralPage1";
            // 
            // GlobalUserEditorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterTabControl1);
            this.Name = "GlobalUserEditorPanel";
            this.Controls.SetChildIndex(this.controlCenterTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.controlCenterTabControl1)).EndInit();
            this.controlCenterTabControl1.ResumeLayout(false);
            this.tabPageAdv1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
