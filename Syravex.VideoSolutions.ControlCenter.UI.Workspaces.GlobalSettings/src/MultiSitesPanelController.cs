using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.Logging;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// This class is an instace of controller/view setup.
    /// It manages several views as ISiteEditors
    ///     SiteEditor
    ///     GroupEditoro
    ///     MessaggePanel.
    /// </summary>
    public partial class MultiSitesPanelController :
        ControlCenterEditor, ICommandExecuter
    {
        /// <summary>
        /// Class logger for view switches and synchronization failures.
        /// </summary>
        private readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        // The editor sevice that hosts this UI controller
        private MultiSitesManager m_multiSitesManager;

        // a message panel for various occasions
        private MessagePanel m_msgPanel = new MessagePanel();

        // creates editor panels
        MultiSitesPanelsFactory m_panelsFactory = new MultiSitesPanelsFactory();

        // Current visible editor
        private ISiteEditor m_currentEditor;

        // A thread for synchronizing multisite data
        // after edit form is completely drawn.
        private Thread m_syncMultisiteThread = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiSitesPanelController()
        {
            // The designer wires the Load and Validating handlers; the Load handler starts the
            // background synchronization.
            InitializeComponent();

            // The Cancel command is shown so that CancelData can reload the current editor.
            CmdCancelVisible = true;

            // Part of the base editor's setup that runs after the designer step.
            FinalizeInitialization(false);
        }

        /// <summary>
        /// Initialize controller and all children controls.
        /// </summary>
        internal void Initialize(MultiSitesManager multiSitesManager)
        {
            // Stored only here; the factory's editors receive it lazily the first time Edit opens
            // them.
            m_multiSitesManager = multiSitesManager;
        }

        /// <summary>
        /// Shows the "no entity to edit" message in place of any editor.
        /// </summary>
        public void ClearView()
        {
            // Setting Text to empty before the real text makes sure the panel redraws even when
            // the message has not changed.
            m_msgPanel.Dock = DockStyle.Fill;
            // Evil Seppuku hack to force msg box text to refresh.
            m_msgPanel.Text = String.Empty;

            // Show No Editor selection message.
            m_msgPanel.Text = global::Syravex.VideoSolutions.ControlCenter.Workspaces.
                AssemblyStrings.UserInterface.NoEntityToEdit;
            // The message panel takes the place of any site editor in this control.
            SwitchToView(m_msgPanel);
        }

        /// <summary>
        /// Show Site editor
        /// </summary>
        public void EditCurrentSite()
        {
            // Each Edit* method passes a manager key that the factory maps to one cached panel.
            Edit(MultiSitesManager.MULTISITES_CURRENTSITE);
        }

        /// <summary>
        /// Show Site groups editor
        /// </summary>
        public void EditSiteGroups()
        {
            Edit(MultiSitesManager.MULTISITES_SITEGROUPS);
        }

        /// <summary>
        /// Show User groups editor
        /// </summary>
        public void EditUserGroups()
        {
            Edit(MultiSitesManager.MULTISITES_USERGROUPS);
        }

        /// <summary>
        /// Switch to a specific edit panel in the panel factory.
        /// </summary>
        private void Edit(string editorType)
        {
            // Get panel instace according to editor type.
            bool justCreated;
            // The factory creates each panel once and returns the same instance on later calls.
            // justCreated is true only the first time.
            ISiteEditor editor = m_panelsFactory.GetEditor(editorType, out justCreated);

            // Activate the selected editor and show it.
            SwitchToView(editor);

            // An unknown key gives null; SwitchToView has then already cleared the view and there
            // is nothing to activate.
            if (editor != null)
            {
                // Initialize the data in the new editor the first time
                // or upon request of factory.
                if (!editor.Initialized || justCreated)
                {
                    // Initialize also runs again when an earlier load failed, because Initialized
                    // is still false then.
                    editor.Initialize(m_multiSitesManager);
                }

                // We are visible now.
                m_currentEditor.Activate();
            }
        }

        #region ControlCenterEditor methods implementation

        /// <summary>
        /// Undo only affects the editor on screen. This fails if no editor has been shown.
        /// </summary>
        public override void CancelData(object sender, System.EventArgs e)
        {
            m_currentEditor.CancelData();
        }

        /// <summary>
        /// Only the visible editor's data is saved.
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // SaveData has already shown its error message before returning false.
            bool success = m_currentEditor.SaveData();
            if (!success)
            {
                // Not valid site edit: the data restored by above call
                throw new CancelEditorPageException("Cannot save Multisite data.");
            }
        }

        /// <summary>
        /// Exposes the base registration for the given tab pages.
        /// </summary>
        public void RegisterToChangedEvents(
            TabPageAdvCollection controlCenterEditorTabPages)
        {
            base.RegisterToChangedEvents(controlCenterEditorTabPages);
        }

#pragma warning disable 1591

        /// <summary>
        /// Called by child panels on their first editor switch, so that their inner pages report
        /// changes.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // Register to the inner pages.
            RegisterAllPagesToChangedEvents();
        }

        #endregion ControlCenterEditor methods implementation

        /// <summary>
        /// Left empty on purpose so the base help binding does not run.
        /// </summary>
        protected override void BindHelpID()
        {
            // For better framework visiablity now.
            // Button Help is disabled as not supported in ControlCenter.
        }

        /// <summary>
        /// Left empty on purpose; labels come from the service strings.
        /// </summary>
        protected override void InitializeLabels()
        {
            // Not Localized bbecause we use the ServiceStrings localization.
        }

