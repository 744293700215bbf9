using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
    /// This class represents a switcher input or VCR
    /// </summary>
    public class VMVideoSource
    {
        #region Fields

        private bool m_isVCR;
        private int m_inputNumber;
        private int m_internalId;
        private string m_ptzProtocol;
        private string m_ptzPort;
        private string m_ptzAddress;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructors
        /// </summary>
        /// <param name="vcr">bool</param>
        /// <param name="input">int</param>
        /// <param name="ptzProtocol">string</param>
        /// <param name="ptzPort">string</param>
        /// <param name="ptzAddress">string</param>
        /// <param name="internalId">internal id</param>
        public VMVideoSource(bool vcr, int input, string ptzProtocol, string ptzPort, string ptzAddress, int internalId)
        {
            // Only the VCR flag and internal id are fixed; input number and PTZ settings can be
            // changed later.
            m_isVCR = vcr;
            m_inputNumber = input;
            m_ptzProtocol = ptzProtocol;
            m_ptzPort = ptzPort;
            // The PTZ port and address are held as strings and stored as given, with no parsing or
            // checking here.
            m_internalId = internalId;
            m_ptzAddress = ptzAddress;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Getter for isVCR
        /// </summary>
        public bool IsVCR { get { return m_isVCR; } }

        /// <summary>
        /// Getter/Setter for inputNumber
        /// </summary>
        public int InputNumber
        {
            get { return m_inputNumber; }
            set { m_inputNumber = value; }
        }

        /// <summary>
        /// Getter/Setter for ptzProtocol
        /// </summary>
        public string PtzProtocolName
        {
            get { return m_ptzProtocol; }
            set { m_ptzProtocol = value; }
        }

        /// <summary>
        /// Getter/Setter for ptzPort
        /// </summary>
        public string PtzPort
        {
            get { return m_ptzPort; }
            set { m_ptzPort = value; }
        }

        /// <summary>
        /// Getter/Setter for ptzAddress
        /// </summary>
        public string PtzAddress
        {
            get { return m_ptzAddress; }
            set { m_ptzAddress = value; }
        }

        /// <summary>
        /// Getter for internalId
        /// </summary>
        public int InternalId { get { return m_internalId; } }

        #endregion
    }
}
