/*
 * Hosts one editor panel at a time for the single entity picked in a selection, such as a user,
 * security group, recipient group or workstation, and falls back to a shared message panel when
 * nothing can be edited. Initialize connects the controller to a UserManager. Edit checks the
 * selection, gets an editor from the factory by the entity's runtime type, shows it through
 * SwitchToView and loads its data. The New and Clone methods create an entity, ask PrepareToEdit
 * whether the current edit may be left, and then route through Edit. SaveData and CancelData pass
 * the outcome to the UserManager, and m_currentEditor, m_editingObject and AllowEditOverride are
 * the state all these paths share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Keeps at most one editor panel in its Controls collection, which is m_currentEditor.Panel,
    /// and swaps it in SwitchToView.
    /// </summary>
    public class EditorsPanelController : ControlCenterEditor
    {
        #region Data Members
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Builds editors keyed by entity type and reports through an out flag whether the returned
        /// panel is new and still needs its change events wired.
        /// </summary>
        private UserPanelsFactory m_panelsFactory = new UserPanelsFactory();
        /// <summary>
        /// The editor whose panel is on screen. It may be m_msgPanel, and it is null before the
        /// first switch or after switching to a null editor.
        /// </summary>
        private IUserEditor m_currentEditor;
        /// <summary>
        /// Set by Edit even for a non-editable item. It is cleared by ClearView and by cancelling
        /// an unsaved entity, and the save, cancel and change handlers use it as their target.
        /// </summary>
        private HierarchicalEntity m_editingObject;
        private UserManager m_userManager;
        /// <summary>
        /// One message panel is reused for every "cannot edit" or "nothing to edit" notice, with
        /// only its message text changed.
        /// </summary>
        private DisplayEditorPanel m_msgPanel = new DisplayEditorPanel();
        private IContainer components;
        #endregion

        #region Events
        public delegate void NewEntityEditCancelledEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised only when an edit of an unsaved entity is cancelled and at least one handler is
        /// attached.
        /// </summary>
        public event NewEntityEditCancelledEventHandler NewEntityEditCancelled;
        #endregion

        #region Properties
        public HierarchicalEntity EditingObject
        {
            get
            {
                return m_editingObject;
            }
        }

        /// <summary>
        /// When true, PrepareToEdit approves leaving the current edit without consulting CanExit.
        /// Edit resets it to false, and it becomes true after SaveData or after switching to a null
        /// editor.
        /// </summary>
        private bool m_allowEditOverride;
        public bool AllowEditOverride
        {
            get
            {
                return m_allowEditOverride;
            }
            set
            {
                m_allowEditOverride = value;
            }
        }

        public UserManager UserManager
        {
            get
            {
                return m_userManager;
            }
        }
        #endregion

        #region Construction

        public EditorsPanelController()
        {
            InitializeComponent();
            CmdCancelVisible = true;
            CmdApplyVisible = true;

            // Runs after the Cancel and Apply commands are made visible, so the base class
            // finishes its setup with those settings in place.
            FinalizeInitialization(false);
        }

        /// <summary>
        /// Must run before NewSecurityGroup, NewUser, NewRecipientGroup, NewWorkstation or
        /// CancelData, because those methods dereference m_userManager without a null check.
        /// </summary>
        internal void Initialize(UserManager userManager)
        {
            m_userManager = userManager;
            m_userManager.EntityChangedEvent += new UserManager.OnEntityChanged(m_userManager_EntityChanged);
            EditCancelledEvent += new EditCancelledEventHandler(EditorsPanelController_EditCancelledEvent);
            m_userManager.IntelliStreamTreeChangedEvent += new UserManager.OnIntelliStreamTreeChangedEvent(m_userManager_IntelliStreamTreeChangedEvent);
            m_userManager.RemoteConnectionsTotalBwChangedEvent += new UserManager.OnRemoteConnectionsTotalBwChangedEvent(m_userManager_RemoteConnectionsTotalBwChangedEvent);
        }

        /// <summary>
        /// The reported bandwidth value is not used. Any change only marks the shown data as
        /// obsolete.
        /// </summary>
        void m_userManager_RemoteConnectionsTotalBwChangedEvent(int totalBandwidth)
        {
            DataObsolete = true;
        }

        void m_userManager_IntelliStreamTreeChangedEvent(string treeName)
        {
            DataObsolete = true;
        }

        /// <summary>
        /// Acts only for an entity that was never persisted and only when NewEntityEditCancelled
        /// has subscribers. A cancel on a saved entity leaves the view as it is.
        /// </summary>
        void EditorsPanelController_EditCancelledEvent(object o, EventArgs e)
        {
            if (m_editingObject != null && !m_editingObject.Persisted)
            {
                if (NewEntityEditCancelled != null)
                {
                    m_editingObject = null;
                    ClearView();
                    NewEntityEditCancelled(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Uses reference equality, so a change to a different instance of the same record does not
        /// reload the editor. The title is reset because the editor panel's text may change after
        /// Edit, and InitializeData reloads the changed entity.
        /// </summary>
        void m_userManager_EntityChanged(HierarchicalEntity entity)
        {
            if (m_currentEditor != null && ReferenceEquals(entity, m_editingObject))
            {
                m_currentEditor.Edit(entity);
                SetPanelTitle(m_currentEditor.Panel.Text);
                InitializeData(entity);
            }
        }

        public bool PrepareToEdit(List<HierarchicalEntity> newSelection)
        {
            // Returns true when the override is set or when the base class reports that the
            // current edit can be exited.
            return AllowEditOverride || CanExit;
        }

        public void ClearView()
        {
            m_editingObject = null;
            m_msgPanel.Text = string.Empty;
            m_msgPanel.SetMessage(AssemblyStrings.UserInterface.NoItemToEdit);
            // Shows the message panel with an empty title and the "no item to edit" notice.
            SwitchToView(m_msgPanel);
        }

        public void Edit(List<HierarchicalEntity> newSelection)
        {
            AllowEditOverride = false;
            // An empty or null selection keeps an entity that is already being edited on screen.
            // Only when nothing is being edited does the view fall back to the "no item" message.
            if (newSelection == null || newSelection.Count == 0)
            {
                if (m_editingObject != null)
                {
                    return;
                }
                ClearView();
                return;
            }
            else
            {
                // For example, selecting two users shows the "many items" message and leaves
                // m_editingObject and its data untouched.
                if (newSelection.Count > 1)
                {
                    m_msgPanel.SetMessage(AssemblyStrings.UserInterface.CannotEditManyItems);
                    SwitchToView(m_msgPanel);
                    return;
                }
                else
                {
                    if (!IsHomogenous(newSelection))
                    {
                        m_msgPanel.SetMessage(AssemblyStrings.UserInterface.CannotEditDifferentItems);
                        SwitchToView(m_msgPanel);
                        return;
                    }
                }
            }



            HierarchicalEntity item = newSelection[0];

            // The item is recorded before the editability check, so a non-editable item also
            // becomes the editing object while the message panel is shown.
            m_editingObject = item;
            if (item != null && item.IsEditable)
            {
                bool panelNeedsInitialization = false; //some panels need initialization when we are switching from one control panel to another (brand new panel) 
                IUserEditor tmpEditor = m_panelsFactory.GetEditor(item.GetType(), out panelNeedsInitialization);

                // Editors that observe state get the UserManager as their subject. This happens
                // before Edit so the editor can use it while loading.
                if (tmpEditor is IObserver)
                {
                    (tmpEditor as IObserver).Subject = m_userManager;
                }

                if (tmpEditor != null)
                {
                    // Change events are wired only for a panel the factory has just created, so a
                    // reused panel does not get its handlers attached a second time.
                    if (panelNeedsInitialization)
                    {
                        if (tmpEditor.TabControl != null)
                        {
                            RegisterToChangedEvents(tmpEditor.TabControl.TabPages);
                        }
                        else if (tmpEditor is Control)
                        {
                            RegisterAllPagesToChangedEvents(tmpEditor as Control);
                        }
                    }


                    tmpEditor.Edit(item);
                }

                // A null editor from the factory makes SwitchToView remove the current panel and
                // clear the title.
                SwitchToView(tmpEditor);

                // Persisted entities are loaded through InitializeData, and unsaved ones such as
                // freshly generated users go through InitializeDirtyData.
                if (item.Persisted)
                {
                    InitializeData(item);
                }
                else
                {
                    InitializeDirtyData(item);
                }
            }
            else
            {
                m_msgPanel.Edit(item);
                m_msgPanel.SetMessage(AssemblyStrings.UserInterface.CannotEditThatGroup);
                SwitchToView(m_msgPanel);
            }
        }

        /// <summary>
        /// Returns false and shows nothing when PrepareToEdit refuses. Otherwise the generated
        /// group is shown through Edit, which also resets AllowEditOverride.
        /// </summary>
        public bool NewSecurityGroup()
        {
            m_logger.Info("User started creating a new group");
            GroupSecurityEntity entity = m_userManager.GenerateGroup();

            List<HierarchicalEntity> tmpEntityList = new List<HierarchicalEntity>();
            tmpEntityList.Add(entity);

            if (PrepareToEdit(tmpEntityList))
            {
                Edit(tmpEntityList);
                m_editingObject = entity;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same pattern as NewSecurityGroup, starting from an entity generated by the
        /// UserManager.
        /// </summary>
        public bool NewUser()
        {

            m_logger.Info("User started creating a new user");
            UserSecurityEntity user = m_userManager.GenerateUser();

            List<HierarchicalEntity> tmpEntityList = new List<HierarchicalEntity>();
            tmpEntityList.Add(user);

            if (PrepareToEdit(tmpEntityList))
            {
                Edit(tmpEntityList);
                m_editingObject = user;
                return true;
            }
            return false;


        }

        /// <summary>
        /// The name is logged before any check, so original must not be null. Global security
        /// groups are never cloned and return false.
        /// </summary>
        public bool CloneGroup(GroupSecurityEntity original)
        {
            m_logger.Info(string.Format("User started cloning group '{0}'", original.Name));

            if (!original.IsGlobalSecurityGroup)
            {
                GroupSecurityEntity entity = original.Clone();

                List<HierarchicalEntity> tmpEntityList = new List<HierarchicalEntity>();
                tmpEntityList.Add(entity);

                if (PrepareToEdit(tmpEntityList))
                {
                    Edit(tmpEntityList);
                    m_editingObject = entity;
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Same flow as NewSecurityGroup, for a recipient group.
        /// </summary>
        public bool NewRecipientGroup()
        {
            m_logger.Info("User started creating a new recipient group");
            RecipientGroupEntity entity = m_userManager.GenerateRecipientGroup();

            List<HierarchicalEntity> tmpEntityList = new List<HierarchicalEntity>();
            tmpEntityList.Add(entity);

            if (PrepareToEdit(tmpEntityList))
            {
                Edit(tmpEntityList);
                m_editingObject = entity;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same flow as NewSecurityGroup, for a workstation.
        /// </summary>
        public bool NewWorkstation()
        {
            m_logger.Info("User started creating a new workstation");
            WorkstationEntity entity = m_userManager.GenerateWorkstation();

            List<HierarchicalEntity> tmpEntityList = new List<HierarchicalEntity>();
            tmpEntityList.Add(entity);

            if (PrepareToEdit(tmpEntityList))
            {
                Edit(tmpEntityList);
                m_editingObject = entity;
                return true;
            }
            return false;
        }





        #endregion
        #region Private Methods

        /// <summary>
        /// Compares each item's runtime type with the one before it, so an empty or single-item
        /// list returns true. For a list of user, user, group, it returns false at the third item.
        /// </summary>
        private static bool IsHomogenous(List<HierarchicalEntity> items)
        {
            HierarchicalEntity pivot = null;
            foreach (HierarchicalEntity item in items)
            {
                if (pivot != null)
                {
                    if (item.GetType() != pivot.GetType())
                    {
                        return false;
                    }
                }
                pivot = item;
            }
            return true;
        }

        /// <summary>
        /// Logs only real switches. It resets the outgoing panel's cursor, swaps the panels in
        /// Controls, and opens the first tab for unsaved entities.
        /// </summary>
        private void SwitchToView(IUserEditor editor)
        {
            if (!ReferenceEquals(editor, m_currentEditor))
            {
                m_logger.Info(string.Format("Switching from view '{0}' to view '{1}'",
                    m_currentEditor != null ? m_currentEditor.Panel.ToString() : "<none>",
                    editor != null ? editor.Panel.ToString() : "<none>"));
            }

            if (m_currentEditor != null)
            {
                if (!ReferenceEquals(m_currentEditor, editor))
                {
                    // Clears a leftover wait or custom cursor on the panel being hidden, so it
                    // does not reappear the next time that panel is reused.
                    if (m_currentEditor.Panel.Cursor != Cursors.Default || m_currentEditor.Panel.UseWaitCursor)
                    {
                        m_logger.Debug(string.Format("Resetting '{0}' cursor from '{1}' to '{2}'",
                                        m_currentEditor.Panel, m_currentEditor.Panel.Cursor, Cursors.Default));
                        m_currentEditor.Panel.UseWaitCursor = false;
                        m_currentEditor.Panel.Cursor = Cursors.Default;
                    }
                }
            }

            if (editor == null)
            {
                this.SetPanelTitle(string.Empty);

                if (m_currentEditor != null)
                {
                    // Removing the panel only detaches it from this control. The editor instance
                    // stays with the factory for reuse.
                    Controls.Remove(m_currentEditor.Panel);
                    m_currentEditor = null;
                }
                // With no editor on screen there is nothing to protect, so the next PrepareToEdit
                // passes without consulting CanExit.
                AllowEditOverride = true;
                return;
            }
            else
            {
                this.SetPanelTitle(editor.Panel.Text);
                if (!ReferenceEquals(editor, m_currentEditor))
                {
                    if (m_currentEditor != null)
                    {
                        Controls.Remove(m_currentEditor.Panel);
                    }

                    // Keeps an incoming panel's wait cursor only while the application itself is
                    // in wait-cursor mode.
                    if (editor.Panel.UseWaitCursor && !Application.UseWaitCursor)
                    {
                        m_logger.Debug(string.Format("Resetting '{0}' cursor from '{1}' to '{2}'",
                                       editor.Panel, editor.Panel.Cursor, Cursors.Default));
                        editor.Panel.UseWaitCursor = false;
                        editor.Panel.Cursor = Cursors.Default;
                    }

                    Controls.Add(editor.Panel);
                    editor.Panel.BringToFront();
                    editor.Panel.Focus();

                    m_currentEditor = editor;
                }

            }
            // New, unsaved entities always open on the first tab, even when the same editor is
            // shown again.
            if (m_editingObject != null && !m_editingObject.Persisted)
            {
                m_currentEditor.SwitchToTab(0);
            }
        }
        #endregion

        
        #region IEditView Members

        /// <summary>
        /// Does no validation, so it never cancels the surrounding operation.
        /// </summary>
        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        public override void SaveData(object sender, CancelEventArgs e)
        {
            m_logger.Info(string.Format("Saving {0} data for '{1}'",
                m_editingObject?.GetType(), m_editingObject?.Name));

            if (m_userManager != null && m_editingObject != null)
            {
                // The override is set before saving, so the next PrepareToEdit passes even if this
                // save throws.
                AllowEditOverride = true;
                if (!m_userManager.Save(m_editingObject, true))
                {
                    // A failed save raises an exception instead of returning quietly, which lets
                    // the caller react to the failure.
                    throw new SyravexException(AssemblyStrings.UserInterface.CannotSaveData);
                }
            }
        }

        public override void CancelData(object sender, EventArgs e)
        {
            m_logger.Info(string.Format("Canceling {0} data modifications for '{1}'",
                m_editingObject?.GetType(), m_editingObject?.Name));


            // Unlike SaveData, this does not check for a missing UserManager, so Initialize must
            // have run first.
            m_userManager.CancelChanges();
        }

        #endregion

        public override void UpdateView()
        {
            // A tree loaded before any entity is selected leaves no editor to refresh.
            if (m_currentEditor != null)
                m_currentEditor.RefreshActivePage();
        }

        #region Designer generated code

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorsPanelController));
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
            // EditorsPanelController
            // 
            this.Name = "EditorsPanelController";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion

    }
}
