/*
 * Hosts a MotionDetectionEditorPage inside the standard editor frame, with a Cancel button and the
 * motion-detection title. Page value changes are relayed to the editor returned by GetEditor. This
 * class's own CancelData and SaveData are empty, because the hosted page holds the settings and
 * the confirmation prompt.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syncfusion.Windows.Forms.Tools;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for MotionDetectionTabs.
    /// </summary>
    public class MotionDetectionTabs : ControlCenterEditor
    {
        /// <summary>
        /// Created once in the constructor. RegisterToChangedEvents subscribes to this instance, so
        /// it must not be null when that method runs.
        /// </summary>
        private MotionDetectionEditorPage m_editorPage = null;        

        private System.ComponentModel.IContainer components;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel controlCenterPanel1;
    
        #region Constructor
        
        public MotionDetectionTabs()
        {
            // Creates controlCenterPanel1, so it must run before the page is added.
            InitializeComponent();

            m_editorPage = new MotionDetectionEditorPage();
            m_editorPage.Dock = System.Windows.Forms.DockStyle.Fill;
            // The page's constructor has already loaded the settings, because it calls
            // InitializeSettings through Initialize.
            controlCenterPanel1.Controls.Add(m_editorPage);

            CmdCancelVisible = true;
            FinalizeInitialization(true);
        }
		#endregion


        #region Initialization

        protected override void InitializeLabels()
        {
            // Sets the panel title to the localized motion-detection text.
            gradientLabel1.PanelTitle = ControlCenter.Workspaces.AssemblyStrings.UserInterface.MotionDetectionTab; 
        }

        public override void RegisterToChangedEvents()
        {
            ControlCenterEditor editor = GetEditor();
            GradientTabControl tabControl = GetTabControl();

            // Routes every page value change to EditorChanged on the editor from GetEditor.
            // Repeating the subscription would duplicate the calls.
            m_editorPage.PageValueChangedEvent += new ControlCenterEditorPage.PageValueChangedEventHandler(editor.EditorChanged);
        }        

		#endregion
        #region Data

        /// <summary>
        /// Empty: the editor has nothing to roll back.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
        
        }

        /// <summary>
        /// Empty: the editor stores nothing itself, and e.Cancel is not touched.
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
            // Owned components are disposed only when disposing is true. The base class runs in
            // every case.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MotionDetectionTabs));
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
            // MotionDetectionTabs
            // 
            resources.ApplyResources(this, "$this");            
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterPanel1);
            this.Name = "MotionDetectionTabs";            
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            this.Controls.SetChildIndex(this.controlCenterPanel1, 0);            
            this.ResumeLayout(false);

        }
        #endregion
    }
}
