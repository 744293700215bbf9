/*
 * Declares the contract for an investigation record: description, read-only and sensitive flags,
 * its creator and creation time, change tracking, and its attachments and child investigations.
 * Attachments appear both as one editable list of IReviewInvestigationAttachment and as enumerable
 * views per attachment kind. The record must also clone itself and raise property-change
 * notifications.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System.Collections.Generic;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    /// <summary>
    /// Marked not CLS-compliant, so languages limited to the CLS are not promised to be able to use
    /// it.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IReviewInvestigation : IReviewObject, System.ICloneable, System.ComponentModel.INotifyPropertyChanged
    {
        System.DateTime CreationTime { get; }

        string Description { get; set; }

        bool HasChanges { get; }

        bool ReadOnly { get; set; }

        bool Sensitive { get; set; }

        IReviewUserData CreatedBy { get; }

        /// <summary>
        /// Kept apart from HasChanges: this flag covers the attachment collection, and the next one
        /// a change in the number of child investigations.
        /// </summary>
        bool AttachmentsCollectionChanged { get; }

        bool ChildrenCollectionCountChanged { get; }

        IEnumerable<IReviewInvestigationAlarmAttachment> AlarmAttachments { get; }

        IEnumerable<IReviewInvestigationFileAttachment> FileAttachments { get; }

        IEnumerable<IReviewInvestigationImageAttachment> ImageAttachments { get; }

        IEnumerable<IReviewInvestigationVideoAttachment> VideoAttachments { get; }

        IEnumerable<IReviewInvestigationReceiptAttachment> ReceiptAttachments { get; }

        IEnumerable<IReviewInvestigationFaceCropAttachment> FaceCropAttachments { get; }

        IList<IReviewInvestigationAttachment> InvestigationAttachments { get; }

        /// <summary>
        /// Children are typed as IReviewInvestigation, so investigations can nest to any depth.
        /// </summary>
        IList<IReviewInvestigation> ChildrenInvestigations { get; }
    }
}
