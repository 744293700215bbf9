/*
 * Hosts one AlarmNotificationsEditorPage, docked to fill a ControlCenterPanel, inside the standard
 * editor frame with a Cancel button and an alarm-options title. Value changes on the page are
 * forwarded to the editor returned by GetEditor. The editor's own CancelData and SaveData do
 * nothing, because the page has its own overrides that read and write the setting.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syncfusion.Windows.Forms.Tools;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class AlarmNotificationsEditor : ControlCenterEditor
    {
        /// <summary>
        /// The only hosted page. It is created in the constructor and used by
        /// RegisterToChangedEvents, so it must exist before that method runs.
        /// </summary>
        private AlarmNotificationsEditorPage m_editorPage = null;        

        private System.ComponentModel.IContainer components;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel controlCenterPanel1;
    
        #region Constructor
        
        public AlarmNotificationsEditor()
        {
            // Runs first because it creates controlCenterPanel1, which the next lines add the page
            // to.
            InitializeComponent();

            m_editorPage = new AlarmNotificationsEditorPage();
            m_editorPage.Dock = System.Windows.Forms.DockStyle.Fill;
            controlCenterPanel1.Controls.Add(m_editorPage);

            CmdCancelVisible = true;
            // Called last, after the page is docked and the Cancel button is made visible.
            FinalizeInitialization(true);
        }
		#endregion


        #region Initialization

        protected override void InitializeLabels()
        {
            gradientLabel1.PanelTitle = ControlCenter.Workspaces.AssemblyStrings.UserInterface.AlarmOptions; 
        }

        public override void RegisterToChangedEvents()
        {
            ControlCenterEditor editor = GetEditor();
            GradientTabControl tabControl = GetTabControl();

            // Each PageValueChangedEvent from the page reaches EditorChanged on the editor from
            // GetEditor. Because += adds a handler each time, calling this method twice would
            // report every change twice.
            m_editorPage.PageValueChangedEvent += new ControlCenterEditorPage.PageValueChangedEventHandler(editor.EditorChanged);
        }        

		#endregion

        #region Data

        /// <summary>
        /// Empty on purpose: the editor holds no data of its own to restore.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
        
        }

        /// <summary>
        /// Nothing to store here, and e.Cancel is left unchanged.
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
            // Owned components are released only on an explicit Dispose, when disposing is true.
            // The base class is disposed in every case.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlaybackOptionsEditor));
            this.controlCenterPanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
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
            // controlCenterPanel1
            // 
            resources.ApplyResources(this.controlCenterPanel1, "controlCenterPanel1");
            this.controlCenterPanel1.HelpID = null;
            this.controlCenterPanel1.Name = "controlCenterPanel1";
            // 
            // PlaybackOptionsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterPanel1);
            this.Name = "PlaybackOptionsEditor";
            this.Controls.SetChildIndex(this.controlCenterPanel1, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
