namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class GroupEditorGeneralPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEditorGeneralPage));
            this.controlCenterPanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.m_notesTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_groupNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_createdDateLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.controlCenterLabel1 = new System.Windows.Forms.Label();
            this.controlCenterLabel2 = new System.Windows.Forms.Label();
            this.controlCenterLabel3 = new System.Windows.Forms.Label();
            this.controlCenterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_notesTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupNameTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // controlCenterPanel1
            // 
            this.controlCenterPanel1.Controls.Add(this.m_notesTextBox);
            this.controlCenterPanel1.Controls.Add(this.m_groupNameTextBox);
            this.controlCenterPanel1.Controls.Add(this.m_createdDateLabel);
            this.controlCenterPanel1.Controls.Add(this.label8);
            this.controlCenterPanel1.Controls.Add(this.controlCenterLabel1);
            this.controlCenterPanel1.Controls.Add(this.controlCenterLabel2);
            this.controlCenterPanel1.Controls.Add(this.controlCenterLabel3);
            resources.ApplyResources(this.controlCenterPanel1, "controlCenterPanel1");
            this.controlCenterPanel1.HelpID = null;
            this.controlCenterPanel1.Name = "controlCenterPanel1";
            // 
            // m_notesTextBox
            // 
            this.m_notesTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_notesTextBox, "m_notesTextBox");
            this.m_notesTextBox.Culture = null;
            this.m_notesTextBox.DateOnly = false;
            this.m_notesTextBox.DecimalOnly = false;
            this.m_notesTextBox.DigitOnly = false;
            this.m_notesTextBox.HelpID = null;
            this.m_notesTextBox.IPAddrOnly = false;
            this.m_notesTextBox.IpOrDns = false;
            this.m_notesTextBox.Name = "m_notesTextBox";
            this.m_notesTextBox.OverflowIndicatorToolTipText = null;
            this.m_notesTextBox.PropertyBag = null;
            this.m_notesTextBox.PropertyName = "";
            this.m_notesTextBox.RegularExpression = "";
            this.m_notesTextBox.ShowTipOnFailedValidation = true;
            this.m_notesTextBox.UseLocaleDefault = false;
            // 
            // m_groupNameTextBox
            // 
            this.m_groupNameTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_groupNameTextBox, "m_groupNameTextBox");
            this.m_groupNameTextBox.Culture = null;
            this.m_groupNameTextBox.DateOnly = false;
            this.m_groupNameTextBox.DecimalOnly = false;
            this.m_groupNameTextBox.DigitOnly = false;
            this.m_groupNameTextBox.HelpID = null;
            this.m_groupNameTextBox.IPAddrOnly = false;
            this.m_groupNameTextBox.IpOrDns = false;
            this.m_groupNameTextBox.Name = "m_groupNameTextBox";
            this.m_groupNameTextBox.OverflowIndicatorToolTipText = null;
            this.m_groupNameTextBox.PropertyBag = null;
            this.m_groupNameTextBox.PropertyName = "";
            this.m_groupNameTextBox.RegularExpression = "";
            this.m_groupNameTextBox.ShowTipOnFailedValidation = true;
            this.m_groupNameTextBox.UseLocaleDefault = false;
            // 
            // m_createdDateLabel
            // 
            resources.ApplyResources(this.m_createdDateLabel, "m_createdDateLabel");
            this.m_createdDateLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_createdDateLabel.Name = "m_createdDateLabel";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Name = "label8";
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.BackColor = System.Drawing.Color.Transparent;
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // controlCenterLabel2
            // 
            resources.ApplyResources(this.controlCenterLabel2, "controlCenterLabel2");
            this.controlCenterLabel2.BackColor = System.Drawing.Color.Transparent;
            this.controlCenterLabel2.Name = "controlCenterLabel2";
            // 
            // controlCenterLabel3
            // 
            resources.ApplyResources(this.controlCenterLabel3, "controlCenterLabel3");
            this.controlCenterLabel3.BackColor = System.Drawing.Color.Transparent;
            this.controlCenterLabel3.Name = "controlCenterLabel3";
            // 
            // GroupEditorGeneralPage
            // 
            this.Controls.Add(this.controlCenterPanel1);
            this.Name = "GroupEditorGeneralPage";
            resources.ApplyResources(this, "$this");
            this.controlCenterPanel1.ResumeLayout(false);
            this.controlCenterPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_notesTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupNameTextBox)).EndInit();
            this.ResumeLayout(false);

        }

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel controlCenterPanel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_notesTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_groupNameTextBox;
        private System.Windows.Forms.Label m_createdDateLabel;
        private System.Windows.Forms.Label controlCenterLabel3;
        private System.Windows.Forms.Label controlCenterLabel2;
        private System.Windows.Forms.Label controlCenterLabel1;
        private System.Windows.Forms.Label label8;
    }
}
