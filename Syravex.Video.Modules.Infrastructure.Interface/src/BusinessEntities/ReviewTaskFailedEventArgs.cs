/*
 * Task-change event arguments for a failed task, adding the exception behind the failure. Error
 * stays null unless the sender assigns it.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewTaskFailedEventArgs : ReviewTaskChangedEventArgs , IReviewTaskFailedEventArgs
    {
        private Exception m_Error;

        #region IReviewTaskFailedEventArgs Members

        public Exception Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        #endregion
    }
}
