namespace Syravex.Vms.Streaming.Common
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Syravex.CommonFoundation.MediaCommon;

    /// <summary>
    /// How to stream from one encoder of a device: the device's address and credentials, the
    /// compression, and the adaptor-specific stream consumer settings (e.g. an RTSP path).
    /// Returned by IStreamingSource.GetConfig and handed to a stream controller's Initialize.
    /// </summary>
    [Serializable]
    public class StreamingConfig
    {
        /// <summary>
        /// A config for the given encoder of the given device.
        /// </summary>
        public StreamingConfig(string modelName, Guid deviceGuid, Guid encoderGuid, IPAddress deviceIp, int devicePort,
                               string userName, string password, ECompression compression,
                               IDictionary<string, object> streamConsumerInfo)
        {
            ModelName = modelName;
            DeviceGuid = deviceGuid;
            EncoderGuid = encoderGuid;
            DeviceIp = deviceIp;
            DevicePort = devicePort;
            UserName = userName;
            Password = password;
            Compression = compression;
            StreamConsumerInfo = new Dictionary<string, object>(streamConsumerInfo ?? new Dictionary<string, object>());
        }

        /// <summary>
        /// A config for the given encoder of the given device, with the device's RTSP port, the
        /// encoder's index on the device, how its multicast is run and an address and port the
        /// device multicasts on.
        /// </summary>
        public StreamingConfig(string modelName, Guid deviceGuid, Guid encoderGuid, IPAddress deviceIp, int devicePort,
                               int rtspPort, string userName, string password, int encoderIndex, ECompression compression,
                               bool multicastStreamsManagedByTheDevice, bool needStreamingInitialization,
                               IPAddress multicastAddress, int? multicastPort, ETransmissionMode? forcedTransmissionMode,
                               IDictionary<string, object> streamConsumerInfo, bool isAudioOnly)
            : this(modelName, deviceGuid, encoderGuid, deviceIp, devicePort, userName, password, compression, streamConsumerInfo)
        {
            RtspPort = rtspPort;
            EncoderIndex = encoderIndex;
            MulticastStreamsManagedByTheDevice = multicastStreamsManagedByTheDevice;
            NeedStreamingInitialization = needStreamingInitialization;
            MulticastAddress = multicastAddress;
            MulticastPort = multicastPort;
            ForcedTransmissionMode = forcedTransmissionMode;
            IsAudioOnly = isAudioOnly;
        }

        /// <summary>The device's model name.</summary>
        public virtual string ModelName { get; private set; }

        /// <summary>The device.</summary>
        public virtual Guid DeviceGuid { get; private set; }

        /// <summary>The encoder of the device that streams.</summary>
        public virtual Guid EncoderGuid { get; private set; }

        /// <summary>The device's address.</summary>
        public virtual IPAddress DeviceIp { get; private set; }

        /// <summary>The device's HTTP port; 0 for the default.</summary>
        public virtual int DevicePort { get; private set; }

        /// <summary>The user name to log on to the device.</summary>
        public virtual string UserName { get; private set; }

        /// <summary>The password to log on to the device.</summary>
        public virtual string Password { get; private set; }

        /// <summary>The compression the encoder streams.</summary>
        public virtual ECompression Compression { get; private set; }

        /// <summary>A transmission mode the device imposes, or null when any may be used.</summary>
        public virtual ETransmissionMode? ForcedTransmissionMode { get; set; }

        /// <summary>The device's RTSP port; 0 for the default.</summary>
        public virtual int RtspPort { get; private set; }

        /// <summary>The encoder's index on the device.</summary>
        public virtual int EncoderIndex { get; private set; }

        /// <summary>Whether the device itself sends the multicast streams (else the streaming service does).</summary>
        public virtual bool MulticastStreamsManagedByTheDevice { get; private set; }

        /// <summary>Whether the device must be set up before it streams.</summary>
        public virtual bool NeedStreamingInitialization { get; private set; }

        /// <summary>The address the device multicasts on, or null.</summary>
        public virtual IPAddress MulticastAddress { get; private set; }

        /// <summary>The port the device multicasts on, or null.</summary>
        public virtual int? MulticastPort { get; private set; }

        /// <summary>Whether the encoder streams audio only.</summary>
        public virtual bool IsAudioOnly { get; private set; }

        /// <summary>The adaptor-specific stream consumer settings, by key.</summary>
        public virtual IDictionary<string, object> StreamConsumerInfo { get; private set; }
    }
}
