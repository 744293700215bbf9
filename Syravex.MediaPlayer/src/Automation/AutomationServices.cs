/*
 * Keeps the current automation transaction in two places: the logical call context, which flows
 * with the logical call onto other threads and async work, and a per-thread static slot. A
 * PersistentAutomationState stores itself in the call context as it is built. An
 * AutomationTransaction scope puts a state in the current thread's slot until it is disposed, and
 * nested scopes on one state are counted through Usage. Every read, write and clear first asks the
 * native media core whether automation is on, and does nothing or returns null when it is off.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace Syravex.MediaPlayer.Automation
{
	/// <summary>
	/// Carries one transaction's id and timestamps; the id is fixed at construction, while the
	/// start and position can be set only from inside this assembly.
	/// </summary>
	public class PersistentAutomationState
	{
        public ulong TransactionId { get; private set; }

        /// <summary>
        /// Set by the first AutomationTransaction opened on this state and left unchanged by later
        /// ones.
        /// </summary>
        public DateTime? TransactionStart { get; internal set; }
        public DateTime? CurrentPosition { get; internal set; }
        /// <summary>
        /// Count of open AutomationTransaction scopes sharing this state. Each open sets the
        /// current thread's copy, and each close restores that thread's previous copy.
        /// </summary>
        internal int Usage = 0;

		public PersistentAutomationState(ulong transactionId)
		{
			TransactionId = transactionId;
			// Building a state makes it the logical-call-context state, but only while automation
			// is enabled.
			AutomationServices.SetPersistentState(this);
		}
	}

	public static class AutomationServices
	{
        internal const string PersistentStateName = "Automation.Transaction";

        /// <summary>
        /// One slot per thread: unlike the call-context entry, it does not follow work onto other
        /// threads.
        /// </summary>
        [ThreadStatic] private static PersistentAutomationState ThreadLocal;

        #region Native Methods

        [DllImport("Syravex.MediaCore.dll")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern bool IsAutomationEnabled();

        [DllImport("Syravex.MediaCore.dll")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern bool SetAutomationTestId(ulong testID);

        [DllImport("Syravex.MediaCore.dll")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ulong GetAutomationTestId();

        [DllImport("Syravex.MediaCore.dll")]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool EnableAutomation();

        #endregion

        /// <summary>
        /// Queried from native code on every access, so each guarded member below makes a native
        /// call.
        /// </summary>
        public static bool Enabled
        {
            get
            {
                try
                {
                    return IsAutomationEnabled();
                }
                catch (DllNotFoundException)
                {
                    // The native media core is a Windows library; without it automation is off.
                    return false;
                }
            }
            // Assigning false does nothing, so this setter can only switch automation on.
            set { if (value) { EnableAutomation(); } }
        }

        public static PersistentAutomationState GetPersistentState()
        {
            if (!Enabled)
                return null;
            // Returns null when nothing is stored under this name; the cast throws if some other
            // type of object sits there.
            return (PersistentAutomationState)CallContext.LogicalGetData(PersistentStateName);
        }
		
		public static void SetPersistentState(PersistentAutomationState state)
		{
            if (!Enabled)
                return;
            CallContext.LogicalSetData(PersistentStateName, state);
        }

        public static void ClearPersistentState()
        {
            if (!Enabled)
                return;
            // Frees the named slot, so later reads return null.
            CallContext.FreeNamedDataSlot(PersistentStateName);
        }

        internal static PersistentAutomationState GetNonPersistentState()
        {
            if (!Enabled)
                return null;
            return ThreadLocal;
        }

        public static void SetNonPersistentState(PersistentAutomationState state)
        {
            if (!Enabled)
                return;
            ThreadLocal = state;
        }

        public static void ClearNonPersistentState()
        {
            if (!Enabled)
                return;
            ThreadLocal = null;
        }
	}

    /// <summary>
    /// Scope that makes a state the current thread's non-persistent state for its lifetime. Nested
    /// scopes on the same state are counted through Usage.
    /// </summary>
    public class AutomationTransaction : IDisposable
    {
        private PersistentAutomationState m_state;
        private PersistentAutomationState m_previous;

        /// <summary>
        /// When automation is off or state is null, m_state stays null and Dispose does nothing.
        /// </summary>
        public AutomationTransaction(PersistentAutomationState state)
        {
            if (!AutomationServices.Enabled)
                return;

            m_state = state;
            if (m_state != null)
            {
                if (!m_state.TransactionStart.HasValue)
                    m_state.TransactionStart = DateTime.Now;

                // Saved before m_state is installed, so Dispose can put the thread back as it
                // found it; for example, an inner scope restores the outer scope's state.
                m_previous = AutomationServices.GetNonPersistentState();
                // Interlocked because one state can be shared by scopes on several threads; Usage
                // is a field because ref cannot take a property.
                Interlocked.Increment(ref m_state.Usage);
                AutomationServices.SetNonPersistentState(m_state);
            }
        }

        /// <summary>
        /// Does nothing when automation is off or no scope is open on this thread.
        /// </summary>
        public static void PropagateTransactionIdToNative()
        {
            var state = AutomationServices.GetNonPersistentState();
            if (state != null)
                AutomationServices.SetAutomationTestId(state.TransactionId);
        }

        public void Dispose()
        {
            if (m_state != null)
            {
                // Trace: outer and inner scopes on state A raise Usage to 2, and the inner scope's
                // previous is A. Inner Dispose drops Usage to 1 and restores A. Outer Dispose
                // drops it to 0, clears the slot, then restores its own previous, null.
                if (Interlocked.Decrement(ref m_state.Usage) == 0)
                {
                    m_state = null;
                    AutomationServices.ClearNonPersistentState();
                }
                // Runs on every dispose, so even after the clear above the thread ends on
                // m_previous, which may be a different state.
                AutomationServices.SetNonPersistentState(m_previous);
            }
        }
    }
}
