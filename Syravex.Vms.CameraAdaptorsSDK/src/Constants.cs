namespace Syravex.Vms.CameraAdaptorsSDK.Constants
{
    /// <summary>The kinds of properties the SDK names.</summary>
    public static class PropertyTypes
    {
        /// <summary>A device's details.</summary>
        public static class DeviceDetails
        {
            /// <summary>The maker.</summary>
            public static readonly PropertyType Manufacturer = new PropertyType("DeviceDetails.Manufacturer");
        }

        /// <summary>A network interface's settings.</summary>
        public static class NetworkInterfaces
        {
            /// <summary>The gateway.</summary>
            public static readonly PropertyType Gateway = new PropertyType("NetworkInterfaces.Gateway");
            /// <summary>The IP address.</summary>
            public static readonly PropertyType IPAddress = new PropertyType("NetworkInterfaces.IPAddress");
            /// <summary>The MAC address.</summary>
            public static readonly PropertyType MacAddress = new PropertyType("NetworkInterfaces.MacAddress");
            /// <summary>The subnet mask.</summary>
            public static readonly PropertyType SubnetMask = new PropertyType("NetworkInterfaces.SubnetMask");
        }

        /// <summary>A serial port's settings.</summary>
        public static class SerialPorts
        {
            /// <summary>The bit rate.</summary>
            public static readonly PropertyType BitRate = new PropertyType("SerialPorts.BitRate");
            /// <summary>The data bits.</summary>
            public static readonly PropertyType DataBits = new PropertyType("SerialPorts.DataBits");
            /// <summary>The parity.</summary>
            public static readonly PropertyType Parity = new PropertyType("SerialPorts.Parity");
            /// <summary>The stop bits.</summary>
            public static readonly PropertyType StopBits = new PropertyType("SerialPorts.StopBits");
        }

        /// <summary>A video input's settings.</summary>
        public static class VideoInputs
        {
            /// <summary>The brightness.</summary>
            public static readonly PropertyType Brightness = new PropertyType("VideoInputs.Brightness");
            /// <summary>The contrast.</summary>
            public static readonly PropertyType Contrast = new PropertyType("VideoInputs.Contrast");
            /// <summary>The hue.</summary>
            public static readonly PropertyType Hue = new PropertyType("VideoInputs.Hue");
            /// <summary>The saturation.</summary>
            public static readonly PropertyType Saturation = new PropertyType("VideoInputs.Saturation");
            /// <summary>The video standard.</summary>
            public static readonly PropertyType Standard = new PropertyType("VideoInputs.Standard");
        }

        /// <summary>A video encoder's settings.</summary>
        public static class VideoEncoders
        {
            /// <summary>The bit rate.</summary>
            public static readonly PropertyType BitRate = new PropertyType("VideoEncoders.BitRate");
            /// <summary>The codec.</summary>
            public static readonly PropertyType Codec = new PropertyType("VideoEncoders.Codec");
            /// <summary>The compression mode.</summary>
            public static readonly PropertyType CompressionMode = new PropertyType("VideoEncoders.CompressionMode");
            /// <summary>The frame rate.</summary>
            public static readonly PropertyType FrameRate = new PropertyType("VideoEncoders.FrameRate");
            /// <summary>The resolution, by name.</summary>
            public static readonly PropertyType Resolution = new PropertyType("VideoEncoders.Resolution");
            /// <summary>The resolution, by size.</summary>
            public static readonly PropertyType VideoResolution = new PropertyType("VideoEncoders.VideoResolution");
        }
    }

    /// <summary>The PTZ capabilities the SDK names.</summary>
    public static class PtzCapabilities
    {
        /// <summary>The camera's menu.</summary>
        public static readonly PtzCapability Menu = new PtzCapability("Menu");
        /// <summary>Patterns.</summary>
        public static readonly PtzCapability Patterns = new PtzCapability("Patterns");
        /// <summary>Presets.</summary>
        public static readonly PtzCapability Presets = new PtzCapability("Presets");

        /// <summary>The movement commands.</summary>
        public static class Commands
        {
            /// <summary>Pan.</summary>
            public static readonly PtzCapability Pan = new PtzCapability("Commands.Pan");
            /// <summary>Tilt.</summary>
            public static readonly PtzCapability Tilt = new PtzCapability("Commands.Tilt");
            /// <summary>Zoom.</summary>
            public static readonly PtzCapability Zoom = new PtzCapability("Commands.Zoom");
            /// <summary>Iris.</summary>
            public static readonly PtzCapability Iris = new PtzCapability("Commands.Iris");
            /// <summary>Focus.</summary>
            public static readonly PtzCapability Focus = new PtzCapability("Commands.Focus");
            /// <summary>Reboot.</summary>
            public static readonly PtzCapability Reboot = new PtzCapability("Commands.Reboot");
        }
    }
}
