using System;
using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// PTZ Action Modes
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [Flags]
    public enum PtzCommandsCapabilitiesInfo
    {
        /// <summary>
        /// Zero means no capability is supported. Flags are combined by OR, so PanWithSpeed |
        /// TiltWithSpeed = 0x1 | 0x8 = 0x9.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// PTZ camera supports pan motion with speed
        /// </summary>
        [EnumMember]
        PanWithSpeed = 0x1,

        /// <summary>
        /// PTZ camera supports pan motion without speed
        /// </summary>
        [EnumMember]
        PanWithoutSpeed = 0x2,

        /// <summary>
        /// PTZ camera supports auto pan
        /// </summary>
        [EnumMember]
        AutoPan = 0x4,

        /// <summary>
        /// PTZ camera supports tilt motion with speed
        /// </summary>
        [EnumMember]
        TiltWithSpeed = 0x8,

        /// <summary>
        /// PTZ camera supports tilt motion without speed
        /// </summary>
        [EnumMember]
        TiltWithoutSpeed = 0x10,

        /// <summary>
        /// PTZ camera supports zoom motion with speed
        /// </summary>
        [EnumMember]
        ZoomWithSpeed = 0x20,

        /// <summary>
        /// PTZ camera supports zoom motion without speed
        /// </summary>
        [EnumMember]
        ZoomWithoutSpeed = 0x40,

        /// <summary>
        /// PTZ camera supports focus motion with speed
        /// </summary>
        [EnumMember]
        FocusWithSpeed = 0x80,

        /// <summary>
        /// PTZ camera supports focus motion without speed
        /// </summary>
        [EnumMember]
        FocusWithoutSpeed = 0x100,
        
        /// <summary>
        /// PTZ camera supports setting of focus mode
        /// </summary>
        [EnumMember]
        SetFocusMode = 0x200,

        /// <summary>
        /// PTZ camera supports iris motion with speed
        /// </summary>
        [EnumMember]
        IrisWithSpeed = 0x400,

        /// <summary>
        /// PTZ camera supports iris motion without speed
        /// </summary>
        [EnumMember]
        IrisWithoutSpeed = 0x800,

        /// <summary>
        /// PTZ camera supports setting of iris mode
        /// </summary>
        [EnumMember]
        SetIrisMode = 0x1000
    }
}
