/*
 * Holds one equalizer band: a center frequency fixed at construction and a volume that can change.
 * The owning Equalizer is kept so that each volume change can be pushed back to it.
 */
namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Equalizer band
    /// </summary>
    internal class EqualizerBand : IEqualizerBand
    {
        private readonly Equalizer m_equalizer;
        private readonly double m_frequency;
        private double m_volume;

        internal EqualizerBand(Equalizer equalizer, double frequency, double volume)
        {
            m_frequency = frequency;
            m_volume = volume;
            m_equalizer = equalizer;
        }

        /// <summary>
        /// Band center frequency
        /// </summary>
        public double Frequency
        {
            get { return m_frequency; }
        }

        /// <summary>
        /// Band volume from -1 to 1
        /// </summary>
        public double Volume
        {
            get { return m_volume; }
            set
            {
                // The value is stored before Update is called and is not clamped to the -1 to 1
                // range here.
                m_volume = value;
                m_equalizer.Update();
            }
        }
    }
}
