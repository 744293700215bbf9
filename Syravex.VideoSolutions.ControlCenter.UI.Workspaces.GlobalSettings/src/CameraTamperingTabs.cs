/*
 * Hosts a CameraTamperingGeneralEditorPage inside the standard editor frame and titles it with the
 * tampering-detection string. Changes on the page are relayed to the editor returned by GetEditor.
 * CancelData and SaveData are empty here, so any data handling belongs to the hosted page.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syncfusion.Windows.Forms.Tools;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for CameraTamperingTabs.
    /// </summary>
    public class CameraTamperingTabs : ControlCenterEditor
    {
        /// <summary>
        /// Set once in the constructor and read by RegisterToChangedEvents. Replacing it later
        /// would leave the change subscription on the old page.
        /// </summary>
        private CameraTamperingGeneralEditorPage m_editorPage = null;        

        private System.ComponentModel.IContainer components;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel controlCenterPanel1;
    
        #region Constructor
        
        public CameraTamperingTabs()
        {
            // Must come before the page is added, because controlCenterPanel1 does not exist until
            // this call creates it.
            InitializeComponent();

            m_editorPage = new CameraTamperingGeneralEditorPage();
            m_editorPage.Dock = System.Windows.Forms.DockStyle.Fill;
            controlCenterPanel1.Controls.Add(m_editorPage);

            CmdCancelVisible = true;
            // Comes after the page is docked and the Cancel button is shown, so all the editor's
            // controls are in place.
            FinalizeInitialization(true);
        }
		#endregion


        #region Initialization

        protected override void InitializeLabels()
        {
            // Replaces the panel title with the localized tampering-detection text.
            gradientLabel1.PanelTitle = ControlCenter.Workspaces.AssemblyStrings.UserInterface.TamperingDetectionTab; 
        }

        public override void RegisterToChangedEvents()
        {
            ControlCenterEditor editor = GetEditor();
            GradientTabControl tabControl = GetTabControl();

            // Connects the page's value-changed event to EditorChanged on the editor from
            // GetEditor. Each call adds one more handler.
            m_editorPage.PageValueChangedEvent += new ControlCenterEditorPage.PageValueChangedEventHandler(editor.EditorChanged);
        }        

		#endregion
        #region Data

        /// <summary>
        /// The host has nothing to roll back.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
        
        }

        /// <summary>
        /// The host stores nothing itself, and e.Cancel stays as received.
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {          
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is released only when disposing is true, and base.Dispose
            // runs in both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraTamperingTabs));
            this.controlCenterPanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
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
            // CameraTamperingTabs
            // 
            resources.ApplyResources(this, "$this");            
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterPanel1);
            this.Name = "CameraTamperingTabs";            
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            this.Controls.SetChildIndex(this.controlCenterPanel1, 0);            
            this.ResumeLayout(false);

        }
        #endregion
    }
}
