/*
 * Runs delegates one at a time, in queue order, on a worker taken from a thread pool that every
 * instance shares. Callers can post work without blocking, or block until one item finishes.
 * Invoke and InvokeAndWait both go through EnqueueInvocation, which appends an InvokeCommand under
 * m_syncObject and queues the Invoker loop only when no worker is active. Invoker then drains the
 * queue, releasing the lock while ProcessCommand runs each command. An optional
 * IAsyncInvokerCallback may change the queue on enqueue and before each dequeue. Shutdown paths
 * raise a one-way flag and queue SetEvent as a final command, and WaitHelper lets a GUI thread
 * wait while still painting.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Collections.Generic;

using Syravex.Logging;
using Syravex.Diagnostics;

namespace Syravex.MediaPlayer.Utils
{
    public class AsyncInvoker : IDisposable
    {
        /// <summary>
        /// A command is logged when its queue wait plus run time exceeds this, and so is a worker
        /// whose start was delayed longer than this; Invoker and both InvokeCommand timing paths
        /// compare against it.
        /// </summary>
        private static readonly System.TimeSpan s_WarnThresholdOnExecTime = System.TimeSpan.FromSeconds(2);

        /// <summary>
        /// Static, so every AsyncInvoker posts its Invoker loop into this same work-items group;
        /// the order within one invoker comes from its own m_Commands, not from the pool.
        /// </summary>
        private static readonly STP.Threading.ISmartThreadPool s_AsyncInvokerThreadPool =
            Syravex.VideoSolutions.Threading.ThreadPool.Instance.CreateWorkItemsGroup(512, "s_AsyncInvokerThreadPool");
        /// <summary>
        /// Optional hook handed m_Commands by ref: PreProcessQueue runs on every enqueue and
        /// ProcessQueue before every dequeue, both under m_syncObject.
        /// </summary>
        protected IAsyncInvokerCallback m_CallBackInterface = null;
        /// <summary>
        /// Read and written with Interlocked, so other threads see the latest value without taking
        /// m_syncObject. The setter stores 1 whatever value is assigned, so once raised the flag
        /// stays raised for the life of the instance.
        /// </summary>
        public bool m_bShutdown
        {
            get { return (System.Threading.Interlocked.CompareExchange(ref m_bShutdownPriv, 0, 0) == 1); }
            private set { System.Threading.Interlocked.Exchange(ref m_bShutdownPriv, 1); }
        }
        private int m_bShutdownPriv = 0;
        /// <summary>
        /// Managed id of the thread currently running a command, or 0 between commands;
        /// ProcessCommand sets and clears it.
        /// </summary>
        private int m_threadId = 0;
        private int m_pThis = 0;

        /// <summary>
        /// True while no Invoker loop is queued or running. It is flipped only under m_syncObject,
        /// which keeps at most one loop per instance, so commands of one invoker never run
        /// concurrently.
        /// </summary>
        private bool m_ThreadisNotRunning = true;
        /// <summary>
        /// Pending InvokeCommand objects, with the head at index 0; guarded by m_syncObject and
        /// passed by ref to the callback, which may replace or reorder it.
        /// </summary>
        private System.Collections.ArrayList m_Commands = new System.Collections.ArrayList();
        /// <summary>
        /// Stamped when a worker is queued, so Invoker can measure how long the pool took to start
        /// it; reset to MinValue when the loop exits.
        /// </summary>
        private System.DateTime m_queueUserWorkItemTime = System.DateTime.MinValue;
        private object m_syncObject = new object();
        /// <summary>
        /// Checked by Invoker only when it picks the next command. A paused loop exits and leaves
        /// its commands in place, and Resume restarts it.
        /// </summary>
        private bool m_bPaused = false;
        protected int m_videoControlId;
        public uint ContextId { get; }

        /// <summary>
        /// ContextId tags every trace event this instance and its loop emit.
        /// </summary>
        public AsyncInvoker(IAsyncInvokerCallback callback, int videoControlId)
        {
            m_CallBackInterface = callback;
            m_videoControlId = videoControlId;
            ContextId = Diagnostics.ContextIdGenerator.New;
            m_pThis = this.GetHashCode();
        }

        /// <summary>
        /// Leaves the callback null, so the queue runs in plain arrival order, and ContextId keeps
        /// its default of 0.
        /// </summary>
        public AsyncInvoker(int videoControlId)
        {
            m_pThis = this.GetHashCode();
            m_videoControlId = videoControlId;
        }

        /// <summary>
        /// Takes effect at the next dequeue; a command already running finishes.
        /// </summary>
        internal void Pause()
        {
            m_bPaused = true;
        }

        /// <summary>
        /// Restarts the loop only if commands are waiting and no worker is active; with an empty
        /// queue, the next EnqueueInvocation starts one instead.
        /// </summary>
        internal void Resume()
        {
            m_bPaused = false;
            lock (m_syncObject)
            {
                if (m_Commands.Count == 0) return;
                if (m_ThreadisNotRunning)
                {
                    // restarting

                    ExtendedLogWrapper.s_UtilsLogger.Info("Restating invoker in Resume");

                    m_ThreadisNotRunning = false;
                    m_queueUserWorkItemTime = System.DateTime.UtcNow;
                    s_AsyncInvokerThreadPool.QueueWorkItem(new STP.Threading.WorkItemCallback(this.Invoker));
                }
            }
        }

        /// <summary>
        /// Non-blocking call, delegates the method to the queue managed by the implementation.
        /// </summary>
        /// <param name="d">An arbitrary delegate</param>
        /// <param name="parameters">Parameters to pass to it</param>
        public void Invoke(Delegate d, params object[] parameters)
        {
            // Passes no counter, so a failure goes to InvokeError or to an AsyncErrorHandler
            // target rather than back to the caller.
            this.EnqueueInvocation(d, null, parameters);
        }

        /// <summary>
        /// Waits for some event, keeping the GUI thread alive and processing messages
        /// </summary>
        /// <param name="wh">An event to wait for (e.g. TransactionCounter.WaitHandle)</param>
        /// <param name="timeout">Timeout in milliseconds, or -1 for infinite timeout</param>
        /// <returns>True if the event has been set, or False if timeout has been reached</returns>
        public static bool WaitHelper(WaitHandle wh, int timeout)
        {
            // we'll call DoEvents every PollIntervalMs ms to process messages while 
            // waiting for the event to be set
            const int PollIntervalMs = 100;   

            // Example: a timeout of 250 gives a pollTimeout of 100, while a timeout of 40 gives
            // 40, which then takes the plain wait below.
            int pollTimeout = (timeout != -1) ? Math.Min(PollIntervalMs, timeout) : PollIntervalMs;

            // Short waits, background or pool threads, and threads with no message loop block in a
            // single WaitOne; only a foreground thread running a message loop pumps messages.
            if ((-1 != timeout && timeout <= pollTimeout)
                || Thread.CurrentThread.IsBackground || Thread.CurrentThread.IsThreadPoolThread 
                || !Application.MessageLoop)     // don't ever do DoEvents if we're not running a message loop!
                return wh.WaitOne(timeout, false);

            // Each WaitOne covers only one slice, so the elapsed time since t1 is what ends the
            // whole wait.
            int t1 = Environment.TickCount;    // Get time now in ms

            // Installed for the whole wait so that DoEvents dispatches only the messages
            // GuiMessageFilter lets through; it is disposed in finally so the filter is removed
            // even if the loop throws.
            GuiMessageFilter msgFilter = new GuiMessageFilter();
            bool res = true;
            try
            {
                // Example: with a timeout of 350 the thread wakes about every 100 ms, pumps
                // messages, and gives up once more than 350 ms have passed, returning false.
                while (!wh.WaitOne(pollTimeout, false))     // Test if event has been set
                {
                    if (timeout != -1 && (Environment.TickCount - t1 > timeout))
                    {
                        // Entire wait has timed out
                        res = false;
                        break;
                    }

                    try
                    {
                        // Any exception raised while pumping is discarded and the wait goes on.
                        Application.DoEvents(); // event wasn't set, but still some time to wait, do message processng
                    }
                    catch 
                    {
                    }
                }
            }
            finally
            {
                msgFilter.Dispose();
            }

            return res;
        }

        public static bool WaitHelper(WaitHandle wh)
        {
            // -1 waits with no time limit.
            return WaitHelper(wh, -1);
        }


        /// <summary>
        /// Blocking call of synchronous invocation, it delegates the method to the queue managed by the implementation 
        /// and blocks the caller until the queued task is done.
        /// Do not use this on the same implementation instance from within a queued method as it will cause deadlock.
        /// </summary>
        /// <param name="d">An arbitrary delegate</param>
        /// <param name="parameters">Parameters to pass to it</param>
        public void InvokeAndWait(Delegate d, params object[] parameters)
        {
            // The counter starts at 0. The InvokeCommand constructor's addref moves it to 1, which
            // resets the event, and the command's release on success, failure or Abort sets the
            // event again.
            TransactionCounter ev = new TransactionCounter(m_videoControlId);
            try
            {
                InvokeCommand ic = this.EnqueueInvocation(d, ev, parameters);
                // Null means the callback emptied the queue during the enqueue, so nothing will
                // run for this call and there is nothing to wait for.
                if (ic != null)
                {
                    ev.Wait();

                    // Invoke and Abort store the exception before releasing the counter, so it is
                    // visible here once Wait returns; it is rethrown wrapped, with the original
                    // kept as InnerException.
                    if (ic.exeptionthrown != null)
                    {
                        throw new Exception(ic.exeptionthrown.Message, ic.exeptionthrown);
                    }
                }
            }
            finally
            {
                // Wait() already disposed the counter; TransactionCounter.Dispose swaps its event
                // out with Interlocked, so this second call only logs. It matters when
                // EnqueueInvocation throws before the wait.
                ev.Dispose();
            }
        }

        /// <summary>
        /// A given counter is addref'd by the InvokeCommand constructor while still under the lock,
        /// so it is already reset before any worker can see the command.
        /// </summary>
        public InvokeCommand EnqueueInvocation(Delegate d, TransactionCounter ev, params object[] parameters)
        {
            lock (m_syncObject)
            {
                EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_EnqueueInvocationCurrentState, m_videoControlId, ContextId, m_Commands.Count,
                    m_ThreadisNotRunning ? 1 : 0);
                InvokeCommand cmd = new InvokeCommand(d, parameters, ev, m_videoControlId);
                m_Commands.Add(cmd);
                // Always true right after Add. PreProcessQueue may change the list, including
                // removing the command just added.
                if (m_Commands.Count > 0)
                {
                    if (m_CallBackInterface != null)
                        m_CallBackInterface.PreProcessQueue(ref m_Commands);
                }
                if (m_Commands.Count == 0)
                {
                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_EnqueueInvocationNoCommands, m_videoControlId, ContextId, m_Commands.Count, 0);
                    return null;
                }
                // Only an enqueue into an idle invoker queues a worker; later ones just append,
                // and the running loop picks them up.
                if (m_ThreadisNotRunning)
                {
                    m_ThreadisNotRunning = false;
                    m_queueUserWorkItemTime = System.DateTime.UtcNow;
                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_EnqueueInvocationRunThread, m_videoControlId, ContextId, m_Commands.Count, 0);
                    s_AsyncInvokerThreadPool.QueueWorkItem(new STP.Threading.WorkItemCallback(this.Invoker));
                }
                // Callers keep this to read exeptionthrown after waiting.
                return cmd;
            }
        }

        /// <summary>
        /// Catches the command's exception so the loop goes on to the next command; only a throwing
        /// InvokeError handler lets an exception out to Invoker.
        /// </summary>
        private void ProcessCommand(InvokeCommand command)
        {
            try
            {
                ExtendedLogWrapper.s_UtilsLogger.Info("invoking command {0}. Native Thread id {1}({2})", command.Name, Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.ManagedThreadId.ToString("x"));
                Interlocked.Exchange(ref m_threadId, Thread.CurrentThread.ManagedThreadId);

                EtwLogger.EtwDebug((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_ProcessCommandInvoking, m_videoControlId, ContextId, "invoking command " + command.Name);

                command.Invoke();

                EtwLogger.EtwDebug((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_ProcessCommandfinished, m_videoControlId, ContextId, "invoking command " + command.Name + " finished");
            }
            catch (Exception e)
            {
                // Buffering cancellation is traced as debug and a stream load failure as a
                // warning; anything else is traced as an error with the full exception text.
                if (e is Syravex.MediaPlayer.Exceptions.MediaSourceBufferingCancelled)
                {
                    EtwLogger.EtwDebug((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_ProcessCommandBufferingCanceled, m_videoControlId, ContextId, e.Message);
                }
                else if (e is Syravex.MediaPlayer.Exceptions.CouldntLoadStream)
                {
                    EtwLogger.EtwWarning((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_ProcessCommandCouldntLoadStream, m_videoControlId, ContextId, e.Message);
                }
                else
                {
                    EtwLogger.EtwError((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_ProcessCommandError, m_videoControlId, ContextId, e.ToString());
                }


                // A waiting caller learns of the failure from exeptionthrown, so these handlers
                // run only for commands posted without a counter. The InvokeError event comes
                // first; otherwise the delegate's target is tried as an AsyncErrorHandler, and
                // anything it throws is swallowed.
                if (command.eventtosetafterinvoked == null)
                {
                    // Async invocation with no callback to notify about encountered error

                    if (this.InvokeError != null)
                    {

                        // Invoke a handler for processing asynchronous method fault
                        this.InvokeError(this, command, command.exeptionthrown);

                    }
                    else
                    {
                        try
                        {
                            // Invoke a master handler that will decide what to do
                            AsyncErrorHandler AsyncInvokeErrorHandler = command.delegatetoinvoke.Target as AsyncInvoker.AsyncErrorHandler;
                            if (AsyncInvokeErrorHandler != null)
                                AsyncInvokeErrorHandler.FireInvokeError(this, command, command.exeptionthrown);
                        }
                        catch
                        {
                            // Now, would somebody please catch this to close any hanging modal window or at least say something?
                        }
                    }
                }

            }
            finally
            {
                // Cleared even on failure, so m_threadId reads 0 whenever no command is running.
                Interlocked.Exchange(ref m_threadId, 0);
            }
        }

        /// <summary>
        /// Worker loop. Each pass lets the callback adjust the queue, then pops the head under the
        /// lock and runs it outside the lock. It exits when the queue is empty or paused, marking
        /// itself stopped in the same locked block. An enqueue therefore either sees the loop
        /// running and relies on it, or sees it stopped and queues a new one.
        /// </summary>
        private object Invoker(object obj)
        {
            // Time from QueueWorkItem until this thread started; it is only logged, and only above
            // two seconds.
            TimeSpan waitTime = System.DateTime.UtcNow - m_queueUserWorkItemTime;
            if (waitTime > s_WarnThresholdOnExecTime)
            {
                ExtendedLogWrapper.s_UtilsLogger.Info("AsyncInvoker took too long  to start the thread from the threadpool ({0} ms)", (int)waitTime.TotalMilliseconds);
            }

            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_Invoker_Start, m_videoControlId, ContextId, m_Commands.Count, m_CallBackInterface == null ? 0 : 1);

            try
            {
                while (true)
                {
                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_Invoker_Loop, m_videoControlId, ContextId, m_Commands.Count, m_CallBackInterface == null ? 0 : 1);

                    InvokeCommand ic;
                    lock (m_syncObject)
                    {
                        EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_Invoker_LoopLock, m_videoControlId, ContextId, m_Commands.Count, m_CallBackInterface == null ? 0 : 1);

                        if (m_Commands.Count > 0)
                        {
                            // ProcessQueue sees the queue afresh before every command and may
                            // reorder or drop entries before the head is taken.
                            if (m_CallBackInterface != null)
                                m_CallBackInterface.ProcessQueue(ref m_Commands);
                        }

                        // Pause is honoured here, between commands.
                        if (m_Commands.Count > 0 && !m_bPaused)
                        {
                            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_Invoker_ProcessBraCommand, m_videoControlId, ContextId, m_Commands.Count, 0);

                            ic = m_Commands[0] as InvokeCommand;
                            m_Commands.RemoveAt(0);
                        }
                        else
                        {
                            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_Invoker_BreakLoop, m_videoControlId, ContextId, 0, 0);

                            // Cleared in the same lock that found nothing to run, so no command
                            // can be appended without a new worker being queued.
                            m_ThreadisNotRunning = true;
                            m_queueUserWorkItemTime = System.DateTime.MinValue;

                            break;
                        }
                    }

                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_Invoker_ProcessBraCommand1, m_videoControlId, ContextId, 0, 0);

                    // Runs outside the lock, so other threads, and the delegate itself through
                    // Invoke, can append work while it executes.
                    this.ProcessCommand(ic);

                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_Invoker_ProcessBraCommand2, m_videoControlId, ContextId, 0, 0);

                }
            }
            catch (Exception e)
            {
                ExtendedLogWrapper.s_UtilsLogger.Fatal("AsyncInvoker.Invoker exception!!!! {0}", e);
                EtwLogger.EtwError((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_InvokerError, m_videoControlId, ContextId, String.Format("AsyncInvoker.Invoker exception!!!! {0}", e));

                // Marks the loop stopped so that a later enqueue or Resume queues a fresh worker;
                // commands still in the queue wait until then.
                lock (m_syncObject)
                {
                    m_ThreadisNotRunning = true;
                    m_queueUserWorkItemTime = System.DateTime.MinValue;
                }
                // Rethrown to the pool after the state is reset.
                throw;

            }

            return null;
        }

        /// <summary>
        /// Signature for SetEvent, so it can be posted through Invoke like any other command.
        /// </summary>
        private delegate void SetEventDeleagte(TransactionCounter ev, bool bDispose);
        /// <summary>
        /// Runs on the worker as a queued command, so it fires after the commands queued before it,
        /// unless the callback reorders them.
        /// </summary>
        private void SetEvent(TransactionCounter ev, bool bDispose)
        {
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_SetEvent, m_videoControlId, ContextId, (long)ev.ContextId, 0);
            ev.release();
            // Dispose here calls Shutdown, which returns at once if shutdown was already flagged;
            // the flag is raised first, because a full shutdown run on the loop thread would wait on itself.
            if (bDispose)
            {
                m_bShutdown = true;
                Dispose();
            }
        }

        /// <summary>
        /// bDontDispose is inverted into SetEvent's bDispose. The counter travels as a parameter,
        /// not as the command's event, so SetEvent's own release is what signals it.
        /// </summary>
        public void FlushTaskQueue(TransactionCounter tc, bool bDontDispose)
        {
            this.Invoke(new SetEventDeleagte(SetEvent), tc, !bDontDispose);    // this'd be the last invocation.
        }

        /// <summary>
        /// Stops the queue and instanciates a TransactionCounter object
        /// that waits for all remaining commands in the queue to be executed.
        /// </summary>
        public void StopQueue(TransactionCounter tc, bool bDontDispose)
        {
            // The flag is raised first under the lock, so a repeat call, or a Shutdown racing with
            // this one, returns without queueing a second SetEvent.
            lock (m_syncObject)
            {
                EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_StopQueueCurrentState, m_videoControlId, ContextId, m_bShutdown ? 1 : 0, 0);
                if (!m_bShutdown)
                {
                    m_bShutdown = true;
                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_StopQueueFinallyStopp, m_videoControlId, ContextId, 0, 0);
                    // EnqueueInvocation does not check m_bShutdown, so this final command is still
                    // accepted after the flag is raised.
                    this.FlushTaskQueue(tc, bDontDispose);
                }
            }
        }

        /// <summary>
        /// All call this and wait when you need to shutdown the task queue before terminating any thread
        /// </summary>
        protected object BeginShutdown()
        {
            // When no worker is running, nothing is queued and null comes back. Otherwise a
            // SetEvent command with bDispose false is queued last, and its counter is returned for
            // EndShutdown.
            lock (m_syncObject)
			{
				if (!m_bShutdown)
				{
					m_bShutdown = true;
                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.AsyncInvoker_BeginShutDown, m_videoControlId, ContextId, m_ThreadisNotRunning ? 1 : 0, 0);
					if (!m_ThreadisNotRunning) // it doesn't need to dispose AI if thread is not running
					{
						TransactionCounter exitCounter = new TransactionCounter(1);

						FlushTaskQueue(exitCounter, true);

						return exitCounter;
					}
				}
			}

            // Nothing to wait, return nothing
            return null;
        }

        /// <summary>
        /// All call this when you've called BeginShutdown and now need to wait for it to complete
        /// </summary>
        protected void EndShutdown( object async_result )
        {
            // BeginShutdown actually returns TransactionCounter, but can return null so that <code>async_result</code> can be null
            if (async_result != null)
            {
                (async_result as TransactionCounter).Wait();
                ((IDisposable)async_result).Dispose();
            }
            // Dispose calls Shutdown, which returns at once because the flag is already raised, so
            // this does not recurse.
            Dispose();
        }

        /// <summary>
        /// The flag check and BeginShutdown take the lock separately. BeginShutdown checks the flag
        /// again, so a StopQueue that slips in between still leaves only one final command.
        /// </summary>
        public void Shutdown()
        {
            lock (m_syncObject)
            {
                if (m_bShutdown)
                    return;
            }
            EndShutdown(BeginShutdown());
        }

        /// <summary>
        /// Same as Shutdown; a second call returns immediately.
        /// </summary>
        public void Dispose()
        {
            Shutdown();
        }

        /// <summary>
        /// Raised on the worker thread for a failed command that had no counter; it takes
        /// precedence over AsyncErrorHandler targets.
        /// </summary>
        public event InvokeErrorDelegate InvokeError;

        #region Public Accessory classes and delegates
        public delegate void InvokeErrorDelegate(AsyncInvoker sender, InvokeCommand Pair, Exception e);

        /// <summary>
        /// Base class for handlers of AsyncInvoker faults.
        /// 
        /// When an asynchronously invoked delegate throws, no event to set was passed and no
        /// <see cref="AsyncInvoker.InvokeError">InvokeError</see> handler is attached, the invoker calls 
        /// FireInvokeError on the delegate's target if that target derives from this class.
        /// 
        /// Derive from this class and implement m_AsyncInvoker_InvokeError to handle the fault.
        /// </summary>
        public abstract class AsyncErrorHandler
        {
            protected abstract void m_AsyncInvoker_InvokeError(AsyncInvoker sender, InvokeCommand Pair, Exception e);

            /// <summary>
            /// Public entry point that lets AsyncInvoker reach the protected abstract handler.
            /// </summary>
            public void FireInvokeError(AsyncInvoker sender, InvokeCommand Pair, Exception e)
            {
                m_AsyncInvoker_InvokeError(sender, Pair, e);
            }
        }

        /// <summary>
        /// Aggregates command, parameters, thread and synchronization event. 
        /// </summary>
        public class InvokeCommand
        {
            private readonly int m_videoControlId;
            public uint ContextId { get;}
            /// <summary>
            /// Set at construction; the time until Invoke or Abort starts is reported as the queue
            /// time.
            /// </summary>
            private System.DateTime CreationTime = System.DateTime.UtcNow;
            /// <summary>
            /// addref ties the counter to this command; Invoke's success or failure path, or Abort,
            /// later releases it.
            /// </summary>
            public InvokeCommand(Delegate delegatetoinvoke, object[] parameters, TransactionCounter eventtosetafterinvoked, int videoControlId)
            {
                m_videoControlId = videoControlId;
                ContextId = Diagnostics.ContextIdGenerator.New;
                this.delegatetoinvoke = delegatetoinvoke;
                this.parameters = parameters;
                this.eventtosetafterinvoked = eventtosetafterinvoked; if (eventtosetafterinvoked != null) eventtosetafterinvoked.addref();
                m_automationState = Automation.AutomationServices.GetPersistentState();
            }

            #region Public Fields
            public TransactionCounter eventtosetafterinvoked;
            public Delegate            delegatetoinvoke;
            public object[]            parameters;
            #endregion

            #region Per-My-Taste 
            /// <summary>
            /// Uses Interlocked so a waiting thread reads what the worker wrote. A non-null value
            /// means the command failed or was aborted, and Invoke then skips it.
            /// </summary>
            public System.Exception exeptionthrown
            {
                get { return Interlocked.CompareExchange<System.Exception>(ref realexeptionthrown, null, null); }
                protected set { Interlocked.Exchange<System.Exception>(ref realexeptionthrown, value); }
            }

            private System.Exception realexeptionthrown;
            #endregion

            public string Name { get { return delegatetoinvoke.Method.Name; } }

            /// <summary>
            /// Fails a command without running it: it records the reason and releases the counter,
            /// so an InvokeAndWait caller wakes and throws it. A command that already holds an
            /// exception is left untouched, so Abort never releases the counter twice.
            /// </summary>
            public void Abort(Exception reason)
            {
                System.DateTime execStart = System.DateTime.UtcNow;
                if(exeptionthrown != null)
                       return;

                exeptionthrown = reason;
                if (eventtosetafterinvoked!=null) {
                    eventtosetafterinvoked.release();
                    }

                System.TimeSpan waitTime = execStart - CreationTime;
                System.TimeSpan execTime = System.DateTime.UtcNow - execStart;
                if (waitTime + execTime > s_WarnThresholdOnExecTime)
                {
                    ExtendedLogWrapper.s_UtilsLogger.Info("The command {0} took too long (Queued={1}ms Processed={2}ms)", Name, (int)waitTime.TotalMilliseconds, (int)execTime.TotalMilliseconds);
                }
            }
            
            public void Invoke()
            {
                System.DateTime execStart = System.DateTime.UtcNow;
                // Abort has already stored an exception and released the counter, so the delegate
                // is not run.
                if (exeptionthrown != null) // 2-nd throw avoid method
                {
                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.InvokeCommand_InvokeThrows, m_videoControlId, ContextId, 0, 0);

                    return;
                }
                try
                {
                    // The state captured at construction goes to an AutomationTransaction that
                    // spans the delegate call; the field is then nulled, so the captured state is
                    // used at most once.
                    using (new Automation.AutomationTransaction(m_automationState))
                    {
                        m_automationState = null;

                        EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.InvokeCommand_InvokeProcessDelegate, m_videoControlId, ContextId, 0, 0);

                        if (delegatetoinvoke != null)   // is null only for testing purpose
                            delegatetoinvoke.DynamicInvoke(parameters);
                    }


                    if (eventtosetafterinvoked != null)
                    {
                        eventtosetafterinvoked.release();
                    }
                    
                }
                catch (System.Exception e)
                {
                    // DynamicInvoke wraps the target's exception in a TargetInvocationException,
                    // so the inner exception is kept; with no inner exception, the caught one is
                    // used.
                    exeptionthrown = e.InnerException != null ? e.InnerException : e;

                    // The server-unreachable test below looks one level inside the stored
                    // exception, which is two levels inside e.
                    if (e is Syravex.MediaPlayer.Exceptions.MediaSourceBufferingCancelled)
                    {
                        EtwLogger.EtwDebug((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.InvokeCommand_InvokeThrowsMediaSourceBufferingCancelled, m_videoControlId, ContextId, e.Message);
                    }
                    else if (exeptionthrown?.InnerException is Syravex.VideoSolutions.Business.Common.Exceptions.StreamerCommunicationError_ServerNotReachableException)
                    {
                        EtwLogger.EtwWarning((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.InvokeCommand_InvokeThrowsServerNotReachable, m_videoControlId, ContextId, e.Message);
                    }
                    else
                    {
                        EtwLogger.EtwError((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.InvokeCommand_InvokeThrowsFatal, m_videoControlId, ContextId, e.ToString());
                    }

                    // Released before rethrowing, so a waiter wakes even though the exception
                    // leaves this method.
                    if (eventtosetafterinvoked != null)
                    {
                        eventtosetafterinvoked.release();
                    }

                    // Rethrown so that ProcessCommand can route it to InvokeError or an
                    // AsyncErrorHandler.
                    throw exeptionthrown;
                }
                finally
                {
                    // Example: a command queued for 1.5 s that ran for 0.8 s totals 2.3 s, which
                    // is over the 2 s threshold, so it is logged.
                    System.TimeSpan waitTime = execStart - CreationTime;
                    System.TimeSpan execTime = System.DateTime.UtcNow - execStart;
                    EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.InvokeCommand_TestTimes, m_videoControlId, ContextId, (long)waitTime.TotalMilliseconds, (long)execTime.TotalMilliseconds);
                    if (waitTime + execTime > s_WarnThresholdOnExecTime)
                    {
                        ExtendedLogWrapper.s_UtilsLogger.Info("The command {0} took too long (Queued={1}ms Processed={2}ms)", Name, (int)waitTime.TotalMilliseconds, (int)execTime.TotalMilliseconds);
                    }
                }
            }
            private Automation.PersistentAutomationState m_automationState;
        }
        #endregion


        /// <summary>
        /// Filter used during WaitHelper's pumping. PreFilterMessage returning true drops a
        /// message, so window messages below WM_USER are discarded except the painting ones, while
        /// user-range messages and messages with no window handle pass.
        /// </summary>
        internal class GuiMessageFilter : IMessageFilter, IDisposable
        {
            static readonly int WM_MIN = 0;
            static readonly int WM_USER = 1024;

            static readonly int WM_PAINT = 0x000F;
            static readonly int WM_NCPAINT = 0x0085;
            static readonly int WM_PRINT = 0x0317;
            static readonly int WM_PRINTCLIENT = 0x0318;

            /// <summary>
            /// List with a params constructor, used to fill the static lists in one expression.
            /// </summary>
            internal class ListInit<T> : List<T>
            {
                public ListInit()
                {
                }
                public ListInit(params T[] array)
                {
                    foreach (T item in array)
                        this.Add(item);
                }
            }

            static ListInit<int> s_messagesWhiteList = new ListInit<int>(
                WM_PAINT,
                WM_NCPAINT,
                WM_PRINT,
                WM_PRINTCLIENT
            );

            /// <summary>
            /// Starts empty and nothing in this class adds to it, so only the range test below
            /// drops messages.
            /// </summary>
            static ListInit<int> s_messagesBlackList = new ListInit<int>();

            public GuiMessageFilter()
            {
                Application.AddMessageFilter(this);
            }

            /// <summary>
            /// Removes the filter if Dispose was never called; Dispose suppresses this finalizer.
            /// </summary>
            ~GuiMessageFilter()
            {
                Application.RemoveMessageFilter(this);
            }

            bool IMessageFilter.PreFilterMessage(ref Message m)
            {
                // Messages without a window pass untouched.
                if ((int)m.HWnd <= 0) return false;

                // whitelist
                if (s_messagesWhiteList.Contains(m.Msg)) return false;

                // process black list
                if (s_messagesBlackList.Contains(m.Msg)) return true;

                // Example: WM_PAINT (0x000F) was already let through by the whitelist, but mouse
                // and keyboard messages fall in 0..1023 and are dropped, so no input reaches the
                // windows during the wait.
                if (m.Msg >= WM_MIN && m.Msg < WM_USER) return true;

                return false;
            }

            public void Dispose()
            {
                Application.RemoveMessageFilter(this);
                System.GC.SuppressFinalize(this);
            }
        }
    }
}
