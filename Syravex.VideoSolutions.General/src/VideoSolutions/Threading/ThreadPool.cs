using STP.Threading;

namespace Syravex.VideoSolutions.Threading
{
    /// <summary>
    /// The process's shared pool: one-shot tasks, and work-items groups that limit how many of
    /// their items run at once.
    /// </summary>
    public sealed class ThreadPool
    {
        private static readonly ThreadPool s_instance = new ThreadPool();
        private readonly SmartThreadPool m_pool = new SmartThreadPool();

        private ThreadPool()
        {
        }

        /// <summary>The shared pool.</summary>
        public static ThreadPool Instance
        {
            get { return s_instance; }
        }

        /// <summary>A group running at most <paramref name="concurrency"/> of its items at once.</summary>
        public ISmartThreadPool CreateWorkItemsGroup(int concurrency, string name)
        {
            return m_pool.CreateWorkItemsGroup(concurrency, name);
        }

        /// <summary>Runs <paramref name="callback"/> once on the pool.</summary>
        public IWorkItemResult QueueOneShotTask(WorkItemCallback callback, object state)
        {
            return m_pool.QueueWorkItem(callback, state);
        }
    }
}
