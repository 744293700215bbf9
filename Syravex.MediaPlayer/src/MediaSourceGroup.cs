using System;
using System.Collections;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Several sources played as one: the first gives the video, the second (when there is one)
    /// the audio (see <see cref="Utils.Utils.GetStreamConsumer"/>). Loading loads every member;
    /// when one fails the members already loaded are unloaded and the failure is reported as
    /// <see cref="CouldntLoadAllStreamInGroup"/>. The control given to the group drives each
    /// member, and the group's times are those of its first member.
    /// </summary>
    internal class MediaSourceGroup : IMediaSource, IMediaSourceGroup, IDisposable
    {
        private readonly IMediaSource[] m_sources;
        private readonly Hashtable m_properties = new Hashtable();
        private readonly object m_syncObject = new object();
        private IMediaControl m_control;
        private MediaStatus m_status = MediaStatus.None;
        private int m_loadedCount;

        /// <summary>
        /// A group of the given (not yet loaded) sources; each member keeps its own invoker.
        /// </summary>
        public MediaSourceGroup(IMediaSource[] sources, object asyncInvoker, int videoControlId)
        {
            m_sources = sources ?? new IMediaSource[0];
            VideoControlId = videoControlId;
            ContextId = Syravex.Diagnostics.ContextIdGenerator.New;
            foreach (IMediaSource source in m_sources)
            {
                source.SourceLoaded += OnMemberLoaded;
                source.SourceException += OnMemberException;
                source.NewStreamAdded += OnMemberStreamAdded;
            }
        }

        /// <summary>The video control the group plays in.</summary>
        public int VideoControlId { get; }

        /// <summary>The member at index, or null when the group has no such member.</summary>
        public IMediaSource GetMediaSourceByIndex(int index)
        {
            return index >= 0 && index < m_sources.Length ? m_sources[index] : null;
        }

        #region IMediaSourceGroup

        /// <summary>The first (video) member.</summary>
        public IMediaSource MediaSource
        {
            get { return GetMediaSourceByIndex(0); }
        }

        #endregion

        #region IMediaSource

        public Hashtable Properties
        {
            get { return m_properties; }
        }

        public bool StillRecording
        {
            get
            {
                foreach (IMediaSource source in m_sources)
                    if (source.StillRecording)
                        return true;
                return false;
            }
        }

        public bool Seekable
        {
            get
            {
                foreach (IMediaSource source in m_sources)
                    if (!source.Seekable)
                        return false;
                return m_sources.Length > 0;
            }
        }

        public bool IsLive
        {
            get { return MediaSource?.IsLive ?? false; }
        }

        public MediaStatus Status
        {
            get { return m_status; }
        }

        public IMediaControl Control
        {
            get { return m_control; }
            set
            {
                m_control = value;
                foreach (IMediaSource source in m_sources)
                    source.Control = value;
            }
        }

        public DateTime StartTime
        {
            get { return MediaSource?.StartTime ?? DateTime.MinValue; }
        }

        public DateTime InternalPosition
        {
            get { return MediaSource?.InternalPosition ?? DateTime.MinValue; }
        }

        public DateTime EndTime
        {
            get { return MediaSource?.EndTime ?? DateTime.MinValue; }
        }

        /// <summary>The streams of every member, the first member's first.</summary>
        public ArrayList Streams
        {
            get
            {
                ArrayList streams = new ArrayList();
                foreach (IMediaSource source in m_sources)
                    streams.AddRange(source.Streams);
                return streams;
            }
        }

        public PlayerType? PlayerType
        {
            get { return MediaSource?.PlayerType; }
        }

        public string PlayerTypeDecisionReason
        {
            get { return MediaSource?.PlayerTypeDecisionReason ?? string.Empty; }
        }

        public string PlayerDecodingBy
        {
            get { return MediaSource?.PlayerDecodingBy ?? string.Empty; }
        }

        public string ApplicationMode
        {
            get { return MediaSource?.ApplicationMode ?? string.Empty; }
        }

        public uint ContextId { get; }

        /// <summary>
        /// Loads every member. The group is loaded once all of them are (at once in Sync mode,
        /// when the last reports in Async mode).
        /// </summary>
        public void Load(ExecutionMode mode)
        {
            if (m_sources.Length == 0)
                throw new MediaSourceNoStreamsException();
            lock (m_syncObject)
                m_loadedCount = 0;
            int index = 0;
            try
            {
                for (; index < m_sources.Length; index++)
                    m_sources[index].Load(mode);
            }
            catch (Exception e)
            {
                for (int i = 0; i < index; i++)
                    UnloadMember(m_sources[i], ExecutionMode.Sync);
                m_status = MediaStatus.Error;
                throw new CouldntLoadAllStreamInGroup(e);
            }
        }

        /// <summary>Unloads every member.</summary>
        public void Unload(ExecutionMode mode)
        {
            foreach (IMediaSource source in m_sources)
                UnloadMember(source, mode);
            m_status = MediaStatus.None;
            SourceUnloaded?.Invoke(this);
        }

        public event SourceLoadedDeleagte SourceLoaded;
        public event SourceUnloadedDeleagte SourceUnloaded;
        public event SourceExceptionDeleagte SourceException;
        public event NewStreamAddedDeleagte NewStreamAdded;

        #endregion

        public void Dispose()
        {
            foreach (IMediaSource source in m_sources)
            {
                source.SourceLoaded -= OnMemberLoaded;
                source.SourceException -= OnMemberException;
                source.NewStreamAdded -= OnMemberStreamAdded;
            }
            if (m_status == MediaStatus.Loaded)
                Unload(ExecutionMode.Sync);
        }

        #region Private

        private void OnMemberLoaded(IMediaSource sender)
        {
            bool all;
            lock (m_syncObject)
                all = ++m_loadedCount == m_sources.Length;
            if (all)
            {
                m_status = MediaStatus.Loaded;
                SourceLoaded?.Invoke(this);
            }
        }

        private void OnMemberException(IMediaSource sender, Exception ex)
        {
            SourceException?.Invoke(this, m_status == MediaStatus.Loaded ? ex : new CouldntLoadAllStreamInGroup(ex));
        }

        private void OnMemberStreamAdded(IMediaSource sender, IMediaStream stream)
        {
            NewStreamAdded?.Invoke(this, stream);
        }

        private static void UnloadMember(IMediaSource source, ExecutionMode mode)
        {
            if (source.Status == MediaStatus.Loaded)
                source.Unload(mode);
        }

        #endregion
    }
}
