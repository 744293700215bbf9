/*
 * Reports buffer fullness for the Media Foundation player. The video figure, the audio figure and
 * BufferFullness all return a fixed 100, whatever state the player is in.
 */
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using SyravexMediaFoundationPlayer;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
	public class MediaFrameworkMediaFoundationBufferFullnessService : IMediaFrameworkPlayerBufferFullnessService
    {
        private readonly SyravexMediaFoundationPlayer.MediaPlayer m_mediaPlayer;

        public MediaFrameworkMediaFoundationBufferFullnessService(SyravexMediaFoundationPlayer.MediaPlayer mediaPlayer)
		{
            m_mediaPlayer = mediaPlayer;
		}

        public double CalcVideoBufferFullness()
        {
            return BufferFullness;
        }

        public double CalcAudioBufferFullness()
        {
            return BufferFullness;
        }

        /// <summary>
        /// Both Calc methods return this constant.
        /// </summary>
        public double BufferFullness { get { return 100; } }
    }
}
