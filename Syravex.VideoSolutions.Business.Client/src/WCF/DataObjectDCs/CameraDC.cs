using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// A camera as the camera manager service sends it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "CameraDC")]
    internal class CameraDC
    {
        /// <summary>The camera's resource ID.</summary>
        [DataMember]
        public int CameraID { get; set; }

        /// <summary>The camera's name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The camera's IntelliStream (keyboard) number.</summary>
        [DataMember]
        public int IntelliStreamNumber { get; set; }

        /// <summary>Whether the camera has PTZ.</summary>
        [DataMember]
        public bool IsPtz { get; set; }

        /// <summary>Whether an audio source is associated with the camera.</summary>
        [DataMember]
        public bool HasAudio { get; set; }

        /// <summary>Whether the camera's recorder is connected to it.</summary>
        [DataMember]
        public bool IsConnected { get; set; }

        /// <summary>Whether the camera is being recorded.</summary>
        [DataMember]
        public bool IsRecording { get; set; }
    }
}
