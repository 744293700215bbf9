namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class GroupEditorMappingPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEditorMappingPage));
            this.controlCenterPanel5 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.m_mappingTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_validateMappingButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.controlCenterPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_mappingTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // controlCenterPanel5
            // 
            this.controlCenterPanel5.Controls.Add(this.label7);
            resources.ApplyResources(this.controlCenterPanel5, "controlCenterPanel5");
            this.controlCenterPanel5.HelpID = null;
            this.controlCenterPanel5.Name = "controlCenterPanel5";
            // 
            // m_mappingTextBox
            // 
            this.m_mappingTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_mappingTextBox, "m_mappingTextBox");
            this.m_mappingTextBox.Culture = null;
            this.m_mappingTextBox.DateOnly = false;
            this.m_mappingTextBox.DecimalOnly = false;
            this.m_mappingTextBox.DigitOnly = false;
            this.m_mappingTextBox.HelpID = null;
            this.m_mappingTextBox.IPAddrOnly = false;
            this.m_mappingTextBox.IpOrDns = false;
            this.m_mappingTextBox.Name = "m_mappingTextBox";
            this.m_mappingTextBox.OverflowIndicatorToolTipText = null;
            this.m_mappingTextBox.PropertyBag = null;
            this.m_mappingTextBox.PropertyName = "";
            this.m_mappingTextBox.RegularExpression = "";
            this.m_mappingTextBox.ShowTipOnFailedValidation = true;
            this.m_mappingTextBox.UseLocaleDefault = false;
            this.m_mappingTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_mappingTextBox_KeyDown);
            this.m_mappingTextBox.TextChanged += new System.EventHandler(this.m_mappingTextBox_TextChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Name = "label7";
            // 
            // m_validateMappingButton
            // 
            resources.ApplyResources(this.m_validateMappingButton, "m_validateMappingButton");
            this.m_validateMappingButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Classic;
            this.m_validateMappingButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_validateMappingButton.HelpID = null;
            this.m_validateMappingButton.IsMouseDown = false;
            this.m_validateMappingButton.Name = "m_validateMappingButton";
            this.m_validateMappingButton.UseVisualStyle = false;
            this.m_validateMappingButton.Click += new System.EventHandler(this.m_validateMappingButton_Click);
            // 
            // GroupEditorMappingPage
            // 
            this.Controls.Add(this.m_mappingTextBox);
            this.Controls.Add(this.m_validateMappingButton);
            this.Controls.Add(this.controlCenterPanel5);
            this.Name = "GroupEditorMappingPage";
            resources.ApplyResources(this, "$this");
            this.controlCenterPanel5.ResumeLayout(false);
            this.controlCenterPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_mappingTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel controlCenterPanel5;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_mappingTextBox;
        private System.Windows.Forms.Label label7;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton m_validateMappingButton;
    }
}
