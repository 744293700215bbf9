/*
 * Adapts a DirectShow media graph, reached through a MediaFrameworkDirectShowgraphService, to the
 * player-control interface. It covers transport commands (play, pause, stop, frame seek, frame
 * step), the rate and position properties, and the mapping from the graph's filter state to
 * VMPControlState. Members that touch the graph first check that the graph service and its graph
 * exist and that the service is not destroyed; otherwise they return a neutral value (0, false,
 * the input or the current State). The class keeps two values of its own: State, the last
 * commanded control state consulted by StreamAdded and FireCompleted, and ReferenceTime, the
 * relative-position anchor StreamPosition measures from. Transport changes are passed on to a
 * post-processor filter through UpdateUserPlayState.
 */
using System;
using System.Security;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.Automation;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.MediaPlayer.Utils;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.DirectShow;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    public class MediaFrameworkDirectShowControlService : IMediaFrameworkPlayerControlService
    {
        #region Members
        /// <summary>
        /// DirectShow event code that FireCompleted posts to the graph through Notify, with both
        /// event parameters set to zero.
        /// </summary>
        private const int EcStepComplete = 0x24;
        /// <summary>
        /// Supplies the graph, its lock, the destroyed flag, the property name and the control ID;
        /// may be null, in which case each guarded member returns its default without touching a
        /// graph.
        /// </summary>
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        #endregion

        #region Ctor
        /// <summary>
        /// Starts in Stopped and takes a fresh ContextId so this instance's log entries can be
        /// correlated; graphService is stored as given, null included.
        /// </summary>
        public MediaFrameworkDirectShowControlService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
            State = VMPControlState.Stopped;
            ContextId = Syravex.Diagnostics.ContextIdGenerator.New;
        }

        #endregion

        #region IPlayerControlService Members

        /// <summary>
        /// Tracked here rather than read from the graph: Play sets Playing and Stop sets Stopping,
        /// then Stopped. ConvertInternalStateToState gives the graph's live state.
        /// </summary>
        public VMPControlState State { get; set; }

        public long Position
        {
            get
            {
                if (m_graphService == null || IsDestroyed)
                    return 0;
                if (DsGraph != null)
                    return DsGraph.Position;
                return 0;
            }
            set
            {
                EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_Position, VideoControlId, ContextId,
                                   String.Format("MediaFrameworkDirectShowControlService.Position --> {0} position={1}", PropertyName, value));
                if (m_graphService == null || IsDestroyed)
                    return;
                // DsGraph is read again inside the lock shared with the graph service, so the
                // write goes to whichever graph is current while the lock is held.
                lock (DsGraphLock)
                {
                    if (DsGraph == null)
                        return;
                    DsGraph.Position = value;
                }
                // Stores the new position, converted to relative time, as ReferenceTime;
                // StreamPosition measures elapsed stream time from this anchor.
                ConvertAbsolutePositionToRelativePosition(value);
            }
        }

        public double Rate
        {
            get
            {
                if (m_graphService == null || IsDestroyed)
                    return 0;
                if (DsGraph != null)
                {
                    return DsGraph.Rate;
                }

                return 0;
            }

            set
            {
                EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_Rate, VideoControlId, ContextId,
                                   String.Format("MediaFrameworkDirectShowControlService.Rate --> {0} Set Rate: {1}", PropertyName, value));
                if (m_graphService == null || IsDestroyed)
                    return;
                lock (DsGraphLock)
                {
                    if (DsGraph == null)
                        return;
                    DsGraph.Rate = value;
                }
            }
        }

        /// <summary>
        /// Effective rate reported by the graph; StreamPosition divides elapsed relative time by
        /// this value.
        /// </summary>
        public double RealRate
        {
            get
            {
                if (m_graphService == null || IsDestroyed)
                    return 0;
                if (DsGraph != null) return DsGraph.RealRate;

                return 0;
            }
        }

        public bool DisableCorrectRate
        {
            get
            {
                if (m_graphService == null || IsDestroyed)
                    return false;
                if (DsGraph != null)
                {
                    return DsGraph.DisableCorrectRate;
                }

                return false;
            }

            set
            {
                EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_DisableCorrectRate, VideoControlId, ContextId,
                                   String.Format("MediaFrameworkDirectShowControlService.DisableCorrectRate --> {0} Set DisableCorrectRate: {1}", PropertyName, value));
                if (m_graphService == null || IsDestroyed)
                    return;
                lock (DsGraphLock)
                {
                    if (DsGraph == null)
                        return;
                    DsGraph.DisableCorrectRate = value;
                }
            }
        }

        public bool Seekable
        {
            get
            {
                if (m_graphService == null || IsDestroyed)
                    return false;
                if (DsGraph != null) return DsGraph.Seekable;

                return false;
            }
        }

        /// <summary>
        /// Relative-position anchor set by the Position setter and
        /// ConvertAbsolutePositionToRelativePosition, and reset to 0 by Stop.
        /// </summary>
        public long ReferenceTime { get; private set; }

        public bool IsIntermediateStateTransitionEnabled
        {
           
            get
            {
                return true;
            }
            
        }

        /// <summary>
        /// Gets the unique ID for this service instance; this ID will be enumerated in all method call signatures
        /// for easier correlation between logs
        /// </summary>
        public uint ContextId { get; }

        public void Play(long time)
        {
            if (m_graphService == null || DsGraph == null || IsDestroyed)
                return;
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_Play, VideoControlId, ContextId,
                               String.Format("MediaFrameworkDirectShowControlService.Play --> {0} time: {1}", PropertyName, time));
            // Called immediately before each native transport command in Play, Pause and Seek.
            AutomationTransaction.PropagateTransactionIdToNative();
            DsGraph.Play(time);
            // State becomes Playing only after DsGraph.Play returns; if Play throws, State and the
            // post-processor keep their previous values.
            State = VMPControlState.Playing;
            UpdateUserPlayState(UserPlayState.NormalPlaySpeed);
        }

        public void Pause()
        {
            EtwLogger.EtwInfo((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_Pause, VideoControlId, ContextId,
                              @"MediaFrameworkDirectShowControlService.Pause --> " + PropertyName + @" Pause");
            if (m_graphService == null || DsGraph == null || IsDestroyed)
                return;
            AutomationTransaction.PropagateTransactionIdToNative();
            DsGraph.Pause();
            UpdateUserPlayState(UserPlayState.StillFrame);
        }

        public void Stop()
        {
            try
            {
                // This return leaves the whole method, so with no graph the Stopped state, the
                // post-processor update and the ReferenceTime reset after the catch do not run.
                if (m_graphService == null || DsGraph == null || IsDestroyed)
                    return;
                EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_Stop, VideoControlId, ContextId,
                                   @"MediaFrameworkDirectShowControlService.Stop --> " + PropertyName);
                // Stopping is visible while the graph stops; the lines after the catch then set
                // Stopped whether or not DsGraph.Stop threw.
                State = VMPControlState.Stopping;
                DsGraph.Stop();
            }
            catch (Exception e)
            {
                m_logger.Warn(" MediaFrameworkDirectShowControlService.Stop. m_graph.Stop() threw an exception: {0}" + e);
            }
            State = VMPControlState.Stopped;
            UpdateUserPlayState(UserPlayState.Stopped);
            ReferenceTime = 0;
        }

        public void Seek(int frames)
        {
            if (m_graphService == null || DsGraph == null || IsDestroyed)
                return;
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_Seek, VideoControlId, ContextId,
                               String.Format("MediaFrameworkDirectShowControlService.Seek --> {0} frames: {1}", PropertyName, frames));
            AutomationTransaction.PropagateTransactionIdToNative();
            // The post-processor is switched to normal speed before the frame seek is issued, so
            // it is updated even if the seek throws.
            UpdateUserPlayState(UserPlayState.NormalPlaySpeed);
            DsGraph.SeekVideoFrames(frames);
        }

        public bool CanSeek(int frames)
        {
            if (m_graphService == null || IsDestroyed)
                return false;
            if (DsGraph != null)
                return DsGraph.CanSeekVideoFrames(frames);

            return false;
        }

        public int Step(int frames)
        {
            if (m_graphService == null || DsGraph == null || IsDestroyed)
                return 0;
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_Step, VideoControlId, ContextId,
                                   String.Format("MediaFrameworkDirectShowControlService.Step --> {0} frames: {1}", PropertyName, frames));
            
            // Resolved through the graph service's plugin lookup; default(T), which is null for
            // this interface, when there is no graph service.
            IVideoFrameStep idsStep = GetPlugin<IVideoFrameStep>();
                    
            // CanStep returning 0 (S_OK) means a one-frame step is possible; only then is Step
            // called and its result returned. A missing plugin or any other CanStep result returns
            // 0.
            if (idsStep != null && idsStep.CanStep(1, null) == 0)
            {
                m_logger.Info("Attempting to step 1 frame.");
                return idsStep.Step(1, null);
            }
            m_logger.Info("Cannot step any further. ");
            return 0;
        }

        public bool CanPlayReverse()
        {
            if (m_graphService == null || IsDestroyed)
                return false;
            if (DsGraph != null)
                return DsGraph.CanPlayReverse();

            return false;
        }

        public void StreamAdded(long playTime)
        {
            if (m_graphService == null || DsGraph == null || IsDestroyed)
                return;
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_StreamAdded, VideoControlId, ContextId,
                               @"MediaFrameworkDirectShowControlService. StreamAdded--> " + PropertyName);
            // Re-applies the commanded state after a stream is added: the playing states restart
            // at playTime, the paused states pause again, and Stopped or Stopping leave the graph
            // untouched.
            if (State == VMPControlState.Playing || State == VMPControlState.PlayPaused)
                DsGraph.Play(playTime);
            if (State == VMPControlState.Paused || State == VMPControlState.PausePlayed)
                DsGraph.Pause();
        }

        public long StreamPosition(long externalTime)
        {
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_StreamPosition, VideoControlId, ContextId,
                               @"MediaFrameworkDirectShowControlService.StreamPosition --> " + PropertyName + @"  ");
            if (m_graphService == null || DsGraph == null || IsDestroyed)
                return 0;
            // The external time is converted to relative position without updating ReferenceTime,
            // unlike the service's own ConvertAbsolutePositionToRelativePosition.
            long position = DsGraph.ConvertAbsolutePositionToRelativePosition(externalTime);
            long delta = position - ReferenceTime;
            // A zero rate returns 0 rather than dividing by zero.
            if (DsGraph.RealRate == 0)
                return 0;
            // Elapsed relative time is scaled to stream time, truncated toward zero: position
            // 5,000,000 with ReferenceTime 1,000,000 and RealRate 2.0 gives 4,000,000 / 2.0 =
            // 2,000,000.
            delta = (long)(delta / DsGraph.RealRate);
            return delta;
        }

        /// <summary>
        /// Force divice to complete
        /// </summary>
        public void FireCompleted()
        {
            if (m_graphService == null || IsDestroyed)
                return;
            // Fires only when the graph reports a plain running state while the service still
            // holds a paused state. An intermediate graph state maps to PlayPaused or PausePlayed,
            // not Playing, so it never triggers the event.
            if ((ConvertInternalStateToState() == VMPControlState.Playing) && ((State == VMPControlState.Paused) || (State == VMPControlState.PausePlayed)))
            {
                DsGraph?.Notify(EcStepComplete, 0, 0);
            }
        }

        #endregion

        #region Private Methods
        public VMPControlState ConvertInternalStateToState()
        {
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_ConvertInternalStateToState, VideoControlId, ContextId,
                               @"MediaFrameworkDirectShowControlService.ConvertInternalStateToState --> " + PropertyName);
            // Without a live graph the tracked State is returned unchanged.
            if (m_graphService == null || DsGraph == null || IsDestroyed)
                return State;
            VMPControlState state;
            try
            {
                FilterState graphState = DsGraph.State;
                m_logger.Debug("GetState={0}", graphState);
                // Bit 0x1000 marks an intermediate transition; the mapping then comes from the
                // tracked State instead of the graph. For example, a graph state with that bit set
                // while State is Playing yields PlayPaused.
                if (((int)graphState & 0x1000) == 0x1000)
                {
                    
                    m_logger.Info(@"State_Intermidiate is the graph state");
                    switch (State)
                    {
                        case VMPControlState.Paused:
                            state = VMPControlState.PausePlayed;
                            break;
                            
                        case VMPControlState.Playing:
                            state = VMPControlState.PlayPaused;
                            break;
                            
                        default:
                            state = State;
                            break;
                            
                    }
                }
                else
                {
                    // Only the low four bits are compared with the FilterState values, so any
                    // other flag bits are ignored.
                    switch ((FilterState)((int)graphState & 0x0F))
                    {
                        case FilterState.State_Stopped:
                            state = VMPControlState.Stopped;
                            break;
                        case FilterState.State_Paused:
                            state = VMPControlState.Paused;
                            break;
                        case FilterState.State_Running:
                            state = VMPControlState.Playing;
                            break;
                        // An unrecognised value is logged and the tracked State is kept.
                        default:
                            m_logger.Warn("Undefined graph state {0}", ((FilterState)((int)graphState & 0x0F)).ToString());
                            state = State;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading the graph state falls back to the tracked State, so
                // callers always receive a value.
                m_logger.Warn(@"Get State failed!!! {0}", e);
                state = State;
            }
            return state;
        }

      
          

        public long ConvertAbsolutePositionToRelativePosition(long position)
        {
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_ConvertAbsolutePositionToRelativePosition, VideoControlId, ContextId,
                               String.Format(@"MediaFrameworkDirectShowControlService.ConvertAbsolutePositionToRelativePosition --> {0} position: {1}", PropertyName, position));
            // With no graph, the last stored ReferenceTime is returned and left unchanged;
            // otherwise the graph's conversion becomes the new ReferenceTime.
            if ((m_graphService == null) || (DsGraph == null) || IsDestroyed)
                return ReferenceTime;
            ReferenceTime = DsGraph.ConvertAbsolutePositionToRelativePosition(position);
            return ReferenceTime;
        }

        public long ConvertRelativePositionToAbsolutePosition(long position)
        {
            EtwLogger.EtwDebug((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_ConvertRelativePositionToAbsolutePosition, VideoControlId, ContextId,
                               @"MediaFrameworkDirectShowControlService.ConvertRelativePositionToAbsolutePosition --> " + PropertyName);
            // With no graph, the input is returned as is.
            if ((m_graphService == null) || (DsGraph == null) || IsDestroyed)
                return position;
            return DsGraph.ConvertRelativePositionToAbsolutePosition(position);
        }

        public void UpdateUserPlayState(UserPlayState state)
        {
            if ((m_graphService == null) || (DsGraph == null) || IsDestroyed)
                return;
            IVMSVideoPostProcessor postProcessor = null;

            // Errors from finding or calling the post-processor are logged and swallowed, so a
            // failing post-processor never stops a transport command.
            try
            {
                //Find the PostProcessor Filter
                postProcessor = DsGraph.FindInterface<IVMSVideoPostProcessor>();

                if (postProcessor != null)
                    postProcessor.UpdateUserPlayState(state);
            }
            catch (Exception e)
            {
                m_logger.Warn("Update User State {0} - Failed. {1}", state, e);
            }
            finally
            {
                // Releases the COM reference obtained from FindInterface even when
                // UpdateUserPlayState threw; the release result is logged with this object's hash
                // code as context.
                if (postProcessor != null)
                {
                    int result = Syravex.DirectShow.DsUtils.ReleaseCom(postProcessor);
                    EtwLogger.EtwLogVerbose((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowControlService_UpdateUserPlayState, VideoControlId, (uint)GetHashCode(), result);
                }
            }
        }

        /// <summary>
        /// Returns default(T) when there is no graph service, so callers must null-check.
        /// </summary>
        private T GetPlugin<T>()
        {
            if (m_graphService != null)
                return m_graphService.GetPlugin<T>();
            return default(T);
        }

        /// <summary>
        /// Null when there is no graph service; callers read it more than once, so each guard
        /// rechecks it.
        /// </summary>
        private Utils.MediaPlayerGraph DsGraph
        {
            get
            {
                return m_graphService?.DsGraph;
            }
        }

        private Object DsGraphLock
        {
            get
            {
                return m_graphService?.m_graphLock;
            }
        }

        private bool IsDestroyed
        {
            get
            {
                // Reports false when there is no graph service; the guards check m_graphService
                // separately for that case.
                return m_graphService?.IsDestroyed ?? false;
            }
        }

        internal string PropertyName
        {
            get
            {
                // Empty string when there is no graph service, so log messages still format.
                return m_graphService?.PropertyName ?? string.Empty;
            }
        }

        public int VideoControlId
        {
            get
            {
                // 0 when there is no graph service; passed to each ETW call along with ContextId.
                return m_graphService?.VideoControlId ?? 0;
            }
        }
        #endregion Private methods
    }
}
