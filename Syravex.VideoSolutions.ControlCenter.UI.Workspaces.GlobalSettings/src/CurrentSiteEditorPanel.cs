/*
 * Hosts a tabbed editor for the current site's settings and membership, and adapts it to the
 * site-editor contract used by the surrounding settings workspace. Initialize wires the panel to a
 * MultiSitesManager, passes the manager to the tester page when that page is present, subscribes
 * to the manager's events and loads the site through Activate and EditData. EditData hands the
 * site to the parent editor. Manager events can arrive on other threads, so both handlers move
 * back to the UI thread before touching controls. SaveData asks for confirmation when membership
 * is being dropped, sends the edited site to the manager and reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class CurrentSiteEditorPanel : ControlCenterPanel, ISiteEditor
    {
        private MultiSitesManager m_manager;
        /// <summary>
        /// Becomes true only once EditData receives a SiteEntity, and while it is true Initialize
        /// does nothing, so a later call with another manager is ignored.
        /// </summary>
        private bool m_dataLoaded;
        /// <summary>
        /// The site being edited. SaveData reads its membership flags, and CancelData replaces it
        /// with the result of GetCurrentSite(true).
        /// </summary>
        private SiteEntity m_currentSite;

        public CurrentSiteEditorPanel()
        {
            InitializeComponent();

            // The tester tab is kept only when the TestMultisite app setting parses as true. A
            // missing value leaves test false, and so does an unparsable one such as "yes",
            // because the bool.Parse exception is swallowed.
            bool test = false;
            string testString = ConfigurationManager.AppSettings["TestMultisite"];
            if (testString != null)
            {
                try
                {
                    test = bool.Parse(testString);
                }
                catch (Exception) { }
            }
            if (!test)
                m_siteTabControl.Controls.Remove(tabPageAdv3);

            Text = MultiSitesManager.MULTISITES_CURRENTSITE;
        }

        #region ISiteEditor implementation

        public Control Panel
        {
            get
            {
                return this;
            }
        }

        public void Initialize(MultiSitesManager manager)
        {
            if (!m_dataLoaded)
            {
                // Detaches the DataInitialized handler from any earlier manager, so that manager's
                // loads no longer call Activate on this panel.
                if (m_manager != null)
                    m_manager.DataInitialized -= new MultiSitesManager.DataInitializedEventHandler(m_manager_DataInitialized);

                m_manager = manager;

                // The tester page is looked up at run time and null-checked because the
                // constructor may have removed its tab.
                MultisiteTester page = EditorHelper.FindChildPageEditor(this, typeof(MultisiteTester)) as MultisiteTester;
                if (page != null)
                    page.SetMultisitesManager(m_manager);

                if (m_manager != null)
                {
                    m_manager.DataInitialized += new MultiSitesManager.DataInitializedEventHandler(m_manager_DataInitialized);
                    m_manager.MssDataSynchronized += new BusinessServicesSubscriber.MssDataSynchronizedEventHandler(m_manager_MssDataSynchronized);
                }

                ControlCenterEditor editorControl = EditorHelper.FindParentEditor(this);

                // The tab pages are hooked into the parent editor's change events before the first
                // load through Activate.
                ControlCenterEditor.RegisterToChangedEvents(editorControl, m_siteTabControl.TabPages);

                Activate();
            }
        }

        public bool Initialized
        {
            get
            {
                return m_dataLoaded;
            }
        }

        public void Activate()
        {
            EditData(m_manager.GetCurrentSite(false));
        }

        public void EditData(Object entity)
        {
            if (entity != null)
            {
                // A non-SiteEntity object leaves m_currentSite null and m_dataLoaded false, and
                // that null is still passed to the parent editor.
                m_currentSite = entity as SiteEntity;
                m_dataLoaded = (m_currentSite != null);

                EditorHelper.FindParentEditor(this).InitializeData(m_currentSite);
            }
        }

        public void ReloadData()
        {
            EditData(m_manager.GetCurrentSite(true));
        }

        /// <summary>
        /// The panel does no validation of its own and always reports success.
        /// </summary>
        public bool ValidateAndPreserveData()
        {
            return true;
        }

        public bool SaveData()
        {
            // The membership state in effect is captured before saving, so it can be compared
            // below with the edited IsMember flag.
            bool leaveMultisiteServer = m_currentSite.MultiSiteMembership.IsMemberEffective;

            // If the current site had its membership in effect when
            // Control Center opened, but the control center user cleared it
            // while he was editing the multisite config, that means that
            // he is trying to leave multisite server.  We must check for that
            // and ask him to confirm.
            if (leaveMultisiteServer && !m_currentSite.MultiSiteMembership.IsMember)
            {
                DialogResult result = NonFocusMsgBox.Show(this,
                    AssemblyStrings.UserInterface.MssConfirmLeave.InterpretEscCharacters(),
                    Application.ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                // Answering No aborts by exception before ModifyCurrentSite runs, so the manager
                // never receives the change.
                if (result == DialogResult.No)
                    throw new CancelEditorPageException("User chose not to leave multisite server.");
            }

            MultiSiteError error = m_manager.ModifyCurrentSite(m_currentSite);
            if (error == MultiSiteError.NoError)
            {
                // This is true only when membership was not in effect and is now set. For example,
                // IsMemberEffective false with IsMember true gives true, while an already
                // effective member gives false.
                bool enablingMemmberShip = !leaveMultisiteServer && m_currentSite.MultiSiteMembership.IsMember;

                // If this was the last site in the system, Control Centers will not log in
                // after enabling multisite server.
                if (enablingMemmberShip && !NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.ViewRoles))
                {
                    NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.MssLoginBack.InterpretEscCharacters(), MessageBoxIcon.Information);
                }
            }
            else
            {
                // On any error the message is shown, the method returns false and the edited
                // m_currentSite is kept unchanged.
                MultiSiteErrorMsg.ShowErrorMessage(this, error, m_currentSite);
            }

            return (error == MultiSiteError.NoError);
        }

        public void CancelData()
        {
            (m_siteTabControl as TabControlAdv).SelectedIndex = 0;

            // Edits are dropped by re-reading the site with GetCurrentSite(true) after the view
            // returns to the first tab.
            m_currentSite = m_manager.GetCurrentSite(true);
            EditData(m_currentSite);
        }

        #endregion ISiteEditor implementation

        private void m_manager_DataInitialized(object sender, MultiSitesManager.MultiSiteDataEventArgs e)
        {
            // Only Configuration loads refresh the panel, and other data types are ignored.
            if (e.DataType == MultiSitesManager.LoadDataType.Configuration)
            {
                if (this.InvokeRequired)
                {
                    DataInitializedCallback dc = new DataInitializedCallback(m_manager_DataInitialized);

                    // Invoke blocks the raising thread until this handler runs again on the UI
                    // thread, where InvokeRequired is false and Activate reloads the site.
                    Invoke(dc, new object[] { sender, e });
                }
                else
                {
                    Activate();
                }
            }
        }

        private delegate void DataInitializedCallback(object sender, MultiSitesManager.MultiSiteDataEventArgs e);

        private void m_manager_MssDataSynchronized(DateTime when, bool changesApplied, MultiSiteError error)
        {
            // Posted to the UI thread without waiting for it (the site's event thread would wait
            // forever once the window's thread has ended); the sync status is shown on the
            // membership page only if it exists.
            if (this.InvokeRequired)
            {
                // The same handler is queued with the same three arguments, and it runs again on
                // the UI thread.
                BeginInvoke(new BusinessServicesSubscriber.MssDataSynchronizedEventHandler(m_manager_MssDataSynchronized),
                    new object[] { when, changesApplied, error });
            }
            else
            {
                CurrentSiteMembershipPage page = EditorHelper.FindChildPageEditor(this, typeof(CurrentSiteMembershipPage)) as CurrentSiteMembershipPage;
                if (page != null)
                    page.UpdateMssDataSyncTime(when, changesApplied, error);
            }
        }
    }
}
