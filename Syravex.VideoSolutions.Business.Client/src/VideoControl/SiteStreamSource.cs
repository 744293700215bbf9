// Stand-in for the media core's native network source (the COM source that pulls a camera's live
// stream or recorded clips from the site's streamers). It describes the stream the site named (live
// from now on, or the recorded span of the clips the site found) to the player; it delivers no
// frames, and the player renders through the renderer stand-in (stubs/DirectShow).
using System;
using Syravex.MediaCoreLib;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The native source of one camera stream or clip span, as the player loads it.
    /// </summary>
    internal sealed class SiteStreamSource : IVMSMediaSourceCreationData, IVMSMediaSourceInitiator, IVMSMediaSource
    {
        private readonly DateTime m_StartUtc;
        private readonly DateTime m_EndUtc;
        private readonly bool m_Live;

        private SiteStreamSource(DateTime _startUtc, DateTime _endUtc, bool _live, string _video, string _audio)
        {
            m_StartUtc = _startUtc;
            m_EndUtc = _endUtc;
            m_Live = _live;
            Video = _video;
            Audio = _audio;
            // Played on Media Foundation, or on DirectShow where the machine has no Media Foundation.
            MediaFrameworkType = VmsMediaFrameworkType.MediaFoundation;
        }

        /// <summary>A camera's live stream, from now on.</summary>
        public static SiteStreamSource Live(string _cameraName)
        {
            DateTime now = DateTime.UtcNow;
            return new SiteStreamSource(now, now, true, _cameraName, null);
        }

        /// <summary>Recorded clips between <paramref name="_start"/> and <paramref name="_end"/> (site local times).</summary>
        public static SiteStreamSource Recorded(DateTime _start, DateTime _end, string _video, string _audio)
        {
            return new SiteStreamSource(_start.ToUniversalTime(), _end.ToUniversalTime(), false, _video, _audio);
        }

        /// <summary>Where the video comes from (the camera, or the clips).</summary>
        public string Video { get; private set; }

        /// <summary>Where the audio clips are; null or empty when there is no audio.</summary>
        public string Audio { get; private set; }

        public IVMSPropertySet PropertiesSet
        {
            get { return null; }
        }

        public IVMSMediaSource Init(IVMSMediaSourceCreationData pCreationData)
        {
            return this;
        }

        public VmsMediaFrameworkType MediaFrameworkType { get; set; }

        public string MediaFrameworkTypeDecisionReason { get; set; }

        public string ApplicationMode { get; set; }

        public SMediaSourceMetaData MetaData
        {
            get { return new SMediaSourceMetaData { tStartTime = m_StartUtc.ToFileTimeUtc(), tEndTime = m_EndUtc.ToFileTimeUtc() }; }
        }

        public IVMSMediaFormat get_StreamFormat(uint StreamIndex)
        {
            return null;
        }

        public uint Streams
        {
            get { return string.IsNullOrEmpty(Audio) ? 1u : 2u; }
        }

        public long Duration
        {
            get { return (m_EndUtc - m_StartUtc).Ticks; }
        }

        public bool IsLive
        {
            get { return m_Live; }
        }

        public bool Seekable
        {
            get { return !m_Live; }
        }

        public bool Pausable
        {
            get { return !m_Live; }
        }

        public IVMSPropertySet get_StreamPropertySet(uint StreamIndex)
        {
            return null;
        }
    }
}
