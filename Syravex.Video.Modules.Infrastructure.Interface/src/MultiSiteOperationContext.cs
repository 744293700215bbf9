/*
 * Tracks one operation run against several sites: the target site IDs, an optional timeout, the
 * per-site results as they arrive, and a dispatcher that carries out the work. Results enter
 * through AddResult, which stores each one, updates the count and raises OnResultAvailable.
 * Completion is announced by a caller through FireOperationCompleted. WaitForCompletion blocks on
 * the dispatcher and then raises OnWaitCompleted. Cancel and Dispose do nothing until a dispatcher
 * is assigned, while WaitForCompletion needs one.
 */
using System;
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.VideoSolutions.Business.Client.MultiSite;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class MultiSiteOperationContext : IMultiSiteOperationContext, IDisposable
    {
        private string m_Key;
        private IExecutionDispatcher m_Dispatcher;
        private string[] m_Sites;
        private int m_OperationTimeout;
        private List<IMultiSiteExecutionResult> m_Results;
        /// <summary>
        /// Reported count, which can differ from m_Results.Count. With a dispatcher it mirrors the
        /// dispatcher's own count, and callers can also overwrite it through ResultsCount.
        /// </summary>
        private int m_ResultsCount;
        private bool m_Synchronous;

        public event MultiSiteOperationCompletedEventHandler OnOperationCompleted;
        public event MultiSiteResultAvailableEventHandler OnResultAvailable;
        public event GenericEventHandler<EventArgs<MultiSiteOperationContext>> OnWaitCompleted;

        #region Constructors 

        public MultiSiteOperationContext()
        {
            m_Results = new List<IMultiSiteExecutionResult>();
        }

        public MultiSiteOperationContext(string[] siteIDs) : this()
        {
            m_Sites = siteIDs;
        }

        public MultiSiteOperationContext(string[] siteIDs, int timeout)
            : this(siteIDs)
        {
            m_OperationTimeout = timeout;
        }
        #endregion

        #region IMultiSiteOperationContext Members

        public void AddResult(MultiSiteExecutionResult result)
        {
            // The result is stored before the event fires, so handlers that call GetResults
            // already see it.
            m_Results.Add(result);
            MultiSiteResultAvailableEventArgs _args = new MultiSiteResultAvailableEventArgs(result, this);
            if (m_Dispatcher != null)
                m_ResultsCount = m_Dispatcher.ResultsCount;
            else
                ++m_ResultsCount;
            
            FireResultsAvailable(_args);
        }

        public void FireResultsAvailable(MultiSiteResultAvailableEventArgs e)
        {
            if (OnResultAvailable != null)
                OnResultAvailable(this, e);
        }

        /// <summary>
        /// The sender argument is ignored, and handlers always receive this context as sender.
        /// </summary>
        public void FireOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            if (OnOperationCompleted != null)
                OnOperationCompleted(this, e);
        }

        public int OperationTimeout
        {
            get { return m_OperationTimeout; }
        }

        public int ResultsCount 
        { 
            get { return m_ResultsCount; }
            set { m_ResultsCount = value; }
        }

        public bool HasResults
        {
            get
            {
                // Example: results of a failed site, an empty list and "x" give true at the third
                // entry. Results of an empty list and a null give false, because empty lists and
                // failed or null results are skipped.
                foreach (IMultiSiteExecutionResult result in GetResults())
                {
                    if (result.Exception == null && result.Result != null)
                    {
                        System.Collections.IList list = result.Result as System.Collections.IList;
                        if (list != null)
                        {
                            if (list.Count == 0)
                                continue;

                            return true;
                        }
                        else
                            return true;
                    }
                }
                return false;
            }
        }
        
        public void Cancel()
        {
            if (m_Dispatcher != null)
                m_Dispatcher.Cancel();
        }

        public void Dispose()
        {
            if (m_Dispatcher != null)
                m_Dispatcher.Dispose();
        }

        public IMultiSiteExecutionResult GetResult(int index)
        {
            // An index at or past the end yields null rather than an exception.
            if (m_Results.Count > 0 && m_Results.Count > index)
            {
                return m_Results[index];
            }
            return null;
        }
        
        public bool WaitForCompletion(int timeout)
        {
           // Dispatcher must be set first. OnWaitCompleted then fires whether or not the wait
           // finished in time, and the dispatcher's result is returned.
           bool waitForCompletionResult = m_Dispatcher.WaitForCompletion(timeout);

           if (OnWaitCompleted != null)
               OnWaitCompleted(new EventArgs<MultiSiteOperationContext>(this));

           return waitForCompletionResult;
        }

        public string[] Sites
        {
            get { return m_Sites; }
            set { m_Sites = value; }
        }

        public string Key
        {
            get { return m_Key; }
            set { m_Key = value; }
        }

        public IExecutionDispatcher Dispatcher 
        { 
            get { return m_Dispatcher; }
            set 
            {
                m_Dispatcher = value;
                // Key is replaced with the dispatcher's hash code on every assignment, overwriting
                // any Key set earlier, so value must not be null.
                m_Key = m_Dispatcher.GetHashCode().ToString();
            } 
        }

        public System.Collections.Generic.IList<IMultiSiteExecutionResult> GetResults()
        {
            // Returns the live list rather than a copy, so changes made by callers affect this
            // context.
            return m_Results;
        }

        public bool Synchronous 
        {
            get
            {
                return m_Synchronous;
            }
        }

        #endregion

        #region Public Properties
        public List<object> Params { get; set; }
        #endregion
    }
}
