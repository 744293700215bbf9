/*
 * An editor panel with one checkbox that edits the session manager's client SDK session expiration
 * backward-compatibility flag in inverted form. Assigning AppSessionManager loads the checkbox
 * from the manager, and a user click marks the page dirty. Cancel reloads the value from the
 * manager, and Save asks for confirmation before writing the inverted checkbox state back. The
 * manager must be assigned before Cancel or Save is used, since both read or write through it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{

    public class UserSessionsGeneralSettings : ControlCenterEditor
    {
        private IAppSessionManager m_appSessionManager;
        private System.ComponentModel.IContainer components;
        private CheckBox checkBox1;

        public UserSessionsGeneralSettings()
        {
            InitializeComponent();
            CmdCancelVisible = true;
            // Apply and Cancel are shown, because this panel saves and reverts its own value.
            CmdApplyVisible = true;
            FinalizeInitialization(true);
        }
        #region Public properties and methods

        /// <summary>
        /// SessionManager that's used to retrieve data about sessions.
        /// </summary>
        public IAppSessionManager AppSessionManager
        {
            set
            {
                m_appSessionManager = value;
                // The checkbox is loaded as soon as the manager is set, so a null value makes that
                // load throw.
                InitializeTimeoutCheckbox();
            }
        }
        #endregion
        /// <summary>
        /// This function intended to set back color for the checkbox "disble timout"
        /// the color is  according to the checkbox state
        /// </summary>
        /// <param name="color">checkbox background color</param>
        public void SetBackColor(Color color)
        {
            this.checkBox1.BackColor = color;
        }
        private void InitializeTimeoutCheckbox()
        {

            bool isExpirationBackwardCompatibilityEnabled = this.m_appSessionManager.IsClientSDKSessionExpirationBackwardCompatibilityModeEnabled;
            // Checked means the compatibility mode is off: a manager that reports true leaves the
            // box unchecked, and false checks it.
            checkBox1.Checked = !isExpirationBackwardCompatibilityEnabled;

        }

        /// <summary>
        /// The handler listens to Click rather than CheckedChanged, so the Checked assignment made
        /// while loading does not mark the page dirty.
        /// </summary>
        private void checkBox1_Click(object sender, EventArgs e)
        {
            SetPageDirty(true);
        }

        /// <summary>
        /// This methods initializes the panel's localized strings.
        /// </summary>
        protected override void InitializeLabels()
        {
            SetPanelTitle(AssemblyStrings.UserInterface.General);
        }

        /// <summary>
        /// Cancel settings.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        public override void CancelData(object sender, EventArgs e)
        {
            // Reverting re-reads the flag from the manager and discards the unsaved checkbox
            // state.
            InitializeTimeoutCheckbox();

        }

        /// <summary>
        /// Saves settings.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Cancellation event arguments.</param>
        public override void SaveData(object sender, CancelEventArgs e)
        {

            // Any answer other than Yes cancels the save through e.Cancel and leaves the manager
            // unchanged.
            if (SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.RestartNextivaServers.InterpretEscCharacters(),
               Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
               DialogResult.Yes)
            {

                e.Cancel = true;
                return;
            }

           // Writes the inverse of the checkbox: checked stores false and unchecked stores true.
           this.m_appSessionManager.IsClientSDKSessionExpirationBackwardCompatibilityModeEnabled =!checkBox1.Checked;

        }
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is never created in InitializeComponent here, so it stays null and
                // nothing is disposed at this level.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSessionsGeneralSettings));
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // gradientLabel1
            // 
            resources.ApplyResources(this.gradientLabel1, "gradientLabel1");
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
            // 
            // UserSessionsGeneralSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox1);
            this.Name = "UserSessionsGeneralSettings";
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            this.Controls.SetChildIndex(this.checkBox1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
