/*
 * Edits the Windows group that a security group maps to, which is stored trimmed in the entity's
 * MappedGroup. UpdateData loads the mapping and remembers its trimmed form in m_originalMapping.
 * ValidateData then throws on bad syntax or an unknown group, and it asks before changing a
 * mapping that was not empty. SaveData stores the trimmed text. The Enter key and the validate
 * button run the same two checks on demand and report each outcome in a message box instead of
 * throwing. The button is enabled only while the box holds non-blank text.
 */
using System;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class GroupEditorMappingPage : ControlCenterEditorPage
    {
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        /// <summary>
        /// Holds the trimmed mapping as last loaded or confirmed. While it is empty, ValidateData
        /// changes the mapping without asking.
        /// </summary>
        string m_originalMapping = string.Empty;

        public GroupEditorMappingPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            FinalizeInitialization(true);
        }

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Failures throw rather than declare an error, and the untrimmed box text is formatted
            // into the localized template.
            if (!ValidateGroupNameSyntax())
            {
                string text = AssemblyStrings.UserInterface.WindowsGroupSyntaxError.InterpretEscCharacters();
                throw new SyravexException(string.Format(text, m_mappingTextBox.Text));
            }
            
            // This check looks the group up through UserManager, so it runs only after the syntax
            // has passed. An empty box passes both checks.
            if (!ValidateGroupName())
            {
                string text = AssemblyStrings.UserInterface.GroupMappingDoesNotExist.InterpretEscCharacters();
                throw new SyravexException(string.Format(text, m_mappingTextBox.Text));
            }

            // The prompt appears only when an earlier mapping existed and the trimmed text differs
            // from it. The comparison is case-sensitive, so a change from "DOM\Ops" to "dom\ops"
            // asks too, and so does clearing "DOM\Ops" to empty. Any answer other than Yes throws
            // CancelEditorPageException.
            if (m_originalMapping != string.Empty && m_mappingTextBox.Text.Trim() != m_originalMapping)
                if (SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.AskChangeGroupMapping,
                                AssemblyStrings.UserInterface.Nextiva, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) !=
                                    System.Windows.Forms.DialogResult.Yes)
                    throw new CancelEditorPageException("User choose not to change an existing group mapping.");
                else
                    m_originalMapping = m_mappingTextBox.Text.Trim(); // update mapping - so no more prompting peform for this group mapping

        }

        public override void CancelData(object sender, System.EventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(GetEditor());
            if (group != null)
            {
                // Reloading from the entity also resets m_originalMapping and the validate button.
                UpdateData(group);
            }

        }

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(GetEditor());
            if (group != null)
            {
                // The value is trimmed, so it matches the form that ValidateData compared with
                // m_originalMapping.
                group.MappedGroup = m_mappingTextBox.Text.Trim();
            }
            else
            {
                m_logger.Error("Cannot save data in Editor since the user is null");
            }

        }

        public override void UpdateData(object data)
        {
            // The button is disabled even when data is not a group. Setting Text below raises
            // TextChanged when the text differs, and the handler then enables the button again for
            // a non-blank mapping.
            m_validateMappingButton.Enabled = false;

            GroupSecurityEntity group = data as GroupSecurityEntity;
            if (group != null)
            {
                m_mappingTextBox.Text = group.MappedGroup;
                // The Trim call requires MappedGroup to be non-null.
                m_originalMapping = group.MappedGroup.Trim();
            }
        }

        public override void RegisterToChangedEvents()
        {
            EventHandler pageChanged = Page_Changed;
            m_mappingTextBox.TextChanged += pageChanged;
        }

        /// <summary>
        /// Empty text is accepted as no mapping. Otherwise the trimmed text must be at most 60
        /// characters, so 61 fails before any split. GetDomainAndName must yield a non-empty domain
        /// and a non-empty name, and neither part may contain any listed character.
        /// </summary>
        private bool ValidateGroupNameSyntax()
        {
            string text = m_mappingTextBox.Text.Trim();
            if (text.Length == 0)
                return true;

            if (text.Length > 60)
                return false;

            string domainName = string.Empty;
            string groupOrUserName = string.Empty;
            UserManager.GetDomainAndName(text, ref domainName, ref groupOrUserName);
            if (domainName.Length == 0 || groupOrUserName.Length == 0)
                return false;

            // The same forbidden set is checked on each part separately.
            if (domainName.IndexOfAny(@"\/[]:;|=,+*?<>".ToCharArray()) >= 0)
                return false;
            if (groupOrUserName.IndexOfAny(@"\/[]:;|=,+*?<>".ToCharArray()) >= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true for empty text, and otherwise only when the lookup returns a non-empty
        /// group id. A lookup exception goes to UIExceptionManager.PublishNow and counts as
        /// failure.
        /// </summary>
        private bool ValidateGroupName()
        {
            bool result = false;

            string groupName = m_mappingTextBox.Text.Trim();
            if (groupName != string.Empty)
            {
                try
                {
                    String groupId = UserManager.GetWindowsGroupGuid(groupName);
                    result = !string.IsNullOrEmpty(groupId);

                }
                catch (System.Exception ex)
                {
                    result = false;
                    UIExceptionManager.PublishNow(this, ex);
                }
            }
            else
            {
                result = true;
            }
            
            return result;
        }

        /// <summary>
        /// Shows one message box for each outcome: syntax error, group not found, or group exists.
        /// On failure it focuses and selects the text for correction. The wait cursor covers only
        /// the lookup branch and is reset afterward.
        /// </summary>
        private void ValidateGroupMappingField()
        {
            // Remove leading and trailing spaces first

            string text = m_mappingTextBox.Text.Trim();

            if (!ValidateGroupNameSyntax())
            {
                string errorText = AssemblyStrings.UserInterface.WindowsGroupSyntaxError.InterpretEscCharacters();
                SkippableMessageBox.Show(this, string.Format(errorText, text), AssemblyStrings.UserInterface.Nextiva, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                m_mappingTextBox.Focus();
                m_mappingTextBox.SelectAll();
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (!ValidateGroupName())
                {
                    string errorText = AssemblyStrings.UserInterface.GroupMappingDoesNotExist.InterpretEscCharacters();
                    SkippableMessageBox.Show(this, string.Format(errorText, text), AssemblyStrings.UserInterface.Nextiva, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    m_mappingTextBox.Focus();
                    m_mappingTextBox.SelectAll();
                }
                else
                {
                    string message = AssemblyStrings.UserInterface.GroupMappingExists.InterpretEscCharacters();
                    SkippableMessageBox.Show(this, string.Format(message, text), AssemblyStrings.UserInterface.Nextiva, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }

        private void m_mappingTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // Enter triggers the check and is marked handled only when the editor is an
                // EditorsPanelController; otherwise the key passes on.
                EditorsPanelController conroler = GetEditor() as EditorsPanelController;
                if (conroler != null)
                {
                    ValidateGroupMappingField();
                    e.Handled = true;
                }
            }
        }

        private void m_validateMappingButton_Click(object sender, System.EventArgs e)
        {
            EditorsPanelController conroler = GetEditor() as EditorsPanelController;
            if (conroler != null)
            {
                ValidateGroupMappingField();
            }
        }

        private void m_mappingTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Text made only of whitespace counts as empty and disables the button.
            m_validateMappingButton.Enabled = m_mappingTextBox.Text.Trim() != string.Empty ? true : false;
        }

    }
}
