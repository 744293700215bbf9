/*
 * Runs callbacks on the .NET thread pool while keeping enough bookkeeping to cancel them.
 * QueueUserWorkTask appends a WorkTask, holding the callback, its state and the captured execution
 * context, to a shared FIFO list and queues HandleItem on the pool. HandleItem takes the first
 * pending task, records its thread and runs the callback under that context. Cancel looks in the
 * pending list, then in the running map, under the same lock.
 */
using System;
using System.Threading;
using System.Collections.Generic;
namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    public static class AbortableThreadPool
    {
        /// <summary>
        /// Pending tasks in FIFO order; this list is also the lock object guarding both
        /// collections.
        /// </summary>
        private static LinkedList<WorkTask> _callbacks = new LinkedList<WorkTask>();
        private static Dictionary<WorkTask, Thread> _threads = new Dictionary<WorkTask, Thread>();

        public static WorkTask QueueUserWorkTask(WaitCallback callback)
        {
            return QueueUserWorkTask(callback, null);
        }
        public static WorkTask QueueUserWorkTask(WaitCallback callback, object state)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            WorkTask task = new WorkTask(callback, state, ExecutionContext.Capture());

            lock (_callbacks)
            {
                _callbacks.AddLast(task);
            }

            // One pool item is queued per task, but each item takes whichever task is first in the
            // list when it runs, so tasks start in queue order rather than paired with this call.
            ThreadPool.QueueUserWorkItem(HandleItem);
            return task;
        }

        private static void HandleItem(object ignored)
        {
            WorkTask task = null;
            try
            {
                lock (_callbacks)
                {
                    if (_callbacks.Count > 0)
                    {
                        task = _callbacks.First.Value;
                        _callbacks.RemoveFirst();
                    }
                    // The list is empty when Cancel removed a queued task before a pool item
                    // reached it; the surplus pool item ends here.
                    if (task == null) return;
                    _threads.Add(task, Thread.CurrentThread);
                }
                ExecutionContext context = task.Context;
                ExecutionContext.Run(context, delegate { task.Callback(task.State); }, null);
            }
            finally
            {
                // Runs even if the callback throws, so a later Cancel reports Completed rather
                // than Executing.
                lock (_callbacks)
                {
                    if (task != null)
                        _threads.Remove(task);
                }
            }
        }

        public static WorkTaskStatus Cancel(WorkTask item,  bool allowAbort)
        {
            WorkTaskStatus result;
            if (item == null)
                throw new ArgumentNullException("item");

            lock (_callbacks)
            {
                LinkedListNode<WorkTask> node = _callbacks.Find(item);
                if (node != null)
                {
                    _callbacks.Remove(node);
                    result = WorkTaskStatus.Queued;
                }
                else if (_threads.ContainsKey(item))
                {
                    if (allowAbort)
                    {
                        _threads[item].Abort();
                        _threads.Remove(item);
                        result = WorkTaskStatus.Aborted;
                    }
                    else
                    {
                        result = WorkTaskStatus.Executing;
                    }
                }
                else
                {
                    // Reached when the task finished, was already cancelled, or was never queued
                    // here.
                    result = WorkTaskStatus.Completed;
                }
            }
            return result;
        }
    }
}
