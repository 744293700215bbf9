using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Shares the tree, paint and indexing contracts of IAlarmAttachmentListViewService but exposes
    /// no GetSelectedAlarms.
    /// </summary>
    public interface IAlarmListViewService:ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
        void Show();
    }
    /// <summary>
    /// Alarm attachment list view service
    /// </summary>
    public interface IAlarmAttachmentListViewService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
        /// <summary>
        /// Show method
        /// </summary>
        void Show();

        /// <summary>
        /// Get selected Alarms
        /// </summary>
        /// <returns></returns>
        IList<IReviewAlarm> GetSelectedAlarms();
    }
}
