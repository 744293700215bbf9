/*
 * Read-only record of one site's outcome: the site ID, the returned object and any exception, all
 * fixed at construction. MultiSiteOperationContext.HasResults counts a result only when Exception
 * is null and Result is non-null.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.MultiSite
{
    public class MultiSiteExecutionResult : IMultiSiteExecutionResult
    {
        private Exception m_Exception;
        private string m_SiteID;
        private object m_Result;

        public MultiSiteExecutionResult(object _result, string siteID, Exception _exception)
        {
            m_Result = _result;
            m_SiteID = siteID;
            m_Exception = _exception;
        }
        
        public Exception Exception
        {
            get { return m_Exception; } 
        }

        public string SiteID
        { 
            get { return m_SiteID; }
        }

        public object Result
        {
            get { return m_Result; } 
        }
    }
}
