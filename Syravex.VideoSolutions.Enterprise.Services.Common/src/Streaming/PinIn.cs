using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// A consumer's input pin: the data a provider's pin pushes into it goes to the handler set by
    /// StartListening.
    /// </summary>
    public class PinIn : Pin
    {
        /// <summary>Hands the data to the listening handler, if any.</summary>
        public override void ProcessData(byte[] data, Hashtable dataInfo)
        {
            ReceiveDataHandler handler = ReceiveDataHandler;
            if (handler != null)
            {
                handler(data, dataInfo);
            }
        }
    }

    /// <summary>
    /// A provider's output pin: the data it processes is pushed on to the pins connected to it.
    /// </summary>
    public class PinOut : Pin
    {
        private readonly ArrayList m_remotePins = new ArrayList();

        /// <summary>Connects a consumer's pin: it receives the data from now on.</summary>
        public override PinErrorCodes Connect(IPin remotePin)
        {
            if (remotePin == null) return PinErrorCodes.Error;
            lock (m_remotePins)
            {
                if (!m_remotePins.Contains(remotePin)) m_remotePins.Add(remotePin);
            }
            return PinErrorCodes.Ok;
        }

        /// <summary>Disconnects a consumer's pin (all of them for null).</summary>
        public override PinErrorCodes Disconnect(IPin remotePin)
        {
            lock (m_remotePins)
            {
                if (remotePin == null) m_remotePins.Clear();
                else m_remotePins.Remove(remotePin);
            }
            return PinErrorCodes.Ok;
        }

        /// <summary>The number of consumer pins connected.</summary>
        public int ConnectionCount
        {
            get { lock (m_remotePins) return m_remotePins.Count; }
        }

        /// <summary>Pushes the data to every connected pin.</summary>
        public override void ProcessData(byte[] data, Hashtable dataInfo)
        {
            object[] remotePins;
            lock (m_remotePins) remotePins = m_remotePins.ToArray();
            foreach (IPin remotePin in remotePins)
            {
                remotePin.ProcessData(data, dataInfo);
            }
        }
    }
}
