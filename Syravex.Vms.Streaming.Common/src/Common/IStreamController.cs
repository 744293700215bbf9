namespace Syravex.Vms.Streaming.Common
{
    using System;
    using System.Net;
    using Syravex.CommonFoundation.MediaCommon;
    using Syravex.Logging;
    using Syravex.VideoSolutions;
    using Syravex.VideoSolutions.General;

    /// <summary>
    ///     This interface is used by clients for any stream, 
    ///     calls like Start, Stop, Close... are performed on this interface and not on IInitializableStreamController
    ///     The Streaming creation process will retrieve the instance of th object as IInitializableStreamController
    ///     and once completed store the instance internally as Syravex.Vms.Streaming.Common.IStreamController
    /// </summary>
    public interface IStreamController
    {
        void Start();
        void Stop();
        void RequestIFrame();
        void Close();

        Guid DeviceGuid { get; }

        string Transport { get; }
        ECompression Compression { get; }
        ETransmissionMode TransmissionMode { get; }
        StreamDestination Destination { get; }
        IPAddress SenderIpAddress { get; }

        // stream consumer related methods
        bool IsStreamConsumer();
        /// <summary>
        /// Meant to be used only when IsStreamConsumer returns true.
        /// </summary>
        IStreamConsumer Consumer { get; }

        // serial device related methods
        bool IsSerialPort();
        /// <summary>
        /// Meant to be used only when IsSerialPort returns true.
        /// </summary>
        ISerialPortDataConsumer SerialDataConsumer { get; }

        // pin capture related methods
        bool RequiresConnect();
        /// <summary>
        /// Only meaningful when RequiresConnect returns true.
        /// </summary>
        IPinCaptureObject Connect(StreamControllerConnectParams @params);

        /// <summary>
        /// Only this client-facing interface exposes IsOnline, which IInitializableStreamController
        /// does not have.
        /// </summary>
        bool IsOnline();
    }
}
