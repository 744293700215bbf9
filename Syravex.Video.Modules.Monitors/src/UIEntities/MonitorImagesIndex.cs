/*
 * Holds the image-list positions for the tree icons: plain monitor, upgrade (multisite) monitor,
 * group, group in error, and an empty slot. MonitorTreeBuilderService reads these values when it
 * assigns LeftImageIndices.
 */
namespace Syravex.Video.Modules.Monitors.UIEntities
{
    /// <summary>
    /// As a struct it is copied on assignment and when passed as an argument, so setting a property
    /// on a copy does not change the caller's value.
    /// </summary>
    public struct MonitorImagesIndex
    {
        private int m_MonitorGroupIndex;
        private int m_MonitorIndex;
        private int m_MonitorUpgradeIndex;
        private int m_EmptyIndex;
        private int m_MonitorGroupErrorIndex;

        /// <summary>
        /// The argument order differs from the field order: empty, monitor, upgrade, group, then
        /// group error.
        /// </summary>
        public MonitorImagesIndex(int emptyIdx, int monitorIdx, int monitorUpgradeIdx, 
            int monitorGroupIdx, int monitorGroupErrorIdx)
        {
            m_EmptyIndex = emptyIdx;
            m_MonitorIndex = monitorIdx;
            m_MonitorUpgradeIndex = monitorUpgradeIdx;
            m_MonitorGroupIndex = monitorGroupIdx;
            m_MonitorGroupErrorIndex = monitorGroupErrorIdx;
        }

        /// <summary>
        /// Each read creates a new value with every index set to -1.
        /// </summary>
        static public MonitorImagesIndex Empty
        {
            get
            {
                return new MonitorImagesIndex(-1, -1, -1, -1, -1);
            }
        }

        public int EmptyIndex
        {
            set { m_EmptyIndex = value; }
            get { return m_EmptyIndex; }
        }

        public int MonitorIndex
        {
            set { m_MonitorIndex = value; }
            get { return m_MonitorIndex; }
        }

        public int MonitorUpgradeIndex
        {
            set { m_MonitorUpgradeIndex = value; }
            get { return m_MonitorUpgradeIndex; }
        }

        public int MonitorGroupIndex
        {
            set { m_MonitorGroupIndex = value; }
            get { return m_MonitorGroupIndex; }
        }

        public int MonitorGroupErrorIndex
        {
            set { m_MonitorGroupErrorIndex = value; }
            get { return m_MonitorGroupErrorIndex; }
        }
    }
}
