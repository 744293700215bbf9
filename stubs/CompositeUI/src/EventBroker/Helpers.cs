// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.TaskRunner
{
    /// <summary>Runs background event handlers on the thread pool.</summary>
    internal static class BackgroundRunner
    {
        internal static void Run(Action work)
        {
            ThreadPool.QueueUserWorkItem(delegate { work(); });
        }
    }
}

namespace Microsoft.Practices.CompositeUI.WorkItems
{
    /// <summary>Ancestry checks over the WorkItem tree.</summary>
    internal static class WorkItemTree
    {
        internal static bool IsSelfOrDescendant(WorkItem candidate, WorkItem ancestor)
        {
            for (WorkItem w = candidate; w != null; w = w.Parent)
                if (w == ancestor)
                    return true;
            return false;
        }
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms.Services
{
    /// <summary>
    /// Keeps the Windows Forms synchronization context of the user interface thread, so handlers
    /// subscribed for the user interface run there even when they subscribed on another thread.
    /// </summary>
    internal static class UIThread
    {
        private static SynchronizationContext s_Context;
        private static Thread s_Thread;

        /// <summary>
        /// Keeps the calling thread's Windows Forms context as the default when none is kept yet, or
        /// when the kept one's thread has ended, and returns the context (and its thread) that user
        /// interface handlers subscribed now run on.
        /// </summary>
        internal static SynchronizationContext Capture(out Thread thread)
        {
            SynchronizationContext current = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            if (current != null)
            {
                thread = Thread.CurrentThread;
                if (s_Context == null || !s_Thread.IsAlive)
                {
                    s_Thread = thread;
                    s_Context = current;
                }
                return current;
            }
            thread = s_Thread;
            return s_Context;
        }
    }
}
