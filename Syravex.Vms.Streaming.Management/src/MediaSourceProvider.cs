using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections.ObjectStore;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.Vms.Monitoring.Common;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.Streaming.Management.Common;

namespace Syravex.Vms.Streaming.Management
{
    /// <summary>
    /// The media sources the streaming service streams from. A source is discovered from the
    /// streaming source service of its encoder (its streaming config) and the site's database
    /// (its multicast settings, whether its camera is viewed live from another encoder); the
    /// sources are kept in an object store across restarts, and every change is told through
    /// <see cref="ContentChanged"/>.
    /// </summary>
    public class MediaSourceProvider : IDisposable
    {
        /// <summary>The multicast time to live until <see cref="ReloadMulticastSettings"/> gives one: the IP default.</summary>
        private const int DefaultMulticastTtl = 1;

        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(MediaSourceProvider));

        private readonly object m_lock = new object();
        private readonly MediaSourceSet m_mediaSources = new MediaSourceSet();
        private readonly RecordableObjectMulticastSettingsDM m_multicastSettingsDM;
        private readonly CamerasDM m_camerasDM;
        private readonly ObjectStore<MediaSourceId, MediaSource> m_store;
        private int m_multicastTtl = DefaultMulticastTtl;

        /// <summary>
        /// The provider, with the sources kept in the object store <paramref name="storePath"/>.
        /// </summary>
        /// <param name="storePath">The file of the sources' object store.</param>
        /// <param name="storeSavePeriod">How long after a change the store is written.</param>
        public MediaSourceProvider(string storePath, TimeSpan storeSavePeriod)
        {
            ISecurityToken token = Security.GetAuthenticationToken();
            m_multicastSettingsDM = new RecordableObjectMulticastSettingsDM(token);
            m_camerasDM = new CamerasDM(token);
            m_store = new ObjectStore<MediaSourceId, MediaSource>(storePath, storeSavePeriod);
            foreach (KeyValuePair<MediaSourceId, MediaSource> stored in m_store.Load())
            {
                m_mediaSources.Set(stored.Key, stored.Value);
            }
        }

        /// <summary>
        /// Raised with the sources that were added, changed or removed together.
        /// </summary>
        public event DictionaryContentChangedHandler<MediaSourceId, MediaSource> ContentChanged;

        /// <summary>
        /// Discovers a source for clients that take any transmission mode.
        /// </summary>
        /// <exception cref="ServiceException">No streaming source service serves the source.</exception>
        public MediaSource Discover(MediaSourceId mediaSourceId)
        {
            return Discover(mediaSourceId, ETransmissionMode.Unicast);
        }

        /// <summary>
        /// Discovers a source (again): its streaming config from the streaming source service of
        /// its encoder, its multicast settings from the database. Its clients must use the
        /// transmission mode the device imposes; when multicast is asked for a camera that is
        /// viewed live from another encoder than the one recorded, they must use unicast.
        /// </summary>
        /// <exception cref="ServiceException">No streaming source service serves the source.</exception>
        public MediaSource Discover(MediaSourceId mediaSourceId, ETransmissionMode requestedTransmissionMode)
        {
            if (mediaSourceId == null)
            {
                throw new ArgumentNullException("mediaSourceId");
            }
            IStreamingSource streamingSource = ServiceFactory.GetService(typeof(IStreamingSource), mediaSourceId.Value.ToString().ToUpper()) as IStreamingSource;
            if (streamingSource == null)
            {
                throw new ServiceException("No streaming source serves the media source " + mediaSourceId + ".");
            }
            StreamingConfig streamingConfig = streamingSource.GetConfig();
            MediaSourceMulticastSettingsDTO multicast = m_multicastSettingsDM.GetMulticastSettingsFromEncoderGUID(mediaSourceId.Value);
            ETransmissionMode? forcedTransmissionMode = streamingConfig.ForcedTransmissionMode;
            if (forcedTransmissionMode == null && requestedTransmissionMode == ETransmissionMode.Multicast
                && m_camerasDM.IsLiveDifferentThanRecordingForRecordingEncoder(streamingConfig.EncoderGuid))
            {
                forcedTransmissionMode = ETransmissionMode.Unicast;
            }

            eOperation operation;
            MediaSource mediaSource;
            lock (m_lock)
            {
                MediaSource known;
                operation = m_mediaSources.TryGetValue(mediaSourceId, out known) ? eOperation.Modified : eOperation.Added;
                mediaSource = new MediaSource(known == null ? EMediaSourceUsage.RecordingAndViewing : known.Usage, streamingConfig,
                                              multicast == null ? null : multicast.MulticastAddress,
                                              multicast == null ? (ushort?)null : (ushort)multicast.MulticastPort,
                                              forcedTransmissionMode, m_multicastTtl);
                m_mediaSources.Set(mediaSourceId, mediaSource);
                m_store.Set(mediaSourceId, mediaSource);
            }
            s_logger.Info(() => string.Format("Media source {0} {1}: device {2}, forced transmission mode {3}.", mediaSourceId, operation, streamingConfig.DeviceGuid, forcedTransmissionMode));
            OnContentChanged(new[] { Item(mediaSourceId, mediaSource, operation) });
            return mediaSource;
        }

