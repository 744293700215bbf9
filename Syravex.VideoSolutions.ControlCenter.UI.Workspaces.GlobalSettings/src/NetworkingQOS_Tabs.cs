/*
 * An editor for QoS settings that wraps a single QoS page in one tab and relays the editor's calls
 * to that page. After InitializeComponent, the constructor creates the tab and page, docks the
 * page, adds the tab, and then calls FinalizeInitialization. Setting Subject hands the manager to
 * the page. Both UpdateData and CancelData rebind the page.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Syravex.VideoSolutions.ControlCenter.Shared;
	using Syravex.VideoSolutions.ControlCenter.Workspaces;
	using Syravex.VideoSolutions.ControlCenter.Core;
	using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

	/// <summary>
	/// Summary description for NetworkingQOS_Tabs.
	/// </summary>
	public class NetworkingQOS_Tabs : Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditor
    {
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv editorTabControl;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabProperties;
		private System.ComponentModel.Container components = null;
		private NetworkingQOS_Page m_QOSPage;

		public NetworkingQOS_Tabs()
		{
			InitializeComponent();
			CmdCancelVisible = true;

			// The tab and page are built in code, outside the designer method, and are added to
			// editorTabControl before FinalizeInitialization runs.
			tabProperties	= new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
			m_QOSPage		= new NetworkingQOS_Page();

			m_QOSPage.Dock = DockStyle.Fill;
			tabProperties.Controls.Add(m_QOSPage);
			editorTabControl.TabPages.Add(tabProperties);
			this.FinalizeInitialization(true);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Passing null through Subject drops the page's manager reference before the
				// components are disposed.
				this.Subject = null;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NetworkingQOS_Tabs));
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
            // NetworkingQOS_Tabs
            // 
            this.Controls.Add(this.editorTabControl);
            this.Name = "NetworkingQOS_Tabs";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.editorTabControl, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion
		
		public override ISubject Subject
		{
			set
			{
				// A non-NetworkingManager subject throws on this cast; null passes through to the
				// page unchanged.
				m_QOSPage.NetworkManager = (NetworkingManager) value;
			}
        }

		public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
		{
			base.SavePagesData(editorTabControl.TabPages, e);
		}

		protected override bool SetProperties()
		{
			return true;
		}

		private void editorTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The first control on the chosen tab gets focus and supplies the editor's HelpID.
				// Failures such as a cast error are published instead of escaping the event.
				if (editorTabControl.SelectedTab.Controls.Count > 0)
				{
					editorTabControl.SelectedTab.Controls[0].Focus();
					this.HelpID = ((Controls.ControlCenterUserControl)editorTabControl.SelectedTab.Controls[0]).HelpID;
				}
			}
			catch (Exception exc3)
			{
				Syravex.VideoSolutions.ControlCenter.Shared.UIExceptionManager.PublishNow(this, exc3);
			}
		}

		private void BindPages()
		{
			m_QOSPage.Bind();
		}

		private void GetAndBindData()
		{
			BindPages();
		}

		/// <summary>
		/// The data argument is not used; the method rebinds the page exactly as CancelData does.
		/// </summary>
		public override void UpdateData(object data)
		{
			GetAndBindData();
		}

		public override void CancelData(object sender, System.EventArgs e)
		{
			GetAndBindData();
		}

		protected override void InitializeLabels()
		{
			// Unlike the infrastructure editor, the title comes from a resource string rather than
			// a manager constant.
			this.SetPanelTitle((string)Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.QoSSettings);
		}

		public override void RegisterToChangedEvents()
		{
			base.RegisterToChangedEvents(this.editorTabControl.TabPages);
		}
	}
}
