/*
 * Edits one manual recording timeout through a numeric up-down control bounded to 1..1440. The
 * constructor sets those bounds and loads the current value from VulcanSdkDalManager, falling back
 * to 60 when the read throws, before finishing the base initialization. CancelData reloads the
 * value in the same way. ValidateData flags an empty field, and SaveData writes the integer value
 * back; a failing write is logged and cancels the event args. Value changes are reported through
 * Page_Changed once RegisterToChangedEvents has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions;
using Syravex.Logging;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for RecordingOptionsEditorPage.
    /// </summary>
    public class RecordingOptionsEditorPage : ControlCenterEditorPage
    {
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(PlaybackOptionsEditorPage));
        /// <summary>
        /// Used when the timeout cannot be read; it lies inside the 1..1440 range that Initialize
        /// sets.
        /// </summary>
        private const Int32 cDefaultManualTimeout = 60;
        private const Int32 cMinManualTimeout = 1; 
        private const Int32 cMaxManualTimeout = 1440; 
        #region constructor/destructor
        public RecordingOptionsEditorPage()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();
            // Initialize sets Minimum and Maximum before LoadData assigns Value, so the loaded
            // timeout meets the intended range rather than the control's defaults.
            this.Initialize();
            LoadData();
            FinalizeInitialization(true);
        }

        /// <summary>
        /// This method connect the Generic event handler to each object which can change. 
        /// This should be override in all inheriting class, with the proper object list
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            EventHandler eventHandler = new EventHandler(Page_Changed);
            this.numericUpDownMaxTimeout.ValueChanged += eventHandler;
        }

        protected override void InitializeLabels()
        {
        }
        #endregion

        #region Overrides


        /// <summary>
        /// Clean all changes made during udpate (by SaveData)<br/>
        /// Do not clear changes made by user.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
            // Reloads from the DAL instead of a cached field, so cancel shows whatever is stored
            // now, or 60 when the read fails.
            LoadData();
            base.CancelData(sender, e);
        }

        public override void UpdateData(object data)
        {
            base.UpdateData(data);
        }

        /// <summary>
        /// Validate the data from the screen, before saving it to the cache
        /// </summary>
        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Checks the displayed Text rather than Value, because Value is a decimal and cannot
            // itself be empty. The label's text names the field in the warning.
            if (this.numericUpDownMaxTimeout.Text == String.Empty)
            {
                EditorHelper.DeclareError(this, this.numericUpDownMaxTimeout, AssemblyStrings.Warning.TheFieldCanNotBeEmpty.Format(labelMaxFps.Text), e);
            }
        }

        /// <summary>
        /// Transfer the data from the screen to the cache.
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // write the new timeout
                Int32 timeout = (Int32)this.numericUpDownMaxTimeout.Value;
                // Value is held within 1..1440 by Initialize, so the Int32 cast above cannot
                // overflow; a fractional Value would be truncated.
                VulcanSdkDalManager.Instance.SetManualRecordingTimeout(timeout);
            }
            catch (Exception ex)
            {
                // A failed save is logged and the event args are cancelled, so the caller
                // does not treat the save as successful.
                m_logger.Warn("Cannot SaveData for Manual Recording Timeout", ex);
                e.Cancel = true;
            }
        }
        #endregion

        #region private methods

        private void Initialize()
        {
            this.numericUpDownMaxTimeout.Minimum = cMinManualTimeout;
            this.numericUpDownMaxTimeout.Maximum = cMaxManualTimeout;
        }
        private void LoadData()
        {
            // Starting from the default lets the catch below log the failure and still leave a
            // usable value to assign.
            Int32 timeout = cDefaultManualTimeout;
            try
            {
                timeout = VulcanSdkDalManager.Instance.GetManualRecordingTimeout();
            }
            catch
            {
                // Only the fallback value is logged, not the caught exception; the message ends
                // with 60.
                m_logger.Warn("Cannot GetLocalWorkstationStrideModeMaxFPS ... using default: " + timeout);
            }
            // Runs after the try/catch, so it executes on both the success path and the fallback
            // path. A DAL value outside 1..1440 would fall outside the range set in Initialize.
            this.numericUpDownMaxTimeout.Value = timeout;
        }
        #endregion

        #region Component Designer generated code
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingOptionsEditorPage));
            this.groupBoxFForRW = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelMaxFps = new System.Windows.Forms.Label();
            this.numericUpDownMaxTimeout = new ControlCenterNumericUpDown();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.groupBoxFForRW.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxFForRW
            // 
            resources.ApplyResources(this.groupBoxFForRW, "groupBoxFForRW");
            this.groupBoxFForRW.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxFForRW.Name = "groupBoxFForRW";
            this.groupBoxFForRW.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelMaxFps, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownMaxTimeout, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelMinutes, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelMaxFps
            // 
            resources.ApplyResources(this.labelMaxFps, "labelMaxFps");
            this.labelMaxFps.Name = "labelMaxFps";
            // 
            // numericUpDownMaxFps
            // 
            this.numericUpDownMaxTimeout.BorderColor = System.Drawing.Color.Black;
            this.numericUpDownMaxTimeout.HelpID = null;
            resources.ApplyResources(this.numericUpDownMaxTimeout, "numericUpDownMaxFps");
            this.numericUpDownMaxTimeout.Name = "numericUpDownMaxFps";
            this.numericUpDownMaxTimeout.PropertyBag = null;
            this.numericUpDownMaxTimeout.PropertyName = "";
            // 
            // labelMinutes
            // 
            resources.ApplyResources(this.labelMinutes, "labelMinutes");
            this.labelMinutes.Name = "labelMinutes";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxFForRW);
            this.Name = "RecordingOptionsEditorPage";
            this.groupBoxFForRW.ResumeLayout(false);
            this.groupBoxFForRW.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.GroupBox groupBoxFForRW;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelMaxFps;
        private ControlCenterNumericUpDown numericUpDownMaxTimeout;
        private System.Windows.Forms.Label labelMinutes;

    }
}
