using System.ComponentModel;
using System.Windows.Forms;
using Syravex.Logging;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Global user groups editor panel.
    ///
    /// This control supports two editor panes: group editor and user editor.
    /// </summary>
    public partial class GlobalGroupsEditorPanel :
        ControlCenterPanel, ISiteEditor
    {
#pragma warning disable 1591
        #region Member variables

        /// <summary>
        /// Class logger; used only to report entity types that EditData cannot open.
        /// </summary>
        private readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        // Core service
        private MultiSitesManager m_manager = null;

        // Local cache flags
        private bool m_dataLoaded = false;
        /// <summary>
        /// Set once the parent editor has been asked to hook change events, so later editor
        /// switches do not register again.
        /// </summary>
        private bool m_pagesRegistered = false;

        // Current editor control
        private SitePagesEditor m_currentEditor;


        #endregion Member variablles
#pragma warning restore 1591

        /// <summary>
        /// Constructor
        /// </summary>
        public GlobalGroupsEditorPanel()
        {
            // The designer-created child panels must exist before their visibility is set below.
            InitializeComponent();

            // Initial state

            // Set the browser header to the user groups title
            Text = MultiSitesManager.MULTISITES_USERGROUPS;

            // None of the editor panes are selected at start
            m_globalUserEditorPanel.Visible = false;
            // All panes start hidden; SetEditor shows exactly one of them once the first item is
            // picked in the browser.
            m_globalUserGroupEditorPanel.Visible = false;
            m_messagePanel.Visible = false;
        }


        #region Form editor method implementation

        /// <summary>
        /// ISiteEditor.Initialize
        /// Bind the manager to the child panels and load the data once.
        /// </summary>
        /// <param name="manager">The multisites manager</param>
        public void Initialize(MultiSitesManager manager)
        {
            // Once a load has succeeded, later calls are ignored and the manager from the first
            // successful call stays bound. After a failed load, each call binds the new manager
            // and tries again.
            if (!m_dataLoaded)
            {
                m_manager = manager;

                m_multisitesUserGroupsBrowserPanel.Subject = m_manager;
                m_globalUserEditorPanel.SetSubject(m_manager);
                m_globalUserGroupEditorPanel.SetSubject(m_manager);

                // Binding must come before the load so the browser and both editor panes see the
                // same manager the data was loaded into.
                ReloadData();
            }
        }

        /// <summary>
        /// ISiteEditor.Initialized
        /// </summary>
        public bool Initialized
        {
            get
            {
                // True only after the last LoadSiteGroupData call returned Success. A failed load
                // or an exception leaves it false, so the controller calls Initialize again.
                return m_dataLoaded;
            }
        }

        /// <summary>
        /// ISiteEditor.Activate
        /// Populate the groups browser.
        /// </summary>
        public void Activate()
        {
            // Repopulates the browser tree each time the panel becomes visible.
            m_multisitesUserGroupsBrowserPanel.Populate(false);
        }

        /// <summary>
        /// Restart the data load
        /// Load only the child groups data
        /// </summary>
        public void ReloadData()
        {
            // The load must run first: StopLoadData only reads the m_dataLoaded flag that
            // StartLoadData sets.
            StartLoadData();
            StopLoadData();
        }

        /// <summary>
        /// Click on a broser tree item
        /// </summary>
        /// <param name="entity">The selected entity</param>
        public void EditData(object entity)
        {
            // Details of a group can only show to admins
            if (entity is GlobalGroupEntity)
            {
                // The group is wrapped before editing, so the editor pane gets a
                // GlobalGroupEntityWrapper rather than the raw entity.
                Edit(entity as GlobalGroupEntity);
            }

            else if (entity is GlobalUserEntity)
            {
                Edit(entity as GlobalUserEntity);
            }

            else if (entity is string)
            {
                // Show a message to the user
                EditNone((string)entity);
            }
            else
            {
                // A null entity is not logged; it simply clears the view to an empty message.
                if (entity != null)
                {
                    m_logger.Error("Item type to edit is not supported: " + entity.GetType());
                }
                // An unsupported or null selection falls back to the message pane with empty text.
                EditNone(string.Empty);
            }
        }

        /// <summary>
        /// ValidateAndPreserveData
        /// Delegates the validation operation to the user current editor panel.
        /// </summary>
        /// <returns></returns>
        public bool ValidateAndPreserveData()
        {
            // Do nothing is no editor is loaded yet
            if (m_currentEditor == null)
            {
                // With no pane shown yet, there is nothing to validate, so the caller may proceed.
                return true;
            }

            // Prepare for validation
            CancelEventArgs args = new CancelEventArgs();

            // Find the ControlCenterSite editor to callback
            // to the ValisdateAndSaveroutine
            ControlCenterEditor parentEditor =
                EditorHelper.FindParentEditor(this);

            // Force to receive the latest data from the editor UI.
            parentEditor.ValidateAndSave(m_currentEditor, this, args, false);

            // The parent editor cancels the args to refuse the change; any other outcome counts as
            // valid.
            return !args.Cancel;
        }

        /// <summary>
        /// Save the data, when the editor is dirty 
        /// and the current node is modified by the user.
        /// </summary>
        /// <returns></returns>
        public bool SaveData()
        {
            // Only the site group deltas are saved here; the manager tracks what has changed since
            // the last load.
            MultiSiteError siteError = m_manager.SaveSiteGroupDeltas();
            bool result = (siteError == MultiSiteError.Success);

            // Show the error immediately
            if (!result)
            {
                // Pass the Active Site for error messages.
                MultiSiteErrorMsg.ShowErrorMessage(this, siteError,
                   m_manager.GetCurrentSite(false));
            }
            // On failure the error has already been shown, so callers need only the flag.
            return result;
        }

        /// <summary>
        /// Cancel any changes since last load or save.
        /// </summary>
        public void CancelData()
        {
            // Undo all local data modifications
            ReloadData();
        }

        #endregion form editor interface, public section

        #region Access to members

        /// <summary>
        /// ISiteEditor.Panel
        /// </summary>
        public Control Panel
        {
            // The whole control, browser and panes together, is what the controller hosts.
            get
            {
                // This control contains all global group/user UI panels.
                return this;
            }
        }

        #endregion Accsess to members

        #region Update and validate data methods

        /// <summary>
        /// Load Global and Site Groups data from all sites.
        /// </summary>
        /// <returns></returns>
        private void StartLoadData()
        {
            // The wait cursor is restored in finally, even when the load throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                // Get all groups information
                MultiSiteError error = m_manager.LoadSiteGroupData();
                m_dataLoaded = (error == MultiSiteError.Success);
            }
            catch  // catch all exceptions as we can not do much about it
            {
                // Any exception counts as a failed load, so Initialize will try again next time.
                m_dataLoaded = false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stop Load Global and Site Groups data from all sites.
        /// </summary>
        /// <returns></returns>
        private void StopLoadData()
        {
            // A failed load is reported once per ReloadData, so both Initialize and CancelData can
            // show this message.
            if (!m_dataLoaded)
            {
                NonFocusMsgBox.Show(this,
                    global::Syravex.VideoSolutions.ControlCenter.Workspaces.
                    AssemblyStrings.UserInterface.CouldNotLoadMssData);
                // Nothing else follows, so the return only ends the method early.
                return;
            }
        }
        #endregion Update and validate data methods

        #region Browser events handlers

        /// <summary>
        /// Edit a global user group
        /// </summary>
        /// <param name="globalGroup">The group to edit</param>
        private void Edit(GlobalGroupEntity globalGroup)
        {
            // Switch panes first so that m_currentEditor points at the group editor before Edit is
            // called on it.
            SetEditor(m_globalUserGroupEditorPanel);

            m_currentEditor.Edit(new GlobalGroupEntityWrapper(globalGroup));
        }

        /// <summary>
        /// Edit a global user
        /// </summary>
        /// <param name="globalUser">The user to edit</param>
        private void Edit(GlobalUserEntity globalUser)
        {
            // Same order as the group case: switch panes, then hand over the wrapped user.
            SetEditor(m_globalUserEditorPanel);

            m_currentEditor.Edit(new GlobalUserEntityWrapper(globalUser));
        }

        /// <summary>
        /// Edit nothing, i.e. pass descriptive text to the editor panel
        /// </summary>
        /// <param name="explanation">Descriptive text of no selection</param>
        private void EditNone(string explanation)
        {
            // The message pane shows the explanation text; an empty string gives a blank pane.
            SetEditor(m_messagePanel);

            m_currentEditor.Edit(new StringEntityWrapper(explanation));
        }

        /// <summary>
        /// Select a child editor for display
        /// </summary>
        /// <param name="editor">Desired editor, when null - no editor</param>
        private void SetEditor(SitePagesEditor editor)
        {
            // Check if already the desired editor
            if (m_currentEditor == editor)
            {
                // Reselecting the same pane keeps its dock and visibility as they are and skips
                // the registration check.
                return;
            }

            // Deactivate current editor
            if (m_currentEditor != null)
            {
                // Only the previous pane is hidden; the other panes keep their visibility.
                m_currentEditor.Visible = false;
            }

            // Activate wanted editor (if any)
            if (editor != null)
            {
                editor.Dock = DockStyle.Fill;
                // Docking is set on every switch, so a pane fills the right side even if the
                // designer layout differs.
                editor.Visible = true;
            }

            // Save current editor instance.
            m_currentEditor = editor;

            // Register child editors for change event.
            if (!m_pagesRegistered)
            {
                // Registration waits for the first switch, because the parent editor is only found
                // once this panel sits inside it.
                ControlCenterEditor parentEditor =
                    EditorHelper.FindParentEditor(this);

                parentEditor.RegisterToChangedEvents();

                // Set after registering so that repeated switches never subscribe twice.
                m_pagesRegistered = true;
            }
        }

        #endregion Browser events handlers
    }
}
