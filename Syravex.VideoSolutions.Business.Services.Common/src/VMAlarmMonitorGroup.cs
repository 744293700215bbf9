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

        /// <summary>A group without monitors.</summary>
        public VMAlarmMonitorGroup()
        {
        }

        /// <summary>A group: its ID (-1 until stored), name, description and version.</summary>
        public VMAlarmMonitorGroup(int id, string name, string description, int version)
        {
            Id = id;
            Name = name;
            Description = description;
            Version = version;
        }

        /// <summary>What the group is for.</summary>
        public string Description { get; set; }

        /// <summary>The version of the group as stored (0 for a new group).</summary>
        public int Version { get; set; }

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

        /// <summary>The group's name, as lists show it.</summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
