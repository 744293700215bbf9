using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface defining contract for a service displaying
    /// users alarms
    /// </summary>
    public interface IAlarmTreeViewService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
        /// <summary>
        /// Get selected Alarms
        /// </summary>
        /// <returns></returns>
        IList<IReviewAlarm> GetSelectedAlarms();

        /// <summary>
        /// Get node insert location
        /// </summary>
        /// <param name="nGTreeNode"></param>
        /// <returns></returns>
        int GetNewNodeInsertLocation(NGTreeNode nGTreeNode);
    }
}
