/*
 * Page that edits a workstation's name and computer in two text boxes. UpdateData fills the boxes
 * from a WorkstationEntity or clears them, ValidateData checks both values and reports the first
 * problem found, SaveData writes the trimmed text back to the entity, and CancelData reloads the
 * boxes from it. The validate, save and cancel handlers fetch the entity through
 * SecurityEditorHelper.GetWorkstation on the owning editor and do nothing when it returns null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;



using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Core;

using Syravex.VideoSolutions.ControlCenter.Workspaces;


using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class WorkstationGeneralPage : ControlCenterEditorPage
    {
        #region Designer
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_nameTextBox;
        private System.Windows.Forms.TextBox m_computerTextBox;
        #endregion

        public WorkstationGeneralPage()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Called after InitializeComponent, so the page's controls already exist when it runs.
            FinalizeInitialization(true);
        }

        #region Override

        public override void RegisterToChangedEvents()
        {
            // One shared handler, so an edit in either box raises Page_Changed.
            EventHandler eh = new EventHandler(Page_Changed);

            m_nameTextBox.TextChanged += eh;
            m_computerTextBox.TextChanged += eh;
        }

        public override void UpdateData(object data)
        {
            // Null or any other type clears both boxes instead of leaving stale text.
            WorkstationEntity workstation = data as WorkstationEntity;

            if (workstation != null)
            {
                this.m_nameTextBox.Text = workstation.Name;
                this.m_computerTextBox.Text = workstation.Computer;
            }
            else
            {
                this.m_nameTextBox.Text = string.Empty;
                this.m_computerTextBox.Text = string.Empty;
            }
            return;
        }

        #endregion


        #region Validation

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            WorkstationEntity workstation = SecurityEditorHelper.GetWorkstation(GetEditor());

            if(workstation != null)
            {
                // Trimmed first, so a name of only spaces counts as empty.
                string name = m_nameTextBox.Text.Trim();
                // Checks run in a fixed order: empty name, name characters, empty computer,
                // computer format, name uniqueness, computer uniqueness; each failure returns at
                // once, so only one error is declared per pass.
                if (name.Length == 0)
                {
                    EditorHelper.DeclareError(this, m_nameTextBox, "Must enter a name", e);
                    return;
                }
                else if (!Identifier.IsValid(name))
                {
                    EditorHelper.DeclareError(this, m_nameTextBox, AssemblyStrings.UserInterface.InvalidCharacters, e);
                    return;
                }


                string computer = m_computerTextBox.Text.Trim();
                if (computer.Length == 0)
                {
                    EditorHelper.DeclareError(this, m_computerTextBox, AssemblyStrings.UserInterface.MustEnterComputerName, e);
                    return;
                }
                else
                {
                    // Computer name can be ip adress, or alpha numeric text
                    IPAddress tempIPAddress;
                    if (!IPAddress.TryParse(computer, out tempIPAddress))
                    {
                        // One or more letters, digits, hyphens or underscores, anchored at both
                        // ends.
                        Regex computerRegex = new Regex("^[0-9a-zA-Z\\-_]+$");
                        if (!computerRegex.IsMatch(computer))
                        {
                            EditorHelper.DeclareError(this, m_computerTextBox, "Invalid characters in computer name", e);
                            return;
                        }
                    }
                }

                // Uniqueness is checked only after both values are well formed, using the trimmed
                // name.
                if (!workstation.CanRenameTo(name))
                {
                    EditorHelper.DeclareError(this, m_nameTextBox, AssemblyStrings.UserInterface.NameAlreadyUsed, e);
                    return;
                }

                if(!workstation.HasUniqueComputer(computer))
                {
                    // The computer clash reuses the name-in-use message but marks the computer
                    // box.
                    EditorHelper.DeclareError(this, m_computerTextBox, AssemblyStrings.UserInterface.NameAlreadyUsed, e);
                    return;
                }
            }
        }

        #endregion

        public override void SaveData(object sender, CancelEventArgs e)
        {
            WorkstationEntity workstation = SecurityEditorHelper.GetWorkstation(GetEditor());

            if (workstation != null)
            {
                // Saves the same trimmed values that validation checked; no check is repeated
                // here.
                workstation.Name = m_nameTextBox.Text.Trim();
                workstation.Computer = m_computerTextBox.Text.Trim();
            }
        }

        public override void CancelData(object sender, EventArgs e)
        {
            WorkstationEntity workstation = SecurityEditorHelper.GetWorkstation(GetEditor());

            // Reloads the entity's current values, discarding unsaved edits in the boxes.
            if (workstation != null)
                UpdateData(workstation);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkstationGeneralPage));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_nameTextBox = new System.Windows.Forms.TextBox();
            this.m_computerTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_nameTextBox
            // 
            resources.ApplyResources(this.m_nameTextBox, "m_nameTextBox");
            this.m_nameTextBox.Name = "m_nameTextBox";
            // 
            // m_computerTextBox
            // 
            resources.ApplyResources(this.m_computerTextBox, "m_computerTextBox");
            this.m_computerTextBox.Name = "m_computerTextBox";
            // 
            // WorkstationGeneralPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_computerTextBox);
            this.Controls.Add(this.m_nameTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "WorkstationGeneralPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
