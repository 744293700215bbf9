using System.Collections.Generic;
using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A group of alarm monitors of the virtual matrix.
    /// </summary>
    [Serializable]
    public class VMAlarmMonitorGroup
    {
        private List<VMMonitorInfo> m_monitors = new List<VMMonitorInfo>();

        /// <summary>The group's ID.</summary>
        public int Id { get; set; }

        /// <summary>The group's name.</summary>
        public string Name { get; set; }

        /// <summary>The monitors of the group.</summary>
        public List<VMMonitorInfo> Monitors
        {
            get { return m_monitors; }
            set { m_monitors = value; }
        }
    }
}
