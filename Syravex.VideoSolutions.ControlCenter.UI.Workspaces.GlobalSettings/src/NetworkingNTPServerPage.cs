/*
 * A Windows Forms editor page for the NTP server settings: an enable check box, a server address,
 * a port, a time zone list, a progress bar and a details box. Once a NetworkingManager is
 * assigned, Bind fills the controls from the settings it returns and keeps that object in
 * m_ntpSettings. Save compares the controls against that cached copy, sends a new settings object
 * when something differs, and caches what it sent. UpdateNTPSettingsProgress reports progress from
 * any thread, and at 100 percent it calls EnableForm, which recomputes control enabling through
 * UpdateControls. ValidateData throws SyravexException for an out-of-range address or port.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Editor page for the NTP server settings.
    /// </summary>
    public class NetworkingNTPServerPage : Controls.ControlCenterEditorPage, IEditorPage
    {
        const string IPAddressMin = "0.0.0.1";
        const string IPAddressMax = "255.255.255.254";
        /// <summary>
        /// ValidateData rejects port 0 and anything above 65535.
        /// </summary>
        const int PortMin = 1;
        const int PortMax = 65535;

        #region Private fields

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox textBoxIPAddress;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox textBoxIPPort;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel labelIPPort;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel labelIPAddress;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox checkIPEnable;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Bind and Save dereference this without a null check, so NetworkManager must be assigned
        /// before either runs.
        /// </summary>
        NetworkingManager m_networkingManager = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label m_updateProgressLabel;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv m_progressBar;
        private System.Windows.Forms.RichTextBox m_detailsTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel lbTimeZone;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterComboBox cbTimeZone;
        /// <summary>
        /// Combined with the check box state in UpdateControls; changed only through EnableForm.
        /// </summary>
        bool m_formEnabled = true;

        /// <summary>
        /// The settings last loaded or sent; Save uses it as the baseline for deciding which fields
        /// changed.
        /// </summary>
        private NTPSettingsBO m_ntpSettings = null;
        #endregion

        #region Constructors and destructors

        public NetworkingNTPServerPage()
        {            
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            textBoxIPAddress.RegularExpression = @"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            // Digits only; because of the star an empty string also matches.
            textBoxIPPort.RegularExpression = "^[0-9]*$";

            m_progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(m_progressBar_ValueChanged);
            // The designer leaves the box checked, so the detail controls start enabled.
            UpdateControls();
            FinalizeInitialization(true);            
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #endregion
        #region Private attributes

        /// <summary>
        /// The table rows are: 0 enable box, 1 time zone, 2 address, 3 port, 4 progress, 5 details.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingNTPServerPage));
            this.textBoxIPAddress = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.labelIPPort = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.labelIPAddress = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.textBoxIPPort = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.checkIPEnable = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.m_detailsTextBox = new System.Windows.Forms.RichTextBox();
            this.cbTimeZone = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterComboBox();
            this.m_updateProgressLabel = new System.Windows.Forms.Label();
            this.lbTimeZone = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkIPEnable)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeZone)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxIPAddress
            // 
            this.textBoxIPAddress.AllowEmptyValue = false;
            resources.ApplyResources(this.textBoxIPAddress, "textBoxIPAddress");
            this.textBoxIPAddress.Culture = null;
            this.textBoxIPAddress.DateOnly = false;
            this.textBoxIPAddress.DecimalOnly = false;
            this.textBoxIPAddress.DigitOnly = false;
            this.textBoxIPAddress.DnsOnly = false;
            this.textBoxIPAddress.HelpID = null;
            this.textBoxIPAddress.IPAddrOnly = false;
            this.textBoxIPAddress.IpOrDns = false;
            this.textBoxIPAddress.Name = "textBoxIPAddress";
            this.textBoxIPAddress.OverflowIndicatorToolTipText = null;
            this.textBoxIPAddress.PropertyBag = null;
            this.textBoxIPAddress.PropertyName = "";
            this.textBoxIPAddress.RegularExpression = "";
            this.textBoxIPAddress.ShowTipOnFailedValidation = true;
            this.textBoxIPAddress.UseLocaleDefault = false;
            // 
            // labelIPPort
            // 
            resources.ApplyResources(this.labelIPPort, "labelIPPort");
            this.labelIPPort.Name = "labelIPPort";
            // 
            // labelIPAddress
            // 
            resources.ApplyResources(this.labelIPAddress, "labelIPAddress");
            this.labelIPAddress.Name = "labelIPAddress";
            // 
            // textBoxIPPort
            // 
            this.textBoxIPPort.AllowEmptyValue = false;
            resources.ApplyResources(this.textBoxIPPort, "textBoxIPPort");
            this.textBoxIPPort.Culture = null;
            this.textBoxIPPort.DateOnly = false;
            this.textBoxIPPort.DecimalOnly = false;
            this.textBoxIPPort.DigitOnly = false;
            this.textBoxIPPort.DnsOnly = false;
            this.textBoxIPPort.HelpID = null;
            this.textBoxIPPort.IPAddrOnly = false;
            this.textBoxIPPort.IpOrDns = false;
            this.textBoxIPPort.Name = "textBoxIPPort";
            this.textBoxIPPort.OverflowIndicatorToolTipText = null;
            this.textBoxIPPort.PropertyBag = null;
            this.textBoxIPPort.PropertyName = "";
            this.textBoxIPPort.RegularExpression = "";
            this.textBoxIPPort.ShowTipOnFailedValidation = true;
            this.textBoxIPPort.UseLocaleDefault = false;
            // 
            // checkIPEnable
            // 
            resources.ApplyResources(this.checkIPEnable, "checkIPEnable");
            this.checkIPEnable.AutoHeight = true;
            this.checkIPEnable.BoolValue = true;
            this.checkIPEnable.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.checkIPEnable.Checked = true;
            this.checkIPEnable.CheckedInt = 1;
            this.checkIPEnable.CheckedString = "Checked";
            this.checkIPEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(this.checkIPEnable, 2);
            this.checkIPEnable.DrawFocusRectangle = true;
            this.checkIPEnable.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.checkIPEnable.GradientStart = System.Drawing.SystemColors.Control;
            this.checkIPEnable.HelpID = null;
            this.checkIPEnable.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.checkIPEnable.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.checkIPEnable.IndeterminateInt = -1;
            this.checkIPEnable.IndeterminateString = "Indeterminate";
            this.checkIPEnable.Name = "checkIPEnable";
            this.checkIPEnable.PropertyBag = null;
            this.checkIPEnable.PropertyName = "";
            this.checkIPEnable.ShadowColor = System.Drawing.Color.Black;
            this.checkIPEnable.ShadowOffset = new System.Drawing.Point(2, 2);
            this.checkIPEnable.StretchImage = false;
            this.checkIPEnable.ThemesEnabled = true;
            this.checkIPEnable.UncheckedInt = 0;
            this.checkIPEnable.UncheckedString = "Unchecked";
            this.checkIPEnable.WrapText = true;
            this.checkIPEnable.CheckStateChanged += new System.EventHandler(this.checkIPEnable_CheckStateChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_progressBar, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_detailsTextBox, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.cbTimeZone, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_updateProgressLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelIPPort, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelIPAddress, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkIPEnable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxIPPort, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxIPAddress, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbTimeZone, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_progressBar
            // 
            this.m_progressBar.BackGradientEndColor = System.Drawing.Color.White;
            this.m_progressBar.BackGradientStartColor = System.Drawing.Color.LightGray;
            this.m_progressBar.BackMultipleColors = new System.Drawing.Color[0];
            this.m_progressBar.BackSegments = false;
            this.m_progressBar.BackTubeEndColor = System.Drawing.Color.White;
            this.m_progressBar.BackTubeStartColor = System.Drawing.Color.LightGray;
            this.m_progressBar.BorderColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.SetColumnSpan(this.m_progressBar, 3);
            this.m_progressBar.CustomWaitingRender = false;
            resources.ApplyResources(this.m_progressBar, "m_progressBar");
            this.m_progressBar.FontColor = System.Drawing.Color.Black;
            this.m_progressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(116)))), ((int)(((byte)(201)))));
            this.m_progressBar.ForegroundImage = null;
            this.m_progressBar.GradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(116)))), ((int)(((byte)(201)))));
            this.m_progressBar.GradientStartColor = System.Drawing.Color.White;
            this.m_progressBar.MultipleColors = new System.Drawing.Color[0];
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.ProgressFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Tubular;
            this.m_progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Tubular;
            this.m_progressBar.SegmentWidth = 12;
            this.m_progressBar.Tag = "";
            this.m_progressBar.TextShadow = false;
            this.m_progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.m_progressBar.ThemesEnabled = true;
            this.m_progressBar.TubeEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(116)))), ((int)(((byte)(201)))));
            this.m_progressBar.TubeStartColor = System.Drawing.Color.LightSteelBlue;
            this.m_progressBar.Value = 0;
            this.m_progressBar.WaitingGradientWidth = 400;
            // 
            // m_detailsTextBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_detailsTextBox, 4);
            resources.ApplyResources(this.m_detailsTextBox, "m_detailsTextBox");
            this.m_detailsTextBox.Name = "m_detailsTextBox";
            this.m_detailsTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_detailsTextBox_KeyPress);
            // 
            // cbTimeZone
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cbTimeZone, 2);
            resources.ApplyResources(this.cbTimeZone, "cbTimeZone");
            this.cbTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimeZone.HelpID = null;
            this.cbTimeZone.IgnoreThemeBackground = true;
            this.cbTimeZone.Name = "cbTimeZone";
            this.cbTimeZone.PropertyBag = null;
            this.cbTimeZone.PropertyName = "";
            this.cbTimeZone.Sorted = true;
            this.cbTimeZone.SuppressDropDownEvent = false;
            // 
            // m_updateProgressLabel
            // 
            resources.ApplyResources(this.m_updateProgressLabel, "m_updateProgressLabel");
            this.m_updateProgressLabel.Name = "m_updateProgressLabel";
            // 
            // lbTimeZone
            // 
            resources.ApplyResources(this.lbTimeZone, "lbTimeZone");
            this.lbTimeZone.Name = "lbTimeZone";
            // 
            // NetworkingNTPServerPage
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NetworkingNTPServerPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkIPEnable)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeZone)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Public methods
        /// <summary>
        /// Write-only property. Bind is detached from the previous manager before the new one is
        /// stored, so a replaced manager's DataInitialized no longer refreshes this page. Passing
        /// null just detaches.
        /// </summary>
        public Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager NetworkManager
        {
            set
            {
                if (m_networkingManager != null)
                {
                    m_networkingManager.DataInitialized -= this.Bind;
                    m_networkingManager = null;
                }

                m_networkingManager = value;

                if (m_networkingManager != null)
                {
                    m_networkingManager.DataInitialized += this.Bind;
                }
            }
        }

        #endregion

        #region IEditorPage Members

        /// <summary>
        /// The getter returns null and the setter discards the value; the same holds for
        /// PropertyBag.
        /// </summary>
        public string PropertyKey
        {
            get { return null; }
            set { return; }
        }

        public Syravex.VideoSolutions.Collections.PropertyBag PropertyBag
        {
            get { return null; }
            set { return; }
        }

        /// <summary>
        /// EditorUpdating stays true while the controls are filled and is set back to false
        /// afterwards.
        /// </summary>
        public void Bind()
        {
            m_ntpSettings = m_networkingManager.GetNTPSettings();

            GetEditor().EditorUpdating = true;
            if (m_ntpSettings != null)
            {
                textBoxIPAddress.Text = m_ntpSettings.ServerName ?? string.Empty;
                textBoxIPPort.Text = m_ntpSettings.ServerPort.HasValue ? m_ntpSettings.ServerPort.Value.ToString() : string.Empty;
                // Setting Checked raises CheckStateChanged, so UpdateControls reapplies the detail
                // enabling.
                checkIPEnable.Checked = m_ntpSettings.ServerEnabled ?? false;

                // Clearing first keeps repeated binds from duplicating entries. The combo is
                // Sorted, so entries appear alphabetically whatever the dictionary order.
                cbTimeZone.Items.Clear();
                if (m_ntpSettings.TimeZoneList != null)
                {
                    foreach (string str in m_ntpSettings.TimeZoneList.Values)
                    {
                        cbTimeZone.Items.Add(str as Object);
                    }
                }
                cbTimeZone.SelectedValue = m_ntpSettings.TimeZone ?? string.Empty;
                cbTimeZone.Text = m_ntpSettings.TimeZone ?? string.Empty;
            }
            else
            {
                // Time zone entries from an earlier bind stay in the list; only the text is
                // blanked.
                textBoxIPAddress.Text = string.Empty;
                textBoxIPPort.Text = string.Empty;
                checkIPEnable.Checked = false;
                cbTimeZone.Text = string.Empty;
            }
            GetEditor().EditorUpdating = false;
            return;
        }

        public bool Save()
        {
            if (textBoxIPAddress.IsValid)
            {
                bool isChanged = false;
                // Only fields detected as changed are assigned here.
                NTPSettingsBO ntpSetting = new NTPSettingsBO();
                if (m_ntpSettings == null)
                {
                    m_ntpSettings = new NTPSettingsBO();
                }
                // A null stored flag counts as changed only when the box is checked. For example,
                // stored null with the box unchecked gives no change.
                if ((m_ntpSettings.ServerEnabled == null && checkIPEnable.Checked) || (m_ntpSettings.ServerEnabled != null && m_ntpSettings.ServerEnabled.Value != checkIPEnable.Checked))
                {
                    ntpSetting.ServerEnabled = checkIPEnable.Checked;
                    isChanged = true;
                }
                // A stored null with an empty box also counts as changed, because null != ""
                // holds.
                if ((m_ntpSettings.ServerName == null && textBoxIPAddress.Text != string.Empty)  || m_ntpSettings.ServerName != textBoxIPAddress.Text)
                {
                    ntpSetting.ServerName = textBoxIPAddress.Text;
                    isChanged = true;
                }
                // Empty port text never counts as a change. Stored 123 with text "123" is
                // unchanged, while "124" sets ServerPort to 124. A digit string beyond Int32 range
                // makes Convert.ToInt32 throw OverflowException.
                if ((m_ntpSettings.ServerPort == null && textBoxIPPort.Text != string.Empty) || (m_ntpSettings.ServerPort != null && textBoxIPPort.Text != string.Empty && m_ntpSettings.ServerPort.Value != Convert.ToInt32(textBoxIPPort.Text)))
                {
                    ntpSetting.ServerPort = Convert.ToInt32(textBoxIPPort.Text);
                    isChanged = true;
                }
                if ((m_ntpSettings.TimeZone == null && cbTimeZone.Text != string.Empty) || m_ntpSettings.TimeZone != cbTimeZone.Text)
                {
                    ntpSetting.TimeZone = cbTimeZone.Text;
                    isChanged = true;
                }

                // When the box is checked, all four fields are sent. When it is unchecked, only
                // the changed ones are, so disabling alone sends just ServerEnabled = false.
                if (isChanged)
                {
                    // The fields on the form are kept even though 
                    // the NTP server is disabled
                    if(checkIPEnable.Checked)
                    {
                        ntpSetting.ServerEnabled = checkIPEnable.Checked;
                        ntpSetting.ServerName = textBoxIPAddress.Text;
                        ntpSetting.ServerPort = Convert.ToInt32(textBoxIPPort.Text);
                        ntpSetting.TimeZone = cbTimeZone.Text;
                    }

                    m_networkingManager.SetNTPSettings(ntpSetting);
                    // The object just sent becomes the baseline for the next Save, including any
                    // fields it left unset.
                    m_ntpSettings = ntpSetting;
                }
                // Progress and details are reset for the update the save starts.
                m_progressBar.Text = "";
                m_progressBar.Value = 0;
                m_detailsTextBox.Text = "";

                return true;
            }
            else
            {
                // Nothing is sent when the address box is invalid; the error is published and Save
                // returns false.
                UIExceptionManager.PublishNow(this, null,
                    AssemblyStrings.Error.InvalidValueInField.Format(
                    AssemblyStrings.UserInterface.MailServer + ": " + AssemblyStrings.UserInterface.MailServerIPAddress));
                return false;
            }
        }
        #endregion

        // delegate is used to update the NTP settings progress
        private delegate void UpdateNTPSettingsProgressEventHandler(int percent, string errorMsg);

        // callback for updating the NTP settings progress
        public void UpdateNTPSettingsProgress(int percent, string errorMsg)
        {
            // Invoke runs the same method synchronously on the UI thread and blocks the caller
            // until it finishes.
            if (this.InvokeRequired)
            {
                UpdateNTPSettingsProgressEventHandler d = new UpdateNTPSettingsProgressEventHandler(UpdateNTPSettingsProgress);
                this.Invoke(d, new object[] { percent, errorMsg });
            }
            else
            {
                // Text is set before Value because the ValueChanged handler copies Text into the
                // bar's display; for example, 40 shows "40%".
                m_progressBar.Text = percent.ToString() + "%";
                m_progressBar.Value = percent;
                if (errorMsg != null)
                {
                    // Messages accumulate one per line until Save clears the box.
                    m_detailsTextBox.Text = m_detailsTextBox.Text + errorMsg + "\r\n";
                }
                if (percent >= 100)
                {
                    EnableForm(true);
                }
            }
        }

        /// <summary>
        /// Marking the event handled with custom text makes the bar show the percentage string set
        /// in UpdateNTPSettingsProgress.
        /// </summary>
        void m_progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            e.Handled = true;
            e.Text = m_progressBar.Text;
        }

        public void EnableForm(bool enable)
        {
            m_formEnabled = enable;
            UpdateControls();
        }

        #region ControlCenterEditorPage Implementation

        private void checkIPEnable_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Updates the form taking into consideration the overall form enabled/disabled state
        /// and the state of the specific fields (checkboxes, etc)
        /// </summary>
        public void UpdateControls()
        {
            // The address, port and time zone need both the form flag and a checked box. The check
            // box and labels follow only the form flag.
            bool enableDetails = m_formEnabled && (checkIPEnable.CheckState == CheckState.Checked);

            textBoxIPAddress.Enabled = enableDetails;
            textBoxIPPort.Enabled = enableDetails;
            cbTimeZone.Enabled = enableDetails;

            checkIPEnable.Enabled = m_formEnabled;
            labelIPAddress.Enabled = m_formEnabled;
            labelIPPort.Enabled = m_formEnabled;

            lbTimeZone.Enabled = m_formEnabled;
            m_updateProgressLabel.Enabled = m_formEnabled;
        }

        /// <summary>
        /// Every typed character is swallowed, so the user can't type into the details box.
        /// </summary>
        private void m_detailsTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Override this to initialize the labels
        /// </summary>
        protected override void InitializeLabels()
        {
        }

        /// <summary>
        /// An edit to any of the four inputs raises the base page's Page_Changed.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            EventHandler pageChanges = new EventHandler(this.Page_Changed);
            this.textBoxIPAddress.TextChanged += pageChanges;
            this.textBoxIPPort.TextChanged += pageChanges;
            this.checkIPEnable.CheckStateChanged += pageChanges;
            this.cbTimeZone.SelectedIndexChanged += pageChanges;
        }

        // validation of page data
        public override void ValidateData(object sender, CancelEventArgs e)
        {
            // Nothing is validated while the server is disabled.
            if (checkIPEnable.CheckState == CheckState.Checked)
            {
                if (textBoxIPAddress.IpOrDns)
                {
                    if (textBoxIPAddress.Text.Length > 0 && Char.IsDigit(textBoxIPAddress.Text[0]))
                    {
                        string ipAddress = textBoxIPAddress.Text;
                        bool isGreaterThanOrEqualTo = Syravex.VideoSolutions.ControlCenter.Shared.IPCompare.IsGreaterThanOrEqual(ipAddress, IPAddressMin);
                        bool isLessThanOrEqualTo = Syravex.VideoSolutions.ControlCenter.Shared.IPCompare.IsLessThanOrEqual(ipAddress, IPAddressMax);

                        if (!isGreaterThanOrEqualTo || !isLessThanOrEqualTo)
                        {
                            string message = string.Format(AssemblyStrings.UserInterface.RangeOfValidNtpServerIPAddress, IPAddressMin, IPAddressMax);
                            throw new SyravexException(message);
                        }
                    }
                }
                // Empty text, non-digits and overflow all become the same port-range message. The
                // first catch rethrows the range error as it is, so it isn't wrapped again.
                try
                {
                    int port = Int32.Parse(textBoxIPPort.Text);
                    if (port < PortMin || port > PortMax)
                    {
                        string message = string.Format(AssemblyStrings.UserInterface.RangeOfValidNtpServerPort, PortMin, PortMax);
                        throw new SyravexException(message);
                    }
                }
                catch (SyravexException)
                {
                    throw;
                }
                catch (Exception)
                {
                    string message = string.Format(AssemblyStrings.UserInterface.RangeOfValidNtpServerPort, PortMin, PortMax);
                    throw new SyravexException(message);
                }
            }
        }
        #endregion
    }
}
