/*
 * A workspace tile that shows one point-of-sale receipt, read through Receipt.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IReceiptTile:IWorkspaceTile, ITile
    {
        IReviewReceipt Receipt { get; }
    }
}
