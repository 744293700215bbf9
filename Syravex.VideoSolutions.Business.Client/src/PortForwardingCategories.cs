using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Type of port mapping.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PortForwardingCategories")]
    internal enum PortForwardingCategories
    {
		/// <summary>
        /// ClientSDK.
		/// </summary>
        [EnumMember(Value = "ClientSDK")]
        ClientSDK = 1,
		/// <summary>
        /// WCF Remoting infrastructure for RTSP and HLS.
		/// </summary>
        [EnumMember(Value = "RemotingInfrastructure")]
        RemotingInfrastructure = 2,
		/// <summary>
        /// RTSP Streaming.
		/// </summary>
        [EnumMember(Value = "RtspStreaming")]
        RtspStreaming = 3,
		/// <summary>
		/// HLS Streaming.
		/// </summary>
        [EnumMember(Value = "HlsStreaming")]
        HlsStreaming = 4,
	}

}
