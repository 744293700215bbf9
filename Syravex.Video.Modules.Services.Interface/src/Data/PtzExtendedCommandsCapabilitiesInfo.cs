using System;
using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Extended PTZ Command Capabilities
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [Flags]
    public enum PtzExtendedCommandsCapabilitiesInfo
    {
        /// <summary>
        /// Does not support any extended commands
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// PTZ camera supports flip command to go to the PTZ opposite side position. 
        /// The command will cause the camera to flip 180 degrees around its axis.
        /// </summary>
        [EnumMember]
        FlipCamera180Degrees = 0x1,

        /// <summary>
        /// PTZ camera supports specialized command to set the PTZ camera to its home position.
        /// </summary>
        [EnumMember]
        SetCameraToHomePosition = 0x2,

        /// <summary>
        /// PTZ camera supports specialized command to get the camera's current PTZ position.
        /// </summary>
        [EnumMember]
        GetCameraPosition = 0x04,

        /// <summary>
        /// PTZ camera supports specialized command to set the camera's current PTZ position.
        /// </summary>
        [EnumMember]
        SetCameraPosition = 0x08,

        /// <summary>
        /// PTZ camera supports specialized command to reboot the PTZ camera.
        /// </summary>
        [EnumMember]
        RebootPtzCamera = 0x10,

        /// <summary>
        ///  PTZ camera supports specialized command to pass through command as-is to the camera
        /// </summary>
        [EnumMember]
        Passthrough = 0x20,

    }
}
