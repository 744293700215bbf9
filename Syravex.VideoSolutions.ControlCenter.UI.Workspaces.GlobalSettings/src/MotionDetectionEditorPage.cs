/*
 * Lets the user choose, with two radio buttons, whether motion detection runs on the recorder or
 * on the device. The choice is backed by a GlobalMotionDetectionSettingsDS fetched from
 * GlobalSettingsService. The first row's MotionProvider decides the selection: 0 means recorder,
 * and any other value means device. ValidateData asks the user to confirm, and answering No
 * cancels. SaveData sends an override call and then writes the updated row back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Security;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for MotionDetectionEditorPage.
    /// </summary>
    public class MotionDetectionEditorPage : ControlCenterEditorPage
    {
        /// <summary>
        /// Fetched only on the first InitializeSettings and kept afterwards. CancelData reuses this
        /// cached copy, which SaveData keeps in step with what was saved.
        /// </summary>
        private GlobalMotionDetectionSettingsDS m_MDSettingsDS = null;

        private System.ComponentModel.IContainer components;
        private RadioButton rbMotionOnRecorder;
        private RadioButton rbMotionOnDevice;
        private GroupBox groupBox1;
        #region Constructor and Destructor
        public MotionDetectionEditorPage()
        {
            InitializeComponent();

            Initialize();

            FinalizeInitialization(true);
        }

        #endregion

        #region Initialization

        public override void RegisterToChangedEvents()
        {
            EventHandler dataChange = new EventHandler(this.Page_Changed);
            // Switching between the radio buttons fires CheckedChanged on both of them.
            // Page_Changed may therefore run twice for one switch.
            this.rbMotionOnDevice.CheckedChanged += dataChange;
            this.rbMotionOnRecorder.CheckedChanged += dataChange;
        }

        public void Initialize()
        {   
            InitializeSettings();
        }

        internal void InitializeSettings()
        {
            // The service is called only while no dataset is cached.
            if (m_MDSettingsDS == null)
            {
                m_MDSettingsDS = ServicesManager.GetInstance().GlobalSettingsService.GetMotionDetectionSettings();
            }            

            // If the table is empty, the radio buttons keep their designer default, which has the
            // recorder option checked.
            if (m_MDSettingsDS.GlobalMotionDetectionSettings.Rows.Count > 0)
            {
                GlobalMotionDetectionSettingsDS.GlobalMotionDetectionSettingsRow settings = m_MDSettingsDS.GlobalMotionDetectionSettings[0];
                // For example, a MotionProvider of 2 leaves the recorder option unchecked and the
                // device option checked.
                this.rbMotionOnRecorder.Checked = (settings.MotionProvider == 0);
                this.rbMotionOnDevice.Checked = (settings.MotionProvider != 0);
            }
        }
		#endregion

        #region Public methods

        public override void CancelData(object sender, EventArgs e)
        {
            // Restores the radio buttons from the cached row, not from a fresh fetch.
            InitializeSettings();
            base.CancelData(sender, e);
        }

        public override void UpdateData(object data)
        {
            base.UpdateData(data);
        } 

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The base checks run first. The confirmation prompt then appears on every validation.
            base.ValidateData(sender, e);

            DialogResult answer = NonFocusMsgBox.Show(this,
                                                      ControlCenter.Workspaces.AssemblyStrings.UserInterface.ConfirmActivityDetectionChange.InterpretEscCharacters(),
                                                      Application.ProductName, 
                                                      MessageBoxButtons.YesNo, 
                                                      MessageBoxIcon.Question); 


            // Answering No cancels the save. Answering Yes leaves e.Cancel as the base validation
            // left it.
            if (answer == DialogResult.No)
            {
                e.Cancel = true;                
            }

        }

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sends 0 for recorder and 1 for device. This call is made even when the table has no
            // row.
            ServicesManager.GetInstance().GlobalSettingsService.OverrideMotionDetection(rbMotionOnRecorder.Checked ==true? 0:1);
            if (m_MDSettingsDS.GlobalMotionDetectionSettings.Rows.Count > 0)
            {
                GlobalMotionDetectionSettingsDS.GlobalMotionDetectionSettingsRow settings = m_MDSettingsDS.GlobalMotionDetectionSettings[0];
                // Puts the same 0 or 1 into the cached row before writing the dataset back, so a
                // later CancelData shows the saved choice.
                settings.MotionProvider = rbMotionOnRecorder.Checked ? 0:1;
                ServicesManager.GetInstance().GlobalSettingsService.SetMotionDetectionSettings(m_MDSettingsDS);
               
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is released only on an explicit Dispose. The base class is
            // always disposed afterwards.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MotionDetectionEditorPage));
            this.rbMotionOnRecorder = new System.Windows.Forms.RadioButton();
            this.rbMotionOnDevice = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbMotionOnRecorder
            // 
            resources.ApplyResources(this.rbMotionOnRecorder, "rbMotionOnRecorder");
            this.rbMotionOnRecorder.Checked = true;
            this.rbMotionOnRecorder.Name = "rbMotionOnRecorder";
            this.rbMotionOnRecorder.TabStop = true;
            this.rbMotionOnRecorder.UseVisualStyleBackColor = true;
            // 
            // rbMotionOnDevice
            // 
            resources.ApplyResources(this.rbMotionOnDevice, "rbMotionOnDevice");
            this.rbMotionOnDevice.Name = "rbMotionOnDevice";
            this.rbMotionOnDevice.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbMotionOnDevice);
            this.groupBox1.Controls.Add(this.rbMotionOnRecorder);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // MotionDetectionEditorPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "MotionDetectionEditorPage";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