        /// <summary>
        /// The known source of an id, if there is one; nothing is discovered.
        /// </summary>
        public bool TryGetValue(MediaSourceId mediaSourceId, out MediaSource mediaSource)
        {
            return m_mediaSources.TryGetValue(mediaSourceId, out mediaSource);
        }

        /// <summary>
        /// Whether the source of an id is known; nothing is discovered.
        /// </summary>
        public bool Contains(MediaSourceId mediaSourceId)
        {
            MediaSource mediaSource;
            return m_mediaSources.TryGetValue(mediaSourceId, out mediaSource);
        }

        /// <summary>
        /// The known sources of a device (one per encoder).
        /// </summary>
        public IEnumerable<MediaSourceId> GetMediaSourceIdsForDevice(Guid deviceGuid)
        {
            return m_mediaSources.Where(source => source.Value.StreamingConfig.DeviceGuid == deviceGuid).Select(source => source.Key).ToList();
        }

        /// <summary>
        /// Gives a known source a new streaming config; an unknown source stays unknown.
        /// </summary>
        public void SetStreamingConfiguration(MediaSourceId mediaSourceId, StreamingConfig streamingConfig)
        {
            if (mediaSourceId == null)
            {
                throw new ArgumentNullException("mediaSourceId");
            }
            if (streamingConfig == null)
            {
                throw new ArgumentNullException("streamingConfig");
            }
            MediaSource mediaSource;
            lock (m_lock)
            {
                if (!m_mediaSources.TryGetValue(mediaSourceId, out mediaSource))
                {
                    return;
                }
                mediaSource.StreamingConfig = streamingConfig;
                m_store.Set(mediaSourceId, mediaSource);
            }
            OnContentChanged(new[] { Item(mediaSourceId, mediaSource, eOperation.Modified) });
        }

        /// <summary>
        /// Reads the multicast settings of every known source from the database again and sends
        /// the sources on the settings read, with the time to live <paramref name="multicastTtl"/>;
        /// the changed sources are told device by device.
        /// </summary>
        public void ReloadMulticastSettings(int multicastTtl)
        {
            List<MediaSourceMulticastSettingsDTO> settings = m_multicastSettingsDM.GetAllMulticastSettings();
            Dictionary<string, MediaSourceMulticastSettingsDTO> byEncoder = new Dictionary<string, MediaSourceMulticastSettingsDTO>(StringComparer.OrdinalIgnoreCase);
            foreach (MediaSourceMulticastSettingsDTO setting in settings)
            {
                byEncoder[(setting.LiveEncoderGUID ?? setting.RecordingEncoderGUID).ToString()] = setting;
            }

            List<DictionaryContentChangedItem<MediaSourceId, MediaSource>> changed = new List<DictionaryContentChangedItem<MediaSourceId, MediaSource>>();
            lock (m_lock)
            {
                m_multicastTtl = multicastTtl;
                foreach (KeyValuePair<MediaSourceId, MediaSource> source in m_mediaSources)
                {
                    MediaSourceMulticastSettingsDTO setting;
                    IPAddress address = null;
                    ushort? port = null;
                    if (byEncoder.TryGetValue(source.Key.ToString(), out setting))
                    {
                        address = setting.MulticastAddress;
                        port = (ushort)setting.MulticastPort;
                    }
                    MediaSource mediaSource = source.Value;
                    if (!Equals(address, mediaSource.MulticastAddress) || port != mediaSource.MulticastPort || multicastTtl != mediaSource.MulticastTtl)
                    {
                        mediaSource.MulticastAddress = address;
                        mediaSource.MulticastPort = port;
                        mediaSource.MulticastTtl = multicastTtl;
                        m_store.Set(source.Key, mediaSource);
                        changed.Add(Item(source.Key, mediaSource, eOperation.Modified));
                    }
                }
            }
            foreach (IGrouping<Guid, DictionaryContentChangedItem<MediaSourceId, MediaSource>> device in changed.GroupBy(item => item.Value.StreamingConfig.DeviceGuid))
            {
                OnContentChanged(device);
            }
        }

        /// <summary>
        /// Forgets every source; they are told removed together.
        /// </summary>
        public void RemoveAll()
        {
            List<KeyValuePair<MediaSourceId, MediaSource>> removed;
            lock (m_lock)
            {
                removed = m_mediaSources.RemoveAll();
                m_store.Clear();
            }
            if (removed.Count > 0)
            {
                OnContentChanged(removed.Select(source => Item(source.Key, source.Value, eOperation.Removed)));
            }
        }

        /// <summary>
        /// Writes the store and stops it.
        /// </summary>
        public void Dispose()
        {
            m_store.Dispose();
        }

        private static DictionaryContentChangedItem<MediaSourceId, MediaSource> Item(MediaSourceId id, MediaSource source, eOperation operation)
        {
            return new DictionaryContentChangedItem<MediaSourceId, MediaSource>(id, source, operation);
        }

        private void OnContentChanged(IEnumerable<DictionaryContentChangedItem<MediaSourceId, MediaSource>> items)
        {
            DictionaryContentChangedHandler<MediaSourceId, MediaSource> handler = ContentChanged;
            if (handler != null)
            {
                handler(new DictionaryContentChangedArgs<MediaSourceId, MediaSource>(items));
            }
        }
    }
}
