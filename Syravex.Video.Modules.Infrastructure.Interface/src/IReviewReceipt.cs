/*
 * A point-of-sale receipt with its attached camera videos, lines of display text and a metadata
 * string, each of which can be replaced through its setter.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IReviewReceipt :  IReviewObject
        , IExtensibleObject
        , IDisplayable
    {
        List<IReviewReceiptVideoAttachment> Cameras { get; set; }
        List<string> DisplayText { get; set; }
        string Metadata { get; set; }
    }
}
