/*
 * An editor for infrastructure settings that hosts one multicast page in a tab and forwards the
 * editor's lifecycle calls to it. The constructor builds the tab and page after
 * InitializeComponent, then calls FinalizeInitialization. Subject passes the manager straight to
 * the page. UpdateData and CancelData both rebind the page. Saving and change tracking go through
 * base helpers that take the whole TabPages collection.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Syncfusion.Windows.Forms.Tools;

	using Syravex.VideoSolutions.ControlCenter.Core;
	using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
	using Syravex.VideoSolutions.ControlCenter.Shared;
	using Syravex.VideoSolutions.ControlCenter.Workspaces;

	/// <summary>
	/// Summary description for NetworkingInfrastructureTabs.
	/// </summary>
	public class NetworkingInfrastructureTabs : Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditor
	{
		private NetworkingMulticastPage m_multicastPage;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv editorTabControl;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabMulticast;
		private System.ComponentModel.Container components = null;

		public NetworkingInfrastructureTabs()
		{
			InitializeComponent();

			CmdCancelVisible = true;

			// The tab and page are made here, not in InitializeComponent. The page is docked to
			// fill the tab, and the tab is added before FinalizeInitialization is called.
			tabMulticast		= new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
			m_multicastPage		= new NetworkingMulticastPage();
			
			m_multicastPage.Dock = DockStyle.Fill;
			tabMulticast.Controls.Add(m_multicastPage);
			editorTabControl.TabPages.Add(tabMulticast);
			this.FinalizeInitialization(true);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Passing null through Subject clears the page's manager reference during
				// disposal.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingInfrastructureTabs));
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
            this.editorTabControl.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.editorTabControl.Name = "editorTabControl";
            this.editorTabControl.TabPanelBackColor = System.Drawing.Color.LightGray;
            this.editorTabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.editorTabControl.ThemesEnabled = true;
            this.editorTabControl.SelectedIndexChanged += new System.EventHandler(this.editorTabControl_SelectedIndexChanged);
            // 
            // NetworkingInfrastructureTabs
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.editorTabControl);
            this.Name = "NetworkingInfrastructureTabs";
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.editorTabControl, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// This property is set-only. A null value reaches the page as null, while any other type
		/// makes the cast throw.
		/// </summary>
		public override ISubject Subject
		{
			set
			{
				m_multicastPage.NetworkManager = (NetworkingManager) value;
			}
		}

		public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Every tab page is handed to the base save helper, which can cancel the save through
			// e.
			SavePagesData(editorTabControl.TabPages, e);
		}

		protected override bool SetProperties()
		{
			return true;
		}

		private void editorTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Focuses the first control on the newly selected tab and takes its HelpID as the
				// editor's. Any exception, including a first control that is not a
				// ControlCenterUserControl, is published rather than rethrown.
				if (editorTabControl.SelectedTab.Controls.Count > 0)
				{
					editorTabControl.SelectedTab.Controls[0].Focus();
					this.HelpID = ((Controls.ControlCenterUserControl)editorTabControl.SelectedTab.Controls[0]).HelpID;
				}
			}
			catch (Exception exc9)
			{
				Syravex.VideoSolutions.ControlCenter.Shared.UIExceptionManager.PublishNow(this, exc9);
			}
		}

		private void BindPages()
		{
			m_multicastPage.Bind();
		}
		
		protected override void InitializeLabels()
		{
			// The title uses the same INFRASTRUCTURE constant the explorer panel matches to pick
			// its icon.
			SetPanelTitle(Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.INFRASTRUCTURE);
		}

		public override void RegisterToChangedEvents()
		{
			base.RegisterToChangedEvents(this.editorTabControl.TabPages);
		}

		private void GetAndBindData()
		{
			BindPages(); 
		}

		/// <summary>
		/// The data argument is ignored; the page is simply rebound.
		/// </summary>
		public override void UpdateData(object data)
		{
			GetAndBindData();
		}

		public override void CancelData(object sender, System.EventArgs e)
		{
			GetAndBindData();
		}
	}
}
