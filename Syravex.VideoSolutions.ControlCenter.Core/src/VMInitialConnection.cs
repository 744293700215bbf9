/*
 * Immutable pairing of a camera number with a monitor number, both fixed at construction and
 * stored without range checks.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class VMInitialConnection
    {
        // Members
        private int m_cameraNumber;
        private int m_monitorNumber;
        
        // Constructors
        public VMInitialConnection(int cameraNumber, int monitorNumber)
        {
            m_cameraNumber = cameraNumber;
            m_monitorNumber = monitorNumber;
        }

        // Properties
        public int CameraNumber
        {
            get { return m_cameraNumber; }
        }
        public int MonitorNumber
        {
            get { return m_monitorNumber; }
        }
    }
}
