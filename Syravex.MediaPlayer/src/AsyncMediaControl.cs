using System;
using System.Collections;
using System.Diagnostics;

using Syravex.Logging;
using Syravex.Diagnostics;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.Utils;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Marks a queued async method whose first parameter is a stop condition that is reset
    /// when the queued call is dropped.
    /// </summary>
	internal class MethodCancellationAttribute : Attribute
	{
        public MethodCancellationAttribute()
		{
		}
	}
	/// <summary>
    /// Converts an SyncMediaControl to an Asynchronous MediaControl.
    /// </summary>
	public sealed class AsyncMediaControl : SyncMediaControl, IAsyncInvokerCallback
    {
        /// <summary>
        /// This is always true here, so the setters always pass m_abortOperation and never null.
        /// </summary>
        protected static readonly bool s_bAbortable = true;
        private ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_AsyncMediaControl", string.Empty);
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="videoControlId"></param>
        public AsyncMediaControl(int videoControlId)
            : this(new StopCondition(videoControlId), videoControlId)
        {
        }

        private AsyncInvoker m_AsyncInvoker = null;
        private bool m_bAddMediaSourceSynchronously = false;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="abortCondition"></param>
        /// <param name="videoControlId"></param>
        public AsyncMediaControl(StopCondition abortCondition, int videoControlId)
            : base(abortCondition, videoControlId)
        {
            m_AsyncInvoker = new AsyncInvoker(this, videoControlId);
            m_AsyncInvoker.InvokeError += new AsyncInvoker.InvokeErrorDelegate(this.m_AsyncInvoker_InvokeError);
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="bUseClock"></param>
        /// <param name="videoControlId"></param>
        public AsyncMediaControl(bool bUseClock, int videoControlId)
            : base(bUseClock, videoControlId)
        {
            m_AsyncInvoker = new AsyncInvoker(this, videoControlId);
            m_AsyncInvoker.InvokeError += new AsyncInvoker.InvokeErrorDelegate(this.m_AsyncInvoker_InvokeError);
        }

        /// <summary>
        /// Moves playback to a new position.
        /// </summary>
        /// <param name="value"> DateTime corresponding to the position to move to.</param>
        public override DateTime Position
        {
            get => base.Position;
            set
            {
                // The shared abort condition is signalled before queueing, so work that is already
                // running under it can see that it is being superseded. AsyncSetPosition resets it
                // when it runs, or RemoveQueuedCommandHelper resets it if the seek is dropped.
                // When s_bAbortable is false, null is passed and both steps are skipped.
                StopCondition aborCondition = AsyncMediaControl.s_bAbortable ? m_abortOperation : null;
                aborCondition?.abort();
                // PrepareSetPosition runs on the caller's thread before the seek is queued. Only
                // the actual seek is deferred.
                PrepareSetPosition(value);

                EtwLogger.EtwDebug(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_SetPosition, VideoControlId, ContextId, string.Format("AsyncMediaControl::Position value={0:HH:mm:ss.fff}", value));
                m_AsyncInvoker.Invoke(new AsyncSetPositionDelegate(AsyncSetPosition), new object[] { aborCondition, value });
                EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_SetPosition_Out, VideoControlId, ContextId);
            }
        }

        /// <summary>
        /// Gets or sets the rate of playback.
        /// </summary>
        /// <remarks>
        /// The playback rate is set to normal by default (1.0) and the setter logic needs to handle setting the Default 
        /// automatically.
        /// </remarks>
        public override double Rate
        {
            get => base.Rate;
            set
            {
                // Rate changes are ignored while live. Nothing is aborted and nothing is queued.
                if (IsLive)
                {
                    return;
                }
                StopCondition aborCondition = AsyncMediaControl.s_bAbortable ? m_abortOperation : null;
                aborCondition?.abort();
                PrepareSetRate(value);

                EtwLogger.EtwDebug(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Rate, VideoControlId, ContextId, string.Format("AsyncMediaControl::Rate {0}", value));

                m_AsyncInvoker.Invoke(new AsyncSetRateDelegate(AsyncSetRate), new object[] { aborCondition, value });

                EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Rate_Out, VideoControlId, ContextId);
            }
        }

        /// <summary>
        /// Begin transition to run state.
        /// </summary>
        /// <remarks>
        /// MediaControl transitions to play state (processing media samples
        /// and advancing stream clock).
        /// </remarks>
        public override void Play()
		{
            EtwLogger.EtwDebug(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Play, VideoControlId, ContextId, "AsyncMediaControl::Play");
            m_AsyncInvoker.Invoke(new AsyncPlayDelegate(AsyncPlay), new object[] {});
            EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Play_Out, VideoControlId, ContextId);
        }

		/// <summary>
		/// Begin transition to pause state.
		/// </summary>
		/// <remarks>
		/// MediaControl transitions to pause state (preparing for but not
		/// actually processing media samples and NOT advancing stream clock).
		/// May resume normal play state by calling Play().
		/// </remarks>
		public override void Pause()
		{
            EtwLogger.EtwDebug(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Pause, VideoControlId, ContextId, "AsyncMediaControl::Pause");
            m_AsyncInvoker.Invoke(new AsyncPauseDelegate(AsyncPause), new object[] {});
            EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Pause_Out, VideoControlId, ContextId);
        }

        /// <summary>
        /// Gets or sets if media sources are added synchronously or not. Default is false, in which case
        /// streams are added asynchronously through the invoker queue.
        /// </summary>
        /// <returns></returns>
        public bool AddMediaSourceSynchronously
        {
            get => m_bAddMediaSourceSynchronously;
            set => m_bAddMediaSourceSynchronously = value;
        }


        /// <summary>
        /// This method is to be called when sender has completed asynchronous initialization
        /// while control is PLAYING
        /// </summary>
        /// <param name="sender">MediaSource that has completed initialization</param>
        protected override void AddStreamWhilePlaying(IMediaSource sender)
        {
            m_logger.Debug("AddStreamWhilePlaying ");
            // When AddMediaSourceSynchronously is true, the stream is added on the caller's thread
            // and bypasses the invoker queue. The default false routes it through the queue,
            // behind any pending play or pause.
            if (AddMediaSourceSynchronously)
            {
                base.AddStreamWhilePlaying(sender);
            }
            else
            {
                m_AsyncInvoker.Invoke(new AsyncAddStreamWhilePlayingDelegate(AsyncAddStreamWhilePlaying), new object[] {sender});
            }
        }

        protected override void AddStreamWhilePausing(IMediaSource sender)
        {
            m_logger.Debug("AddStreamWhilePausing ");
            if (AddMediaSourceSynchronously)
            {
                base.AddStreamWhilePausing(sender);
            }
            else
            {
                m_AsyncInvoker.Invoke(new AsyncAddStreamWhilePausingDelegate(AsyncAddStreamWhilePausing), new object[] {sender});
            }
        }

        protected override void AddStreamWhileStopping(IMediaSource sender)
        {
            m_logger.Debug("AddStreamWhilePausing ");
            if (AddMediaSourceSynchronously)
            {
                base.AddStreamWhileStopping(sender);
            }
            else
            {
                m_AsyncInvoker.Invoke(new AsyncAddStreamWhileStoppingDelegate(AsyncAddStreamWhileStopping), new object[] {sender});
            }
        }

        /// <summary>
        /// Begin transition to Stop state.
        /// </summary>
        /// <remarks>
        /// MediaControl transitions to stop state (no longer able to receive media
        /// samples and NOT advancing stream clock).
        /// May resume normal play state by calling Play().
        /// </remarks>
        public override void Stop()
        {
            // Unlike Position and Rate, Stop aborts whatever is in progress without checking
            // s_bAbortable. It always hands the condition to AsyncStop to reset.
            m_abortOperation.abort();
            EtwLogger.EtwDebug(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Stop, VideoControlId, ContextId, "AsyncMediaControl::Stop");
            m_AsyncInvoker.Invoke(new AsyncStopDelegate(AsyncStop), new object[] { m_abortOperation });
            EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_Stop_Out, VideoControlId, ContextId);
        }


		/// <summary>
		/// Send a message to the control. Will be received by the pipeline on Run(), Pause(), Stop() or RateChanges().
		/// </summary>
		/// <remarks>
		/// Calls the base SyncMediaControl.SendMessage asynchronously
		/// </remarks>
		/// <param name="msg"></param>
		public override void SendMessage(IMediaControlMessage msg)
		{
            m_logger.Debug("SendMessage ");
			m_AsyncInvoker.Invoke(new AsyncSendMessageDelegate(AsyncSendMessage), new object[]{msg});
		}

		/// <summary>
		/// Steps the given number of video frames asynchronously.
		/// </summary>
		public override void SeekVideoFrames(int frames)
		{
            EtwLogger.EtwDebug(5, (ushort)EtwTraceMethodId.AsyncMediaControl_SeekVideoFrames, VideoControlId, ContextId, "AsyncMediaControl::SeekVideoFrames");
            m_AsyncInvoker.Invoke(new AsyncSeekVideoFramesDelegate(this.AsyncSeekVideoFrames), new object[] { frames });
            EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.AsyncMediaControl_SeekVideoFrames_Out, VideoControlId, ContextId);
		}

        /// <summary>
        /// AsyncInvoker
        /// </summary>
        public AsyncInvoker AsyncInvoker => m_AsyncInvoker;

		/// <summary>
		/// override dispose to stop async operations during control disposal
		/// </summary>
        public override void Dispose()
        {
            m_logger.Debug("Dispose ");
            // The error handler is detached before the invoker is disposed, so errors raised by
            // the invoker during its disposal are not routed back into this control.
            if (m_AsyncInvoker != null)
            {
                m_AsyncInvoker.InvokeError -= new AsyncInvoker.InvokeErrorDelegate(this.m_AsyncInvoker_InvokeError);
            }
            m_AsyncInvoker?.Dispose();

            base.Dispose();
        }

        #region Async Implementation

        // async invokable methods are:
        //	Position(Set)
        //	Rate(Set)
        //	Play
        //	Pause
        //	Stop
        //	SendMessage
        //	SeekVideoFrames

        // These are non-core functions that affect opposite state (play vs pause)
        // to prevent race conditions during play/pause toggles
        private delegate void AsyncAddStreamWhilePlayingDelegate(IMediaSource sender);
        private delegate void AsyncAddStreamWhilePausingDelegate(IMediaSource sender);
        private delegate void AsyncAddStreamWhileStoppingDelegate(IMediaSource sender);

        [MethodCancellation]
        private void AsyncSetPosition(StopCondition abort, DateTime pos)
        {
            // Logs the target position as local-time ticks.
            EtwLogger.EtwFrameLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_AsyncSetPosition, VideoControlId, pos.ToLocalTime().Ticks, ContextId);
            // Resets the condition that the Position setter aborted, so that this seek itself is
            // not treated as cancelled.
            abort?.reset();

            ((InternalMediaControl)this).SyncSetPosition(pos);
        }

        [MethodCancellation]
        private void AsyncSetRate(StopCondition abort, double rate)
        {

            // Same reset as in AsyncSetPosition, pairing with the abort() in the Rate setter.
            abort?.reset();
            base.Rate = rate;
        }

        private void AsyncPlay()
        {
            base.Play();
        }

        private void AsyncPause()
        {
            EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_AsyncPause, VideoControlId, ContextId);
            base.Pause();
        }

        private void AsyncAddStreamWhilePlaying(IMediaSource sender)
        {
            base.AddStreamWhilePlaying(sender);
        }

        private void AsyncAddStreamWhilePausing(IMediaSource sender)
        {
            base.AddStreamWhilePausing(sender);
        }

        private void AsyncAddStreamWhileStopping(IMediaSource sender)
        {
            base.AddStreamWhileStopping(sender);
        }

        [MethodCancellation]
        private void AsyncStop(StopCondition abort)
        {
            // Pairs with the abort() in Stop.
            abort?.reset();
            base.Stop();
        }

        private void AsyncSendMessage(IMediaControlMessage msg)
        {
            base.SendMessage(msg);
        }

		/// <summary>
		/// async seek to frame function
		/// </summary>
		/// <param name="frames"></param>
		public void AsyncSeekVideoFrames(int frames)
		{
			base.SeekVideoFrames(frames);
		}

		private void m_AsyncInvoker_InvokeError(AsyncInvoker sender, AsyncInvoker.InvokeCommand Pair, Exception e)
		{
			// A cancelled buffering is only logged at Info level, while every other failure is
			// Fatal. In both cases the error is still forwarded through OnError.
			if (e is MediaSourceBufferingCancelled)
				m_logger.Info("Couldn't execute command {0} {1}", Pair.Name, e.ToString());
			else
				m_logger.Fatal("Couldn't execute command {0} {1}", Pair.Name, e.ToString());
			OnError(this, null, e);
		}

		/// <summary>
		/// Pre-Queue Process of the commands to detect, which one should be
		/// removed (to perform one really necessary command faster for instance
		/// @pause or @seekpos). Do NOT call this by yourself
		/// </summary>
		/// <param name="commands">All Commands with parameters (wraped in InvokeCommand objects).</param>
		public void PreProcessQueue(ref ArrayList commands)
		{
            // PreProcessQueue applies exactly the same pruning as ProcessQueue.
            EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_PreProcessQueue, VideoControlId, ContextId, commands.Count);

			ProcessQueue(ref commands);
		}

        /// <summary>
        /// Removing a cancellable command has to release the StopCondition its caller aborted
        /// before queueing it. Otherwise the condition would stay aborted, because the dropped
        /// method never runs its own reset().
        /// </summary>
        private void RemoveQueuedCommandHelper(ArrayList commands, int index)
        {
            AsyncInvoker.InvokeCommand invokeCommand = commands[index] as AsyncInvoker.InvokeCommand;

            // Methods marked with MethodCancellationAttribute must take their StopCondition as the
            // first parameter. parameters[0] is read here without checking the signature.
            if ( invokeCommand.delegatetoinvoke.Method.IsDefined(typeof(MethodCancellationAttribute), true) )
            {
                StopCondition stopCondition = (invokeCommand.parameters[0] as StopCondition);
                stopCondition?.reset();
            }

            commands.RemoveAt(index);
        }

		/// <summary>
		/// Queue Post Process to detect identic or unnecessary command calls (excessive seeks, pauses after
		/// a stop etc.), do NOT call this directly
		/// </summary>
		/// <param name="commands">All Commands with parameters (wraped in InvokeCommand objects).</param>
		public void ProcessQueue(ref ArrayList commands)
		{
			EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_ProcessQueue, VideoControlId, ContextId, commands.Count);
			// A queue with fewer than two commands has no adjacent pair to merge.
			if(commands.Count < 2)
			{
				return;
			}
			int index = 0;
			// Stops one short of the end so that commands[index+1] always exists; the list shrinks
			// as items are removed, so Count is reread on every pass.
			while (index < commands.Count -1)
			{
                EtwLogger.EtwLog(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_ProcessQueue_Loop, VideoControlId, ContextId, index);
				AsyncInvoker.InvokeCommand cmd1 = commands[index] as AsyncInvoker.InvokeCommand;
				AsyncInvoker.InvokeCommand cmd2 = commands[index+1] as AsyncInvoker.InvokeCommand;
                string method1 = cmd1?.Name;
				string method2 = cmd2?.Name;
                EtwLogger.EtwDebug(5, (ushort)EtwTraceMethodId.NMI_AsyncMediaControl_ProcessQueue_Commands, VideoControlId, ContextId, "CurrentCommand = " + method1 + " NextCommand = " + method2);
				// Remove previous play/pause/stop command
				if ((method1 == "AsyncPlay" || method1 == "AsyncPause" || method1 == "AsyncStop") &&
					(method2 == "AsyncPlay" || method2 == "AsyncPause" || method2 == "AsyncStop"))
				{
					RemoveQueuedCommandHelper(commands, index);
					// The index is not advanced, so the survivor is compared with its new
					// neighbour. This is what lets a whole run collapse in one sweep.
					continue;
				}
				// Remove previous play position command
				if (method1 == "AsyncSetPosition")
				{
					// A seek is dropped when another seek follows, since only the last position is
					// wanted. It is also dropped when AsyncSendFullQualityOnPause follows.
					if (method2 == method1 || method2 == "AsyncSendFullQualityOnPause")
					{
						RemoveQueuedCommandHelper(commands, index);
						continue;
					}
				}
				// These three branches each keep only the last of two adjacent identical requests.
				// They do not advance the index, so longer runs also reduce to one entry.
				if (method1 == "AsyncSendFullQualityOnPause" && method2 == method1)
				{
					RemoveQueuedCommandHelper(commands, index);
				}
				else if (method1 == "AsyncSetRate" && method2 == method1)
				{
					RemoveQueuedCommandHelper(commands, index);
				}
				else if (method1 == "AsyncSeekVideoFrames" && method2 == method1)
				{
					RemoveQueuedCommandHelper(commands, index);
				}
				else
					index++;
			}
		}

		private delegate void AsyncSeekVideoFramesDelegate(int frames);

        private delegate void AsyncSendMessageDelegate(IMediaControlMessage msg);

        private delegate void AsyncSetPositionDelegate(StopCondition abort, DateTime pos);
        private delegate void AsyncSetRateDelegate(StopCondition abort, double rate);
        private delegate void AsyncPlayDelegate();
        private delegate void AsyncPauseDelegate();
        private delegate void AsyncStopDelegate(StopCondition abort);

        #endregion
    }
}
