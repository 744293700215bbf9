/*
 * Adapts the Media Foundation player's audio controls to the framework audio service. Volume is
 * the only member that reaches the player: it is converted between decibels and the player's
 * linear level, and each write is traced through EtwLogger. The other audio settings and
 * statistics are kept only on this object, and Unload does nothing.
 */
using System;
using Syravex.Diagnostics;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using SyravexMediaFoundationPlayer;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
	public class MediaFrameworkMediaFoundationAudioService : IMediaFrameworkPlayerAudioService
    {
        private readonly SyravexMediaFoundationPlayer.MediaPlayer m_mediaPlayer;
        /// <summary>
        /// Passed as the level argument to the EtwDebug call in the Volume setter, together with
        /// etwDebugActivity.
        /// </summary>
        private const ushort etwDebugClassificationLevel = 5;
        private const uint etwDebugActivity = 255;
        /// <summary>
        /// Assigned once from ContextIdGenerator.New so that this instance's log entries carry
        /// their own id.
        /// </summary>
        public uint ContextId { get; private set; }

        public MediaFrameworkMediaFoundationAudioService(SyravexMediaFoundationPlayer.MediaPlayer mediaPlayer)
		{
            m_mediaPlayer = mediaPlayer;
            ContextId = ContextIdGenerator.New;
		}

        public double Volume
        {
            // Turns the player's linear level into decibels. For example, a level of 1.0 gives 0
            // dB and 0.5 gives about -6.02 dB. A level of 0 reads back as negative infinity, not
            // double.MinValue.
            get { return 20 * Math.Log10(m_mediaPlayer.AudioVolume); }
            set
            {
                // Decibels are turned back into a linear level, so -20 dB becomes 10^(-1) = 0.1.
                // double.MinValue is treated as mute and gives 0.
                float audioVolume = value != double.MinValue ? (float)Math.Pow(10, value / 20) : 0;
                EtwLogger.EtwDebug(etwDebugClassificationLevel, etwDebugActivity, -1, ContextId, string.Format("volume={0} level={1}", value, audioVolume));
				m_mediaPlayer.AudioVolume = audioVolume;
            }
        }

        /// <summary>
        /// Balance, PitchCompensation and AudioEqualizerParams are only stored here. Setting them
        /// does not change the player.
        /// </summary>
        public double Balance { get; set; }

        public PitchCompensationState PitchCompensation { get; set; }

        public SAudioEqualizerBand[] AudioEqualizerParams { get; set; }

        /// <summary>
        /// The statistics below have private setters, and nothing in this class assigns them, so
        /// they keep their default values.
        /// </summary>
        public uint BreakCount { get; private set; }

        public TimeSpan Jitter { get; private set; }

        public TimeSpan BufferFullness { get; private set; }

        public ushort PresenterBufferFullness { get; private set; }

        public void Unload()
        {
        }
    }
}
