/*
 * Shows a name and a description in two text boxes and writes each edit straight back to the
 * object that the controller currently exposes as its description context. FillData loads the
 * boxes and raises the m_Filling guard, so that its own Text assignments are not written back as
 * user edits. Details_TextChanged routes each change by its sender: the name box sets Name, and
 * the description box sets Description, on either an investigation or an attachment. A context of
 * any other type is ignored.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

    /// <summary>
    /// The details panel (InvestigationDetailsWorkspace): the name and description of the
    /// controller's description context (the current investigation or attachment). Edits go to
    /// that context, whose change tracking enables the save button.
    /// </summary>
    [SmartPart]
    public class InvestigationDetailsView : UserControl, IInvestigationDetailsView
    {
        private readonly TextBox m_NameTextBox = new TextBox();
        private readonly TextBox m_DescriptionTextBox = new TextBox();
        /// <summary>
        /// True only while FillData assigns the boxes; Details_TextChanged returns early while it
        /// is set.
        /// </summary>
        private bool m_Filling;

        public InvestigationDetailsView()
        {
            Name = "InvestigationDetailsView";
            Label nameLabel = new Label { Text = ReviewLocalizationManager.Instance.LocalizeString("Name"), Dock = DockStyle.Top, Height = 18 };
            Label descriptionLabel = new Label { Text = ReviewLocalizationManager.Instance.LocalizeString("Description"), Dock = DockStyle.Top, Height = 18 };
            m_NameTextBox.Name = "NameTextBox";
            m_NameTextBox.Dock = DockStyle.Top;
            m_DescriptionTextBox.Name = "DescriptionTextBox";
            m_DescriptionTextBox.Multiline = true;
            m_DescriptionTextBox.Dock = DockStyle.Fill;
            // A control added later is docked first, so this reversed order stacks the name label,
            // name box and description label from the top, with the description filling the rest.
            Controls.Add(m_DescriptionTextBox);
            Controls.Add(descriptionLabel);
            Controls.Add(m_NameTextBox);
            Controls.Add(nameLabel);
            m_NameTextBox.TextChanged += new EventHandler(Details_TextChanged);
            m_DescriptionTextBox.TextChanged += new EventHandler(Details_TextChanged);
        }

        /// <summary>The module's WorkItem, whose controller holds the description context.</summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>Shows the name and description; readOnly forbids editing them.</summary>
        public void FillData(string name, string description, bool readOnly)
        {
            // Set before the Text assignments, because each assignment raises TextChanged
            // synchronously and would otherwise be copied into the context.
            m_Filling = true;
            m_NameTextBox.Text = name;
            m_DescriptionTextBox.Text = description;
            m_NameTextBox.ReadOnly = readOnly;
            m_DescriptionTextBox.ReadOnly = readOnly;
            m_Filling = false;
        }

        private void Details_TextChanged(object sender, EventArgs e)
        {
            // The soft cast gives null for a WorkItem that is not injected yet or is of another
            // type, which makes the handler do nothing instead of throwing.
            ControlledWorkItem<InvestigationModuleController> workItem = WorkItem as ControlledWorkItem<InvestigationModuleController>;
            if (m_Filling || workItem == null)
            {
                return;
            }
            // The context is read on every change rather than cached, so edits always go to
            // whatever object the controller holds at that moment.
            object context = workItem.Controller.CurrentDescriptionContext;
            IReviewInvestigation investigation = context as IReviewInvestigation;
            IReviewInvestigationAttachment attachment = context as IReviewInvestigationAttachment;
            if (investigation != null)
            {
                // The sender picks the property: typing in the name box sets only Name and leaves
                // Description as it was.
                if (sender == m_NameTextBox) investigation.Name = m_NameTextBox.Text;
                else investigation.Description = m_DescriptionTextBox.Text;
            }
            else if (attachment != null)
            {
                if (sender == m_NameTextBox) attachment.Name = m_NameTextBox.Text;
                else attachment.Description = m_DescriptionTextBox.Text;
            }
        }
    }
}
