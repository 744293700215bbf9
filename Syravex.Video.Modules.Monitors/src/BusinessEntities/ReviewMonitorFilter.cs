/*
 * Wraps a lower-level IMonitorFilter together with lists of monitor names and resource IDs to
 * match, plus a result limit. Callers add names or IDs through the public methods. Code in the
 * same assembly reads them back, with the wrapped filter, through the internal properties.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Monitors.BusinessEntities
{
    public class ReviewMonitorFilter : IReviewMonitorFilter
    {
        private IMonitorFilter m_Filter;
        /// <summary>
        /// Duplicates are kept, and entries stay in the order they were added.
        /// </summary>
        private List<string> m_MonitorNames = new List<string>();
        private List<string> m_MonitorIDs = new List<string>();
        public ReviewMonitorFilter(IMonitorFilter filter)
        {
            m_Filter = filter;
        }
        #region IReviewMonitorFilter Members

        public void AddMonitorNameToFiltering(string _monitorName)
        {
            m_MonitorNames.Add(_monitorName);
        }
        public void AddMonitorResourceIDToFiltering(string _resourceID)
        {
            m_MonitorIDs.Add(_resourceID);
        }

        private int m_MaximumNumberOfReturnedObjects;
        public int MaximumNumberOfReturnedObjects
        {
            get
            {
                return m_MaximumNumberOfReturnedObjects;
            }
            set
            {
                m_MaximumNumberOfReturnedObjects = value;
            }
        }

        /// <summary>
        /// Empties both lists but leaves the wrapped filter and the result limit unchanged.
        /// </summary>
        public void ClearFiltering()
        {
            m_MonitorNames.Clear();
            m_MonitorIDs.Clear();
        }

        public void ClearSorting()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        internal IMonitorFilter Filter
        {
            get { return m_Filter; }
        }
        /// <summary>
        /// These expose the live lists, so holders of these sequences see later additions and
        /// clears.
        /// </summary>
        internal IEnumerable<string> MonitorResourceIDs
        {
            get { return m_MonitorIDs; }
        }
        internal IEnumerable<string> MonitorNames
        {
            get { return m_MonitorNames; }
        }

        #endregion
    }
}
