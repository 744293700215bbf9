/*
 * Declares a displayable video clip attached to a receipt: its camera, its Start to End range and
 * the receipt that owns it.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IReviewReceiptVideoAttachment : IReviewObject, IExtensibleObject, IDisplayable
    {
        IReviewCamera Camera { get; }

        DateTime End { get; }

        DateTime Start { get; }

        IReviewReceipt OwnerReceipt { get; }
    }
}
