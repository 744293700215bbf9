/*
 * An editor page that shows a recipient group's name in one text box, checks it and writes it
 * back. UpdateData fills the box from the object it is given. ValidateData, SaveData and
 * CancelData instead fetch the group from the editor and do nothing when there is none.
 * RegisterToChangedEvents routes each text edit to Page_Changed. The name is trimmed the same way
 * for validation and for saving.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Syravex.VideoSolutions.ControlCenter.UI.Controls;
    using Syravex.VideoSolutions.ControlCenter.Core;
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;
    using Syravex.VideoSolutions.Diagnostics.Logging;

    public class RecipientGroupGeneralPage : ControlCenterEditorPage
    {
        private IContainer components;
        private TextBox m_groupNameTextBox;
        private Label label1;

        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();


        public RecipientGroupGeneralPage()
        {
            InitializeComponent();
            FinalizeInitialization(true);
        }


        public override void RegisterToChangedEvents()
        {
            EventHandler handler = new EventHandler(Page_Changed);
            // Each change to the box's text, typed or set by UpdateData, is reported through
            // Page_Changed.
            m_groupNameTextBox.TextChanged += handler;
        }


        public override void UpdateData(Object data)
        {
            // Anything that is not a RecipientGroupEntity, null included, clears the box rather
            // than keeping the previous group's name.
            RecipientGroupEntity group = data as RecipientGroupEntity;
            if (group != null)
            {
                m_groupNameTextBox.Text = group.Name;
            }
            else
            {
                m_groupNameTextBox.Text = String.Empty;
            }
        }


        public override void ValidateData(Object sender, CancelEventArgs e)
        {
            // The group comes from the editor, not from the box; with no group nothing is checked
            // and e is left as it was.
            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            if (group != null)
            {
                // make sure new name is not empty

                String newName = m_groupNameTextBox.Text.Trim();
                if (newName.Length == 0)
                {
                    // Each check returns after declaring its error, so only the first failure is
                    // reported: a blank name never reaches the identifier check.
                    EditorHelper.DeclareError(this, m_groupNameTextBox, AssemblyStrings.UserInterface.NullRecipientGroupName, e);
                    return;
                }

                // make sure new name is valid

                if (!Identifier.IsValidEx(newName))
                {
                    EditorHelper.DeclareError(this, m_groupNameTextBox, AssemblyStrings.UserInterface.InvalidCharacters, e);
                    return;
                }

                // make sure new name isn't already used

                if (!group.CanRenameTo(newName))
                {
                    EditorHelper.DeclareError(this, m_groupNameTextBox, AssemblyStrings.UserInterface.NameAlreadyUsed, e);
                    return;
                }
            }
        }


        public override void SaveData(Object sender, CancelEventArgs e)
        {
            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            if (group != null)
            {
                // save new name

                String newName = m_groupNameTextBox.Text.Trim();
                // The same trimmed text that ValidateData checked is written here, with no check
                // of its own; "  Lobby " is stored as "Lobby".
                group.Name = newName;
            }
        }


        public override void CancelData(Object sender, EventArgs e)
        {
            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            if (group != null)
            {
                // Reloading from the group discards whatever was typed, since only SaveData writes
                // the box back into the group.
                UpdateData(group);
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RecipientGroupGeneralPage));
            this.m_groupNameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_groupNameTextBox
            // 
            resources.ApplyResources(this.m_groupNameTextBox, "m_groupNameTextBox");
            this.m_groupNameTextBox.Name = "m_groupNameTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // RecipientGroupGeneralPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_groupNameTextBox);
            this.Name = "RecipientGroupGeneralPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
