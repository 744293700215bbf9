using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syravex.Video.Services.Common
{
    /// <summary>
    /// A recorder that holds media of a source.
    /// </summary>
    [Serializable]
    public class Recorder
    {
        /// <summary>
        /// The recorder's computer id.
        /// </summary>
        [XmlAttribute]
        public int RecorderId { get; set; }

        /// <summary>
        /// The address the recorder answers RPC calls on.
        /// </summary>
        [XmlAttribute]
        public string RpcEndpoint { get; set; }

        /// <summary>
        /// The credentials of each of the recorder's shares, keyed by share root (such as
        /// "\\host\share"); null when no share needs any.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> DrivesCredentials { get; set; }
    }

    /// <summary>
    /// The recorders that hold media of a source.
    /// </summary>
    [Serializable]
    public class RecorderList : List<Recorder>
    {
    }
}
