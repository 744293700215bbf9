namespace Syravex.Vms.Streaming.Adaptors.Common
{
    using System;
    using System.Net;
    using Syravex.CommonFoundation.MediaCommon;
    using Syravex.VideoSolutions;
    using Syravex.Vms.Streaming.Common;

    /// <summary>
    ///     This interface is used by Streaming for any initializable task, 
    ///     calls like Start, Stop, Close... are performed on this interface and not on Syravex.Vms.Streaming.Common.IStreamController
    ///     The Streaming creation process will retrieve the instance of th object as Syravex.Vms.Streaming.Adaptors.Common.IInitializableStreamController
    ///     and once completed store the instance as Syravex.Vms.Streaming.Common.IStreamController internally
    /// </summary>
    public interface IInitializableStreamController
    {
        /// <summary>
        /// Unlike IStreamController.Start, this overload takes extra stream information as an
        /// untyped object that the implementation has to interpret.
        /// </summary>
        void Start(object additionalStreamInformation);
        void Stop();
        /// <summary>
        /// Returns whether the key frame request was issued, whereas
        /// IStreamController.RequestIFrame gives back no result.
        /// </summary>
        bool RequestIFrame();
        void Close();

        Guid DeviceGuid { get; }
        string Transport { get; }
        ECompression Compression { get; }
        ETransmissionMode TransmissionMode { get; }
        StreamDestination Destination { get; }
        IPAddress SenderIpAddress { get; }

        // stream consumer related methods
        bool IsStreamConsumer();
        IStreamConsumer Consumer { get; }

        // serial device related methods
        bool IsSerialPort();
        ISerialPortDataConsumer SerialDataConsumer { get; }

        // pin capture related methods
        bool RequiresConnect();
        /// <summary>
        /// Returns a plain object, while IStreamController.Connect returns an IPinCaptureObject.
        /// </summary>
        object Connect(StreamControllerConnectParams @params);

        /// <summary>
        /// Initialize is the only member that receives the stream id, config and site, so the
        /// remaining members can be expected to work only once it has been called.
        /// </summary>
        void Initialize(StreamId streamId, StreamingConfig streamingConfig, ETransmissionMode preferredTransmissionMode, StreamDestination destination, Site site);
    }
}
