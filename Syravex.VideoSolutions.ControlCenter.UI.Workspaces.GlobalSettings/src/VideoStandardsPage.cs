/*
 * Editor page with one combo box offering NTSC and PAL for the system video standard.
 * GetAndBindData loads the stored value through the settings manager, and picking a different
 * entry sets a pending flag. ShouldUpdateVideoStandard reports a change only when that flag is set
 * and the combo text differs from the loaded value. The hosting editor reads that property and
 * SelectedVideoStandard to decide whether to save and what to save. The IEditorPage members for
 * property bags and keys return null and ignore assignments.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Shared;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class VideoStandardsPage : Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorPage, IEditorPage
    {
        #region Private Members
        private const string NTSC = "NTSC";
        private const string PAL = "PAL";

        private GlobalSettingsManager m_globalSettingsManager;

        /// <summary>
        /// The last value loaded or assigned; ShouldUpdateVideoStandard compares the combo text
        /// against it.
        /// </summary>
        private string m_currentVideoStandard = string.Empty;
        private string m_originalVideoStandard = string.Empty;
        /// <summary>
        /// Set by any combo selection change once RegisterToChangedEvents has run, and cleared on
        /// load or on explicit assignment.
        /// </summary>
        private bool m_shouldUpdateVideoStandard = false;

        private System.ComponentModel.Container components = null;
        // Data items
        private ControlCenterLabel label_videoStandard;
        private ControlCenterComboBox cmbbox_videoStandard;
        #endregion              


        public VideoStandardsPage(GlobalSettingsManager globalSettingsManager)
        {
            InitializeComponent();
            m_globalSettingsManager = globalSettingsManager;

            cmbbox_videoStandard.Items.Clear();
            cmbbox_videoStandard.Items.AddRange(new object[] { NTSC, PAL });

            FinalizeInitialization(true);
        }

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

        #region Windows.Forms
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoStandardsPage));
            this.cmbbox_videoStandard = new global::Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterComboBox();
            this.label_videoStandard = new global::Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            ((System.ComponentModel.ISupportInitialize)(this.cmbbox_videoStandard)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbbox_videoStandard
            // 
            this.cmbbox_videoStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbbox_videoStandard.HelpID = null;
            this.cmbbox_videoStandard.IgnoreThemeBackground = true;
            resources.ApplyResources(this.cmbbox_videoStandard, "cmbbox_videoStandard");
            this.cmbbox_videoStandard.Name = "cmbbox_videoStandard";
            this.cmbbox_videoStandard.PropertyBag = null;
            this.cmbbox_videoStandard.PropertyName = "";
            this.cmbbox_videoStandard.Style = Syncfusion.Windows.Forms.VisualStyle.Office2007;
            this.cmbbox_videoStandard.SuppressDropDownEvent = false;
            // 
            // label_videoStandard
            // 
            resources.ApplyResources(this.label_videoStandard, "label_videoStandard");
            this.label_videoStandard.Name = "label_videoStandard";
            // 
            // VideoStandardsPage
            // 
            this.Controls.Add(this.cmbbox_videoStandard);
            this.Controls.Add(this.label_videoStandard);
            this.Name = "VideoStandardsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.cmbbox_videoStandard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Public members

        #region Video Standard
		internal bool ShouldUpdateVideoStandard
		{
            get 
            {  
                // Both parts are needed: e.g. with PAL loaded, the user picks NTSC and then PAL
                // again; the flag is still true but the text matches, so the result is false.
                return m_shouldUpdateVideoStandard == true && m_currentVideoStandard != cmbbox_videoStandard.Text;
            }
            set 
            {
                m_shouldUpdateVideoStandard = value; 
            }
		}

        internal string SelectedVideoStandard
        {
            get
            {
                return cmbbox_videoStandard.Text;
            }
            // Treats the assigned value as already stored: the combo, the comparison value and the
            // flag all change together, so no change is reported.
            set
            {
                cmbbox_videoStandard.Text = value;
                m_currentVideoStandard = value;
                m_shouldUpdateVideoStandard = false;
            }
        }

        internal string OriginalVideoStandard
        {
            get
            {
                return this.m_originalVideoStandard;
            }
        }
        #endregion

        #endregion

        #region Confusing Members Required By IEditorPage
        #region Get & Bind
        public void GetAndBindData()
        {
            m_currentVideoStandard = GetCurrentVideoStandard();

            // An empty result, as returned on a load failure, leaves the combo and the original
            // value as they were, although the comparison value is now empty.
            if (m_currentVideoStandard != string.Empty)
            {
                this.cmbbox_videoStandard.Text = m_currentVideoStandard;
                // Clearing the flag after setting the text discards any selection-change
                // notification the assignment may have raised.
                m_shouldUpdateVideoStandard = false;
                m_originalVideoStandard = m_currentVideoStandard;
            }
        }

        public PropertyBag PropertyBag
        {
            get { return null; }
            set { }
        }

        public void Bind()
        {
        }
        public string PropertyKey
        {
            get { return null; }
            set { }
        }
        #endregion
        #region Save
        /// <summary>
        /// Always reports success; the editor's SaveData branches on this return value.
        /// </summary>
        public bool Save()
        {
            return true;
        }
        #endregion
        #endregion

        #region Override Methods

        protected override void InitializeLabels()
        {
        }

        public override void RegisterToChangedEvents()
        {
            // Page_Changed is subscribed first and the local flag setter second, so on each
            // selection change they run in that order.
            this.cmbbox_videoStandard.SelectedIndexChanged += new System.EventHandler(this.Page_Changed);
            this.cmbbox_videoStandard.SelectedIndexChanged += new System.EventHandler(this.cmbbox_videoStandard_SelectedIndexChanged);
        }

        protected override void BindHelpID()
        {
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Returns the manager's value; when that call throws, the error is published and an empty
        /// string is returned.
        /// </summary>
        private string GetCurrentVideoStandard()
        {
            string m_currentVideoStandard;
            try
            {
                m_currentVideoStandard = m_globalSettingsManager.GetSystemVideoStandard();
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.GettingVideoStandardFromDbFailed);
                return string.Empty;
            }
            
            return m_currentVideoStandard;   
        }
        #endregion

        #region Event Handlers
        private void cmbbox_videoStandard_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_shouldUpdateVideoStandard = true;                
        }
        #endregion        
    }
}
