/*
 * Edits the name and notes of the group security entity that the current editor holds, as one page
 * of a larger editor. UpdateData copies the entity into the controls, ValidateData checks the
 * typed name, and SaveData writes the name and notes back. CancelData reverts the page by calling
 * UpdateData again with the same entity. RegisterToChangedEvents hooks both text boxes to the base
 * page's change handler.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class GroupEditorGeneralPage : ControlCenterEditorPage
    {
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        public GroupEditorGeneralPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            FinalizeInitialization(true);
        }

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When no group is loaded, validation declares nothing and so passes.
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(GetEditor());
            if (group != null)
            {
                // The name is trimmed here, and SaveData stores the same trimmed text.
                string name = m_groupNameTextBox.Text.Trim();

                // Only the first failing check is declared, in this order: empty name, then
                // invalid characters as judged by Identifier.IsValid, then a clash with another
                // name.
                if (name.Length == 0)
                {
                    EditorHelper.DeclareError(this, m_groupNameTextBox, AssemblyStrings.Warning.NullGroup, e);
                }
                else if (!Identifier.IsValid(name))
                {
                    EditorHelper.DeclareError(this, m_groupNameTextBox, AssemblyStrings.UserInterface.InvalidCharacters, e);
                }
                else if (string.Compare(group.Name, name, true) != 0)
                {
                    if (!group.CanRenameTo(name))
                        EditorHelper.DeclareError(this, m_groupNameTextBox, AssemblyStrings.UserInterface.NameAlreadyUsed, e);
                }
            }
        }

        public override void CancelData(object sender, System.EventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(GetEditor());
            if (group != null)
            {
                UpdateData(group);
            }

        }

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(GetEditor());
            if (group != null)
            {
                group.Name = m_groupNameTextBox.Text.Trim();
                group.Notes = m_notesTextBox.Text;
            }
            else
            {
                // A missing group is only logged, and the save is not cancelled here.
                m_logger.Error("Cannot save data in Editor since the group is null");
            }

        }

        public override void UpdateData(object data)
        {
            GroupSecurityEntity group = data as GroupSecurityEntity;
            if (group != null)
            {
                // Only a persisted group shows its CreationTime; a new one shows the new-entity
                // text instead.
                if (group.Persisted)
                    m_createdDateLabel.Text = group.CreationTime.ToString();
                else
                    m_createdDateLabel.Text = AssemblyStrings.UserInterface.NewEntity;

                m_groupNameTextBox.Text = group.Name;
                m_notesTextBox.Text = group.Notes;

                // A group that cannot be renamed gets a read-only name box.
                m_groupNameTextBox.ReadOnly = !group.IsRenamable;

                // For a new group the name is selected and focused, so typing replaces it at once.
                if (!group.Persisted)
                {
                    m_groupNameTextBox.SelectAll();
                    m_groupNameTextBox.Focus();
                }
            }

        }

        public override void RegisterToChangedEvents()
        {
            EventHandler pageChanged = Page_Changed;
            m_groupNameTextBox.TextChanged += pageChanged;
            m_notesTextBox.TextChanged += pageChanged;

        }
    }
}
