// Stand-in for STP.Threading (SmartThreadPool), written from its callers in 030, 038, 049, 051
// and 079. They hold an ISmartThreadPool (a work-items group made with a concurrency limit and a
// name) and queue WorkItemCallback delegates on it, with or without a state object. Here the work
// items really run, on the .NET thread pool; a group never runs more of its items at once than the
// concurrency it was made with, and runs them in the order they were queued.
using System;
using System.Collections.Generic;
using System.Threading;

namespace STP.Threading
{
    /// <summary>
    /// A unit of work queued on a pool or group; its return value becomes the work item's result.
    /// </summary>
    /// <param name="state">The state object given when the work item was queued.</param>
    public delegate object WorkItemCallback(object state);

    /// <summary>
    /// The outcome of one queued work item.
    /// </summary>
    public interface IWorkItemResult
    {
        /// <summary>
        /// Gets whether the work item has run (or failed).
        /// </summary>
        bool IsCompleted { get; }

        /// <summary>
        /// Waits until the work item has run and returns what its callback returned; an exception
        /// thrown by the callback is thrown again here, wrapped in a WorkItemResultException.
        /// </summary>
        object GetResult();
    }

    /// <summary>
    /// Something that work items can be queued on: the pool itself or one of its work-items groups.
    /// </summary>
    public interface ISmartThreadPool
    {
        /// <summary>
        /// Queues a work item whose callback gets a null state.
        /// </summary>
        IWorkItemResult QueueWorkItem(WorkItemCallback callback);

        /// <summary>
        /// Queues a work item whose callback gets the given state.
        /// </summary>
        IWorkItemResult QueueWorkItem(WorkItemCallback callback, object state);
    }

    /// <summary>
    /// Thrown by <see cref="IWorkItemResult.GetResult"/> when the work item's callback threw.
    /// </summary>
    [Serializable]
    public class WorkItemResultException : Exception
    {
        /// <summary>
        /// Creates the exception around the callback's own exception.
        /// </summary>
        public WorkItemResultException(Exception inner)
            : base("The work item's callback threw an exception.", inner)
        {
        }
    }

    /// <summary>
    /// The pool: runs work items on the .NET thread pool without a limit of its own, and makes
    /// work-items groups that do have one.
    /// </summary>
    public class SmartThreadPool : ISmartThreadPool
    {
        private readonly WorkItemsGroup m_Unbounded = new WorkItemsGroup(int.MaxValue, "SmartThreadPool");

        /// <summary>
        /// Makes a group whose work items run on this pool, at most <paramref name="concurrency"/>
        /// of them at the same time.
        /// </summary>
        /// <param name="concurrency">Largest number of the group's work items running at once.</param>
        /// <param name="name">The group's name, for diagnostics.</param>
        public WorkItemsGroup CreateWorkItemsGroup(int concurrency, string name)
        {
            return new WorkItemsGroup(concurrency, name);
        }

        /// <inheritdoc />
        public IWorkItemResult QueueWorkItem(WorkItemCallback callback)
        {
            return m_Unbounded.QueueWorkItem(callback, null);
        }

        /// <inheritdoc />
        public IWorkItemResult QueueWorkItem(WorkItemCallback callback, object state)
        {
            return m_Unbounded.QueueWorkItem(callback, state);
        }
    }

    /// <summary>
    /// A group of work items that share a concurrency limit. Items beyond the limit wait in a
    /// first-in first-out queue and start as running ones finish.
    /// </summary>
    public class WorkItemsGroup : ISmartThreadPool
    {
        private readonly object m_Lock = new object();
        private readonly Queue<WorkItem> m_Waiting = new Queue<WorkItem>();
        private readonly int m_Concurrency;
        private readonly string m_Name;
        private int m_Running;

        /// <summary>
        /// Creates a group that runs at most <paramref name="concurrency"/> work items at once.
        /// </summary>
        public WorkItemsGroup(int concurrency, string name)
        {
            if (concurrency < 1)
            {
                throw new ArgumentOutOfRangeException("concurrency", concurrency, "A group must be able to run at least one work item.");
            }
            m_Concurrency = concurrency;
            m_Name = name;
        }

        /// <summary>
        /// Gets the name the group was made with.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <inheritdoc />
        public IWorkItemResult QueueWorkItem(WorkItemCallback callback)
        {
            return QueueWorkItem(callback, null);
        }

        /// <inheritdoc />
        public IWorkItemResult QueueWorkItem(WorkItemCallback callback, object state)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            WorkItem item = new WorkItem(callback, state);
            lock (m_Lock)
            {
                if (m_Running >= m_Concurrency)
                {
                    m_Waiting.Enqueue(item);
                    return item;
                }
                m_Running++;
            }
            Start(item);
            return item;
        }

        private void Start(WorkItem item)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(Run, item);
        }

        private void Run(object state)
        {
            WorkItem item = (WorkItem)state;
            while (item != null)
            {
                item.Execute();
                lock (m_Lock)
                {
                    // The freed slot goes straight to the next waiting item, on this same thread.
                    if (m_Waiting.Count > 0)
                    {
                        item = m_Waiting.Dequeue();
                    }
                    else
                    {
                        m_Running--;
                        item = null;
                    }
                }
            }
        }

        /// <summary>
        /// One queued callback with its state and, once run, its result or exception.
        /// </summary>
        private sealed class WorkItem : IWorkItemResult
        {
            private readonly WorkItemCallback m_Callback;
            private readonly object m_State;
            private readonly ManualResetEvent m_Done = new ManualResetEvent(false);
            private object m_Result;
            private Exception m_Exception;

            public WorkItem(WorkItemCallback callback, object state)
            {
                m_Callback = callback;
                m_State = state;
            }

            public bool IsCompleted
            {
                get { return m_Done.WaitOne(0); }
            }

            public void Execute()
            {
                try
                {
                    m_Result = m_Callback(m_State);
                }
                catch (Exception ex)
                {
                    m_Exception = ex;
                }
                finally
                {
                    m_Done.Set();
                }
            }

            public object GetResult()
            {
                m_Done.WaitOne();
                if (m_Exception != null)
                {
                    throw new WorkItemResultException(m_Exception);
                }
                return m_Result;
            }
        }
    }
}
