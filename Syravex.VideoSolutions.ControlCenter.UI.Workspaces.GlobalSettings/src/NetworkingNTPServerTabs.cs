/*
 * Builds a one-tab editor whose only page is an NTP server page, and routes the editor's work to
 * that page. The Subject setter hands the networking manager to the page, while save, cancel,
 * refresh and change tracking go either through base helpers over the tab pages or through the
 * page's Bind. Progress reported by the business-services singleton is forwarded to the page, and
 * that subscription is removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class NetworkingNTPServerTabs : ControlCenterEditor
    {
        #region Controls

        private ControlCenterEditorTabControlAdv editorTabControl;
        private ControlCenterEditorTabPage tabProperties;
        private NetworkingNTPServerPage m_ntpServerPage;

        #endregion

        private System.ComponentModel.Container components = null;

        #region Ctor
        public NetworkingNTPServerTabs()
            : base()
        {
            InitializeComponent();
            CmdCancelVisible = true;

            // The tab and page are created after InitializeComponent because editorTabControl only
            // exists once that call has run, and the page is docked to fill the tab.
            tabProperties = new ControlCenterEditorTabPage();
            m_ntpServerPage = new NetworkingNTPServerPage();
            m_ntpServerPage.Dock = System.Windows.Forms.DockStyle.Fill;
            tabProperties.Controls.Add(m_ntpServerPage);
            editorTabControl.TabPages.Add(tabProperties);

            // The singleton event keeps a reference to this editor through the handler, so Dispose
            // must remove it.
            BusinessServicesSubscriber.Instance.NTPSettingsAppliedEvent += new BusinessServicesSubscriber.NTPSettingsAppliedEventHandler(NTPSettingsAppliedCallback);
            FinalizeInitialization(true);
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate instance still unsubscribes, since delegates compare equal by
                // target and method.
                BusinessServicesSubscriber.Instance.NTPSettingsAppliedEvent -= new BusinessServicesSubscriber.NTPSettingsAppliedEventHandler(NTPSettingsAppliedCallback);

                // Passes null through the Subject setter, so the page's NetworkManager is set to
                // null.
                Subject = null;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingNTPServerTabs));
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
            // NetworkingNTPServerTabs
            // 
            this.Controls.Add(this.editorTabControl);
            this.Name = "NetworkingNTPServerTabs";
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
                // A direct cast is used, so a subject that is not a NetworkingManager throws
                // InvalidCastException, while null passes through.
                m_ntpServerPage.NetworkManager = (NetworkingManager)value;
            }
        }

        #region Public Methods

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.SavePagesData(editorTabControl.TabPages, e);
        }                

        protected override bool SetProperties()
        {
            return true;
        }
        #endregion

        #region Callback
        /// <summary>
        /// The percent and error message go to the page unchanged.
        /// </summary>
        private void NTPSettingsAppliedCallback(int percent, string errorMsg)
        {
            m_ntpServerPage.UpdateNTPSettingsProgress(percent, errorMsg);
        }
        #endregion

        #region Events

        private void editorTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only tabs with a child are handled, and the first child must be a
                // ControlCenterUserControl; otherwise the cast throws and the exception is
                // published instead of escaping the event.
                if (editorTabControl.SelectedTab.Controls.Count > 0)
                {
                    editorTabControl.SelectedTab.Controls[0].Focus();
                    HelpID = ((ControlCenterUserControl)editorTabControl.SelectedTab.Controls[0]).HelpID;
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        #endregion
        #region Utility Methods

        private void BindPages()
        {
            m_ntpServerPage.Bind();
        }

        private void GetAndBindData()
        {
            BindPages();
        }
        #endregion

        public override void UpdateData(object data)
        {
            GetAndBindData();
        }

        /// <summary>
        /// Cancel and UpdateData both just rebind the page.
        /// </summary>
        public override void CancelData(object sender, System.EventArgs e)
        {
            GetAndBindData();
        }
        protected override void InitializeLabels()
        {
            SetPanelTitle(NetworkingManager.TIMESYNCHRONIZATION);
        }
       
        public override void RegisterToChangedEvents()
        {
            base.RegisterToChangedEvents(editorTabControl.TabPages);
        }
    }
}
