/*
 * A review group tree node that holds the monitors of a group and exposes them as GroupData. Every
 * constructor passes its arguments straight to the base node, and the monitor list starts unset.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Monitors.UIEntities
{
    public class MonitorGroupTreeNode : ReviewGroupTreeNode
    {
        private List<IReviewMonitor> m_Monitors;

        #region constructors

        public MonitorGroupTreeNode()
            : base()
        { }

        public MonitorGroupTreeNode(string text)
            : base(text)
        { }

        public MonitorGroupTreeNode(string key, string text)
            : base(key, text)
        { }

        public MonitorGroupTreeNode(string key, string[] subItems)
            : base(key, subItems)
        { }

        public MonitorGroupTreeNode(string key, NGTreeNodeSubItem[] subItems)
            : base(key, subItems)
        { }

        #endregion
        //end constructors

        #region Properties
       
        public IList<IReviewMonitor> Monitors
        {
            // Only a List<IReviewMonitor> is kept; any other IList implementation, such as an
            // array, becomes null through the as cast, and GroupData then reports null.
            set { m_Monitors = value as List<IReviewMonitor>; }
            get { return m_Monitors; }
        }

        public override IEnumerable<object> GroupData
        {
            get 
            {
                if (m_Monitors != null)
                {
                    // Returns an array copy, so callers enumerating GroupData are not affected by
                    // later changes to the list.
                    return m_Monitors.ToArray();
                }
                
                // Returns null, not an empty sequence, when no list is set.
                return null; 
            }
        }
        #endregion
        //end Properties
    }
}
