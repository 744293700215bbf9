namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common
{
    using System;
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.ServiceSDK.Common.Loggers;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
    using Syravex.Vms.Streaming.Common;

    /// <summary>The result of a stream consumer's start or stop.</summary>
    public enum StreamConsumerErrorEnum
    {
        /// <summary>Done.</summary>
        Ok = 0,
        /// <summary>The device refused or could not be reached.</summary>
        Failed = 1,
    }

    /// <summary>
    /// Base of an adaptor's serial-port stream consumer: it relays the data the streaming host
    /// sends to the device's serial port, and hands the data read from the port to the host
    /// (NextivaSerialPortStreamConsumer.SendSerialPortDataToNextiva, raised as SerialDataReceived).
    /// </summary>
    public abstract class SdkSerialPortStreamConsumer : ISerialPortDataConsumer
    {
        private NextivaSerialPortStreamConsumer m_nextivaConsumer;

        /// <summary>Raised with the data read from the device's serial port.</summary>
        public event SerialDataReceivedDelegate SerialDataReceived;

        /// <summary>The adaptor's name, for messages.</summary>
        public abstract string AdaptorName { get; }

        /// <summary>The logger the consumer writes to.</summary>
        public IAdaptorLogger Logger
        {
            get { return AdaptorLogHelper.TraceLog; }
        }

        /// <summary>The device and settings the streaming host gave this consumer.</summary>
        public NextivaSerialPortStreamConsumer NextivaSerialPortStreamConsumer
        {
            get { return m_nextivaConsumer; }
            set
            {
                if (m_nextivaConsumer != null) m_nextivaConsumer.SerialPortDataReceived -= OnSerialPortData;
                m_nextivaConsumer = value;
                if (m_nextivaConsumer != null) m_nextivaConsumer.SerialPortDataReceived += OnSerialPortData;
            }
        }

        /// <summary>Opens the relay to the device's serial port.</summary>
        public abstract StreamConsumerErrorEnum Start();

        /// <summary>Closes the relay.</summary>
        public abstract StreamConsumerErrorEnum Stop();

        /// <summary>Sends data from the streaming host to the device's serial port.</summary>
        public abstract bool SendNextivaDataToSerialPort(byte[] data);

        /// <summary>Releases the consumer: it no longer hands data to the host.</summary>
        public virtual void SdkDispose()
        {
            NextivaSerialPortStreamConsumer = null;
        }

        /// <summary>Sends data to the device's serial port.</summary>
        public void SendData(byte[] data)
        {
            SendNextivaDataToSerialPort(data);
        }

        private void OnSerialPortData(byte[] data)
        {
            SerialDataReceivedDelegate handler = SerialDataReceived;
            if (handler != null) handler(new SerialDataReceivedEventArgs(data));
        }
    }
}
