/*
 * Edits three parameters of a security group: PTZ priority and remote-viewing priority on track
 * bars, and the remote-viewing maximum bandwidth in a text box. UpdateData loads the values from a
 * GroupSecurityEntity and, on first use, takes the UserManager from the owning
 * EditorsPanelController. ValidateData checks the bandwidth against that manager's totals,
 * SaveData writes all three values back as parameter values, and CancelData reloads them from the
 * group. UpdateData therefore has to run before ValidateData, and ValidateData before SaveData,
 * which converts the bandwidth text without checking it.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
#endregion

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GroupEditorParametersPage : ControlCenterEditorPage
    {
        #region Fields
        
        /// <summary>
        /// Set lazily by UpdateData from the editor; both UpdateData and ValidateData read its
        /// RemoteConnectionsTotalBandwidth.
        /// </summary>
        private UserManager m_userManager = null;

        #endregion

        #region Generated Fields

        private System.ComponentModel.IContainer components;
        private ControlCenterPanel controlCenterPanel3;
        private Label label1;
        private Label label2;
        private ControlCenterTextBox m_textMaxBandwidth;
        private Label label3;
        private Label label5;
        private Label label6;
        private Label label13;
        /// <summary>
        /// Both priority track bars are set up in InitializeComponent with a range of 1 to 20 and a
        /// starting value of 2 until UpdateData loads a group.
        /// </summary>
        private ControlCenterTrackTextBar m_trackPTZPriority;
        private ControlCenterTrackTextBar m_trackRemoteViewingPriority;
        private TableLayoutPanel tableLayoutPanel1;
        private SplitContainer splitContainer1;

        #endregion
       #region Constructors

        public GroupEditorParametersPage()
        {
            InitializeComponent();
            FinalizeInitialization(true);
        }
        #endregion
        #region Members        
        /// <summary>
        /// Moving either track bar or editing the bandwidth text raises Page_Changed through one
        /// shared handler.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            EventHandler handler = new EventHandler(Page_Changed);

            this.m_trackPTZPriority.ValueChanged += handler;
            this.m_trackRemoteViewingPriority.ValueChanged += handler;
            this.m_textMaxBandwidth.TextChanged += handler;
        }
        /// <summary>
        /// Checks the bandwidth only when the editor has a group. Each failure is reported through
        /// EditorHelper.DeclareError with the event args, and the method stops at the first one.
        /// </summary>
        public override void ValidateData(object sender, CancelEventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
            if (group != null)
            {
                string text = m_textMaxBandwidth.Text.Trim();
                if (text.Length == 0)
                {
                    string errorMessage = string.Format(
                        AssemblyStrings.UserInterface.InvalidMaxBandwidthValue,
                        UserManager.Instance.MinGroupBandwidth,
                        UserManager.Instance.MaxGroupBandwidth
                        );

                    EditorHelper.DeclareError(this, m_textMaxBandwidth, errorMessage, e);
                    return;
                }

                int maxBandwidth = 0;
                if (int.TryParse(text, out maxBandwidth))
                {
                    int totalRemoteBandwidth = m_userManager.RemoteConnectionsTotalBandwidth;
                    // The upper limit is the smaller of MaxGroupBandwidth and the total
                    // remote-connection bandwidth. For example, with a maximum of 1000 and a total
                    // of 600 the cap is 600, so "700" is declared an error quoting the range from
                    // MinGroupBandwidth to 600.
                    int maxGroupValue = UserManager.Instance.MaxGroupBandwidth < totalRemoteBandwidth ?
                                        UserManager.Instance.MaxGroupBandwidth : totalRemoteBandwidth;

                    if (maxBandwidth < UserManager.Instance.MinGroupBandwidth
                        || maxBandwidth > maxGroupValue)
                    {
                        string errorMessage = string.Format(
                            AssemblyStrings.UserInterface.InvalidMaxBandwidthValue,
                            UserManager.Instance.MinGroupBandwidth,
                            maxGroupValue
                            );

                        EditorHelper.DeclareError(this, m_textMaxBandwidth, errorMessage, e);
                        return;
                    }
                }
                else
                {
                    // Reached when the text is non-empty but not an Int32, such as "1.5" or a
                    // value past Int32.MaxValue. As in the empty case, the message quotes the
                    // uncapped MaxGroupBandwidth.
                    string errorMessage = string.Format(
                        AssemblyStrings.UserInterface.InvalidMaxBandwidthValue,
                        UserManager.Instance.MinGroupBandwidth,
                        UserManager.Instance.MaxGroupBandwidth
                        );

                    EditorHelper.DeclareError(this, m_textMaxBandwidth, errorMessage, e);
                }
            }
        }
        /// <summary>
        /// Discards edits by reloading the controls from the editor's current group.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
            if (group != null)
            {
                UpdateData(group);
            }
        }
        /// <summary>
        /// Stores both track-bar values and the bandwidth under their PrivilegeParameterTypes
        /// unique IDs. Convert.ToInt32 expects text that ValidateData has already accepted.
        /// </summary>
        public override void SaveData(object sender, CancelEventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
            if (group != null)
            {
                group.SetParameterValue(PrivilegeParameterTypes.PtzControl.PriorityLevel.UniqueID, m_trackPTZPriority.Value);
                group.SetParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.Priority.UniqueID, m_trackRemoteViewingPriority.Value);
                group.SetParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth.UniqueID, Convert.ToInt32(m_textMaxBandwidth.Text));
            }
        }

     /// <summary>
     /// Updat the  data in UI parametr  with the current group security entity parametr
     /// </summary>
     /// <param name="data">The current group security entity</param>
        public override void UpdateData( object data )
        {
            // If the user Manager is null then set it as in the Editor
            if (m_userManager == null)
            {
                EditorsPanelController editor = this.GetEditor() as EditorsPanelController;
                if (editor != null)
                {
                    m_userManager = editor.UserManager;
                }
            }

            // Clears any error left from a previous group before the new values are shown.
            m_textMaxBandwidth.RemoveError();

            GroupSecurityEntity group = data as GroupSecurityEntity;
            if (group != null)
            {
                m_trackPTZPriority.Value = group.PtzPriorityParameter;
                m_trackRemoteViewingPriority.Value = group.RemoteViewingPriorityParameter;
                m_textMaxBandwidth.Text = group.RemoteViewingMaxBandwidthParameter.ToString( );
                int totalRemoteBandwidth = m_userManager.RemoteConnectionsTotalBandwidth;
                // A stored bandwidth above the current total, say 800 against 600, is still
                // displayed but flagged with an error naming the total. ValidateData then rejects
                // it until it is lowered.
                if (group.RemoteViewingMaxBandwidthParameter > totalRemoteBandwidth)
                {
                    string errorMessage = string.Format(
                            AssemblyStrings.UserInterface.InvalidMaxBandwidthGreaterThanTotalBandwidth,
                            totalRemoteBandwidth
                            );
                    this.m_textMaxBandwidth.SetError(errorMessage);
                }
            }
            else
            {
                // Without a group only the bandwidth text is cleared; the track bars keep their
                // previous values.
                m_textMaxBandwidth.Text = string.Empty;
            }
        }
        #endregion

      
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEditorParametersPage));
            this.controlCenterPanel3 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_textMaxBandwidth = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.m_trackPTZPriority = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTrackTextBar();
            this.m_trackRemoteViewingPriority = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTrackTextBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.m_textMaxBandwidth)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterPanel3
            // 
            resources.ApplyResources(this.controlCenterPanel3, "controlCenterPanel3");
            this.controlCenterPanel3.HelpID = null;
            this.controlCenterPanel3.Name = "controlCenterPanel3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // m_textMaxBandwidth
            // 
            this.m_textMaxBandwidth.AllowEmptyValue = false;
            this.m_textMaxBandwidth.Culture = null;
            this.m_textMaxBandwidth.DateOnly = false;
            this.m_textMaxBandwidth.DecimalOnly = true;
            this.m_textMaxBandwidth.DigitOnly = false;
            this.m_textMaxBandwidth.DnsOnly = false;
            this.m_textMaxBandwidth.HelpID = null;
            this.m_textMaxBandwidth.IPAddrOnly = false;
            this.m_textMaxBandwidth.IpOrDns = false;
            resources.ApplyResources(this.m_textMaxBandwidth, "m_textMaxBandwidth");
            this.m_textMaxBandwidth.Name = "m_textMaxBandwidth";
            this.m_textMaxBandwidth.OverflowIndicatorToolTipText = null;
            this.m_textMaxBandwidth.PropertyBag = null;
            this.m_textMaxBandwidth.PropertyName = "";
            this.m_textMaxBandwidth.RegularExpression = "";
            this.m_textMaxBandwidth.ShowTipOnFailedValidation = true;
            this.m_textMaxBandwidth.UseLocaleDefault = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Name = "label6";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Name = "label13";
            // 
            // m_trackPTZPriority
            // 
            resources.ApplyResources(this.m_trackPTZPriority, "m_trackPTZPriority");
            this.m_trackPTZPriority.HighValue = 20;
            this.m_trackPTZPriority.LowValue = 1;
            this.m_trackPTZPriority.Name = "m_trackPTZPriority";
            this.m_trackPTZPriority.Value = 2;
            // 
            // m_trackRemoteViewingPriority
            // 
            resources.ApplyResources(this.m_trackRemoteViewingPriority, "m_trackRemoteViewingPriority");
            this.m_trackRemoteViewingPriority.HighValue = 20;
            this.m_trackRemoteViewingPriority.LowValue = 1;
            this.m_trackRemoteViewingPriority.Name = "m_trackRemoteViewingPriority";
            this.m_trackRemoteViewingPriority.Value = 2;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_trackRemoteViewingPriority, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_trackPTZPriority, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_textMaxBandwidth);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label13);
            // 
            // GroupEditorParametersPage
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.controlCenterPanel3);
            this.Name = "GroupEditorParametersPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_textMaxBandwidth)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
