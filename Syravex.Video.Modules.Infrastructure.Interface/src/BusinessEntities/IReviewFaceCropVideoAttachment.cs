/*
 * Video from one camera between Start and End, attached to the face crop that OwnerItem returns;
 * all members are read-only.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewFaceCropVideoAttachment : IReviewObject, IExtensibleObject, IDisplayable
    {
        IReviewCamera Camera { get; }
        DateTime End { get; }
        DateTime Start { get; }
        IReviewFaceCrop OwnerItem {get;}
    }
}
