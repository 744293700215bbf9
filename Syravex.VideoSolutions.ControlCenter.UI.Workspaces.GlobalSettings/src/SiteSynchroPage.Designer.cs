namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class SiteSynchroPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteSynchroPage));
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.controlCenterLabel2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_nextivaVersionLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_lastSynchroLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_syncStateIcons = new System.Windows.Forms.ImageList(this.components);
            this.m_lastSyncTimeLabel = new System.Windows.Forms.Label();
            this.m_nextivaVersionErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_nextivaVersionErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            this.controlCenterLabel1.Tag = "";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_nextivaVersionLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lastSynchroLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lastSyncTimeLabel, 2, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // controlCenterLabel2
            // 
            resources.ApplyResources(this.controlCenterLabel2, "controlCenterLabel2");
            this.controlCenterLabel2.Name = "controlCenterLabel2";
            this.controlCenterLabel2.Tag = "";
            // 
            // m_nextivaVersionLabel
            // 
            resources.ApplyResources(this.m_nextivaVersionLabel, "m_nextivaVersionLabel");
            this.m_nextivaVersionLabel.Name = "m_nextivaVersionLabel";
            this.m_nextivaVersionLabel.Tag = "";
            // 
            // m_lastSynchroLabel
            // 
            resources.ApplyResources(this.m_lastSynchroLabel, "m_lastSynchroLabel");
            this.m_lastSynchroLabel.ImageList = this.m_syncStateIcons;
            this.m_lastSynchroLabel.MaximumSize = new System.Drawing.Size(16, 16);
            this.m_lastSynchroLabel.MinimumSize = new System.Drawing.Size(16, 16);
            this.m_lastSynchroLabel.Name = "m_lastSynchroLabel";
            this.m_lastSynchroLabel.Tag = "";
            // 
            // m_syncStateIcons
            // 
            this.m_syncStateIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_syncStateIcons.ImageStream")));
            this.m_syncStateIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_syncStateIcons.Images.SetKeyName(0, "Node - Pass.png");
            this.m_syncStateIcons.Images.SetKeyName(1, "Node - Fail.png");
            // 
            // m_lastSyncTimeLabel
            // 
            resources.ApplyResources(this.m_lastSyncTimeLabel, "m_lastSyncTimeLabel");
            this.m_lastSyncTimeLabel.Name = "m_lastSyncTimeLabel";
            // 
            // m_nextivaVersionErrorProvider
            // 
            this.m_nextivaVersionErrorProvider.ContainerControl = this;
            // 
            // SiteSynchroPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SiteSynchroPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_nextivaVersionErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel controlCenterLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel controlCenterLabel2;
        private System.Windows.Forms.ErrorProvider m_nextivaVersionErrorProvider;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_nextivaVersionLabel;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_lastSynchroLabel;
        private System.Windows.Forms.ImageList m_syncStateIcons;
        private System.Windows.Forms.Label m_lastSyncTimeLabel;
    }
}
