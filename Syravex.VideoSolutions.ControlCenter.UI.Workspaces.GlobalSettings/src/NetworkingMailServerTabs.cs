/*
 * Hosts the mail server page as the single tab of a settings editor and relays editor actions to
 * it. Setting Subject passes the NetworkingManager to the page, which then binds itself when the
 * manager raises DataInitialized. UpdateData and CancelData call that bind directly, so Cancel
 * reloads the stored settings over any edits. SaveData hands the tab pages to the base
 * SavePagesData, and disposing clears Subject so the page detaches from the manager.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	public partial class NetworkingMailServerTabs : ControlCenterEditor
	{
        #region Data members and constants

        private NetworkingMailServerPage m_mailServerPage;

        #endregion

        #region Constructors

		public NetworkingMailServerTabs()
		{
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Set up controls
            CmdCancelVisible = true;

            // Mail server page.
            this.tabProperties = new ControlCenterEditorTabPage();
            // The page fills its tab and is the tab's only child. The selection handler relies on
            // it being Controls[0].
            this.m_mailServerPage = new NetworkingMailServerPage();
            this.m_mailServerPage.Dock = DockStyle.Fill;

            // Add the pages the tabs.
            this.tabProperties.Controls.Add(this.m_mailServerPage);


            // Add the tabs to the control.
            this.editorTabControl.TabPages.Add(this.tabProperties);

            FinalizeInitialization(true);
		}
		#endregion

		#region IEditor implementation

		/// <summary>
		/// Dispose of the editor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Clearing Subject passes null to the page's NetworkManager, which unsubscribes Bind
			// from the manager's DataInitialized event.
			if (disposing)
			{
                // Disconnect from the subject
				this.Subject = null;

                // Clean up the container.
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion

        #region Component Designer generated code
        #endregion

        #region Properties

        public override ISubject Subject
        {
            set
            {
                // A hard cast: any ISubject that is not a NetworkingManager throws
                // InvalidCastException. Null passes through and detaches the page.
                m_mailServerPage.NetworkManager = (Core.NetworkingManager)value;
            }
        }

        #endregion

        #region Events

        # endregion
        #region Methods

        #region OnSave
        /// <summary>
        /// Saves the changed properties if any.
        /// </summary>
        public override void SaveData(object sender, CancelEventArgs e)
        {
            // The cancel arguments are passed along to the base save over all tab pages.
            this.SavePagesData(this.editorTabControl.TabPages, e);
        }
        protected override bool SetProperties()
        {
            // Nothing is stored at editor level, because the page's Save writes the settings.
            return true;
        }
        #endregion OnSave

        #region Internals


        private void editorTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Focuses the selected tab's first child and adopts its HelpID. Any exception is
                // discarded, such as from a null SelectedTab or a child that is not a
                // ControlCenterUserControl, and the tab switch goes on.
                if (this.editorTabControl.SelectedTab.Controls.Count > 0)
                {
                    this.editorTabControl.SelectedTab.Controls[0].Focus();
                    this.HelpID = ((ControlCenterUserControl)this.editorTabControl.SelectedTab.Controls[0]).HelpID;
                }
            }
            catch (Exception)
            {
            }
        }


        private void BindPages()
        {

            m_mailServerPage.Bind();

        }

        protected override void InitializeLabels()
        {
            // The panel title comes from the manager's MAILSERVER constant.
            SetPanelTitle(Core.NetworkingManager.MAILSERVER);
        }

        /// <summary>
        /// Register event handlers to handle changes to the controls.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // Add all the tab pages.
            RegisterToChangedEvents(this.editorTabControl.TabPages);
        }


        private void GetAndBindData()
        {
            BindPages();
        }

        /// <summary>
        /// The data argument is ignored. The page rereads the settings from its manager.
        /// </summary>
        public override void UpdateData(object data)
        {
            GetAndBindData();
        }

        public override void CancelData(object sender, EventArgs e)
        {
            // Reloads the boxes from the manager's current settings, which discards unsaved edits
            // and resets the page's baseline.
            GetAndBindData();
		}
        #endregion

        #endregion

	}
}
