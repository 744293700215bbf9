using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// A service a device offers (a video input, an encoder, a relay, a serial port): the SDK
    /// class that drives it, its name and its unique ID.
    /// </summary>
    [Serializable]
    public abstract class ServiceData
    {
        /// <summary>A service driven by the SDK class <paramref name="sdkClassName"/>.</summary>
        protected ServiceData(string sdkClassName)
        {
            SdkClassName = sdkClassName;
        }

        /// <summary>The SDK class that drives the service.</summary>
        public string SdkClassName { get; private set; }

        /// <summary>The service's name.</summary>
        public string FriendlyName { get; set; }

        /// <summary>The service's unique ID.</summary>
        public string UniqueId { get; set; }
    }

    /// <summary>A video encoder of a video input, with the stream types it sends.</summary>
    [Serializable]
    public class VideoEncoderData : ServiceData
    {
        /// <summary>An encoder driven by <paramref name="sdkClassName"/> sending <paramref name="streamTypes"/>.</summary>
        public VideoEncoderData(string sdkClassName, List<string> streamTypes)
            : base(sdkClassName)
        {
            StreamTypes = streamTypes;
        }

        /// <summary>The stream types the encoder sends.</summary>
        public List<string> StreamTypes { get; private set; }
    }

    /// <summary>A video input of a device, with its encoders.</summary>
    [Serializable]
    public class VideoInputData : ServiceData
    {
        private readonly List<VideoEncoderData> m_encoders = new List<VideoEncoderData>();

        /// <summary>An input driven by <paramref name="sdkClassName"/>.</summary>
        public VideoInputData(string sdkClassName)
            : base(sdkClassName)
        {
        }

        /// <summary>Adds an encoder to the input.</summary>
        public void AddVideoEncoder(VideoEncoderData encoder)
        {
            m_encoders.Add(encoder);
        }

        /// <summary>The input's encoders, in the order they were added.</summary>
        public List<VideoEncoderData> GetVideoEncoders()
        {
            return new List<VideoEncoderData>(m_encoders);
        }
    }

    /// <summary>An input pin (dry contact) of a device.</summary>
    [Serializable]
    public class InputPinData : ServiceData
    {
        /// <summary>A pin driven by <paramref name="sdkClassName"/>.</summary>
        public InputPinData(string sdkClassName)
            : base(sdkClassName)
        {
        }
    }

    /// <summary>An output pin (relay) of a device.</summary>
    [Serializable]
    public class OutputPinData : ServiceData
    {
        /// <summary>A pin driven by <paramref name="sdkClassName"/>.</summary>
        public OutputPinData(string sdkClassName)
            : base(sdkClassName)
        {
        }
    }

    /// <summary>A serial port of a device and its line driver.</summary>
    [Serializable]
    public class SerialPortData : ServiceData
    {
        /// <summary>A port driven by <paramref name="sdkClassName"/> through the line driver <paramref name="serialPortLineDriver"/>.</summary>
        public SerialPortData(string sdkClassName, string serialPortLineDriver)
            : base(sdkClassName)
        {
            SerialPortLineDriver = serialPortLineDriver;
        }

        /// <summary>The port's line driver (RS-232, RS-485...).</summary>
        public string SerialPortLineDriver { get; private set; }
    }

    /// <summary>A device itself: what it says of itself and how it was found.</summary>
    [Serializable]
    public class DeviceData : ServiceData
    {
        /// <summary>A device driven by <paramref name="sdkClassName"/>.</summary>
        public DeviceData(string sdkClassName)
            : base(sdkClassName)
        {
        }

        /// <summary>How the device was found.</summary>
        public DiscoveryInfo DeviceDiscoveryInfo { get; set; }
        /// <summary>Its maker.</summary>
        public string Manufacturer { get; set; }
        /// <summary>The brand it is sold under.</summary>
        public string Brand { get; set; }
        /// <summary>Its model.</summary>
        public string Model { get; set; }
        /// <summary>Its MAC address.</summary>
        public string MacAddress { get; set; }
        /// <summary>Its firmware version.</summary>
        public string FirmwareVersion { get; set; }
        /// <summary>Its network gateway.</summary>
        public string Gateway { get; set; }
        /// <summary>Its subnet mask.</summary>
        public string SubnetMask { get; set; }
        /// <summary>Whether its address comes from DHCP.</summary>
        public bool IsDhcpEnabled { get; set; }
        /// <summary>Whether it answered discovery.</summary>
        public bool IsReachable { get; set; }
    }

    /// <summary>
    /// What discovery learned of a device: the device and the services it offers, or the error
    /// that kept discovery from learning it.
    /// </summary>
    [Serializable]
    public class DeviceMetaData
    {
        private readonly List<VideoInputData> m_videoInputs = new List<VideoInputData>();
        private readonly List<InputPinData> m_inputPins = new List<InputPinData>();
        private readonly List<OutputPinData> m_outputPins = new List<OutputPinData>();
        private readonly List<SerialPortData> m_serialPorts = new List<SerialPortData>();

        /// <summary>The metadata of the device found as <paramref name="discoveryInfo"/>, driven by <paramref name="sdkClassName"/>.</summary>
        public DeviceMetaData(DiscoveryInfo discoveryInfo, string sdkClassName, string manufacturer, string model, string macAddress,
            string firmwareVersion, string gateway, string subnetMask, bool isDhcpEnabled, bool isReachable)
        {
            Device = new DeviceData(sdkClassName)
            {
                DeviceDiscoveryInfo = discoveryInfo,
                Manufacturer = manufacturer,
                Model = model,
                MacAddress = macAddress,
                FirmwareVersion = firmwareVersion,
                Gateway = gateway,
                SubnetMask = subnetMask,
                IsDhcpEnabled = isDhcpEnabled,
                IsReachable = isReachable,
            };
        }

        /// <summary>The device.</summary>
        public DeviceData Device { get; private set; }

        /// <summary>What kept discovery from learning the device; NoError when nothing did.</summary>
        public DiscoveryErrorEnum DiscoveryError { get; set; }

        /// <summary>Adds a video input.</summary>
        public void AddVideoInput(VideoInputData videoInput)
        {
            m_videoInputs.Add(videoInput);
        }

        /// <summary>Adds an input pin.</summary>
        public void AddInputPin(InputPinData inputPin)
        {
            m_inputPins.Add(inputPin);
        }

        /// <summary>Adds an output pin.</summary>
        public void AddOutputPin(OutputPinData outputPin)
        {
            m_outputPins.Add(outputPin);
        }

        /// <summary>Adds a serial port.</summary>
        public void AddSerialPort(SerialPortData serialPort)
        {
            m_serialPorts.Add(serialPort);
        }

        /// <summary>The video inputs, in the order they were added.</summary>
        public List<VideoInputData> GetVideoInputs()
        {
            return new List<VideoInputData>(m_videoInputs);
        }
    }
}
