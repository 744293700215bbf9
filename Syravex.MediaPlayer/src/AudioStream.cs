using System;
using System.Threading;
using Syravex.Diagnostics;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.MediaPlayer.Utils;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Audio stream class
    /// </summary>
    internal class AudioStream : MediaStream, IAudioStream, IAudioStreamDebugging
    {
        private readonly Equalizer m_equalizer;

        /// <summary>
        /// Every caller needs a null check, because null is returned when there is no media source,
        /// no service provider or no audio service.
        /// </summary>
        private IMediaFrameworkPlayerAudioService PlayerAudioService
        {
            get
            {
                // Read into a local once, so a source cleared on another thread cannot turn null
                // between the check and the use.
                InternalMediaSource mediaSource = m_mediaSource;
                if (mediaSource != null && mediaSource.MediaFrameworkServiceProvider != null && mediaSource.MediaFrameworkServiceProvider.PlayerAudioService != null)
                {
                    return mediaSource.MediaFrameworkServiceProvider.PlayerAudioService;
                }
                return null;
            }
        }

        public AudioStream(string streamDescription, MediaSource mediaSource)
            : base(streamDescription, mediaSource)
        {
            // Pitch compensation and the equalizer are only set up when a service exists at
            // construction; otherwise the Equalizer property stays null for the life of the
            // stream.
            IMediaFrameworkPlayerAudioService audioService = PlayerAudioService;

            if (audioService != null)
            {
                audioService.PitchCompensation = PitchCompensationState.Enabled;

                // Create the initial equalizer
                m_equalizer = new Equalizer(audioService);
            }
        }

        /// <summary>
        /// Volume from 0 to 1
        /// </summary>
        public double Volume
        {
            get
            {
                var service = this.PlayerAudioService;
                // Reads 0 while no audio service is available, so callers cannot tell silence from
                // no service.
                if (service == null)
                    return 0;

                return service.Volume;
            }
            set
            {
                var service = this.PlayerAudioService;
                if (service != null)
                {
                    // Each change is traced before it is applied, with -1 in the numeric slot.
                    EtwLogger.EtwDebug(
                        ExtendedEventCode.Device.VolumeChanged,
                        TracingObjType.MediaInternal,
                        -1,
                        ContextId,
                        string.Format("volume={0}", value));

                    // Sets with no service are dropped, not queued; the value is lost.
                    service.Volume = value;
                }
            }
        }

        /// <summary>
        /// Balance between -1 and 1
        /// </summary>
        public double Balance
        {
            get
            {
                var service = this.PlayerAudioService;
                // Reads 0 (centred) while no service is available.
                if (service == null)
                    return 0;

                return service.Balance;
            }
            set
            {
                var service = this.PlayerAudioService;
                if (service != null)
                    service.Balance = value;
            }
        }

        /// <summary>
        /// This stream's equalizer
        /// </summary>
        public IEqualizer Equalizer
        {
            // Null when there was no audio service at construction.
            get { return m_equalizer; }
        }

        /// <summary>
        /// Gets or sets the pitch compensation state (enabled or disabled)
        /// </summary>
        public PitchCompensationState PitchCompensation
        {
            get
            {
                var service = this.PlayerAudioService;
                // Reports Disabled when there is no service, even though the constructor enables
                // it whenever a service exists.
                if (service != null)
                    return service.PitchCompensation;
                else
                    return PitchCompensationState.Disabled;
            }
            set
            {
                var service = this.PlayerAudioService;
                if (service != null)
                    service.PitchCompensation = value;
            }
        }

        /// <summary>
        /// Clear all internal references that may lead to memory leak if left persist
        /// should be called when unloading the stream, to make sure GC can clean the stream memory
        /// </summary>
        internal override void Unload()
        {
            //releasing equalizer
            if (m_equalizer != null)
                m_equalizer.Dispose();

            //unloading player audio service
            var service = this.PlayerAudioService;
            // The equalizer is disposed before the service it was built on is unloaded, and the
            // base unload runs last.
            if (service != null)
                service.Unload();

            base.Unload();
        }

        /// <summary>
        /// Buffer fullness calculation (0-1)
        /// </summary>
        /// <remarks>
        /// this is rough calculations, providing overall buffer status (NOT sync between stream!)
        /// </remarks>
        internal override double CalcBufferFullness()
        {
            // Reads 0 when the stream has no media source.
            double res = 0;
            InternalMediaSource mediaSource = m_mediaSource;
            if (mediaSource != null && mediaSource.MediaFrameworkServiceProvider != null && mediaSource.MediaFrameworkServiceProvider.PlayerBufferFullnessService != null)
            {
                // The source, service provider and fullness service are all null-checked here.
                res = mediaSource.MediaFrameworkServiceProvider.PlayerBufferFullnessService.CalcAudioBufferFullness();
            }
            return res;
        }

        /// <summary>
        /// Get the renderer's buffer fullness level (0 to NumRenderBuffers)
        /// </summary>
        public ushort RendererBufferFullness
        {
            get
            {
                var service = this.PlayerAudioService;
                // The service value is cast to ushort, so it must fit 0 to 65535.
                return (ushort)(service == null ? 0 : service.PresenterBufferFullness);
            }
        }

        /// <summary>
        /// Get the number of times a break has occurred
        /// since the audio renderer has started
        /// </summary>
        public uint BreakCount
        {
            get
            {
                var service = this.PlayerAudioService;
                return service == null ? 0 : service.BreakCount;
            }
        }

        public bool VerifyIfPlaying(int ms)
        {
            // The break count is taken before sampling, so any break during the wait shows up as a
            // changed count.
            uint prevBreakCount = BreakCount;
            int minBufferFullness = Int32.MaxValue;
            int maxBufferFullness = Int32.MinValue;
            // One sample every 10 ms, at least one. For example, ms = 250 gives 25 samples taking
            // about 250 ms; ms below 10 still takes one sample.
            ushort[] renderBufferSamples = new ushort[Math.Max(1, (ms / 10))];
            for (int i = 0; i < renderBufferSamples.Length; i++)
            {
                renderBufferSamples[i] = RendererBufferFullness;
                // maxBufferFullness is tracked but does not affect the result.
                minBufferFullness = Math.Min(minBufferFullness, renderBufferSamples[i]);
                maxBufferFullness = Math.Max(maxBufferFullness, renderBufferSamples[i]);
                Thread.Sleep(10);
            }
            //First check there were no breakings during the wait
            uint currBreakCount = BreakCount;
            // Any break during the window counts as not playing, whatever the buffer level was.
            if (currBreakCount != prevBreakCount)
                return false;
            //Second check that we were always above "1 sample"
            if (minBufferFullness > 0)
                return true;
            // we failed above tests, is is likely that we are not playing
            return false;
        }

        /// <summary>
        /// Zero when no audio service is available.
        /// </summary>
        public TimeSpan Jitter
        {
            get
            {
                var service = this.PlayerAudioService;
                return service == null ? TimeSpan.Zero : service.Jitter;
            }
        }

        public TimeSpan BufferFullness
        {
            get
            {
                var service = this.PlayerAudioService;
                return service == null ? TimeSpan.Zero : service.BufferFullness;
            }
        }
    }
}
