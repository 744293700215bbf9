/*
 * An editor panel for user sessions that puts one sessions properties page in a single tab and
 * keeps the panel subtitle showing the current session count. The constructor builds that tab,
 * embeds the page and hooks its count-change event. The handler for that event formats the
 * subtitle from a localized template. The session manager is forwarded to the page when it is
 * assigned, and saving and change registration are passed to the base editor over the tab pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Services.Common;
using Syncfusion.Windows.Forms.Tools;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class UserSessionsEditorPanel : ControlCenterEditor
    {
        private ControlCenterEditorTabControlAdv editorTabControl;
        private ControlCenterEditorTabPage tabProperties;

        private Container components;

        private IAppSessionManager m_appSessionManager;

        private UserSessionsPropertiesPage m_userSessionsPage;

        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(UserSessionsEditorPanel));

        public UserSessionsEditorPanel()
        {
            InitializeComponent();

            // Both command buttons are hidden; the CancelData and UpdateData overrides in this
            // class do nothing.
            CmdApplyVisible = false;
            CmdCancelVisible = false;

            m_userSessionsPage = new UserSessionsPropertiesPage();
            m_userSessionsPage.Dock = DockStyle.Fill;
            m_userSessionsPage.PropertyKey = string.Empty;
            // The page sits inside tabProperties, which belongs to the TabPages collection later
            // passed to SavePagesData and RegisterToChangedEvents.
            tabProperties.Controls.Add(m_userSessionsPage);

            editorTabControl.Controls.Add(tabProperties);

            // Registering to the event which is raise when session get updated
            m_userSessionsPage.NumberOfSessionsChangedEvent += new UserSessionsPropertiesPage.NumberOfSessionsChangedEventHandler(m_userSessionsPage_NumberOfSessionsChangedEvent);

            // Runs only after the page is embedded and its event is hooked.
            FinalizeInitialization(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is not assigned anywhere in this class, so without this check Dispose
                // would dereference null.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSessionsEditorPanel));
            this.editorTabControl = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv();
            this.tabProperties = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).BeginInit();
            this.editorTabControl.SuspendLayout();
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
            this.editorTabControl.Controls.Add(this.tabProperties);
            this.editorTabControl.FocusOnTabClick = false;
            this.editorTabControl.InactiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(210)))), ((int)(((byte)(244)))));
            this.editorTabControl.Name = "editorTabControl";
            this.editorTabControl.TabPanelBackColor = System.Drawing.Color.LightGray;
            this.editorTabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.editorTabControl.ThemesEnabled = true;
            this.editorTabControl.SelectedIndexChanged += new System.EventHandler(this.editorTabControl_SelectedIndexChanged);
            // 
            // tabProperties
            //

            this.tabProperties.HelpID = null;

            resources.ApplyResources(this.tabProperties, "tabProperties");
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.ThemesEnabled = true;
            // 
            // HealthCheckConfigurationEditorPanel
            // 
            this.Controls.Add(editorTabControl);

            this.Name = "HealthCheckConfigurationEditorPanel";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.editorTabControl, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).EndInit();
            this.editorTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        public override ISubject Subject
        {
            // Subjects assigned to this panel are discarded; it takes its input from
            // AppSessionManager only.
            set { }  // Intentionally empty
        }

        #endregion

        #region Public properties and methods

        /// <summary>
        /// SessionManager that's used to retrieve data about sessions.
        /// </summary>
        public IAppSessionManager AppSessionManager
        {
            // Write-only; the same manager instance is kept here and handed to the sessions page.
            set
            {
                m_appSessionManager = value;
                m_userSessionsPage.AppSessionManager = value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Handles the NumberSessionsChanged event
        /// </summary>
        private void m_userSessionsPage_NumberOfSessionsChangedEvent(int numberOfSessions)
        {
            // The count is substituted as argument {0} of the localized TotalSessions template, so
            // the template may use only index 0, or String.Format throws a FormatException.
            SetPanelSubTitle(String.Format(
                AssemblyStrings.UserInterface.TotalSessions,
                numberOfSessions));            
        }

        private void editorTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Tabs without children are skipped; otherwise the first child is focused and its
                // HelpID becomes the panel's.
                if (editorTabControl.SelectedTab.Controls.Count > 0)
                {
                    editorTabControl.SelectedTab.Controls[0].Focus();
                    HelpID = ((ControlCenterUserControl)editorTabControl.SelectedTab.Controls[0]).HelpID;
                }
            }
            catch (Exception exp)
            {
                // Exceptions, such as an invalid cast of the first child, are published through
                // the UI exception manager and not rethrown.
                UIExceptionManager.PublishNow(this, exp, exp.Message);
            }
        }

        public override void SaveData(object sender, CancelEventArgs e)
        {
            // All persistence is delegated to the base editor, one tab page at a time.
            SavePagesData(editorTabControl.TabPages, e);
        }

        /// <summary>
        /// This methods initializes the panel's localized strings.
        /// </summary>
        protected override void InitializeLabels()
        {
            SetPanelTitle(AssemblyStrings.UserInterface.UserSessions);            
        }

        /// <summary>
        /// This methods binds the help id of the panel.
        /// </summary>
        protected override void BindHelpID()
        {
        }

        public override void RegisterToChangedEvents()
        {
            RegisterToChangedEvents(editorTabControl.TabPages);
        }

        /// <summary>
        /// No-op, as is CancelData below; only SaveData acts on the page.
        /// </summary>
        public override void UpdateData(object data)
        {
        }

        public override void CancelData(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
