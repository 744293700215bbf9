using System.Collections;
using Syravex.DirectShow;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    /// <summary>
    /// The clock of a DirectShow graph: the clock set on it, else the system clock.
    /// </summary>
    public class MediaFrameworkDirectShowClockService : IMediaFrameworkPlayerClockService
    {
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        private readonly VMSAdjustableSystemClock m_systemClock = new VMSAdjustableSystemClock();

        public MediaFrameworkDirectShowClockService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
        }

        public object Clock { get; set; }

        public object SystemClock
        {
            get { return m_systemClock; }
        }

        /// <summary>
        /// The clock a source with these properties plays against: the one set, else the system
        /// clock.
        /// </summary>
        public object GetClock(Hashtable properties)
        {
            return Clock ?? m_systemClock;
        }

        public int GetTime(out long time)
        {
            IReferenceClock clock = (Clock as IReferenceClock) ?? m_systemClock;
            return clock.GetTime(out time);
        }
    }
}
