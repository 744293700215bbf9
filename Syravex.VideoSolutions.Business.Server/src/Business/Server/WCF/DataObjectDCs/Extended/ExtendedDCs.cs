using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs.Extended
{
    /// <summary>
    /// A privilege as the privilege tree lists it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExPrivilegeDC")]
    internal class ExPrivilegeDC
    {
        /// <summary>The privilege's ID.</summary>
        [DataMember]
        public Guid ObjectID { get; set; }

        /// <summary>The privilege's name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The localization ID of its name.</summary>
        [DataMember]
        public string NameLocalizationID { get; set; }

        /// <summary>The localization ID of its description.</summary>
        [DataMember]
        public string DescriptionLocalizationID { get; set; }
    }

    /// <summary>
    /// A video format (standard) of the site.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExVideoFormatDC")]
    internal class ExVideoFormatDC
    {
        /// <summary>The format's ID.</summary>
        [DataMember]
        public int ObjectID { get; set; }

        /// <summary>The format's name.</summary>
        [DataMember]
        public string FormatName { get; set; }
    }

    /// <summary>
    /// A group of remote addresses.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExRemoteAddressGroupDC")]
    internal class ExRemoteAddressGroupDC
    {
    }

    /// <summary>
    /// A service of the site as its profile describes it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExNextivaServiceDC")]
    [KnownType(typeof(ExAgentCoreServiceDC))]
    [KnownType(typeof(ExMediaGatewayServiceDC))]
    internal class ExNextivaServiceDC
    {
        /// <summary>The service's unique ID.</summary>
        [DataMember]
        public string ObjectID { get; set; }

        /// <summary>The service's friendly name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The unique ID of the agent hosting it; null when none.</summary>
        [DataMember]
        public string HostingAgentResourceID { get; set; }

        /// <summary>The service's endpoints.</summary>
        [DataMember]
        public List<string> EndPoints { get; set; }

        /// <summary>The host name of its endpoints.</summary>
        [DataMember]
        public string Hostname { get; set; }
    }

    /// <summary>
    /// An agent's core service.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExAgentCoreServiceDC")]
    internal class ExAgentCoreServiceDC : ExNextivaServiceDC
    {
        /// <summary>Whether it is the agent the server runs under.</summary>
        [DataMember]
        public bool IsMaster { get; set; }

        /// <summary>Whether the master agent also records.</summary>
        [DataMember]
        public bool IsMasterRecorder { get; set; }

        /// <summary>The port of the client SDK services; -1 for an agent other than the master.</summary>
        [DataMember]
        public int ClientSDKPort { get; set; }
    }

    /// <summary>
    /// A media gateway and its stored limits.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExMediaGatewayServiceDC")]
    internal class ExMediaGatewayServiceDC : ExNextivaServiceDC
    {
        /// <summary>The gateway's RTSP port.</summary>
        [DataMember]
        public int RtspPort { get; set; }

        /// <summary>The gateway's HLS port.</summary>
        [DataMember]
        public int HlsPort { get; set; }

        /// <summary>The ID of its stored settings; null when none are stored.</summary>
        [DataMember]
        public int? StorageID { get; set; }

        /// <summary>The most transcoded streams at once.</summary>
        [DataMember]
        public int? MaximumTranscodedStreams { get; set; }

        /// <summary>The most pass-through streams at once.</summary>
        [DataMember]
        public int? MaximumPassthroughtStreams { get; set; }

        /// <summary>The most system CPU it may use (%).</summary>
        [DataMember]
        public int MaximumSystemCpuUsage { get; set; }

        /// <summary>The most network interface use it may have (%).</summary>
        [DataMember]
        public int MaximumNetworkInterfaceUsage { get; set; }

        /// <summary>Whether the gateway is in service.</summary>
        [DataMember]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A camera's motion detection settings under one schedule.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ExMotionDetectionDC")]
    internal class ExMotionDetectionDC
    {
        /// <summary>The settings' ID; null until they are saved.</summary>
        [DataMember] public int? ObjectID { get; set; }
        /// <summary>The camera.</summary>
        [DataMember] public int CameraID { get; set; }
        /// <summary>The schedule.</summary>
        [DataMember] public int ScheduleID { get; set; }
        /// <summary>When the settings were set.</summary>
        [DataMember] public DateTime SetTime { get; set; }
        /// <summary>The detection block size.</summary>
        [DataMember] public int BlockSize { get; set; }
        /// <summary>The sensitivity.</summary>
        [DataMember] public int Sensitivity { get; set; }
        /// <summary>The consecutive frames that make a motion.</summary>
        [DataMember] public int ConsecFrames { get; set; }
        /// <summary>The contiguous blocks that make a motion.</summary>
        [DataMember] public int ContiguousBlocks { get; set; }
        /// <summary>The sample rate.</summary>
        [DataMember] public int SampleRate { get; set; }
        /// <summary>The least time between two motion events.</summary>
        [DataMember] public int MinTimeBetweenConsecMotionEvents { get; set; }
        /// <summary>The coverage.</summary>
        [DataMember] public int Coverage { get; set; }
        /// <summary>The lower threshold.</summary>
        [DataMember] public int LowerThreshold { get; set; }
        /// <summary>The detection provider.</summary>
        [DataMember] public string Provider { get; set; }
        /// <summary>The vector length.</summary>
        [DataMember] public int VectorLength { get; set; }
        /// <summary>The provider's own parameters.</summary>
        [DataMember] public string CustomParameters { get; set; }
        /// <summary>The region type.</summary>
        [DataMember] public int RegionType { get; set; }
        /// <summary>The number of regions.</summary>
        [DataMember] public int RegionCount { get; set; }
    }
}
