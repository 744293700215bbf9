/*
 * Keeps an equalizer's bands in an ArrayList and guards them by locking on the list itself. Update
 * copies the bands into an array of SAudioEqualizerBand that replaces the audio service's whole
 * equalizer setting. AddBand and RemoveBand call Update themselves. Dispose detaches the service,
 * after which Update does nothing.
 */
using System;
using System.Collections;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// The equalizer of an audio stream: its bands, each pushed to the audio service's equalizer
    /// parameters whenever a band is added, removed or changed. One band per frequency.
    /// </summary>
    internal class Equalizer : IEqualizer, IDisposable
    {
        private readonly ArrayList m_bands = new ArrayList();
        private IMediaFrameworkPlayerAudioService m_audioService;

        public Equalizer(IMediaFrameworkPlayerAudioService audioService)
        {
            m_audioService = audioService;
        }

        public IEqualizerBand AddBand(double Frequency, double Volume)
        {
            lock (m_bands)
            {
                // Frequencies are compared exactly, so 100.0 and 100.0000001 are separate bands;
                // an equal frequency throws EqBandAlreadyExists.
                if (Find(Frequency) != null)
                    throw new EqBandAlreadyExists();
                EqualizerBand band = new EqualizerBand(this, Frequency, Volume);
                m_bands.Add(band);
                // Update takes the same lock again, which the reentrant lock allows on this
                // thread.
                Update();
                return band;
            }
        }

        public void RemoveBand(IEqualizerBand band)
        {
            lock (m_bands)
            {
                // A band that isn't in the list is ignored, but the current bands are still
                // pushed.
                m_bands.Remove(band);
                Update();
            }
        }

        public IEqualizerBand this[double Frequency]
        {
            get { lock (m_bands) return Find(Frequency); }
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a copy, so bands added or removed while the caller loops don't break the
            // enumeration.
            lock (m_bands)
                return ((ArrayList)m_bands.Clone()).GetEnumerator();
        }

        /// <summary>
        /// Pushes the bands to the audio service.
        /// </summary>
        internal void Update()
        {
            // Read once, because Dispose may clear the field meanwhile.
            IMediaFrameworkPlayerAudioService service = m_audioService;
            if (service == null)
                return;
            SAudioEqualizerBand[] bands;
            lock (m_bands)
            {
                bands = new SAudioEqualizerBand[m_bands.Count];
                for (int i = 0; i < bands.Length; i++)
                {
                    IEqualizerBand band = (IEqualizerBand)m_bands[i];
                    // Set in place on the array elements, which relies on SAudioEqualizerBand
                    // being a value type; the order is the order in which bands were added.
                    bands[i].Frequency = band.Frequency;
                    bands[i].Volume = band.Volume;
                }
            }
            service.AudioEqualizerParams = bands;
        }

        public void Dispose()
        {
            m_audioService = null;
        }

        private IEqualizerBand Find(double frequency)
        {
            foreach (IEqualizerBand band in m_bands)
                if (band.Frequency == frequency)
                    return band;
            return null;
        }
    }
}
