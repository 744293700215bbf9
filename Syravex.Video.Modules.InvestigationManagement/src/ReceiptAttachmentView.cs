namespace Syravex.Video.Modules.InvestigationManagement
{
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI.SmartParts;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

    /// <summary>
    /// The receipt (POS) page of the add-attachment window: the receipts the investigation the
    /// page is shown for already holds. Receipts are attached from the POS module.
    /// </summary>
    [SmartPart]
    public class ReceiptAttachmentView : UserControl
    {
        private readonly ListBox m_ReceiptsListBox = new ListBox();
        private IReviewInvestigation m_Investigation;

        public ReceiptAttachmentView()
        {
            Name = "ReceiptAttachmentView";
            m_ReceiptsListBox.Dock = DockStyle.Fill;
            Controls.Add(m_ReceiptsListBox);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = ReviewLocalizationManager.Instance.LocalizeString("Receipts") });
        }

        /// <summary>The investigation the page is shown for.</summary>
        public IReviewInvestigation Investigation
        {
            get { return m_Investigation; }
            set
            {
                m_Investigation = value;
                m_ReceiptsListBox.Items.Clear();
                if (value != null)
                {
                    foreach (IReviewInvestigationReceiptAttachment receipt in value.ReceiptAttachments)
                    {
                        m_ReceiptsListBox.Items.Add(receipt.Name);
                    }
                }
            }
        }
    }
}
