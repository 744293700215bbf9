/*
 * Event arguments for a change to an export task. They extend the general review task change
 * arguments with an export status that is kept in one field and returned exactly as set.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public  class ReviewExportTaskChangedEventArgs : ReviewTaskChangedEventArgs, IReviewExportTaskChangedEventArgs
    {
        private ReviewExportTaskState m_ExportJobStatus;

        #region IReviewExportJobChangedEventArgs Members
        /// <summary>
        /// Gets the export Job's status.
        /// </summary>
        public ReviewExportTaskState ExportStatus
        {
            get { return m_ExportJobStatus; }
            set { m_ExportJobStatus = value; }
        }
        #endregion
    }
}
