/*
 * A numbered digital preset that ties a camera to a digital PTZ position; all three members are
 * settable.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewDigitalPreset : IReviewObject, IExtensibleObject, IDisplayable
    {
        int Number { get; set; }
        IReviewCamera Camera { get; set; }
        IReviewDigitalPtzPosition PtzPosition { get; set; }
    }
}
