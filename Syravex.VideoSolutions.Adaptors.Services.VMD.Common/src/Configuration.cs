using System;
using System.Collections.Generic;

using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    /// <summary>
    /// One item of the configuration store (<see cref="IConfigurationStore"/>), under its key.
    /// </summary>
    [Serializable]
    public class ConfigurationItem
    {
        /// <summary>The item's value, as stored.</summary>
        public string Value { get; set; }
    }

    /// <summary>The unit's identity and versions.</summary>
    [Serializable]
    public class StaticConfiguration : IStaticConfiguration
    {
        /// <inheritdoc/>
        public string SerialNumber { get; set; }
        /// <inheritdoc/>
        public string ModelNumber { get; set; }
        /// <inheritdoc/>
        public string DeviceID { get; set; }
        /// <inheritdoc/>
        public string OsVersion { get; set; }
        /// <inheritdoc/>
        public string VmdAppVersion { get; set; }
        /// <inheritdoc/>
        public string BiosVersion { get; set; }
    }

    /// <summary>The unit's network settings.</summary>
    [Serializable]
    public class NetworkConfiguration : INetworkConfiguration
    {
        /// <inheritdoc/>
        public bool DHCPEnabled { get; set; }
        /// <inheritdoc/>
        public string IPAddress { get; set; }
        /// <inheritdoc/>
        public string HostName { get; set; }
        /// <inheritdoc/>
        public string SubnetMask { get; set; }
        /// <inheritdoc/>
        public string DefaultGateWay { get; set; }
        /// <inheritdoc/>
        public string PrimaryDnsServer { get; set; }
        /// <inheritdoc/>
        public string SecondaryDnsServer { get; set; }
    }

    /// <summary>The settings of one output monitor.</summary>
    [Serializable]
    public class MonitorConfiguration : IMonitorConfiguration
    {
        /// <inheritdoc/>
        public int Number { get; set; }
        /// <inheritdoc/>
        public string Name { get; set; }
        /// <inheritdoc/>
        public ConnectorType ConnectorType { get; set; }
        /// <inheritdoc/>
        public bool Primary { get; set; }
        /// <inheritdoc/>
        public LayoutType Layout { get; set; }
        /// <inheritdoc/>
        public bool Active { get; set; }
    }

    /// <summary>The settings shared by the unit's monitors, and each monitor's.</summary>
    [Serializable]
    public class MonitorsConfiguration : IMonitorsConfiguration
    {
        /// <inheritdoc/>
        public int AudioOutputAssociation { get; set; }
        /// <inheritdoc/>
        public int AudioVolume { get; set; }
        /// <inheritdoc/>
        public bool KeepAspectRatio { get; set; }
        /// <inheritdoc/>
        public string SystemVideoMode { get; set; }
        /// <inheritdoc/>
        public VMDMonitorType MonitorType { get; set; }
        /// <inheritdoc/>
        public List<MonitorConfiguration> Monitors { get; set; }
        /// <inheritdoc/>
        public string LiveDeInterlacingMode { get; set; }
        /// <inheritdoc/>
        public string PlaybackDeInterlacingMode { get; set; }
        /// <inheritdoc/>
        public string VideoControlQualityMode { get; set; }
        /// <inheritdoc/>
        public string ControllingEndpoint { get; set; }
        /// <inheritdoc/>
        public OsdConfiguration Osd { get; set; }
        /// <inheritdoc/>
        public StreamingConfiguration Streaming { get; set; }
    }

    /// <summary>The on-screen display of the unit's monitors.</summary>
    [Serializable]
    public class OsdConfiguration : IOsdConfiguration
    {
        /// <inheritdoc/>
        public double OsdFontSize { get; set; }
        /// <inheritdoc/>
        public int OsdBackgroundTransparency { get; set; }
        /// <inheritdoc/>
        public int OsdForegroundTransparency { get; set; }
        /// <inheritdoc/>
        public int OsdStarveModeTimeOut { get; set; }
        /// <inheritdoc/>
        public bool OsdShowCameraId { get; set; }
        /// <inheritdoc/>
        public bool OsdShowCameraIdPrefix { get; set; }
        /// <inheritdoc/>
        public bool OsdShowCameraIdSuffix { get; set; }
        /// <inheritdoc/>
        public bool OsdShowMonitorId { get; set; }
        /// <inheritdoc/>
        public bool OsdShowMonitorIdPrefix { get; set; }
        /// <inheritdoc/>
        public bool OsdShowMonitorIdSuffix { get; set; }
        /// <inheritdoc/>
        public bool OsdShowAlarm { get; set; }
        /// <inheritdoc/>
        public bool OsdShowRate { get; set; }
        /// <inheritdoc/>
        public bool OsdShowState { get; set; }
        /// <inheritdoc/>
        public bool OsdShowLoadingMessage { get; set; }
        /// <inheritdoc/>
        public bool OsdShowLoadingErrorMessage { get; set; }
        /// <inheritdoc/>
        public bool OsdShowVideoMissingMessage { get; set; }
        /// <inheritdoc/>
        public bool OsdShowPtzLocked { get; set; }
        /// <inheritdoc/>
        public bool OsdShowPtzPriorityTooLow { get; set; }
        /// <inheritdoc/>
        public bool OsdShowTime { get; set; }
        /// <inheritdoc/>
        public bool OsdShowDate { get; set; }
        /// <inheritdoc/>
        public bool OsdShowFrameNumber { get; set; }
    }

    /// <summary>The buffering of live and playback streams.</summary>
    [Serializable]
    public class StreamingConfiguration : IStreamingConfiguration
    {
        /// <inheritdoc/>
        public int LiveBufferingTime { get; set; }
        /// <inheritdoc/>
        public int PlaybackBufferingTime { get; set; }
    }

    /// <summary>The log levels of the unit's components.</summary>
    [Serializable]
    public class LoggingConfiguration : ILoggingConfiguration
    {
        /// <inheritdoc/>
        public LogLevels VMDLoaderDebugLogLevel { get; set; }
        /// <inheritdoc/>
        public LogLevels VMDUpdaterDebugLogLevel { get; set; }
        /// <inheritdoc/>
        public LogLevels VMDApplicationDebugLogLevel { get; set; }
        /// <inheritdoc/>
        public LogLevels VCDiagnostics { get; set; }
    }
}
