using System;
using System.Reflection;
using System.Threading;

using Syravex.Logging;
using Syravex.Diagnostics;

namespace Syravex.MediaPlayer.Utils
{
	/// <summary>
	/// The implementation is similar to .NET 4.0 System.Threading.CountdownEvent, 
	/// but it has lock-free increment/decrement operation and fires event asynchronously.
	/// </summary>
	public class TransactionCounter : IDisposable
	{
		#region Sephisiticated async waiting

        private EventWaitHandle m_event;
        private RegisteredWaitHandle m_registeredWaitHandle;
        private WaitOrTimerCallback m_callback;
        //
        // Single, sophisticated bi-directional as an atomic integer (1) indexer and (2) limit-controller
        //
        private int m_waitCount;

        public enum Mode : byte
        {
            SetOnZeroCounts = 0,
            ResetOnZeroCounts = 1,
        }

        /// <summary>
        /// Defaults to SetOnZeroCounts, so the event is signalled while the count is zero and reset
        /// while work is pending; ResetOnZeroCounts inverts this.
        /// </summary>
        private Mode m_bDirection = Mode.SetOnZeroCounts;

        public uint ContextId { get; }
        private readonly int m_videoControlId;
        public TransactionCounter(Int32 count, int videoControlId)
        {
            m_videoControlId = videoControlId;
            ContextId = Diagnostics.ContextIdGenerator.New;
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_Created, videoControlId, ContextId, count, 0);
            m_waitCount = count;
            // The event starts signalled only when the initial count is zero, so Wait returns at
            // once for a counter created with nothing pending.
            m_event = new ManualResetEvent(count == 0);
        }

        /// <summary>
        /// Chains to the single-int constructor, so -1 is taken as the video control id, not as a
        /// count; the count starts at zero and the event starts signalled.
        /// </summary>
        public TransactionCounter()
            : this(-1)
        {
        }

