using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Tests.Live;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Timeline.ViewModel;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.Timeline
{
    /// <summary>
    /// A player tile as the workspace hands it to the timeline: answers its properties by name and
    /// keeps the handlers added to its events, so a test raises the player's events.
    /// </summary>
    internal class PlayerTileDouble : RootServiceDouble<IPlayerTile>
    {
        public readonly Dictionary<string, Delegate> Handlers = new Dictionary<string, Delegate>();

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            string name = call.MethodName;
            if (name.StartsWith("add_") || name.StartsWith("remove_"))
            {
                string topic = name.Substring(name.IndexOf('_') + 1);
                Delegate current;
                Handlers.TryGetValue(topic, out current);
                Handlers[topic] = name.StartsWith("add_") ? Delegate.Combine(current, (Delegate)call.Args[0]) : Delegate.Remove(current, (Delegate)call.Args[0]);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
            return base.Invoke(msg);
        }

        public void RaisePlaybackStateChanged(EPlaybackState state, double rate)
        {
            Delegate handler;
            if (Handlers.TryGetValue("PlaybackStateChanged", out handler) && handler != null)
                handler.DynamicInvoke(Service, new PlaybackStateChangedEventArgs(state, rate));
        }
    }

    /// <summary>Keeps the timeline's requests to switch a tile to recorded video.</summary>
    public class SwitchToRecordedRecorder
    {
        public readonly List<RecordedEventArgs> Requests = new List<RecordedEventArgs>();

        [EventSubscription("SwitchToRecorded")]
        public void OnSwitchToRecorded(object sender, RecordedEventArgs e)
        {
            Requests.Add(e);
        }
    }

    /// <summary>
    /// The timeline's view model in the root WorkItem, as the timeline controller adds it, with the
    /// root services the shell registers: the selected tile reaches it through
    /// SeletectedTileChangedEvent and the player's playback events drive what it holds.
    /// </summary>
    public class TimelineViewModelTests
    {
        private static readonly DateTime Start = new DateTime(2026, 3, 2, 10, 0, 0, DateTimeKind.Utc);

        private readonly WorkItem m_Root = new WorkItem();
        private readonly RootServiceDouble<IAuthorizationManagerService> m_Authorization = new RootServiceDouble<IAuthorizationManagerService>();
        private readonly TimeLineViewModel m_Model;

        public TimelineViewModelTests()
        {
            RootServiceDouble<ISitesManagerService> sites = new RootServiceDouble<ISitesManagerService>();
            RootServiceDouble<IPropertyService> properties = new RootServiceDouble<IPropertyService>();
            m_Root.Services.Add<ILoggerService>(new LoggerService());
            m_Root.Services.Add<ISitesManagerService>(sites.Service);
            m_Root.Services.Add<IPropertyService>(properties.Service);
            m_Root.Services.Add<IDateTimeManagerService>(new DateTimeManagerService(sites.Service, properties.Service));
            m_Root.Services.Add<IAuthorizationManagerService>(m_Authorization.Service);
            m_Root.Services.Add<IPlayerSynchronizationManagerService>(new RootServiceDouble<IPlayerSynchronizationManagerService>().Service);
            ReviewHelper.Instance.WorkItem = m_Root;
            m_Model = m_Root.Items.AddNew<TimeLineViewModel>("TimeLineViewModel");
        }

        private PlayerTileDouble SelectTile(ContentType mode, EPlaybackState state, double rate, DateTime frame)
        {
            IReviewCamera camera = new RootServiceDouble<IReviewCamera>().Service;
            PlayerTileDouble tile = new PlayerTileDouble();
            tile.Answers["PlayingItem"] = mode == ContentType.Live
                ? (IReviewMediaContent)new ReviewLiveMediaContent(camera)
                : new ReviewRecordedMediaContent(camera, Start, Start.AddMinutes(10), frame, false);
            tile.Answers["PlayMode"] = mode;
            tile.Answers["IsOpened"] = true;
            tile.Answers["PlaybackState"] = (ReviewPlaybackStates)state;
            tile.Answers["Rate"] = rate;
            tile.Answers["CurrentFrameTime"] = frame;
            tile.Answers["TimeZoneMode"] = ReviewTimeZoneMode.Workstation;
            tile.Answers["SyncGroupName"] = string.Empty;
            if (mode == ContentType.Recorded)
            {
                tile.Answers["StartTime"] = Start;
                tile.Answers["EndTime"] = Start.AddMinutes(10);
            }
            Fire(tile.Service);
            return tile;
        }

        private void Fire(IPlayerTile tile)
        {
            m_Root.EventTopics["SeletectedTileChangedEvent"].Fire(this, new SelectedTileChangedEventArgs(null, tile), m_Root, PublicationScope.Global);
        }

        /// <summary>
        /// A recorded tile: the timeline shows its camera and range, and its buttons follow the
        /// player's state and rate (Pause only while playing at normal speed, steps only while
        /// paused); the play/pause button drives the player; a tile no longer selected leaves the
        /// timeline empty and its events unheard.
        /// </summary>
        [Fact]
        public void RecordedTileRangeAndButtonsFollowThePlayersPlaybackEvents()
        {
            PlayerTileDouble tile = SelectTile(ContentType.Recorded, EPlaybackState.Play, 1.0, Start.AddMinutes(2));

            Assert.Null(m_Model.Message);
            Assert.Single(m_Model.Groups);
            Assert.Same(m_Model.SelectedCamera, m_Model.Groups[0].Camera);
            Assert.Equal(new DateTimeRange(Start.ToLocalTime(), Start.AddMinutes(10).ToLocalTime()), m_Model.VisibleRange);
            Assert.Equal(Start.AddMinutes(2).ToLocalTime(), m_Model.Position);
            Assert.True(m_Model.PlayPauseCommandState);
            Assert.True(m_Model.FFCommand.CanExecute(null));
            Assert.False(m_Model.StepForwardCommand.CanExecute(null));

            tile.RaisePlaybackStateChanged(EPlaybackState.Pause, 1.0);
            Assert.False(m_Model.PlayPauseCommandState);
            Assert.True(m_Model.PlayPauseEnabled);
            Assert.True(m_Model.StepForwardCommand.CanExecute(null));
            Assert.True(m_Model.StepBackwardCommand.CanExecute(null));
            Assert.False(m_Model.FFCommand.CanExecute(null));

            tile.RaisePlaybackStateChanged(EPlaybackState.Play, 4.0);
            Assert.False(m_Model.PlayPauseCommandState);
            Assert.True(m_Model.FFCommand.CanExecute(null));
            Assert.False(m_Model.StepForwardCommand.CanExecute(null));

            m_Model.PlayPauseCommand.Execute(null);
            Assert.Contains("TogglePlay()", tile.Calls);

            Fire(null);
            Assert.Equal("no tile selected", m_Model.Message);
            Assert.Empty(m_Model.Groups);
            Assert.False(m_Model.PlayPauseEnabled);
            Assert.Null(tile.Handlers["PlaybackStateChanged"]);
        }

        /// <summary>
        /// A live tile: a five-minute window with a quarter of it ahead of the live frame, only
        /// Pause offered (with the recorded video privilege); when the live stream stops, the
        /// timeline asks for the same window in recorded video, paused at the last live frame.
        /// </summary>
        [Fact]
        public void LiveTileThatStopsSwitchesToRecordedPausedAtItsLastFrame()
        {
            m_Authorization.Answers["HasPrivilegePermissions"] = true;
            SwitchToRecordedRecorder recorder = m_Root.Items.AddNew<SwitchToRecordedRecorder>();
            DateTime frame = DateTime.UtcNow.AddSeconds(-2);
            PlayerTileDouble tile = SelectTile(ContentType.Live, EPlaybackState.Play, 1.0, frame);

            DateTime local = frame.ToLocalTime();
            Assert.Equal(new DateTimeRange(local.AddSeconds(-225), local.AddSeconds(75)), m_Model.VisibleRange);
            Assert.True(m_Model.PlayPauseEnabled);
            Assert.True(m_Model.PlayPauseCommandState);
            Assert.False(m_Model.PlayLiveCommand.CanExecute(null));
            Assert.False(m_Model.FFCommand.CanExecute(null));

            tile.RaisePlaybackStateChanged(EPlaybackState.Stop, 1.0);

            RecordedEventArgs request = Assert.Single(recorder.Requests);
            Assert.Same(tile.Service, request.Player);
            Assert.True(request.PauseOnOpen);
            Assert.Equal(frame, request.SeekTime);
            Assert.Equal(frame.AddSeconds(-225), request.StartTime);
            Assert.Equal(frame.AddSeconds(75), request.EndTime);
        }
    }
}
