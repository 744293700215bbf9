using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    /// <summary>
    /// The panamorphic (fisheye dewarping) settings of a DirectShow graph: the lens setting filter
    /// of the graph when it has one, and the view and digital PTZ position asked for.
    /// </summary>
    public class MediaFrameworkDirectShowPanamorphicService : IMediaFrameworkPlayerPanamorphicService
    {
        private const string QuadView = "Quad";
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        private string m_viewType = string.Empty;

        public MediaFrameworkDirectShowPanamorphicService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
        }

        public IDigitalPtzPosition DigitalPtzPosition { get; set; }

        public string ViewType
        {
            set { m_viewType = value ?? string.Empty; }
        }

        public bool IsQuadView
        {
            get { return m_viewType == QuadView; }
        }

        public IVMSPanamorphicLensSetting LensSetting
        {
            get { return m_graphService?.GetPlugin<IVMSPanamorphicLensSetting>(); }
        }

        /// <summary>
        /// Keeps the position asked for and reports the view in use: without a lens setting filter
        /// in the graph nothing is dewarped and the view is the one last set.
        /// </summary>
        public void SetInitialPanamorphViewAndPosition(string lensType, MountingType mountingType, string lensProvider,
                                                       DigitalPtzPosition digitalPtzPosition, out string firstView, out bool isQuadView)
        {
            DigitalPtzPosition = digitalPtzPosition;
            firstView = m_viewType;
            isQuadView = IsQuadView;
        }

        public bool IsMaintainAspectRatio
        {
            get { return LensSetting == null; }
        }
    }
}
