/*
 * An editor page for two sets of playback striding settings: a normal speed and maximum frame
 * rate, and a second speed and maximum frame rate used above a chosen resolution threshold. The
 * constructor builds the controls, fills the combo boxes with speed labels and resolution names,
 * and then loads the current values from the VideoStandardManager singleton, falling back to class
 * constants when a read throws. Each ControlCenterComboBox maps its displayed text to an integer
 * through its Values dictionary. SaveData reads those integers back through the text and writes
 * both sets, and CancelData reloads them.
 */
using System;
using System.Windows.Forms;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    using Syravex.VideoSolutions.ControlCenter.Core;
    using Syravex.VideoSolutions.ControlCenter.UI.Controls;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Syravex.VideoSolutions.Services.Common;
    using Syravex.VideoSolutions.Diagnostics.Logging;
    using Syravex.Logging;
    using System.Linq;

    public class PlaybackOptionsEditorPage : ControlCenterEditorPage
    {
        /// <summary>
        /// LoadData starts from these defaults and keeps them wherever the manager read throws.
        /// </summary>
        private const int cDefaultSpeed = 1;
        /// <summary>
        /// On a failed high-resolution read, LoadData passes this to
        /// CameraResolutions.GetResolutionString as a resolution ID to choose the threshold item.
        /// </summary>
        private const int cDefaultStrideHighResolutionThreshold = 120;
        private const int cDefaultSpeedHighRes = 1;
        private const int cDefaultMaxFps = 4;
        private const int cDefaultMaxFpsHighRes = 4;
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(PlaybackOptionsEditorPage));

        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxFForRW;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelSpeed;
        private Label labelMaxFps;
        private ControlCenterComboBox comboBoxSpeed;
        private ControlCenterNumericUpDown numericUpDownMaxFps;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel2;
        private ControlCenterComboBox comboBoxResolutionThreshold;
        private Label labelResolutionThreshold;
        private Label labelSpeedHighRes;
        private Label labelMaxFpsHighRes;
        private ControlCenterComboBox comboBoxSpeedHighRes;
        private ControlCenterNumericUpDown numericUpDownMaxFpsHighRes;
        private ToolTip m_toolTip;

        public PlaybackOptionsEditorPage()
        {
            InitializeComponent();
            // Initialize must run before LoadData, because LoadData selects items by their text
            // and those items exist only after Initialize has added them.
            Initialize();
            LoadData();
            FinalizeInitialization(true);
        }

        public override void RegisterToChangedEvents()
        {
            // All five value controls share Page_Changed, so any selection or numeric change
            // reaches the same handler.
            EventHandler handler = Page_Changed;
            comboBoxSpeed.SelectedIndexChanged += handler;
            numericUpDownMaxFps.ValueChanged += handler;
            comboBoxResolutionThreshold.SelectedIndexChanged += handler;
            comboBoxSpeedHighRes.SelectedIndexChanged += handler;
            numericUpDownMaxFpsHighRes.ValueChanged += handler;
        }

        protected override void InitializeLabels()
        {
        }

        public override void CancelData(object sender, EventArgs e)
        {
            // Edits are discarded by reading the stored values again, or the defaults if that read
            // fails, before the base class handles the cancel.
            LoadData();

            base.CancelData(sender, e);
        }

        public override void UpdateData(Object data)
        {
            base.UpdateData(data);
        }

        public override void ValidateData(Object sender, CancelEventArgs e)
        {
            // An emptied text box is reported against this control, with its label text in the
            // message, and e is passed so DeclareError can act on the validation.
            if (numericUpDownMaxFps.Text == string.Empty)
            {
                EditorHelper.DeclareError(this, numericUpDownMaxFps,
                                          AssemblyStrings.Warning.TheFieldCanNotBeEmpty.Format(labelMaxFps.Text), e);
            }
        }

        public override void SaveData(Object sender, CancelEventArgs e)
        {
            try
            {
                // The displayed text is the key into Values: for example "8x" gives 8. A text with
                // no key throws, and the catch handles it.
                int speed = (int)comboBoxSpeed.Values[comboBoxSpeed.Text];
                int maxFps = (int)numericUpDownMaxFps.Value;
                // The normal set is written before the high-resolution values are read, so a later
                // failure leaves this set already stored.
                VideoStandardManager.GetInstance().SetStridingParameters(speed, maxFps);

                int resolution = (int)comboBoxResolutionThreshold.Values[comboBoxResolutionThreshold.Text];
                int speedHighRes = (int)comboBoxSpeedHighRes.Values[comboBoxSpeedHighRes.Text];
                int maxFpsHighRes = (int)numericUpDownMaxFpsHighRes.Value;

                VideoStandardManager.GetInstance().SetStridingParametersHighRes(resolution, speedHighRes, maxFpsHighRes);
            }
            catch (Exception ex)
            {
                m_logger.Warn("Cannot SaveData", ex);
                // Any exception is logged and the save is cancelled through e.Cancel, so the
                // caller learns that it did not complete.
                e.Cancel = true;
            }
        }

        #region Private Members

        private void Initialize()
        {
            // These item texts must match the Values keys exactly, because SaveData looks up by
            // Text and LoadData selects by speed plus "x".
            this.comboBoxSpeed.Items.AddRange(new object[] {
            "1x",
            "2x",
            "4x",
            "8x",
            "16x",
            "32x",
            "64x"});

            this.comboBoxSpeed.Values.Add("1x", 1);
            this.comboBoxSpeed.Values.Add("2x", 2);
            this.comboBoxSpeed.Values.Add("4x", 4);
            this.comboBoxSpeed.Values.Add("8x", 8);
            this.comboBoxSpeed.Values.Add("16x", 16);
            this.comboBoxSpeed.Values.Add("32x", 32);
            this.comboBoxSpeed.Values.Add("64x", 64);

            this.comboBoxSpeedHighRes.Items.AddRange(new object[] {
            "1x",
            "2x",
            "4x",
            "8x",
            "16x",
            "32x",
            "64x"});

            this.comboBoxSpeedHighRes.Values.Add("1x", 1);
            this.comboBoxSpeedHighRes.Values.Add("2x", 2);
            this.comboBoxSpeedHighRes.Values.Add("4x", 4);
            this.comboBoxSpeedHighRes.Values.Add("8x", 8);
            this.comboBoxSpeedHighRes.Values.Add("16x", 16);
            this.comboBoxSpeedHighRes.Values.Add("32x", 32);
            this.comboBoxSpeedHighRes.Values.Add("64x", 64);

            // Items keep the order that GetResolutionStrings returns, while Values is filled in
            // ascending ID order. Because the mapping is looked up by string, the order does not
            // matter as long as each ID's string equals an item.
            this.comboBoxResolutionThreshold.Items.AddRange(CameraResolutions.GetResolutionStrings().ToArray());

            List<int> resolutionIds = CameraResolutions.GetResolutionIDs();
            foreach (int id in resolutionIds.OrderBy(e => e))
            {
                this.comboBoxResolutionThreshold.Values.Add(CameraResolutions.GetResolutionString(id), id);
            }

            // Values that LoadData assigns must lie between 1 and 30, because NumericUpDown.Value
            // throws outside Minimum to Maximum.
            this.numericUpDownMaxFps.Minimum = 1;
            this.numericUpDownMaxFps.Maximum = 30;

            this.numericUpDownMaxFpsHighRes.Minimum = 1;
            this.numericUpDownMaxFpsHighRes.Maximum = 30;

            // Each label and its paired control get the same tooltip text.
            m_toolTip.SetToolTip(this.labelSpeed, AssemblyStrings.UserInterface.PlaybackStridingOnlyKeyFramesHighRes);
            m_toolTip.SetToolTip(this.comboBoxSpeed, AssemblyStrings.UserInterface.PlaybackStridingOnlyKeyFramesHighRes);
            m_toolTip.SetToolTip(labelResolutionThreshold, AssemblyStrings.UserInterface.AboveResolutionThreshold);
            m_toolTip.SetToolTip(comboBoxResolutionThreshold, AssemblyStrings.UserInterface.AboveResolutionThreshold);
            m_toolTip.SetToolTip(labelSpeedHighRes, AssemblyStrings.UserInterface.PlaybackStridingOnlyKeyFramesHighRes);
            m_toolTip.SetToolTip(comboBoxSpeedHighRes, AssemblyStrings.UserInterface.PlaybackStridingOnlyKeyFramesHighRes);
        }

        private void LoadData()
        {
            int speed = cDefaultSpeed;
            int maxFps = cDefaultMaxFps;

            int resolutionThreshold = cDefaultStrideHighResolutionThreshold;
            int speedHighRes = cDefaultSpeedHighRes;
            int maxFpsHighRes = cDefaultMaxFpsHighRes;

            // These flags record how far the try got, so the catch logs default warnings only for
            // the set that did not load.
            bool stridingLoaded = false;
            bool highResLoaded = false;
            try
            {
                // The ref arguments start at the defaults. If this call succeeds and the
                // high-resolution call throws, only the three high-resolution warnings are logged.
                VideoStandardManager.GetInstance().GetStridingParameters(ref speed, ref maxFps);
                stridingLoaded = true;
                VideoStandardManager.GetInstance().GetStridingParametersHighRes(ref resolutionThreshold, ref speedHighRes, ref maxFpsHighRes);
                highResLoaded = true;
            }
            catch
            {
                if (stridingLoaded == false)
                {
                    m_logger.Warn("Cannot GetLocalWorkstationStrideThreshold ... using default: " + speed);
                    m_logger.Warn("Cannot GetLocalWorkstationStrideModeMaxFPS ... using default: " + maxFps);
                }

                if (highResLoaded == false)
                {
                    m_logger.Warn("Cannot GetLocalWorkstationResolutionThreshold ... using default: " + resolutionThreshold);
                    m_logger.Warn("Cannot GetLocalWorkstationStrideThreshold ... using default: " + speedHighRes);
                    m_logger.Warn("Cannot GetLocalWorkstationStrideModeMaxFPS ... using default: " + maxFpsHighRes);
                }
            }

            // The integer is turned back into its item text, so a speed of 4 selects "4x".
            this.comboBoxSpeed.SelectedItem = speed.ToString() + "x";
            this.numericUpDownMaxFps.Value = maxFps;

            // The resolution ID is turned into its display string, which must equal one of the
            // items added in Initialize.
            this.comboBoxResolutionThreshold.SelectedItem = CameraResolutions.GetResolutionString(resolutionThreshold);
            this.comboBoxSpeedHighRes.SelectedItem = speedHighRes.ToString() + "x";
            this.numericUpDownMaxFpsHighRes.Value = maxFpsHighRes;
        }

        #endregion        
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns m_toolTip, so disposing it releases the tooltip along
            // with the page.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PlaybackOptionsEditorPage));
            this.groupBoxFForRW = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.labelMaxFps = new System.Windows.Forms.Label();
            this.comboBoxSpeed = new ControlCenterComboBox();
            this.numericUpDownMaxFps = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterNumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxResolutionThreshold = new ControlCenterComboBox();
            this.labelResolutionThreshold = new System.Windows.Forms.Label();
            this.labelSpeedHighRes = new System.Windows.Forms.Label();
            this.labelMaxFpsHighRes = new System.Windows.Forms.Label();
            this.comboBoxSpeedHighRes = new ControlCenterComboBox();
            this.numericUpDownMaxFpsHighRes = new ControlCenterNumericUpDown();
            this.m_toolTip = new ToolTip(this.components);
            this.groupBoxFForRW.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxFps)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxResolutionThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSpeedHighRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxFpsHighRes)).BeginInit();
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
            this.tableLayoutPanel1.Controls.Add(this.labelSpeed, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelMaxFps, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxSpeed, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownMaxFps, 2, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelSpeed
            // 
            resources.ApplyResources(this.labelSpeed, "labelSpeed");
            this.labelSpeed.Name = "labelSpeed";
            // 
            // labelMaxFps
            // 
            resources.ApplyResources(this.labelMaxFps, "labelMaxFps");
            this.labelMaxFps.Name = "labelMaxFps";
            // 
            // comboBoxSpeed
            // 
            this.comboBoxSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeed.HelpID = null;
            this.comboBoxSpeed.IgnoreThemeBackground = true;
            resources.ApplyResources(this.comboBoxSpeed, "comboBoxSpeed");
            this.comboBoxSpeed.Name = "comboBoxSpeed";
            this.comboBoxSpeed.PropertyBag = null;
            this.comboBoxSpeed.PropertyName = "";
            this.comboBoxSpeed.SuppressDropDownEvent = false;
            this.comboBoxSpeed.Translations = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("comboBoxSpeed.Translations")));
            // 
            // numericUpDownMaxFps
            // 
            this.numericUpDownMaxFps.BorderColor = System.Drawing.Color.Black;
            this.numericUpDownMaxFps.HelpID = null;
            resources.ApplyResources(this.numericUpDownMaxFps, "numericUpDownMaxFps");
            this.numericUpDownMaxFps.Name = "numericUpDownMaxFps";
            this.numericUpDownMaxFps.PropertyBag = null;
            this.numericUpDownMaxFps.PropertyName = "";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.comboBoxResolutionThreshold, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelResolutionThreshold, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelSpeedHighRes, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelMaxFpsHighRes, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxSpeedHighRes, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.numericUpDownMaxFpsHighRes, 2, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // comboBoxResolutionThreshold
            // 
            this.comboBoxResolutionThreshold.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResolutionThreshold.HelpID = null;
            this.comboBoxResolutionThreshold.IgnoreThemeBackground = true;
            resources.ApplyResources(this.comboBoxResolutionThreshold, "comboBoxResolutionThreshold");
            this.comboBoxResolutionThreshold.Name = "comboBoxResolutionThreshold";
            this.comboBoxResolutionThreshold.PropertyBag = null;
            this.comboBoxResolutionThreshold.PropertyName = "";
            this.comboBoxResolutionThreshold.SuppressDropDownEvent = false;
            this.comboBoxResolutionThreshold.Translations = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("comboBoxResolutionThreshold.Translations")));
            // 
            // labelResolutionThreshold
            // 
            resources.ApplyResources(this.labelResolutionThreshold, "labelResolutionThreshold");
            this.labelResolutionThreshold.Name = "labelResolutionThreshold";
            // 
            // labelSpeedHighRes
            // 
            resources.ApplyResources(this.labelSpeedHighRes, "labelSpeedHighRes");
            this.labelSpeedHighRes.Name = "labelSpeedHighRes";
            // 
            // labelMaxFpsHighRes
            // 
            resources.ApplyResources(this.labelMaxFpsHighRes, "labelMaxFpsHighRes");
            this.labelMaxFpsHighRes.Name = "labelMaxFpsHighRes";
            // 
            // comboBoxSpeedHighRes
            // 
            this.comboBoxSpeedHighRes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeedHighRes.HelpID = null;
            this.comboBoxSpeedHighRes.IgnoreThemeBackground = true;
            resources.ApplyResources(this.comboBoxSpeedHighRes, "comboBoxSpeedHighRes");
            this.comboBoxSpeedHighRes.Name = "comboBoxSpeedHighRes";
            this.comboBoxSpeedHighRes.PropertyBag = null;
            this.comboBoxSpeedHighRes.PropertyName = "";
            this.comboBoxSpeedHighRes.SuppressDropDownEvent = false;
            this.comboBoxSpeedHighRes.Translations = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("comboBoxSpeedHighRes.Translations")));
            // 
            // numericUpDownMaxFpsHighRes
            // 
            this.numericUpDownMaxFpsHighRes.BorderColor = System.Drawing.Color.Black;
            this.numericUpDownMaxFpsHighRes.HelpID = null;
            resources.ApplyResources(this.numericUpDownMaxFpsHighRes, "numericUpDownMaxFpsHighRes");
            this.numericUpDownMaxFpsHighRes.Name = "numericUpDownMaxFpsHighRes";
            this.numericUpDownMaxFpsHighRes.PropertyBag = null;
            this.numericUpDownMaxFpsHighRes.PropertyName = "";
            // 
            // m_toolTip
            // 
            this.m_toolTip.AutoPopDelay = 10000;
            this.m_toolTip.InitialDelay = 500;
            this.m_toolTip.ReshowDelay = 100;
            // 
            // PlaybackOptionsEditorPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxFForRW);
            this.Name = "PlaybackOptionsEditorPage";
            this.groupBoxFForRW.ResumeLayout(false);
            this.groupBoxFForRW.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxFps)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxResolutionThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSpeedHighRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxFpsHighRes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