#pragma warning restore 1591

        /// <summary>
        /// SwitchToView
        /// </summary>
        private void SwitchToView(ISiteEditor editor)
        {
            // Log the view switch.
            if (m_currentEditor != editor)
            {
                // A switch is logged only when the editor really changes, which keeps repeated
                // Edit calls out of the log.
                m_logger.Info(String.Format("Switching from view '{0}' to view '{1}'",
                    (m_currentEditor != null ? m_currentEditor.Panel.ToString() : "<none>"),
                    (editor != null ? editor.Panel.ToString() : "<none>")));
            }

            // Switch Site Editor and prepare it.
            if (editor == null)
            {
                // Clear view.
                SetPanelTitle(String.Empty);
                // A null editor removes whatever was shown and leaves the area empty.
                if (m_currentEditor != null)
                {
                    // Checked: It also disposes form.
                    Controls.Remove(m_currentEditor.Panel);
                    // Clearing the reference makes the next Edit re-add its panel.
                    m_currentEditor = null;
                }
            }
            else
            {
                // The title is refreshed even when the same editor is chosen again.
                SetPanelTitle(editor.Panel.Text);

                if (editor != m_currentEditor)
                {
                    // Remove current editor.
                    if (m_currentEditor != null)
                    {
                        // The panel is only taken off the control. The factory still holds the
                        // instance and reuses it later.
                        Controls.Remove(m_currentEditor.Panel);
                    }

                    // Switch to new view
                    Controls.Add(editor.Panel);
                    // Brought to the front so it draws above any other docked children.
                    editor.Panel.BringToFront();
                    // Updated last, so the removal above works on the old editor.
                    m_currentEditor = editor;
                }
            }
        }

        #region ICommandExecuter Members

        /// <summary>
        /// ICommandExecuter.Execute
        /// </summary>
        public bool Execute(string command, object parameters)
        {
            // Any other command returns false, so the caller can offer it to another executer.
            if (command == "SyncMultiSite")
            {
                // With nothing unsaved, synchronization goes ahead without asking.
                bool confirmed = true;

                // Pending edits lead to a question first; answering No skips synchronization but
                // still counts the command as handled.
                if (EditorDirty)
                {
                    DialogResult dr = NonFocusMsgBox.Show(this,
                        global::Syravex.VideoSolutions.ControlCenter.Workspaces.
                        AssemblyStrings.UserInterface.AskProceedMss.InterpretEscCharacters(),
                        MessageBoxIcon.Question, MessageBoxButtons.YesNo);

                    // Only an explicit Yes goes ahead.
                    confirmed = (dr == DialogResult.Yes);
                }

                if (confirmed)
                {
                    // Force locked Sites to synchronize.
                    MultiSiteError err = m_multiSitesManager.Synchronize();
                    // A failure is logged and shown. The command still returns true because it was
                    // handled.
                    if (err != MultiSiteError.Success)
                    {
                        m_logger.Warn("Multisite Manager could not synchronize the MSS data.");

                        // Pass the Active Site for error messages.
                        MultiSiteErrorMsg.ShowErrorMessage(this, err,
                            m_multiSitesManager.GetCurrentSite(false));
                    }
                }
                // Handled whether or not the user confirmed.
                return true;
            }

            return false;

        }

        #endregion

        /// <summary>
        /// Handle the auto save even if the checkbox control has lost the focus 
        /// due to mouse move off the page or Found button hit.
        /// </summary>
        private void MultiSitesPanelController_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If this control is not inside a parent editor, pending edits are not asked about.
            ControlCenterEditor parentEditor = EditorHelper.FindParentEditor(this);

            if (parentEditor != null)
            {
                // Delegate to the control center editor
                parentEditor.AskToSave(sender, e);
            }
            else
            {
                // Without a parent editor, unsaved edits can be lost silently, so it is logged as
                // an error.
                m_logger.Error("Can't find a parent editor to call 'AskToSave'. User data modifications may be lost.");
            }
        }

        /// <summary>
        /// Synchronization runs off the UI thread so the form finishes drawing first.
        /// </summary>
        private void MultiSitesPanelController_Load(object sender, EventArgs e)
        {
            // The thread is created on every Load. The reference only keeps the latest one.
            m_syncMultisiteThread = new Thread(RefreshSyncState);
            // A background thread does not keep the process alive on exit.
            m_syncMultisiteThread.IsBackground = true;
            m_syncMultisiteThread.Name = "Synchronize Multisite Data";
            m_syncMultisiteThread.Start();
        }

        /// <summary>
        /// Refresh the Sync Status for the active site.
        /// To be called on the separate thread.
        /// </summary>
        public void RefreshSyncState()
        {
            // To forbid the CC save operation prior to and during the sync operation.
            EditorUpdating = true;

            // The active site is read from the manager each time the thread runs.
            SiteEntity activeSite = m_multiSitesManager.GetCurrentSite(false);
            // Only effective members of a multisite group synchronize; other sites skip straight
            // to clearing the flag.
            if (activeSite.MultiSiteMembership.IsMemberEffective)
            {
                // This is the same call the SyncMultiSite command makes after asking the user.
                MultiSiteError err = m_multiSitesManager.Synchronize();
                if (err != MultiSiteError.Success)
                {
                    // The error is stored on the site's membership so it stays available after the
                    // message.
                    activeSite.MultiSiteMembership.SyncError = err;

                    m_logger.Warn("Multisite Manager could not synchronize the MSS data.");

                    // Pass the Active Site for error messages; the message is shown on the UI
                    // thread, as this runs on the synchronization thread.
                    BeginInvoke((MethodInvoker)delegate { MultiSiteErrorMsg.ShowErrorMessage(this, err, activeSite); });
                }
            }

            // Reached only if nothing above throws; an exception leaves EditorUpdating set.
            EditorUpdating = false;
        }
    }
}
