/*
 * Edits the recorders' throughput as a single decimal text field. The constructor loads the stored
 * value through ServicesManager and shows it divided by 1024 and then by 8. SaveData multiplies
 * the typed number by 8192, range-checks it and writes it back as an integer, while CancelData
 * rebuilds the text from the last loaded or saved value. Text edits are reported through
 * Page_Changed once RegisterToChangedEvents has wired the text box.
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
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for RecorderThroughputEditorPage.
    /// </summary>
    public class RecorderThroughputEditorPage : ControlCenterEditorPage
    {
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(PTZSettingsEditorPage));
        /// <summary>
        /// SaveData compares MINIMUMDISKTHROUGHPUT with the already scaled value, and the error
        /// message shows both constants as the allowed range.
        /// </summary>
        private const Int32 MINIMUMDISKTHROUGHPUT = 1;
        private const Int32 MAXIMUMDISKTHROUGHPUT = 1000;

        /// <summary>
        /// Last value read from or written to the services layer, in stored units, which are 8192
        /// times the number shown.
        /// </summary>
        private double m_recorderThroughput;

        #region constructor/destructor
        public RecorderThroughputEditorPage()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();
            // Initialize must run after InitializeComponent, because it writes into the text box
            // that the designer code creates.
            this.Initialize();
            FinalizeInitialization(true);
        }

        /// <summary>
        /// This method connect the Generic event handler to each object which can change. 
        /// This should be override in all inheriting class, with the proper object list
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            EventHandler eventHandler = new EventHandler(Page_Changed);
            m_throughputTextbox.TextChanged += eventHandler;
        }

        protected override void InitializeLabels()
        {
            m_throughputValueLabel.Text = AssemblyStrings.UserInterface.ThroughputValue;
            m_minutesSecondsLabel.Text = AssemblyStrings.UserInterface.MegabytePerSecond;
        }

        private void Initialize()
        {
            // get data from DB.
            m_logger.Debug("Getting recorder throughput from Database");
            m_recorderThroughput = ServicesManager.GetInstance().GetRecordersThroughput();
            // Converts to the displayed unit: 81920 / 1024 / 8 gives 10, and 100000 gives about
            // 12.207.
            m_throughputTextbox.Text = ((m_recorderThroughput) / 1024 / 8).ToString();

        }

        public override void CancelData(object sender, EventArgs e)
        {
            m_throughputTextbox.Text = ((m_recorderThroughput) / 1024 / 8).ToString();
            base.CancelData(sender, e);
        }

        public override void UpdateData(object data)
        {
            base.UpdateData(data);
        }

        /// <summary>
        /// Nothing is checked here; the range check and its error are handled inside SaveData.
        /// </summary>
        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Boolean failureFound = false;

            try
            {

                // Text that is not a number makes the conversion throw, which the catch below
                // turns into the range error.
                Double newThroughput = Convert.ToDouble(m_throughputTextbox.Text) * 1024 * 8;
                // The upper limit 8192000 is 1000 displayed units times 8192. Typing 0.0001 gives
                // 0.8192, which is below 1 and so is rejected.
                if ((newThroughput < MINIMUMDISKTHROUGHPUT) || (newThroughput > 8192000))
                {
                    failureFound = true;
                }
                if (failureFound == false)
                {
                    // The field is updated before the service call, so it keeps the new value even
                    // when that call throws.
                    m_recorderThroughput = newThroughput;
                    m_logger.Debug(string.Format("Settings new Recorder Throughput value to {0}", (Int32)m_recorderThroughput));
                    // The cast drops the fractional part. For example, 0.5001 scales to 4096.8192
                    // and is sent as 4096.
                    ServicesManager.GetInstance().SetRecordersThroughput((Int32)m_recorderThroughput);
                }
            }
            catch (Exception)
            {
                failureFound = true;
            }

            if (failureFound == true)
            {
                // Both an out-of-range value and any exception from the try block end here, with
                // the same message formatted with 1 and 1000.
                throw new SyravexException(String.Format(AssemblyStrings.UserInterface.ValueMustBeBetweenXAndY, MINIMUMDISKTHROUGHPUT, MAXIMUMDISKTHROUGHPUT));
            }
 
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

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecorderThroughputEditorPage));
            this.m_minutesSecondsLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_throughputTextbox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_throughputValueLabel = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_throughputTextbox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_minutesSecondsLabel
            // 
            resources.ApplyResources(this.m_minutesSecondsLabel, "m_minutesSecondsLabel");
            this.m_minutesSecondsLabel.Name = "m_minutesSecondsLabel";
            // 
            // m_throughputTextbox
            // 
            this.m_throughputTextbox.AllowEmptyValue = false;
            this.m_throughputTextbox.Culture = null;
            this.m_throughputTextbox.DateOnly = false;
            this.m_throughputTextbox.DecimalOnly = true;
            this.m_throughputTextbox.DigitOnly = false;
            this.m_throughputTextbox.HelpID = null;
            this.m_throughputTextbox.IPAddrOnly = false;
            this.m_throughputTextbox.IpOrDns = false;
            resources.ApplyResources(this.m_throughputTextbox, "m_throughputTextbox");
            this.m_throughputTextbox.Name = "m_throughputTextbox";
            this.m_throughputTextbox.OverflowIndicatorToolTipText = null;
            this.m_throughputTextbox.PropertyBag = null;
            this.m_throughputTextbox.PropertyName = "";
            this.m_throughputTextbox.RegularExpression = "";
            this.m_throughputTextbox.ShowTipOnFailedValidation = true;
            this.m_throughputTextbox.UseLocaleDefault = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_minutesSecondsLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_throughputTextbox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_throughputValueLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_throughputValueLabel
            // 
            resources.ApplyResources(this.m_throughputValueLabel, "m_throughputValueLabel");
            this.m_throughputValueLabel.Name = "m_throughputValueLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "RecorderThroughputEditorPage";
            ((System.ComponentModel.ISupportInitialize)(this.m_throughputTextbox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private IContainer components;
        private ControlCenterLabel m_minutesSecondsLabel;
        private ControlCenterTextBox m_throughputTextbox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ControlCenterLabel m_throughputValueLabel;


    }
}
