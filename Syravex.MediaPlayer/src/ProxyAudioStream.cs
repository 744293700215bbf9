/*
 * Audio proxy that remembers the volume and balance set by callers and copies them onto a real
 * audio stream when UpdateStream runs. Each setter stores its value under m_syncObject and raises
 * StreamChanged through ReportStreamChanged while still holding that lock.
 */
namespace Syravex.MediaPlayer
{
    class ProxyAudioStream : ProxyMediaStream, IAudioStream
    {
        #region IAudioStream Members

        double m_balance;
        public double Balance
        {
            get { lock (m_syncObject) return m_balance; }
            set 
            {
                lock (m_syncObject)
                {
                    m_balance = value;
                    ReportStreamChanged(); 
                }
            }
        }

        public IEqualizer Equalizer
        {
            get { return null; }
        }

        public PitchCompensationState PitchCompensation
        {
            // Pitch compensation is fixed at Disabled, and anything assigned is discarded.
            get
            {
                return PitchCompensationState.Disabled;
            }
            set
            {
            }
        }


        double m_volume;
        public double Volume
        {
            get { lock (m_syncObject) return m_volume; }
            set 
            {
                lock (m_syncObject)
                {
                    m_volume = value;
                    ReportStreamChanged();
                }
            }
        }

        #endregion

        public ProxyAudioStream(IMediaSource source)
            : base(source)
        { }

        /// <summary>
        /// Called by ProcessStreamChanged with m_syncObject held; the Volume and Balance getters
        /// take the same lock again, which Monitor's reentrancy allows.
        /// </summary>
        public override void UpdateStream(IMediaStream mediaStream)
        {
            IAudioStream audio = mediaStream as IAudioStream;
            audio.Volume = Volume;
            audio.Balance = Balance;
        }
    }
}
