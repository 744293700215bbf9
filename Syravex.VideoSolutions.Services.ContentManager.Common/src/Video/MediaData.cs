using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Syravex.Video.Services.Common
{
    /// <summary>
    /// The media of one source over a time range: its clips and the recorders holding them.
    /// </summary>
    [Serializable]
    [XmlRoot("MediaData", Namespace = "http://www.syravex.example/video/1.0")]
    public class MediaData
    {
        /// <summary>
        /// Creates media data with no clips and no recorders.
        /// </summary>
        public MediaData()
        {
            Clips = new ClipList();
            Recorders = new RecorderList();
        }

        /// <summary>
        /// Identifies this answer.
        /// </summary>
        public Guid GUID { get; set; }

        /// <summary>
        /// The source (camera) the media is of.
        /// </summary>
        public int MediaId { get; set; }

        /// <summary>
        /// The start of the range asked for.
        /// </summary>
        public DateTime BeginTime { get; set; }

        /// <summary>
        /// The end of the range asked for.
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// The recorders that hold the clips.
        /// </summary>
        public RecorderList Recorders { get; set; }

        /// <summary>
        /// The clips, in order of their start.
        /// </summary>
        public ClipList Clips { get; set; }

        /// <summary>
        /// The clip list as XML, protected for this machine (it carries share credentials), as
        /// Base64: the same protection the project uses for the secrets it keeps on a machine.
        /// </summary>
        public string Encrypt()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MediaData));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                byte[] data = Encoding.Unicode.GetBytes(writer.ToString());
                return Convert.ToBase64String(ProtectedData.Protect(data, null, DataProtectionScope.LocalMachine));
            }
        }
    }
}