        public TransactionCounter(int videoControlId)
        {
            m_videoControlId = videoControlId;
            ContextId = Diagnostics.ContextIdGenerator.New;
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_SincreatedDefaults, videoControlId, ContextId, 0, 0);
            m_waitCount = 0;
            m_event = new ManualResetEvent(true);
        }

        public TransactionCounter(Int32 count, Mode m, int videoControlId)
        {
            m_videoControlId = videoControlId;
            ContextId = Diagnostics.ContextIdGenerator.New;
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_SincreatedWithMode, videoControlId, ContextId, 0, 0);
            m_bDirection = m;
            m_waitCount = count;
            // The initial state follows the mode: for SetOnZeroCounts signalled only with a zero
            // count; in ResetOnZeroCounts mode a zero count always starts reset.
            m_event = new ManualResetEvent(((byte)m_bDirection == 0) == (count == 0));
        }

        public TransactionCounter(Mode m, int videoControlId)
        {
            m_videoControlId = videoControlId;
            ContextId = Diagnostics.ContextIdGenerator.New;
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_SincreatedWithOnlyMode, videoControlId, ContextId, 0, 0);
            m_bDirection = m;
            m_waitCount = 0;
            m_event = new ManualResetEvent(m_bDirection == Mode.SetOnZeroCounts);
        }

        ~TransactionCounter()
        {
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_Destruct, m_videoControlId, ContextId, 0, 0);

            Dispose(false);
        }

        /// <summary>
        /// Increments the counter.
        /// </summary>
        /// <returns>The counter value after the increment.</returns>
        public Int32 addref()
        {

            // Lock-free increment; the returned value is the only one this thread may act on,
            // since other threads can change the field right after.
            Int32 counter = Interlocked.Increment(ref m_waitCount);
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_Addref, m_videoControlId, ContextId, counter, 0);

            // Zero or negative after an increment means release was called more often than addref;
            // this is only logged, the count is not corrected.
            if (counter <= 0)
            {
                //
                // I prefer not to call Debug.Assert with variable parameter
                // since it has to allocate a string and store parameters in array
                //
                ExtendedLogWrapper.s_UtilsLogger.Warn("{0} illegal reference count value: {1}", MethodBase.GetCurrentMethod().Name, counter);
            }

            //
            // Form the section under SET or under RESET, depending on mode
            //
            if (1 == counter)
            {
                // Reads the event with a full fence; Dispose may swap it to null at any time, so a
                // disposed counter silently skips the signal change.
                EventWaitHandle waitHandle = Interlocked.CompareExchange<EventWaitHandle>(ref m_event, null, null);
                if (waitHandle != null)
                {
                    // Only the 0 to 1 transition flips the event, so further addrefs while work is
                    // pending do not touch the handle. Example in SetOnZeroCounts: 0 to 1 resets,
                    // 1 to 2 does nothing.
                    lock (waitHandle)
                    {
                        if (((byte)m_bDirection == 0) == (Count == 0))
                            waitHandle.Set();
                        else
                            waitHandle.Reset();
                    }
                }
            }

            return counter;
        }

        /// <summary>
        /// Decrements the counter.
        /// </summary>
        /// <returns>The counter value after the decrement.</returns>
        public Int32 release()
        {
            Int32 counter = Interlocked.Decrement(ref m_waitCount);
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_Release, m_videoControlId, ContextId, counter, 0);
            // A negative count means more releases than addrefs; only a warning is written, and
            // the event is not changed because the count is not exactly zero.
            if (counter < 0)
            {
                //
                // I prefer not to call Debug.Assert with variable parameter
                // since it has to allocate a string and store parameters in array
                //
                ExtendedLogWrapper.s_UtilsLogger.Warn("{0} illegal reference count value for this method: {1}", MethodBase.GetCurrentMethod().Name, counter);
            }

            //
            // Release the barrier if necessary
            //
            if (counter == 0)
            {
                EventWaitHandle waitHandle = Interlocked.CompareExchange<EventWaitHandle>(ref m_event, null, null);
                if (waitHandle != null)
                {
                    lock (waitHandle)
                    {
                        if (((byte)m_bDirection == 0) == (Count == 0))
                            waitHandle.Set();
                        else
                            waitHandle.Reset();
                    }
                }
            }

            return counter;
        }

		/// <summary>
		/// This callback gets raised when the WaitHandle is signalled (or the timer expires). 
		/// If TimedOut is true, then the timer raised the callback; otherwise, the WaitHandle was signaled.
		/// </summary>
		/// <param name="state">state parameter was passed to system when registered for callback, it's cookie</param>
		/// <param name="timedOut">indicator of reason of event</param>
		internal void OnAsyncWaitExpired(object state, bool timedOut)
		{
			// The copy is not used; the call below reads m_callback again.
			WaitOrTimerCallback callbackCopy = m_callback;
			//
			// This method gets called when the ManualResetEvent gets Set 
			// or the WaitTimeout ms. elapses waiting - for whatever occurs first.
			// Fire the event here if it's applicable:
			//
            m_callback(state, timedOut);			
			//
			// Disable this whole algorythm since it's a oneshot:
			//
			Dispose();
			//
			// Now the circular link can be traced and the object can be collected.
			// If you get ObjectDisposed from the system, 
			// it means you haven't Disposed this object when you expected it
			//
			if (m_registeredWaitHandle != null)
				m_registeredWaitHandle.Unregister(null);
		}

		/// <summary>
		/// Simple logic to start the event barrier-type wait.
		/// </summary>
		/// <param name="timeout">The timeout in milliseconds or -1 for infinite.</param>
		/// <returns>True if the wait succeeded.</returns>
		public Boolean Wait(Int32 timeout)
		{
            // On a UI thread with a message loop, this waits while still pumping paint messages;
            // otherwise it is a plain WaitOne.
            return AsyncInvoker.WaitHelper(m_event, timeout);
		}

         
		/// <summary>
		/// Asynchronous logic to start the event barrier-type wait.
		/// </summary>
		/// <param name="timeout">The timeout in milliseconds or -1 for infinite.</param>
		/// <param name="callback">The delegate to be fired when the wait succeeds or fails (by timeout).</param>
		/// <returns>True if the delegate was successfully registered for execution at threadpool, False otherwise</returns>
		/// <remarks>If false is returned you must perform immediate callback completion inside the caller's code.
		/// Plan the code so you don't need the return value of the call to complete your wait.
		/// </remarks>
		public Boolean WaitAsync(Int32 timeout, WaitOrTimerCallback callback)
		{
			// Only one pending async wait is supported; a second call overwrites the callback and
			// registration of the first.
			m_callback = callback;
			// The handle must not be disposed before this fires; OnAsyncWaitExpired disposes it
			// after invoking the callback.
			m_registeredWaitHandle = System.Threading.ThreadPool.RegisterWaitForSingleObject(
				m_event,                                        // This event signals
				new WaitOrTimerCallback(OnAsyncWaitExpired),    // call back
				this,                                       // with the instance of (this)
				timeout,										// wait interval in milliseconds before call back
				true										// run the system's call back only ones.
				);

            if (m_registeredWaitHandle == null)
                return false;
            else
                return true;
		}

		#endregion

		#region IDisposable Members

        /// <summary>
        /// Blocks the current thread until the waiting process is completed and disposes this instance.
        /// </summary>
        public void Wait(Boolean bDispose)
        {
            try
            {
                // The result is ignored: with an infinite timeout the wait only returns once the
                // event is set.
                bool res = Wait(Timeout.Infinite);
            }
            finally
            {
                // Disposing in finally closes the event even if the wait throws, for example on a
                // disposed handle.
                if (bDispose)
                    Dispose();
            }
        }

        /// <summary>
        /// Blocks the current thread until the waiting process is completed and diposes this instance. 
        /// Same as Wait(true).
        /// </summary>
        public void Wait()
        {
            Wait(true);
        }

        /// <summary>
        /// CompareExchange with equal values is an atomic, fenced read of the count.
        /// </summary>
        public Int32 Count { get { return Interlocked.CompareExchange(ref m_waitCount, 0, 0); } }

		/// <summary>
		/// Returns null once the counter has been disposed.
		/// </summary>
		public WaitHandle WaitHandle
		{
			get { return Interlocked.CompareExchange<EventWaitHandle>(ref m_event, null, null); }
		}

		#endregion

        /// <summary>
        /// Releases all resources used.
        /// </summary>
        public virtual void Dispose()
        {
            EtwLogger.EtwLog((ushort)Diagnostics.Modules.UTIL, (uint)Diagnostics.AppEvents.TransactionCounter_Dispose, m_videoControlId, ContextId, 0, 0);
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		/// <summary>
		/// Unmanaged resource release mandatory
		/// </summary>
		/// <param name="bDisposing"></param>
		private void Dispose(Boolean bDisposing)
		{
			// The atomic swap makes disposal idempotent and race-free: only the thread that gets
			// the non-null handle closes it, even if the finalizer and Dispose race.
			EventWaitHandle newEvent = Interlocked.Exchange<EventWaitHandle>(ref m_event, null);

			if (newEvent != null)
				((IDisposable)newEvent).Dispose();
		}
    }
}
