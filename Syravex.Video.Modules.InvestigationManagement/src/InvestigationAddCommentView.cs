/*
 * Collects a comment, and optionally a sensitive flag, and then saves the controller's current
 * investigation with a new revision that carries that comment. The constructor builds the controls
 * in code and attaches the two button handlers. InitView has to be called to show and set the
 * sensitive box; until then the box stays hidden and the investigation's Sensitive flag is left
 * untouched. OK reaches the controller through the injected WorkItem, creates and fills the
 * revision, saves, and then closes the hosting form with DialogResult.OK. Cancel only closes the
 * form with DialogResult.Cancel.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

    /// <summary>
    /// The comment asked for when the current investigation is saved: OK saves it with the
    /// comment as the revision's annotation (the controller's SaveInvestigation), Cancel closes
    /// the window without saving.
    /// </summary>
    [SmartPart]
    public class InvestigationAddCommentView : UserControl, IInvestigationAddCommentView
    {
        private readonly TextBox m_CommentTextBox = new TextBox();
        /// <summary>
        /// Hidden until InitView runs, and OkButton_Click checks its Visible state before copying
        /// the flag to the investigation.
        /// </summary>
        private readonly CheckBox m_SensitiveCheckBox = new CheckBox();
        private readonly Button m_OkButton = new Button();
        private readonly Button m_CancelButton = new Button();

        public InvestigationAddCommentView()
        {
            Name = "InvestigationAddCommentView";
            // Wide enough for the sensitive box and both buttons on one row.
            Size = new System.Drawing.Size(320, 80);
            m_CommentTextBox.Name = "CommentTextBox";
            m_CommentTextBox.Dock = DockStyle.Top;
            m_SensitiveCheckBox.Name = "SensitiveCheckBox";
            m_SensitiveCheckBox.Text = ReviewLocalizationManager.Instance.LocalizeString("Sensitive");
            m_SensitiveCheckBox.Visible = false;
            m_OkButton.Name = "OkButton";
            m_OkButton.Text = ReviewLocalizationManager.Instance.LocalizeString("OK");
            m_CancelButton.Name = "CancelButton";
            m_CancelButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            // With right-to-left flow the first control added sits at the right edge, so the row
            // reads sensitive box, OK, Cancel from left to right.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.Add(m_CancelButton);
            buttons.Controls.Add(m_OkButton);
            buttons.Controls.Add(m_SensitiveCheckBox);
            Controls.Add(buttons);
            Controls.Add(m_CommentTextBox);
            m_OkButton.Click += new EventHandler(OkButton_Click);
            m_CancelButton.Click += new EventHandler(CancelButton_Click);
        }

        /// <summary>The module's WorkItem, whose controller saves the investigation.</summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>The comment typed.</summary>
        public string Comment
        {
            get { return m_CommentTextBox.Text; }
            set { m_CommentTextBox.Text = value; }
        }

        /// <summary>
        /// sensitive marks the comment as sensitive; enabled and readOnly control whether it can be
        /// edited.
        /// </summary>
        public void InitView(bool readOnly, bool sensitive, bool enabled)
        {
            // readOnly blocks typing but keeps the box enabled, while enabled false greys it out
            // entirely.
            m_CommentTextBox.ReadOnly = readOnly;
            m_SensitiveCheckBox.Visible = true;
            m_SensitiveCheckBox.Checked = sensitive;
            m_CommentTextBox.Enabled = enabled;
            // The check box is editable only when enabled is true and readOnly is false. For
            // example, readOnly true with enabled true gives a read-only comment and a disabled
            // check box.
            m_SensitiveCheckBox.Enabled = enabled && !readOnly;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The direct cast requires the injected WorkItem to be a
            // ControlledWorkItem<InvestigationModuleController>; any other type throws
            // InvalidCastException before anything is saved.
            InvestigationModuleController controller = ((ControlledWorkItem<InvestigationModuleController>)WorkItem).Controller;
            IReviewInvestigationRevision revision = controller.InvService.NewInvestigationRevision();
            revision.Annotation = m_CommentTextBox.Text;
            // Visible becomes true only in InitView, so a view that was never initialised keeps
            // the investigation's existing Sensitive value.
            if (m_SensitiveCheckBox.Visible)
            {
                controller.CurrentInvestigation.Sensitive = m_SensitiveCheckBox.Checked;
            }
            controller.SaveInvestigation(controller.CurrentInvestigation, revision);
            // The form is closed only after SaveInvestigation returns, so an exception from the
            // save leaves the dialog open.
            Close(DialogResult.OK);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        private void Close(DialogResult result)
        {
            // When the view is not hosted on a form, FindForm returns null and the buttons close
            // nothing.
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }
    }
}
