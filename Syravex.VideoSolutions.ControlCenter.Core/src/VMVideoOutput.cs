using System.Collections;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// This class represents a output window from a DX card
    /// </summary>
    public class VMVideoOutput
    {
        #region Fields

        private int m_outputId;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a video output
        /// </summary>
        /// <param name="outputNumber">physical output number</param>
        /// <param name="outputId">id in the VS8100 VM</param>
        /// <param name="startupSource">Startup input board</param>
        /// <param name="alarmMonitorGroupName">Alarm Monitor Group name</param>
        /// <param name="alarmMonitorGroup">Alarm Monitor Group value</param>
        public VMVideoOutput(int outputNumber, int outputId, int startupSource, string alarmMonitorGroupName, int alarmMonitorGroup)
        {
            OutputNumber = outputNumber;
            m_outputId = outputId;
            StartupSource = startupSource;
            AlarmMonitorGroupName = alarmMonitorGroupName;
            this.AlarmMonitorGroup = alarmMonitorGroup;
        }

        #endregion

        #region Properties

        ///<summary> Gets or sets the alarm Monitor Group</summary>
        public int AlarmMonitorGroup { get; set; }

        ///<summary> Gets or sets the alarm monitor group name</summary>
        public string AlarmMonitorGroupName { get; set; }

        /// <summary>
        /// Gets or sets the physical output unmber
        /// </summary>
        public int OutputNumber { get; set; }

        /// <summary>
        /// Gets output id in the VS8100 VM
        /// </summary>
        public int OutputId { get { return m_outputId; } }

        /// <summary>
        /// Gets or sets the startup input board
        /// </summary>
        public int StartupSource { get; set; }

        #endregion

        #region Nested Types

        public class VMVideoOutputComparer : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                if (x is VMVideoOutput && y is VMVideoOutput)
                {
                    // Sorts by OutputId ascending; the subtraction can overflow for ids of
                    // opposite sign far apart.
                    int xid = (x as VMVideoOutput).OutputId;
                    int yid = (y as VMVideoOutput).OutputId;

                    return (xid - yid);
                }
                // Any non-VMVideoOutput pair compares equal, so mixed lists keep no defined order
                // for those items.
                return 0;
            }
        }

        #endregion
    }
}
