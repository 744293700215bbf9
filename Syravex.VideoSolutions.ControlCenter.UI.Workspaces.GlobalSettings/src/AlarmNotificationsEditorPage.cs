/*
 * Shows one check box for the alarm notifications flag that ServicesManager stores. The
 * constructor loads the flag into the box, and each toggle is routed to Page_Changed. CancelData
 * reloads the stored value, which drops unsaved edits, and SaveData writes the box state back. If
 * the read fails, the box shows unchecked. If the write fails, a warning is logged and the save is
 * cancelled.
 */
using System;
using System.Windows.Forms;

using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Core;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class AlarmNotificationsEditorPage : ControlCenterEditorPage
    {
        private System.ComponentModel.IContainer components;
        private CheckBox m_EnableEnhancedAlarmFiltering_CheckBox;
        private GroupBox m_alarmNotifications_GroupBox;
        private Label label1;

        /// <summary>
        /// One logger for this type. It is used only for the warnings on load and save failures.
        /// </summary>
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(AlarmNotificationsEditorPage));

        #region Constructor and Destructor
        public AlarmNotificationsEditorPage()
        {
            InitializeComponent();

            // Initialize is empty, but it is kept in the same slot as the other pages: after the
            // controls exist and before the data is loaded.
            Initialize();

            // Must follow InitializeComponent, because LoadData writes to the check box that
            // InitializeComponent creates.
            LoadData();

            FinalizeInitialization(true);
        }

        #endregion

        #region Initialization

        public override void RegisterToChangedEvents()
        {
            EventHandler dataChange = new EventHandler(this.Page_Changed);
            // This check box is the only control on the page that reports changes.
            this.m_EnableEnhancedAlarmFiltering_CheckBox.CheckedChanged += dataChange;
        }

        protected override void InitializeLabels()
        {
        }

	    #endregion

        #region Public methods
        public override void CancelData(object sender, EventArgs e)
        {
            // The stored flag is loaded again before the base cancel runs, so the box shows the
            // persisted value instead of the user's edit.
            LoadData();
            base.CancelData(sender, e);
        }

        /// <summary>
        /// A failed save is logged as a warning and e.Cancel is set, so the save does not
        /// proceed as if it succeeded.
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                bool flag = m_EnableEnhancedAlarmFiltering_CheckBox.Checked;
                // Checked is true for both the Checked and Indeterminate states. LoadData sets
                // only Checked or Unchecked, so in practice the saved value matches the visible
                // tick.
                ServicesManager.GetInstance().SetAlarmNotificationsFlag(flag);
            }
            catch (Exception exc)
            {
                m_logger.Warn("Cannot SaveData", exc);
                e.Cancel = true;
            }
        }
        #endregion

        #region Private methods

        private void Initialize()
        {
        }

        private void LoadData()
        {
            // Default used if the service call throws. The box then shows unchecked, and the
            // warning message ends with "False".
            bool flag = false;
            try
            {
                flag = ServicesManager.GetInstance().GetAlarmNotificationsFlag();
            }
            catch
            {
                m_logger.Warn("Cannot get AlarmNotificationsFlag ... using default: " + flag);
            }

            // Maps the flag to a two-state value. For example, true gives CheckState.Checked.
            m_EnableEnhancedAlarmFiltering_CheckBox.CheckState = (flag ? CheckState.Checked : CheckState.Unchecked);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on an explicit Dispose. The base class is
            // always disposed.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmNotificationsEditorPage));
            this.m_EnableEnhancedAlarmFiltering_CheckBox = new System.Windows.Forms.CheckBox();
            this.m_alarmNotifications_GroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_alarmNotifications_GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_EnableEnhancedAlarmFiltering_CheckBox
            // 
            resources.ApplyResources(this.m_EnableEnhancedAlarmFiltering_CheckBox, "m_EnableEnhancedAlarmFiltering_CheckBox");
            this.m_EnableEnhancedAlarmFiltering_CheckBox.Name = "m_EnableEnhancedAlarmFiltering_CheckBox";
            this.m_EnableEnhancedAlarmFiltering_CheckBox.UseVisualStyleBackColor = true;
            // 
            // m_alarmNotifications_GroupBox
            // 
            this.m_alarmNotifications_GroupBox.Controls.Add(this.label1);
            this.m_alarmNotifications_GroupBox.Controls.Add(this.m_EnableEnhancedAlarmFiltering_CheckBox);
            resources.ApplyResources(this.m_alarmNotifications_GroupBox, "m_alarmNotifications_GroupBox");
            this.m_alarmNotifications_GroupBox.Name = "m_alarmNotifications_GroupBox";
            this.m_alarmNotifications_GroupBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // AlarmNotificationsEditorPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_alarmNotifications_GroupBox);
            this.Name = "AlarmNotificationsEditorPage";
            this.m_alarmNotifications_GroupBox.ResumeLayout(false);
            this.m_alarmNotifications_GroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
