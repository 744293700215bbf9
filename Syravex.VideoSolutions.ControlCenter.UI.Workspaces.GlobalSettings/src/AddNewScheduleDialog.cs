using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Asks the name of a new schedule (coverage) and the template it starts from: one of the
    /// built-in templates (IDs -1 to -5: blank, weekday peak, full time, weekday pre-peak, weekday
    /// post-peak) or a copy of an existing schedule (its ID).
    /// </summary>
    public class AddNewScheduleDialog : ControlCenterForm
    {
        private readonly TextBox m_nameTextBox = new TextBox();
        private readonly ListBox m_templatesList = new ListBox();
        private readonly Button m_okButton = new Button();
        private readonly Button m_cancelButton = new Button();

        private sealed class Template
        {
            public int Id;
            public string Name;
            public override string ToString() { return Name; }
        }

        /// <summary>The dialog over the existing schedules (the scheddescs table: schedid, scheddesc).</summary>
        public AddNewScheduleDialog(DataTable schedules)
        {
            Text = AssemblyStrings.UserInterface.NewCoverage;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(340, 300);

            Label nameLabel = new Label { Text = AssemblyStrings.UserInterface.CoverageName, Location = new Point(12, 12), AutoSize = true };
            m_nameTextBox.Name = "m_nameTextBox";
            m_nameTextBox.SetBounds(12, 32, 316, 22);
            Label templateLabel = new Label { Text = AssemblyStrings.UserInterface.CoverageTemplate, Location = new Point(12, 64), AutoSize = true };
            m_templatesList.Name = "m_templatesList";
            m_templatesList.SetBounds(12, 84, 316, 170);

            m_templatesList.Items.Add(new Template { Id = -1, Name = AssemblyStrings.UserInterface.BlankTemplate });
            m_templatesList.Items.Add(new Template { Id = -2, Name = AssemblyStrings.UserInterface.WeekdayPeakTemplate });
            m_templatesList.Items.Add(new Template { Id = -3, Name = AssemblyStrings.UserInterface.FullTimeTemplate });
            m_templatesList.Items.Add(new Template { Id = -4, Name = AssemblyStrings.UserInterface.WeekdayPrePeakTemplate });
            m_templatesList.Items.Add(new Template { Id = -5, Name = AssemblyStrings.UserInterface.WeekdayPostPeakTemplate });
            if (schedules != null)
            {
                foreach (DataRow row in schedules.Rows)
                {
                    m_templatesList.Items.Add(new Template { Id = Convert.ToInt32(row["schedid"]), Name = Convert.ToString(row["scheddesc"]) });
                }
            }
            m_templatesList.SelectedIndex = 0;

            m_okButton.Text = AssemblyStrings.UserInterface.Ok;
            m_okButton.SetBounds(172, 264, 75, 25);
            m_okButton.Click += OkButton_Click;
            m_cancelButton.Text = AssemblyStrings.UserInterface.Cancel;
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.SetBounds(253, 264, 75, 25);
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;

            Controls.AddRange(new Control[] { nameLabel, m_nameTextBox, templateLabel, m_templatesList, m_okButton, m_cancelButton });
        }

        /// <summary>A name is needed; the dialog closes with OK only then.</summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (GetScheduleName().Length == 0)
            {
                NonFocusMsgBox.Show(this, AssemblyStrings.Warning.EnterACoverageName, MessageBoxIcon.Warning);
                m_nameTextBox.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>The name typed for the new schedule.</summary>
        public string GetScheduleName()
        {
            return m_nameTextBox.Text.Trim();
        }

        /// <summary>The template chosen: a built-in one (-1 to -5) or the ID of the schedule to copy.</summary>
        public int GetTemplateId()
        {
            Template template = m_templatesList.SelectedItem as Template;
            return template == null ? -1 : template.Id;
        }
    }
}
