/*
 * Controls the panamorphic view of a player: digital PTZ position, view type, quad-view flag and
 * lens settings.
 */
using Syravex.VideoSolutions.Business.Common;
using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    public interface IMediaFrameworkPlayerPanamorphicService
    {
        IDigitalPtzPosition DigitalPtzPosition { get; set; }
        string ViewType { set; }
        bool IsQuadView { get; }
        IVMSPanamorphicLensSetting LensSetting { get; }
        /// <summary>
        /// Applies the lens, mounting and starting PTZ position, and hands back the first view and
        /// whether it is a quad view.
        /// </summary>
        void SetInitialPanamorphViewAndPosition(string lensType, Syravex.VideoSolutions.Business.Common.MountingType mountingType,
                                                string lensProvider, Syravex.VideoSolutions.Business.Common.DigitalPtzPosition digitalPtzPosition,
                                                out string firstView, out bool isQuadView);
        bool IsMaintainAspectRatio { get; }
    }
}
