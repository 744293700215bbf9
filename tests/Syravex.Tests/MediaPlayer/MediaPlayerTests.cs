/*
 * Drives the media player library end to end with a fake native source instead of real media.
 * Sources are built by the factory from creation data, loaded synchronously, attached to a
 * SyncMediaControl, and moved through play, pause, stop, seek and completion. Tours hold several
 * items and swap the current source once an item's dwell time runs out. Every test detaches the
 * control before unloading the source and disposing the control. The Media Foundation fallback
 * test turns the process-wide IsAvailable switch off and restores it in finally.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Syravex.Logging;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer;
using Syravex.MediaPlayer.Exceptions;
using SyravexMediaFoundationCommon;
using Xunit;

namespace Syravex.Tests.MediaPlayer
{
    /// <summary>
    /// The player's jobs: a source opened and moved through play, pause and stop by the control's
    /// state machine; a live source refusing pause; a tour moving to its next item; a source that
    /// asks for Media Foundation played on its player, or on DirectShow where the platform is
    /// missing. (One class, as the Media Foundation platform switch is shared.)
    /// </summary>
    public class MediaPlayerTests
    {
        /// <summary>A native source of one stream: recorded (one minute, seekable) or live.</summary>
        private sealed class NativeSource : IVMSMediaSourceCreationData, IVMSMediaSourceInitiator, IVMSMediaSource
        {
            /// <summary>
            /// Drives IsLive, Seekable and Pausable together: a live source is neither seekable nor
            /// pausable.
            /// </summary>
            private readonly bool m_live;
            /// <summary>
            /// Length in ticks, used both as Duration and as the span between MetaData's start and
            /// end.
            /// </summary>
            private readonly TimeSpan m_duration;

            public NativeSource(bool live)
                : this(live, TimeSpan.FromMinutes(1))
            {
            }

            public NativeSource(bool live, TimeSpan duration)
            {
                m_live = live;
                m_duration = duration;
            }

            public IVMSPropertySet PropertiesSet { get { return null; } }
            /// <summary>
            /// Init returns the same object, so one instance serves as creation data, initiator and
            /// source at once.
            /// </summary>
            public IVMSMediaSource Init(IVMSMediaSourceCreationData pCreationData) { return this; }
            public VmsMediaFrameworkType MediaFrameworkType { get; set; }
            public string MediaFrameworkTypeDecisionReason { get; set; }
            public string ApplicationMode { get; set; }

            public SMediaSourceMetaData MetaData
            {
                get
                {
                    // File time counts 100 ns ticks, the same unit as TimeSpan ticks, so adding
                    // m_duration.Ticks gives the end; with the default minute the end lies
                    // 600,000,000 ticks after the start.
                    long start = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToFileTimeUtc();
                    return new SMediaSourceMetaData { tStartTime = start, tEndTime = start + m_duration.Ticks };
                }
            }

            public IVMSMediaFormat get_StreamFormat(uint StreamIndex) { return null; }
            public uint Streams { get { return 1; } }
            public long Duration { get { return m_duration.Ticks; } }
            public bool IsLive { get { return m_live; } }
            public bool Seekable { get { return !m_live; } }
            public bool Pausable { get { return !m_live; } }
            public IVMSPropertySet get_StreamPropertySet(uint StreamIndex) { return null; }
        }

        /// <summary>
        /// Builds a one-stream source from a fresh fake and loads it synchronously, so it comes
        /// back Loaded; the caller must unload it.
        /// </summary>
        private static IMediaSource OpenSource(bool live)
        {
            IMediaSource source = MediaSourceFactory.CreateMediaSource(new MediaSourceCreationData(new NativeSource(live), 1), null, 1);
            source.Load(ExecutionMode.Sync);
            return source;
        }

        [Fact]
        public void RecordedSourcePlaysPausesAndStopsThroughTheControl()
        {
            IMediaSource source = OpenSource(false);
            Assert.Equal(MediaStatus.Loaded, source.Status);
            SyncMediaControl control = new SyncMediaControl(1);
            try
            {
                // Setting Control registers the source with the control; the finally block sets it
                // back to null before Unload.
                source.Control = control;
                Assert.Contains(source, control.MediaSources.ToArray());

                control.Play();
                Assert.Equal(VMPControlState.Started, control.State);
                control.Pause();
                Assert.Equal(VMPControlState.Paused, control.State);
                control.Stop();
                Assert.Equal(VMPControlState.Stopped, control.State);
            }
            finally
            {
                source.Control = null;
                source.Unload(ExecutionMode.Sync);
                control.Dispose();
            }
        }

        [Fact]
        public void LiveSourceCannotBePausedAndKeepsPlaying()
        {
            IMediaSource source = OpenSource(true);
            SyncMediaControl control = new SyncMediaControl(1);
            try
            {
                source.Control = control;
                control.Play();
                // The refused pause leaves the state machine where it was, still Started.
                Assert.Throws<CannotPauseLiveStreams>(() => control.Pause());
                Assert.Equal(VMPControlState.Started, control.State);
            }
            finally
            {
                source.Control = null;
                source.Unload(ExecutionMode.Sync);
                control.Dispose();
            }
        }

        [Fact]
        public void DisposingALoadedSourceUnloadsIt()
        {
            // Disposing through IDisposable must leave Status at None, the same as an explicit
            // Unload.
            IMediaSource source = OpenSource(false);
            ((IDisposable)source).Dispose();
            Assert.Equal(MediaStatus.None, source.Status);
        }

        [Fact]
        public void TourMovesToItsNextItemAfterTheDwellTime()
        {
            // Each tour item builds its source from the first creation data it holds; the user
            // argument is not used.
            CreateMediaSourceDelgate create = (data, user) => MediaSourceFactory.CreateMediaSource(data[0], null, 1);
            TourMediaSourceItem[] items =
            {
                new TourMediaSourceItem(new[] { new MediaSourceCreationData(new NativeSource(false), 1) }, create, "first", TimeSpan.FromMilliseconds(200)),
                new TourMediaSourceItem(new[] { new MediaSourceCreationData(new NativeSource(false), 1) }, create, "second", TimeSpan.FromMinutes(1)),
            };
            IMediaSource tour = TourMediaSourceFactory.CreateTourMediaSource(items, null, ExecutionMode.Sync, 1);
            try
            {
                tour.Load(ExecutionMode.Sync);
                IMediaSource first = ((ITourMediaSource)tour).MediaSource;
                Assert.NotNull(first);

                Stopwatch waited = Stopwatch.StartNew();
                IMediaSource shown = first;
                // Polls every 20 ms for up to 5 s until the tour reports a different source; null
                // counts as a switch still in progress.
                while ((shown == first || shown == null) && waited.Elapsed < TimeSpan.FromSeconds(5))
                {
                    Thread.Sleep(20);
                    shown = ((ITourMediaSource)tour).MediaSource;
                }
                Assert.NotNull(shown);
                Assert.NotSame(first, shown);
                // The replaced source has been unloaded to None while the new one is Loaded.
                Assert.Equal(MediaStatus.None, first.Status);
                Assert.Equal(MediaStatus.Loaded, shown.Status);
            }
            finally
            {
                tour.Unload(ExecutionMode.Sync);
            }
        }

        [Fact]
        public void TourPausedTwiceKeepsTheRestOfItsDwellTime()
        {
            CreateMediaSourceDelgate create = (data, user) => MediaSourceFactory.CreateMediaSource(data[0], null, 1);
            TourMediaSourceItem[] items =
            {
                new TourMediaSourceItem(new[] { new MediaSourceCreationData(new NativeSource(false), 1) }, create, "first", TimeSpan.FromSeconds(1)),
                new TourMediaSourceItem(new[] { new MediaSourceCreationData(new NativeSource(false), 1) }, create, "second", TimeSpan.FromMinutes(1)),
            };
            IMediaSource tour = TourMediaSourceFactory.CreateTourMediaSource(items, null, ExecutionMode.Sync, 1);
            try
            {
                tour.Load(ExecutionMode.Sync);
                ITourMediaSource control = (ITourMediaSource)tour;
                IMediaSource first = control.MediaSource;
                // Paused right away, then 1.5 s pass, longer than the 1 s dwell. If resuming or
                // the second pause lost the remaining time, the tour would have moved on by the
                // check 300 ms later.
                control.Pause();
                Thread.Sleep(1500);
                control.Resume();
                control.Pause();
                control.Resume();

                Thread.Sleep(300);
                Assert.Same(first, control.MediaSource);
            }
            finally
            {
                tour.Unload(ExecutionMode.Sync);
            }
        }

        [Fact]
        public void MediaFoundationSourcePlaysPausesSeeksAndEndsOnItsPlayer()
        {
            // The 800 ms duration keeps the wait for the end short, and asking for Media
            // Foundation makes Load choose the MF player while the platform is available.
            NativeSource native = new NativeSource(false, TimeSpan.FromMilliseconds(800)) { MediaFrameworkType = VmsMediaFrameworkType.MediaFoundation };
            IMediaSource source = MediaSourceFactory.CreateMediaSource(new MediaSourceCreationData(native, 1), null, 1);
            SyncMediaControl control = new SyncMediaControl(1);
            ManualResetEvent completed = new ManualResetEvent(false);
            // Completed is set when playback reaches the end, so the test can wait on the event
            // instead of polling.
            control.Completed += (sender, ms) => completed.Set();
            try
            {
                source.Load(ExecutionMode.Sync);
                Assert.Equal(PlayerType.MF, source.PlayerType);
                InternalMediaSource ims = (InternalMediaSource)source;
                // The MF player control service keeps its own state, which reads Playing where the
                // SyncMediaControl reads Started.
                var player = ims.MediaFrameworkServiceProvider.PlayerControlService;
                source.Control = control;

                control.Play();
                Assert.Equal(VMPControlState.Playing, player.State);
                control.Pause();
                Assert.Equal(VMPControlState.Paused, player.State);

                // Seeks 600 ms into the 800 ms source, leaving about 200 ms of playback before
                // completion.
                DateTime target = source.StartTime + TimeSpan.FromMilliseconds(600);
                control.Position = target;
                Assert.Equal(target, ims.Position);

                control.Play();
                Assert.True(completed.WaitOne(TimeSpan.FromSeconds(5)));
                Assert.True(ims.IsCompleted);
                // On completion the position sits exactly at EndTime, StartTime plus 800 ms.
                Assert.Equal(source.EndTime, ims.Position);
            }
            finally
            {
                source.Control = null;
                source.Unload(ExecutionMode.Sync);
                control.Dispose();
            }
        }

        [Fact]
        public void MediaFoundationAskedForWithoutThePlatformPlaysOnDirectShow()
        {
            NativeSource native = new NativeSource(false) { MediaFrameworkType = VmsMediaFrameworkType.MediaFoundation };
            IMediaSource source = MediaSourceFactory.CreateMediaSource(new MediaSourceCreationData(native, 1), null, 1);
            SyncMediaControl control = new SyncMediaControl(1);
            // Switched off after creation but before Load, because Load picks the player type; it
            // then falls back to DirectShow and rewrites the native source's requested framework.
            MediaFoundationPlatform.IsAvailable = false;
            try
            {
                source.Load(ExecutionMode.Sync);
                Assert.Equal(PlayerType.DS, source.PlayerType);
                Assert.Equal(VmsMediaFrameworkType.DirectShow, native.MediaFrameworkType);
                Assert.Equal("MF not installed", source.PlayerTypeDecisionReason);

                source.Control = control;
                control.Play();
                Assert.Equal(VMPControlState.Started, control.State);
            }
            finally
            {
                // Restored first in finally, so a failing unload or dispose cannot leave the
                // shared switch off for later tests.
                MediaFoundationPlatform.IsAvailable = true;
                source.Control = null;
                source.Unload(ExecutionMode.Sync);
                control.Dispose();
            }
        }

        [Fact]
        public void PlainLogMessageWithBracesIsWrittenWithoutFormatting()
        {
            // The DirectShow control's Stop logs a failed graph stop as one plain string holding
            // "{0}" and the exception's text; the log call must not throw out of Stop's catch.
            ExtendedLogWrapper log = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
            // Warn must be enabled, or the message path under test would never run.
            Assert.True(log.IsWarnEnabled);
            // One concatenated string carries a literal {0} and braces from the exception text;
            // with no arguments it must be logged as is, not parsed as a format string.
            Assert.Null(Record.Exception(() => log.Warn(" MediaFrameworkDirectShowControlService.Stop. m_graph.Stop() threw an exception: {0}" + new InvalidOperationException("graph {stop}"))));
        }
    }
}
