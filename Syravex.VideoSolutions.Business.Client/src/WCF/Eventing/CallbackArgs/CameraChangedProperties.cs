/*
 * Names which camera property changed, ConnectionState or VideoSignalState, as a data contract in
 * the CSDK_WCF namespace whose EnumMember values serialize each member under its own name.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF.Eventing.CallbackArgs
{
    [DataContract(Namespace = "CSDK_WCF", Name = "CameraChangedProperties")]
    internal enum CameraChangedProperties
    {
        [EnumMember(Value = "ConnectionState")]
        ConnectionState,
        [EnumMember(Value = "VideoSignalState")]
        VideoSignalState
    }
}
