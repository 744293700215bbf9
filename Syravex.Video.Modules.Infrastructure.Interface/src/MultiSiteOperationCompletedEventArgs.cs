/*
 * Event data for the end of a multi-site operation, carrying whether it was cancelled and the
 * context it ran in. MultiSiteOperationContext.FireOperationCompleted passes it unchanged to
 * OnOperationCompleted handlers.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class MultiSiteOperationCompletedEventArgs : EventArgs
    {
        private bool m_Cancelled;
        private IMultiSiteOperationContext m_Context;

        public MultiSiteOperationCompletedEventArgs(bool _cancelled, IMultiSiteOperationContext context) : base()
        {
            m_Cancelled = _cancelled;
            m_Context = context;
        }

        public bool IsCancelled
        {
            get { return m_Cancelled; }
        }

        public IMultiSiteOperationContext Context
        {
            get { return m_Context; }
        }
    }    
}
