using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.Managers;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Runs one manager method against the <typeparamref name="T"/> managers of several sites.
    /// A method called on <see cref="Proxy"/> returns at once (with the return type's default);
    /// each site's call runs on a worker thread, OnResultAvailable reports each site's result by
    /// its index in <see cref="Managers"/>, and OnOperationCompleted follows when every site has
    /// answered.
    /// </summary>
    public class ExecutionDispatcher<T> : IExecutionDispatcher where T : class
    {
        private readonly List<ManagerSkeleton> m_Managers;
        private readonly MultiSiteExecutionMode m_Mode;
        private readonly T m_Proxy;
        private readonly object m_Lock = new object();
        private readonly ManualResetEvent m_Completed = new ManualResetEvent(true);
        private ExecutionResult<T>[] m_Results = new ExecutionResult<T>[0];
        private int m_Pending;
        private volatile bool m_Cancelled;
        private volatile bool m_TimedOut;
        private int m_OperationTimeout = Timeout.Infinite;

        /// <inheritdoc/>
        public event OperationCompletedEventHandler OnOperationCompleted;

        /// <inheritdoc/>
        public event ResultAvailableEventHandler OnResultAvailable;

        internal ExecutionDispatcher(IEnumerable<ManagerSkeleton> _managers, MultiSiteExecutionMode _mode)
        {
            m_Managers = new List<ManagerSkeleton>(_managers);
            m_Mode = _mode;
            m_Proxy = (T)new DispatchProxy(typeof(T), this).GetTransparentProxy();
        }

        /// <summary>
        /// The managers called, one per site.
        /// </summary>
        public IList Managers
        {
            get { return m_Managers.AsReadOnly(); }
        }

        /// <summary>
        /// The only manager, when there is one site; otherwise null.
        /// </summary>
        public object Manager
        {
            get { return m_Managers.Count == 1 ? m_Managers[0] : null; }
        }

        /// <summary>
        /// Calling a method on this object dispatches it to every site's manager.
        /// </summary>
        public T Proxy
        {
            get { return m_Proxy; }
        }

        object IExecutionDispatcher.Proxy
        {
            get { return m_Proxy; }
        }

        /// <inheritdoc/>
        public int ResultsCount
        {
            get { return m_Managers.Count; }
        }

        /// <inheritdoc/>
        public int OperationTimeout
        {
            get { return m_OperationTimeout; }
            set { m_OperationTimeout = value; }
        }

        /// <inheritdoc/>
        public bool WaitForCompletion(int timeout)
        {
            return m_Completed.WaitOne(timeout);
        }

        /// <summary>
        /// The results that are available, in the order of <see cref="Managers"/>.
        /// </summary>
        public ExecutionResult<T>[] GetResults()
        {
            lock (m_Lock)
            {
                return m_Results.Where(r => r != null).ToArray();
            }
        }

        Array IExecutionDispatcher.GetResults()
        {
            return GetResults();
        }

        /// <summary>
        /// The result of the manager at <paramref name="_index"/>, or null while it is not available.
        /// </summary>
        public ExecutionResult<T> GetResult(int _index)
        {
            lock (m_Lock)
            {
                return _index >= 0 && _index < m_Results.Length ? m_Results[_index] : null;
            }
        }

        IExecutionResult IExecutionDispatcher.GetResult(int _index)
        {
            return GetResult(_index);
        }

        /// <inheritdoc/>
        public void Cancel()
        {
            m_Cancelled = true;
            m_Completed.Set();
        }

        /// <inheritdoc/>
        public bool IsCancelled()
        {
            return m_Cancelled;
        }

        /// <inheritdoc/>
        public bool HasTimedOut()
        {
            return m_TimedOut;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Cancel();
        }

        private void Dispatch(MethodInfo _method, object[] _args)
        {
            lock (m_Lock)
            {
                m_Results = new ExecutionResult<T>[m_Managers.Count];
                m_Pending = m_Managers.Count;
                m_Cancelled = false;
                m_TimedOut = false;
                m_Completed.Reset();
            }
            if (m_Managers.Count == 0)
            {
                Finish();
                return;
            }
            if ((m_Mode & MultiSiteExecutionMode.MultiThreading) != 0)
            {
                for (int i = 0; i < m_Managers.Count; i++)
                {
                    int index = i;
                    ThreadPool.QueueUserWorkItem(state => RunOne(index, _method, _args));
                }
            }
            else
            {
                ThreadPool.QueueUserWorkItem(state =>
                {
                    for (int i = 0; i < m_Managers.Count; i++)
                    {
                        RunOne(i, _method, _args);
                    }
                });
            }
        }

        private void RunOne(int _index, MethodInfo _method, object[] _args)
        {
            ManagerSkeleton manager = m_Managers[_index];
            object result = null;
            Exception error = null;
            try
            {
                NextivaSite site = manager.NextivaSite;
                if (site.NextivaSiteStatus != NextivaStatus.Connected && (m_Mode & MultiSiteExecutionMode.PerformLogin) != 0)
                {
                    site.Relogin();
                }
                if (site.NextivaSiteStatus != NextivaStatus.Connected)
                {
                    throw new NextivaSiteMustBeLoggedException();
                }
                Task<object> call = Task.Run(() => _method.Invoke(manager, _args));
                if (call.Wait(m_OperationTimeout))
                {
                    result = call.Result;
                }
                else
                {
                    m_TimedOut = true;
                    error = new TimeoutException("The site did not answer within the operation timeout.");
                }
            }
            catch (Exception ex)
            {
                error = Unwrap(ex);
            }
            lock (m_Lock)
            {
                m_Results[_index] = new ExecutionResult<T>(manager, result, error);
            }
            ResultAvailableEventHandler resultAvailable = OnResultAvailable;
            if (resultAvailable != null)
            {
                Report(() => resultAvailable(this, new ResultAvailableEventArgs(_index)));
            }
            if (Interlocked.Decrement(ref m_Pending) == 0)
            {
                Finish();
            }
        }

        private void Finish()
        {
            m_Completed.Set();
            OperationCompletedEventHandler completed = OnOperationCompleted;
            if (completed != null)
            {
                Report(() => completed(this, new OperationCompletedEventArgs(m_Cancelled)));
            }
        }

        /// <summary>
        /// Runs a subscriber on the worker thread. The subscribers log their own failures and
        /// rethrow them; one that fails (e.g. its work item closed while the site answered) neither
        /// ends the process from a worker thread nor keeps the operation from completing.
        /// </summary>
        private static void Report(Action _subscribers)
        {
            try
            {
                _subscribers();
            }
            catch (Exception)
            {
            }
        }

        private static Exception Unwrap(Exception _ex)
        {
            while ((_ex is AggregateException || _ex is TargetInvocationException) && _ex.InnerException != null)
            {
                _ex = _ex.InnerException;
            }
            return _ex;
        }

        /// <summary>
        /// The transparent proxy behind <see cref="Proxy"/>: every call becomes a dispatch.
        /// </summary>
        private sealed class DispatchProxy : RealProxy
        {
            private readonly ExecutionDispatcher<T> m_Owner;

            public DispatchProxy(Type _interface, ExecutionDispatcher<T> _owner)
                : base(_interface)
            {
                m_Owner = _owner;
            }

            public override IMessage Invoke(IMessage _message)
            {
                IMethodCallMessage call = (IMethodCallMessage)_message;
                MethodInfo method = (MethodInfo)call.MethodBase;
                m_Owner.Dispatch(method, call.Args);
                object returnValue = method.ReturnType.IsValueType && method.ReturnType != typeof(void)
                    ? Activator.CreateInstance(method.ReturnType)
                    : null;
                return new ReturnMessage(returnValue, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
