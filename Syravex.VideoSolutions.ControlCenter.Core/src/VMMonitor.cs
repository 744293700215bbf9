using System.Runtime.Remoting;
using System.Windows.Forms;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Enterprise.Presentation.WPF.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// This class represents a physical monitor.  We store a ranking system that tells us where we need to display the node in the screen.
    /// </summary>
    public class VMMonitor
    {
        //    The 'ranking' of the physical monitor. (that rank refers to itself AND all the empty spaces
        //    between it and the next monitor in the list): This allows us to support double monitors
        private int m_rank;
        //    Output Id of the virtual matrix service for this monitor
        private string m_vmId;
        //    Alarm monitor group
        private int m_alarmMonitorGroup;
        private string m_name;

        /// <summary>
        /// Default constructor for the VMMonitor class
        /// </summary>
        public VMMonitor(int rank)
        {
            // The rank is fixed at construction; there is no setter.
            m_rank = rank;
        }
        /// <summary>
        /// Plain name for display, independent of VMID.
        /// </summary>
        public string Name { get { return m_name; } set { m_name = value; } }
        /// <summary>
        /// Return the rank of this monitor in the GUI;
        /// </summary>
        public int Rank
        {
            get { return m_rank; }
        }

        /// <summary>
        /// Return the GUID of the Virtual Matrix for this monitor
        /// </summary>
        public string VMID
        {
            get { return m_vmId; }
            set { m_vmId = value; }
        }

        ///<summary> Gets or sets the alarm Monitor Group</summary>
        public int AlarmMonitorGroup
        {
            get { return m_alarmMonitorGroup; }
            set { m_alarmMonitorGroup = value; }
        }
    }
}
