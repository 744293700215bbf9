/*
 * Wraps a single PTZSettingsEditorPage in a ControlCenterEditor frame. The constructor docks the
 * page into a panel, shows the cancel command and gives the frame the localized PTZ title. Changes
 * on the page reach the editor returned by GetEditor through the page's PageValueChangedEvent.
 * CancelData and SaveData have empty bodies here, so loading, saving and restoring values happen
 * inside the page itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Core;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class PTZSettingsTabs : ControlCenterEditor
    {
        private PTZSettingsEditorPage m_editorPage;

        private System.ComponentModel.IContainer components = null;
        private ControlCenterPanel controlCenterPanel1;

        public PTZSettingsTabs() : base()
        {
            InitializeComponent();
            // Created after InitializeComponent because controlCenterPanel1 must exist before the
            // page can be added to it.
            m_editorPage = new PTZSettingsEditorPage();
            // Dock Fill makes the page take up the whole panel.
            m_editorPage.Dock = DockStyle.Fill;
            controlCenterPanel1.Controls.Add(m_editorPage);
            CmdCancelVisible = true;
            // Called last, once the page is in place and the cancel command is visible.
            FinalizeInitialization(true);
        }
        protected override void InitializeLabels()
        {
            // Replaces the "General" title set in InitializeComponent with the localized PTZ
            // title.
            gradientLabel1.PanelTitle = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Ptz;
        }

        /// <summary>
        /// Registers to changed events.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            ControlCenterEditor editor = GetEditor();
            // Forwards each page change to EditorChanged on the editor from GetEditor, so the
            // frame learns of edits made inside the page.
            m_editorPage.PageValueChangedEvent += new ControlCenterEditorPage.PageValueChangedEventHandler(editor.EditorChanged);

        }

        /// <summary>
        /// Cancels the data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        public override void CancelData(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Save data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        public override void SaveData(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container; the panel and the page it holds are child
            // controls handled through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTZSettingsTabs));
            this.controlCenterPanel1 = new ControlCenterPanel();
            this.SuspendLayout();
            // 
            // gradientLabel1
            // 
            this.gradientLabel1.PanelTitle = "General";
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // controlCenterPanel1
            // 
            resources.ApplyResources(this.controlCenterPanel1, "controlCenterPanel1");
            this.controlCenterPanel1.HelpID = null;
            this.controlCenterPanel1.Name = "controlCenterPanel1";
            // 
            // PTZSettingsTabs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterPanel1);
            this.Name = "PTZSettingsTabs";
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            this.Controls.SetChildIndex(this.controlCenterPanel1, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
