using System.Collections.Generic;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface reprenting investigation receipt attachment. Inhertis from <see cref="IReviewInvestigationAttachment"/>
    /// interface adding receipt attachment capabilities
    /// </summary>
    public interface IReviewInvestigationReceiptAttachment : IReviewInvestigationAttachment, IDisplayable
    {
        /// <summary>
        /// Attached receipt
        /// </summary>
        IReviewReceipt receipt { get; set; }
        /// <summary>
        /// Attached receipt file name
        /// </summary>
        string FileName { get; set; }
        /// <summary>
        /// Attached receipt videos associated with this particular receipt
        /// </summary>
        List<IReviewReceiptVideoAttachment> ReceiptVideoAttachments { get; set; }
    }
}
