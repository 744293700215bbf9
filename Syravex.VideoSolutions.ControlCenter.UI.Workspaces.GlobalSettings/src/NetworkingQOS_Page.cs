/*
 * Edits the media-packet QoS tag as an enable checkbox plus a numeric value whose maximum is 63.
 * Bind reads the tag from the NetworkingManager and treats any value above zero as enabled, and
 * Save writes the numeric value back, which is 0 whenever the checkbox is clear. The manager must
 * be assigned before Bind or Save run. Assigning it also hooks Bind to the manager's
 * DataInitialized event, so the page refreshes when the manager loads its data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class NetworkingQOS_Page : ControlCenterEditorPage, IEditorPage
    {
        #region Private members

        private NetworkingManager m_networkingManager = null;

        #endregion // Private members

        #region Properties

        public NetworkingManager NetworkManager
        {
            set
            {
                // The handler is detached from the previous manager first so a replaced manager no
                // longer calls Bind, and assigning null only detaches.
                if (m_networkingManager != null)
                {
                    m_networkingManager.DataInitialized -= new NetworkingManager.DataInitializedEventHandler(Bind);
                }
                m_networkingManager = value;

                if (m_networkingManager != null)
                {
                    m_networkingManager.DataInitialized += new NetworkingManager.DataInitializedEventHandler(Bind);
                }
            }
        }

        #endregion // Properties

        #region Ctor

        public NetworkingQOS_Page()
        {
            InitializeComponent();
            FinalizeInitialization(true);
        }

        #endregion // Ctor

        #region Implementation of IEditorPage

        public string PropertyKey
        {
            set { }
            get { return null; }
        }
        public PropertyBag PropertyBag
        {
            set { }
            get { return null; }
        }

        public void Bind()
        {
            GetEditor().EditorUpdating = true;
            int qosVal = 0;
            // Any exception from the manager, including a null manager, is swallowed and leaves
            // qosVal at 0, so the page shows QoS as disabled.
            try
            {
                qosVal = m_networkingManager.GetMediaPacketQoSTag();
            }
            catch (Exception)
            {
            }

            // Checked is set before Value because setting Checked can fire
            // cbQoSEnabled_CheckedChanged, which resets the value to 1; for example, a stored tag
            // of 46 first becomes 1 and is then overwritten with 46.
            if (qosVal > 0)
            {
                cbQoSEnabled.Checked = true;
                numericQoSValue.Minimum = 1;
                numericQoSValue.Value = qosVal;
                numericQoSValue.Enabled = true;
				
            }
            else
            {
                cbQoSEnabled.Checked = false;
                // Minimum drops to 0 before Value is set, since 0 is out of range while the
                // minimum is 1.
                numericQoSValue.Minimum = 0;
                numericQoSValue.Value = 0;
                numericQoSValue.Enabled = false;
            }
	        GetEditor().EditorUpdating = false;
        }

        public bool Save()
        {                           
		    // Only the numeric value is sent, so a cleared checkbox saves 0, and the manager's
		    // result is returned as the save outcome.
		    return m_networkingManager.SetMediaPacketQoSTag((int)this.numericQoSValue.Value);			        
        }        

        #endregion // Implementation of IEditorPage

        #region Events

        private void cbQoSEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling starts from 1 rather than any earlier value, and as in Bind the minimum is
            // changed before the value so the new value is in range.
            if (cbQoSEnabled.Checked)
            {
                numericQoSValue.Minimum = 1;
                numericQoSValue.Value = 1;
                numericQoSValue.Enabled = true;
            }
            else
            {
                numericQoSValue.Minimum = 0;
                numericQoSValue.Value = 0;
                numericQoSValue.Enabled = false;
            }
        }

        private void numericQoSValue_ValueChanged(object sender, EventArgs e)
        {
        }
        #endregion // Events

        #region Utility Methods
        protected override void InitializeLabels()
        {
        }
        #endregion

        #region Event Handling
        public override void RegisterToChangedEvents()
        {
            // Only the numeric value is tracked, but toggling the checkbox still counts as a
            // change because each toggle changes the value.
            EventHandler NumericValueEventHandler = new System.EventHandler(Page_Changed);
            numericQoSValue.ValueChanged += NumericValueEventHandler;
        } 
        #endregion

        private System.ComponentModel.IContainer components = null;     

        #region Dispose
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingQOS_Page));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelQOSTag = new ControlCenterLabel();
            this.labelQOSEnable = new ControlCenterLabel();
            this.numericQoSValue = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterNumericUpDown();
            this.cbQoSEnabled = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericQoSValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQoSEnabled)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelQOSTag, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelQOSEnable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericQoSValue, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbQoSEnabled, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelQOSTag
            // 
            resources.ApplyResources(this.labelQOSTag, "labelQOSTag");
            this.labelQOSTag.Name = "labelQOSTag";
            // 
            // labelQOSEnable
            // 
            resources.ApplyResources(this.labelQOSEnable, "labelQOSEnable");
            this.labelQOSEnable.Name = "labelQOSEnable";
            // 
            // numericQoSValue
            // 
            this.numericQoSValue.BorderColor = System.Drawing.Color.Black;
            this.numericQoSValue.HelpID = null;
            resources.ApplyResources(this.numericQoSValue, "numericQoSValue");
            this.numericQoSValue.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.numericQoSValue.Name = "numericQoSValue";
            this.numericQoSValue.PropertyBag = null;
            this.numericQoSValue.PropertyName = "";
            this.numericQoSValue.ValueChanged += new System.EventHandler(this.numericQoSValue_ValueChanged);
            // 
            // cbQoSEnabled
            // 
            this.cbQoSEnabled.AutoHeight = true;
            resources.ApplyResources(this.cbQoSEnabled, "cbQoSEnabled");
            this.cbQoSEnabled.BoolValue = false;
            this.cbQoSEnabled.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.cbQoSEnabled.CheckedInt = 1;
            this.cbQoSEnabled.CheckedString = "Checked";
            this.tableLayoutPanel1.SetColumnSpan(this.cbQoSEnabled, 2);
            this.cbQoSEnabled.DrawFocusRectangle = true;
            this.cbQoSEnabled.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.cbQoSEnabled.GradientStart = System.Drawing.SystemColors.Control;
            this.cbQoSEnabled.HelpID = null;
            this.cbQoSEnabled.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.cbQoSEnabled.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.cbQoSEnabled.IndeterminateInt = -1;
            this.cbQoSEnabled.IndeterminateString = "Indeterminate";
            this.cbQoSEnabled.Name = "cbQoSEnabled";
            this.cbQoSEnabled.PropertyBag = null;
            this.cbQoSEnabled.PropertyName = "";
            this.cbQoSEnabled.ShadowColor = System.Drawing.Color.Black;
            this.cbQoSEnabled.ShadowOffset = new System.Drawing.Point(2, 2);
            this.cbQoSEnabled.StretchImage = false;
            this.cbQoSEnabled.ThemesEnabled = true;
            this.cbQoSEnabled.UncheckedInt = 0;
            this.cbQoSEnabled.UncheckedString = "Unchecked";
            this.cbQoSEnabled.UseVisualStyleBackColor = true;
            this.cbQoSEnabled.WrapText = true;
            this.cbQoSEnabled.CheckedChanged += new System.EventHandler(this.cbQoSEnabled_CheckedChanged);
            // 
            // NetworkingQOS_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NetworkingQOS_Page";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericQoSValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQoSEnabled)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ControlCenterLabel labelQOSTag;
        private ControlCenterLabel labelQOSEnable;         
        private ControlCenterNumericUpDown numericQoSValue;
        private ControlCenterCheckBox cbQoSEnabled;
       
    }
}
