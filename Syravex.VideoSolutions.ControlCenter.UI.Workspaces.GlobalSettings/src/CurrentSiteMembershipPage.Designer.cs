namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class CurrentSiteMembershipPage 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrentSiteMembershipPage));
            this.m_membershipGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_siteIDLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_multiSiteServerLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_multiSiteServerTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_serverPortTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_passkeyLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_passkeyTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_serverPortLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_siteIDTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_optionalLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_multiSiteCheckBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox();
            this.m_synchroGroupBox = new System.Windows.Forms.GroupBox();
            this.m_syncNowButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.label4 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterPanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.m_hoursRadioButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_minutesRadioButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_lastSynchroLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_synchronizePeriodTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_syncStatusLabel = new System.Windows.Forms.Label();
            this.m_statusIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_syncStatusText = new System.Windows.Forms.Label();
            this.label6 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.textBox2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.textBox3 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_membershipGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_multiSiteServerTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_serverPortTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_passkeyTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteIDTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_multiSiteCheckBox)).BeginInit();
            this.m_synchroGroupBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.controlCenterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_synchronizePeriodTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // m_membershipGroupBox
            // 
            resources.ApplyResources(this.m_membershipGroupBox, "m_membershipGroupBox");
            this.m_membershipGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.m_membershipGroupBox.Name = "m_membershipGroupBox";
            this.m_membershipGroupBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_siteIDLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_multiSiteServerLabel);
            this.tableLayoutPanel1.Controls.Add(this.m_multiSiteServerTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_serverPortTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_passkeyLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_passkeyTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_serverPortLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_siteIDTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_optionalLabel, 2, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_siteIDLabel
            // 
            resources.ApplyResources(this.m_siteIDLabel, "m_siteIDLabel");
            this.m_siteIDLabel.Name = "m_siteIDLabel";
            // 
            // m_multiSiteServerLabel
            // 
            resources.ApplyResources(this.m_multiSiteServerLabel, "m_multiSiteServerLabel");
            this.m_multiSiteServerLabel.Name = "m_multiSiteServerLabel";
            // 
            // m_multiSiteServerTextBox
            // 
            this.m_multiSiteServerTextBox.AllowEmptyValue = false;
            this.tableLayoutPanel1.SetColumnSpan(this.m_multiSiteServerTextBox, 2);
            this.m_multiSiteServerTextBox.Culture = null;
            this.m_multiSiteServerTextBox.DateOnly = false;
            this.m_multiSiteServerTextBox.DecimalOnly = false;
            this.m_multiSiteServerTextBox.DigitOnly = false;
            this.m_multiSiteServerTextBox.DnsOnly = false;
            resources.ApplyResources(this.m_multiSiteServerTextBox, "m_multiSiteServerTextBox");
            this.m_multiSiteServerTextBox.HelpID = null;
            this.m_multiSiteServerTextBox.IPAddrOnly = false;
            this.m_multiSiteServerTextBox.IpOrDns = false;
            this.m_multiSiteServerTextBox.Name = "m_multiSiteServerTextBox";
            this.m_multiSiteServerTextBox.OverflowIndicatorToolTipText = null;
            this.m_multiSiteServerTextBox.PropertyBag = null;
            this.m_multiSiteServerTextBox.PropertyName = "";
            this.m_multiSiteServerTextBox.RegularExpression = "";
            this.m_multiSiteServerTextBox.ShowTipOnFailedValidation = true;
            this.m_multiSiteServerTextBox.UseLocaleDefault = false;
            // 
            // m_serverPortTextBox
            // 
            this.m_serverPortTextBox.AllowEmptyValue = false;
            this.m_serverPortTextBox.Culture = null;
            this.m_serverPortTextBox.DateOnly = false;
            this.m_serverPortTextBox.DecimalOnly = false;
            this.m_serverPortTextBox.DigitOnly = false;
            this.m_serverPortTextBox.DnsOnly = false;
            this.m_serverPortTextBox.HelpID = null;
            this.m_serverPortTextBox.IPAddrOnly = false;
            this.m_serverPortTextBox.IpOrDns = false;
            resources.ApplyResources(this.m_serverPortTextBox, "m_serverPortTextBox");
            this.m_serverPortTextBox.Name = "m_serverPortTextBox";
            this.m_serverPortTextBox.OverflowIndicatorToolTipText = null;
            this.m_serverPortTextBox.PropertyBag = null;
            this.m_serverPortTextBox.PropertyName = "";
            this.m_serverPortTextBox.RegularExpression = "";
            this.m_serverPortTextBox.ShowTipOnFailedValidation = true;
            this.m_serverPortTextBox.UseLocaleDefault = false;
            // 
            // m_passkeyLabel
            // 
            resources.ApplyResources(this.m_passkeyLabel, "m_passkeyLabel");
            this.m_passkeyLabel.Name = "m_passkeyLabel";
            // 
            // m_passkeyTextBox
            // 
            this.m_passkeyTextBox.AllowEmptyValue = false;
            this.tableLayoutPanel1.SetColumnSpan(this.m_passkeyTextBox, 2);
            this.m_passkeyTextBox.Culture = null;
            this.m_passkeyTextBox.DateOnly = false;
            this.m_passkeyTextBox.DecimalOnly = false;
            this.m_passkeyTextBox.DigitOnly = false;
            this.m_passkeyTextBox.DnsOnly = false;
            resources.ApplyResources(this.m_passkeyTextBox, "m_passkeyTextBox");
            this.m_passkeyTextBox.HelpID = null;
            this.m_passkeyTextBox.IPAddrOnly = false;
            this.m_passkeyTextBox.IpOrDns = false;
            this.m_passkeyTextBox.Name = "m_passkeyTextBox";
            this.m_passkeyTextBox.OverflowIndicatorToolTipText = null;
            this.m_passkeyTextBox.PropertyBag = null;
            this.m_passkeyTextBox.PropertyName = "";
            this.m_passkeyTextBox.RegularExpression = "";
            this.m_passkeyTextBox.ShowTipOnFailedValidation = true;
            this.m_passkeyTextBox.UseLocaleDefault = false;
            // 
            // m_serverPortLabel
            // 
            resources.ApplyResources(this.m_serverPortLabel, "m_serverPortLabel");
            this.m_serverPortLabel.Name = "m_serverPortLabel";
            // 
            // m_siteIDTextBox
            // 
            this.m_siteIDTextBox.AllowEmptyValue = false;
            this.m_siteIDTextBox.Culture = null;
            this.m_siteIDTextBox.DateOnly = false;
            this.m_siteIDTextBox.DecimalOnly = false;
            this.m_siteIDTextBox.DigitOnly = false;
            this.m_siteIDTextBox.DnsOnly = false;
            this.m_siteIDTextBox.HelpID = null;
            this.m_siteIDTextBox.IPAddrOnly = false;
            this.m_siteIDTextBox.IpOrDns = false;
            resources.ApplyResources(this.m_siteIDTextBox, "m_siteIDTextBox");
            this.m_siteIDTextBox.Name = "m_siteIDTextBox";
            this.m_siteIDTextBox.OverflowIndicatorToolTipText = null;
            this.m_siteIDTextBox.PropertyBag = null;
            this.m_siteIDTextBox.PropertyName = "";
            this.m_siteIDTextBox.RegularExpression = "";
            this.m_siteIDTextBox.ShowTipOnFailedValidation = true;
            this.m_siteIDTextBox.UseLocaleDefault = false;
            // 
            // m_optionalLabel
            // 
            resources.ApplyResources(this.m_optionalLabel, "m_optionalLabel");
            this.m_optionalLabel.Name = "m_optionalLabel";
            // 
            // m_multiSiteCheckBox
            // 
            this.m_multiSiteCheckBox.AutoHeight = true;
            resources.ApplyResources(this.m_multiSiteCheckBox, "m_multiSiteCheckBox");
            this.m_multiSiteCheckBox.BoolValue = false;
            this.m_multiSiteCheckBox.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.m_multiSiteCheckBox.CheckedInt = 1;
            this.m_multiSiteCheckBox.CheckedString = "Checked";
            this.m_multiSiteCheckBox.DrawFocusRectangle = true;
            this.m_multiSiteCheckBox.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.m_multiSiteCheckBox.GradientStart = System.Drawing.SystemColors.Control;
            this.m_multiSiteCheckBox.HelpID = null;
            this.m_multiSiteCheckBox.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.m_multiSiteCheckBox.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.m_multiSiteCheckBox.IndeterminateInt = -1;
            this.m_multiSiteCheckBox.IndeterminateString = "Indeterminate";
            this.m_multiSiteCheckBox.Name = "m_multiSiteCheckBox";
            this.m_multiSiteCheckBox.PropertyBag = null;
            this.m_multiSiteCheckBox.PropertyName = "";
            this.m_multiSiteCheckBox.ShadowColor = System.Drawing.Color.Black;
            this.m_multiSiteCheckBox.ShadowOffset = new System.Drawing.Point(2, 2);
            this.m_multiSiteCheckBox.StretchImage = false;
            this.m_multiSiteCheckBox.ThemesEnabled = true;
            this.m_multiSiteCheckBox.UncheckedInt = 0;
            this.m_multiSiteCheckBox.UncheckedString = "Unchecked";
            this.m_multiSiteCheckBox.UseVisualStyleBackColor = true;
            this.m_multiSiteCheckBox.WrapText = true;
            this.m_multiSiteCheckBox.CheckedChanged += new System.EventHandler(this.m_multiSiteCheckBox_CheckedChanged);
            // 
            // m_synchroGroupBox
            // 
            resources.ApplyResources(this.m_synchroGroupBox, "m_synchroGroupBox");
            this.m_synchroGroupBox.Controls.Add(this.m_syncNowButton);
            this.m_synchroGroupBox.Controls.Add(this.tableLayoutPanel2);
            this.m_synchroGroupBox.Name = "m_synchroGroupBox";
            this.m_synchroGroupBox.TabStop = false;
            // 
            // m_syncNowButton
            // 
            resources.ApplyResources(this.m_syncNowButton, "m_syncNowButton");
            this.m_syncNowButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Classic;
            this.m_syncNowButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_syncNowButton.HelpID = null;
            this.m_syncNowButton.IsMouseDown = false;
            this.m_syncNowButton.Name = "m_syncNowButton";
            this.m_syncNowButton.UseVisualStyle = false;
            this.m_syncNowButton.UseVisualStyleBackColor = true;
            this.m_syncNowButton.Click += new System.EventHandler(this.m_syncNowButton_Click);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.controlCenterPanel1, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_lastSynchroLabel, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_synchronizePeriodTextBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_syncStatusLabel, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.m_syncStatusText, 2, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // controlCenterPanel1
            // 
            resources.ApplyResources(this.controlCenterPanel1, "controlCenterPanel1");
            this.controlCenterPanel1.Controls.Add(this.m_hoursRadioButton);
            this.controlCenterPanel1.Controls.Add(this.m_minutesRadioButton);
            this.controlCenterPanel1.HelpID = null;
            this.controlCenterPanel1.Name = "controlCenterPanel1";
            // 
            // m_hoursRadioButton
            // 
            resources.ApplyResources(this.m_hoursRadioButton, "m_hoursRadioButton");
            this.m_hoursRadioButton.CheckedForeColor = System.Drawing.Color.Black;
            this.m_hoursRadioButton.CheckedImage = null;
            this.m_hoursRadioButton.HelpID = null;
            this.m_hoursRadioButton.Name = "m_hoursRadioButton";
            this.m_hoursRadioButton.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_hoursRadioButton.UncheckedImage = null;
            this.m_hoursRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_minutesRadioButton
            // 
            resources.ApplyResources(this.m_minutesRadioButton, "m_minutesRadioButton");
            this.m_minutesRadioButton.Checked = true;
            this.m_minutesRadioButton.CheckedForeColor = System.Drawing.Color.Black;
            this.m_minutesRadioButton.CheckedImage = null;
            this.m_minutesRadioButton.ForeColor = System.Drawing.Color.Black;
            this.m_minutesRadioButton.HelpID = null;
            this.m_minutesRadioButton.Name = "m_minutesRadioButton";
            this.m_minutesRadioButton.TabStop = true;
            this.m_minutesRadioButton.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_minutesRadioButton.UncheckedImage = null;
            this.m_minutesRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_lastSynchroLabel
            // 
            resources.ApplyResources(this.m_lastSynchroLabel, "m_lastSynchroLabel");
            this.tableLayoutPanel2.SetColumnSpan(this.m_lastSynchroLabel, 3);
            this.m_lastSynchroLabel.Name = "m_lastSynchroLabel";
            // 
            // m_synchronizePeriodTextBox
            // 
            this.m_synchronizePeriodTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_synchronizePeriodTextBox, "m_synchronizePeriodTextBox");
            this.tableLayoutPanel2.SetColumnSpan(this.m_synchronizePeriodTextBox, 2);
            this.m_synchronizePeriodTextBox.Culture = null;
            this.m_synchronizePeriodTextBox.DateOnly = false;
            this.m_synchronizePeriodTextBox.DecimalOnly = false;
            this.m_synchronizePeriodTextBox.DigitOnly = false;
            this.m_synchronizePeriodTextBox.DnsOnly = false;
            this.m_synchronizePeriodTextBox.HelpID = null;
            this.m_synchronizePeriodTextBox.IPAddrOnly = false;
            this.m_synchronizePeriodTextBox.IpOrDns = false;
            this.m_synchronizePeriodTextBox.Name = "m_synchronizePeriodTextBox";
            this.m_synchronizePeriodTextBox.OverflowIndicatorToolTipText = null;
            this.m_synchronizePeriodTextBox.PropertyBag = null;
            this.m_synchronizePeriodTextBox.PropertyName = "";
            this.m_synchronizePeriodTextBox.RegularExpression = "";
            this.m_synchronizePeriodTextBox.ShowTipOnFailedValidation = true;
            this.m_synchronizePeriodTextBox.UseLocaleDefault = false;
            // 
            // m_syncStatusLabel
            // 
            resources.ApplyResources(this.m_syncStatusLabel, "m_syncStatusLabel");
            this.m_syncStatusLabel.ImageList = this.m_statusIconList;
            this.m_syncStatusLabel.MaximumSize = new System.Drawing.Size(16, 16);
            this.m_syncStatusLabel.MinimumSize = new System.Drawing.Size(16, 16);
            this.m_syncStatusLabel.Name = "m_syncStatusLabel";
            // 
            // m_statusIconList
            // 
            this.m_statusIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_statusIconList.ImageStream")));
            this.m_statusIconList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_statusIconList.Images.SetKeyName(0, "Node - Pass.png");
            this.m_statusIconList.Images.SetKeyName(1, "Node - Fail.png");
            // 
            // m_syncStatusText
            // 
            resources.ApplyResources(this.m_syncStatusText, "m_syncStatusText");
            this.tableLayoutPanel2.SetColumnSpan(this.m_syncStatusText, 2);
            this.m_syncStatusText.Name = "m_syncStatusText";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBox2
            // 
            this.textBox2.AllowEmptyValue = false;
            this.textBox2.Culture = null;
            this.textBox2.DateOnly = false;
            this.textBox2.DecimalOnly = false;
            this.textBox2.DigitOnly = false;
            this.textBox2.DnsOnly = false;
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.HelpID = null;
            this.textBox2.IPAddrOnly = false;
            this.textBox2.IpOrDns = false;
            this.textBox2.Name = "textBox2";
            this.textBox2.OverflowIndicatorToolTipText = null;
            this.textBox2.PropertyBag = null;
            this.textBox2.PropertyName = "";
            this.textBox2.RegularExpression = "";
            this.textBox2.ShowTipOnFailedValidation = true;
            this.textBox2.UseLocaleDefault = false;
            // 
            // textBox3
            // 
            this.textBox3.AllowEmptyValue = false;
            this.textBox3.Culture = null;
            this.textBox3.DateOnly = false;
            this.textBox3.DecimalOnly = false;
            this.textBox3.DigitOnly = false;
            this.textBox3.DnsOnly = false;
            this.textBox3.HelpID = null;
            this.textBox3.IPAddrOnly = false;
            this.textBox3.IpOrDns = false;
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.Name = "textBox3";
            this.textBox3.OverflowIndicatorToolTipText = null;
            this.textBox3.PropertyBag = null;
            this.textBox3.PropertyName = "";
            this.textBox3.RegularExpression = "";
            this.textBox3.ShowTipOnFailedValidation = true;
            this.textBox3.UseLocaleDefault = false;
            // 
            // CurrentSiteMembershipPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_synchroGroupBox);
            this.Controls.Add(this.m_multiSiteCheckBox);
            this.Controls.Add(this.m_membershipGroupBox);
            this.Name = "CurrentSiteMembershipPage";
            this.m_membershipGroupBox.ResumeLayout(false);
            this.m_membershipGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_multiSiteServerTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_serverPortTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_passkeyTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteIDTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_multiSiteCheckBox)).EndInit();
            this.m_synchroGroupBox.ResumeLayout(false);
            this.m_synchroGroupBox.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.controlCenterPanel1.ResumeLayout(false);
            this.controlCenterPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_synchronizePeriodTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox m_membershipGroupBox;
        private System.Windows.Forms.GroupBox m_synchroGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_multiSiteServerLabel;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_passkeyLabel;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_multiSiteServerTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_serverPortTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox m_multiSiteCheckBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton m_syncNowButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel label3;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_synchronizePeriodTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox textBox2;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox textBox3;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel label6;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_passkeyTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_serverPortLabel;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel controlCenterPanel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton m_hoursRadioButton;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton m_minutesRadioButton;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel label4;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_lastSynchroLabel;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_siteIDLabel;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_siteIDTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel m_optionalLabel;
        private System.Windows.Forms.Label m_syncStatusLabel;
        private System.Windows.Forms.Label m_syncStatusText;
        private System.Windows.Forms.ImageList m_statusIconList;
    }
}
