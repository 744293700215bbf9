using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for RecordingOptionsEditor.
    /// </summary>
    public class RecordingOptionsEditor : ControlCenterEditor
    {
        private RecordingOptionsEditorPage m_editorPage;

        #region constructor/destructor
        public RecordingOptionsEditor()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();

            // editor page
            m_editorPage = new RecordingOptionsEditorPage();
            // The page fills the whole panel so it resizes along with the editor.
            m_editorPage.Dock = DockStyle.Fill;
            this.controlCenterPanel1.Controls.Add(m_editorPage);
            // The cancel command is shown so the operator can throw away unsaved page changes.
            this.CmdCancelVisible = true;

            // first thing, fill screen data from current item in the global cache
            this.FinalizeInitialization(true);            
        }

        /// <summary>
        /// On the initialize Label, the editor should assign all inside lables or grid captions, <br/>
        /// to the coresponding labels from the AssemblyStrings.UserInterface<br/>
        /// </summary>
        protected override void InitializeLabels()
        {
            // The panel title comes from the shared string resources, not from the designer.
            gradientLabel1.PanelTitle = AssemblyStrings.UserInterface.RecordingOptions;
        }
        #endregion


        /// <summary>
        /// This method connect the Editor event handler to the event of each editor page.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // Page changes are forwarded to the editor returned by GetEditor. They are not
            // forwarded to this instance.
            ControlCenterEditor editor = this.GetEditor();
            // This subscription is how a value change on the page reaches the editor's change
            // tracking.
            m_editorPage.PageValueChangedEvent += new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorPage.PageValueChangedEventHandler(editor.EditorChanged);       
        }

        /// <summary>
        /// Clean all changes made during udpate (by SaveData)<br/>
        /// Do not clear changes made by user.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Transfer the data from the screen to the cache.
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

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
            // $this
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

        private IContainer components;
        private ControlCenterPanel controlCenterPanel1;
    }
}
