/*
 * Event data for one arriving site result, pairing the result with the context it belongs to.
 * MultiSiteOperationContext.AddResult builds one for each added result and raises
 * OnResultAvailable with it after storing the result.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class MultiSiteResultAvailableEventArgs : EventArgs
    {
        private IMultiSiteOperationContext m_Context;
        private IMultiSiteExecutionResult m_Result; 

        public MultiSiteResultAvailableEventArgs(IMultiSiteExecutionResult result, IMultiSiteOperationContext context)
        {
            m_Result = result;
            m_Context = context;
        }

        public IMultiSiteExecutionResult Result
        {
            get { return m_Result; }
        }   

        public IMultiSiteOperationContext Context
        {
            get { return m_Context; }
        } 
    }
}
