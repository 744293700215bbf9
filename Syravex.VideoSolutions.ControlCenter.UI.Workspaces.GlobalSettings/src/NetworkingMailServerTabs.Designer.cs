namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	partial class NetworkingMailServerTabs
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingMailServerTabs));
            this.editorTabControl = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv();
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).BeginInit();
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
            // editorTabControl
            // 
            this.editorTabControl.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.editorTabControl, "editorTabControl");
            this.editorTabControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.editorTabControl.FocusOnTabClick = false;
            this.editorTabControl.InactiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(210)))), ((int)(((byte)(244)))));
            this.editorTabControl.Name = "editorTabControl";
            this.editorTabControl.TabPanelBackColor = System.Drawing.Color.LightGray;
            this.editorTabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.editorTabControl.ThemesEnabled = true;
            this.editorTabControl.SelectedIndexChanged += new System.EventHandler(this.editorTabControl_SelectedIndexChanged);
            // 
            // NetworkingMailServerTabs
            // 
            this.Controls.Add(this.editorTabControl);
            this.Name = "NetworkingMailServerTabs";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.editorTabControl, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv editorTabControl;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabProperties;
    }
}
