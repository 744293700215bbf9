/*
 * Export task change arguments that also carry the exception a failed task raised. The export
 * status comes from the base class, and Error stays null until a caller assigns it.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Export.Entities
{
    public class ReviewExportTaskFailedEventArgs : Infrastructure.Interface.BusinessEntities.ReviewExportTaskChangedEventArgs, IReviewExportTaskFailedEventArgs
    {
        private Exception m_Error;
        #region IReviewTaskFailedEventArgs Members
        /// <summary>
        /// Gets the exception that was thrown by the IReviewTask.
        /// </summary>
        public Exception Error
        {
            get
            {
                return m_Error;
            }
            set
            {
                m_Error = value;
            }
        }
        #endregion
    }
}
