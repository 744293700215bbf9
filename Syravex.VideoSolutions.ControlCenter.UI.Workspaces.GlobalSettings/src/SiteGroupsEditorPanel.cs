/*
 * Splits the window into a site groups browser and a right pane that shows one of three editors at
 * a time: a message panel, a site editor or a site group editor. Initialize wires the manager into
 * the browser and both editors and loads the group data; EditData then picks the editor from the
 * runtime type of the entity. Validation goes through the enclosing ControlCenterEditor, SaveData
 * writes the pending group changes through the manager, and CancelData discards edits by loading
 * the data again.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class SiteGroupsEditorPanel : ControlCenterPanel, ISiteEditor
    {
        #region fields

        private MultiSitesManager m_manager;
        /// <summary>
        /// True only after LoadSiteGroupData returned NoError; until then Initialize repeats the
        /// wiring and the load.
        /// </summary>
        private bool m_dataLoaded = false;
        /// <summary>
        /// Lets the parent editor's RegisterToChangedEvents run only once, on the first editor
        /// switch.
        /// </summary>
        private bool m_pagesRegistered = false;
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Null until the first EditData call.
        /// </summary>
        private SitePagesEditor m_currentEditor = null;

        private SplitContainer splitContainer1;
        private SiteGroupsBrowserPanel m_multiSitesSiteGroupsBrowserPanel;
        private MessagePagesEditorPanel m_messagePanel;
        private SiteGroupEditorPanel m_siteGroupEditorPanel;
        private SiteEditorPanel m_siteEditorPanel;

        #endregion

        #region constructors
        public SiteGroupsEditorPanel()
        {
            InitializeComponent();

            this.Text = MultiSitesManager.MULTISITES_SITEGROUPS;

            // All three editors start hidden; SetEditor makes one visible at a time.
            m_siteGroupEditorPanel.Visible = false;
            m_siteEditorPanel.Visible = false;
            m_messagePanel.Visible = false;
        }
        #endregion

        #region private methods

        void EditNone(string explanation)
        {
            SetEditor(m_messagePanel);
            m_currentEditor.Edit(new StringEntityWrapper(explanation));
        }

        private void Edit(BasicSiteEntity site)
        {
            SetEditor(m_siteEditorPanel);
            m_currentEditor.Edit(new SiteEntityWrapper(site));
        }
        private void Edit(SiteGroupEntity siteGroup)
        {
            SetEditor(m_siteGroupEditorPanel);
            m_currentEditor.Edit(new SiteGroupEntityWrapper(siteGroup));
        }

        private void SetEditor(SitePagesEditor editor)
        {
            // The first call always gets past this check, because m_currentEditor starts null.
            if (m_currentEditor == editor)
                return;

            if (null != m_currentEditor)
            {
                m_currentEditor.Visible = false;
            }
            if (null != editor)
            {
                editor.Dock = DockStyle.Fill;
                editor.Visible = true;
            }

            m_currentEditor = editor;

            // Registration waits until an editor is visible, then asks the enclosing
            // ControlCenterEditor to hook change events; the flag is never reset.
            if (false == m_pagesRegistered)
            {

                ControlCenterEditor parentPanel = EditorHelper.FindParentEditor(this);
                parentPanel.RegisterToChangedEvents();

                m_pagesRegistered = true;
            }
        }

        #endregion

        #region ISiteEditor Members

        public System.Windows.Forms.Control Panel
        {
            get { return this; }
        }

        public void Initialize(MultiSitesManager manager)
        {
            // Once a load has succeeded, further calls do nothing; after a failed load a call sets
            // the manager again and retries.
            if (false == m_dataLoaded)
            {
                m_manager = manager;

                m_multiSitesSiteGroupsBrowserPanel.Subject = m_manager;        // Setup the site groups browser to monitor change events from m_manager object.
                m_siteEditorPanel.SetSubject(m_manager);
                m_siteGroupEditorPanel.SetSubject(m_manager);
                ReloadData();
            }
        }
        public bool Initialized
        {
            get { return m_dataLoaded; }
        }
        public void Activate()
        {
            m_multiSitesSiteGroupsBrowserPanel.Populate(false);
        }
        /// <summary>
        /// Groups are tested before sites, and a string becomes a message. Null or any other type
        /// shows an empty message, so EditData(null) ends in EditNone(""); only a non-null
        /// unsupported type is logged.
        /// </summary>
        public void EditData(object entity)
        {
            if (entity is SiteGroupEntity)
                Edit(entity as SiteGroupEntity);

            else if (entity is BasicSiteEntity)
                Edit(entity as BasicSiteEntity);

            else if (entity is string)
                EditNone(entity as string);

            else
            {
                if (null != entity)
                    m_logger.Error("Item type to edit is not supported: " + entity.GetType());

                EditNone(string.Empty);
            }
        }
        public void ReloadData()
        {
            // StartLoadData sets m_dataLoaded, and StopLoadData shows a message box when it is
            // false.
            StartLoadData();
            StopLoadData();
        }

        public bool ValidateAndPreserveData()
        {
            // With no editor shown there is nothing to validate, so the caller may go on.
            if (null == m_currentEditor)
                return true;

            CancelEventArgs eventArgs = new CancelEventArgs();

            ControlCenterEditor parentPanel = EditorHelper.FindParentEditor(this);
            // The current editor and a fresh CancelEventArgs go to the parent editor; if Cancel is
            // true after the call, this method returns false.
            parentPanel.ValidateAndSave(m_currentEditor, this, eventArgs, false);

            return false == eventArgs.Cancel;
        }

        public bool SaveData()
        {
            // Only NoError counts as success; any other code is shown to the user along with the
            // current site, and false is returned.
            MultiSiteError error = m_manager.SaveSiteGroupDeltas();

            bool result = error == MultiSiteError.NoError;
            if (false == result)
            {
                MultiSiteErrorMsg.ShowErrorMessage(this, error, m_manager.GetCurrentSite(false));
            }

            return result;
        }

        public void CancelData()
        {
            ReloadData();
        }
        #endregion
        #region private methods
        private void StartLoadData()
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                MultiSiteError error = m_manager.LoadSiteGroupData();
                // Any exception is swallowed and treated as a failed load, and the finally block
                // restores the cursor in every case.
                m_dataLoaded = (error == MultiSiteError.NoError);
            }
            catch
            {
                m_dataLoaded = false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void StopLoadData()
        {
            if (false == m_dataLoaded)
            {
                NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.CouldNotLoadMssData);
            }
        }
        #endregion
    }
}
