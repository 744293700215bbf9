/*
 * Binds a review monitor to a tree node: every constructor passes straight to ReviewTreeNode, and
 * the one added behavior is resetting the label when the bound monitor changes.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Monitors.UIEntities
{
    /// <summary>
    /// A tree node bound to an IReviewMonitor.
    /// </summary>
    public class MonitorTreeNode : ReviewTreeNode<IReviewMonitor>
    {
        # region constructors

        public MonitorTreeNode()
            : base()
        { }

        public MonitorTreeNode(IReviewMonitor item)
            : base(item)
        { }

        public MonitorTreeNode(IReviewMonitor item, string text)
            : base(item, text)
        { }

        public MonitorTreeNode(string key, IReviewMonitor item, string text)
            : base(key, item, text)
        { }

        /// <summary>
        /// GetMonitorColumnNode uses this form with the monitor name and the site name as
        /// sub-items.
        /// </summary>
        public MonitorTreeNode(string key, IReviewMonitor item, string[] subItems)
            : base(key, item, subItems)
        { }

        public MonitorTreeNode(string key, IReviewMonitor item, NGTreeNodeSubItem[] subItems)
            : base(key, item, subItems)
        { }
        #endregion
        //end constructors

        #region Members
        protected override void OnItemUpdated()
        {
            // The label becomes the plain Name, so a shortcut suffix such as "Lobby (3)" added by
            // GetMonitorNode is lost after an update.
            this.Text = m_Data.Name;
        }
        #endregion
        //end Members
    }
}
