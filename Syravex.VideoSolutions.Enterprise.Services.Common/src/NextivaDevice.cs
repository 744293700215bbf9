using System;
using System.IO;

using Syravex.Logging;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common;


namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Status Event Completion Handler
    /// </summary>
    /// <param name="status"></param>
    public delegate void OnUpdateStatusDelegate(TaskStatus status);

    /// <summary>
    /// OSD state flags
    /// </summary>
    public enum OnScreenDisplayState
    {
        Enabled,
        Disabled
    }

    /// <summary>
    /// Indicates the type of a Stream Info
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum StreamInfoMediaType
    {
        /// <summary>
        /// Unknown is zero so default values read as Unknown; the type is COM visible, so keep
        /// existing values unchanged.
        /// </summary>
        Unknown = 0,
        Audio,
        Video
    }

    /// <summary>
    /// Serializable, so reordering members changes the meaning of stored values.
    /// </summary>
    [Serializable]
    public enum NextivaPropertyTypeEnum
    {
        STRING,
        INT,
        UINT,
        DOUBLE,
        BOOL,
        DATE_TIME,
        ENUM,
        PASSWORD,
        OBJECT,
        /// <summary>The name the control center uses for <see cref="STRING"/>.</summary>
        String = STRING,
        /// <summary>The name the control center uses for <see cref="INT"/>.</summary>
        Int = INT,
        /// <summary>The name the control center uses for <see cref="UINT"/>.</summary>
        UnsignedInt = UINT,
        /// <summary>The name the control center uses for <see cref="DOUBLE"/>.</summary>
        Double = DOUBLE,
        /// <summary>The name the control center uses for <see cref="BOOL"/>.</summary>
        Bool = BOOL,
        /// <summary>The name the control center uses for <see cref="DATE_TIME"/>.</summary>
        DateTime = DATE_TIME,
        /// <summary>The name the control center uses for <see cref="ENUM"/>.</summary>
        Enum = ENUM,
        /// <summary>The name the control center uses for <see cref="PASSWORD"/>.</summary>
        Password = PASSWORD
    }

    /// <summary>
    /// Device Certification level
    /// </summary>
    [Serializable]
    public enum NextivaDeviceCertificationLevel
    {
        /// <summary>
        /// FullyCertified is zero, so a default-initialized level reads as fully certified.
        /// </summary>
        FullyCertified = 0,     // Full Nextiva certified
        CertifiedByDesign,      // Certified by design
        Uncertified             // not certified
    }

    /// <summary>
    /// Carries the state and profile the service had before its device was replaced.
    /// </summary>
    [Serializable]
    public struct ServiceReplacementInfo
    {
        public ServiceState OldState;
        public Profile OldProfile;
    };
}
