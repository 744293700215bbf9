/*
 * A named view holding an array of PTZ positions, both read-only.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewDigitalPtzPosition
    {
        IReviewPtzPosition[] Positions { get; }
        string ViewName { get; }
    }
}
