/*
 * Holds one monitor's id, label, guid, associated speaker name and a flag telling whether a
 * decoder service was found, all with plain get and set properties. Runtime serialization is
 * custom: GetObjectData writes four fields under their own field names, storing the Guid as a
 * string, and the protected constructor reads them back by walking the entries. The
 * decoder-service flag is not written, so a deserialized instance has it false.
 */
#region Usings
using System;

using System.Text;
using System.Runtime.Serialization;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Enterprise.Services.Common;

#endregion
namespace Syravex.VideoSolutions.Adaptors.Services.LVM.Common
{
    #region Class MonitorInfo
    /// <summary>
    /// General Monitor Information 
    /// </summary>   
    [Serializable]
    public class MonitorInfo : IMonitorInfo, ISerializable
    {
        #region  Constructors region

        public MonitorInfo(int id, string label, Guid guid, string associatedSpeaker, bool decoderServiceFound)
        {
            m_id = id;
            m_label = label;
            m_guid = guid;
            m_associatedSpeaker = associatedSpeaker;
            m_decoderServiceFound = decoderServiceFound;
        }

        /// <summary>
        /// Walks the entries instead of asking for each name, so a missing entry leaves its field
        /// at its default (m_label keeps its "" initializer) and unknown names fall through to the
        /// default case.
        /// </summary>
        protected MonitorInfo(SerializationInfo serializationInfo, StreamingContext streamingContext)
        {
            SerializationInfoEnumerator enumerator = serializationInfo.GetEnumerator();

            while (enumerator.MoveNext())
            {
                switch (enumerator.Name)
                {
                    case "m_id":
                        {
                            m_id = serializationInfo.GetInt32("m_id");
                            break;
                        }

                    case "m_label":
                        {
                            m_label = serializationInfo.GetString("m_label");
                            break;
                        }

                    case "m_guid":
                        {
                            // GetObjectData writes the Guid as its string form, so it is parsed
                            // back here; a malformed string throws FormatException.
                            m_guid = new Guid(serializationInfo.GetString("m_guid"));
                            break;
                        }
                    case "m_associatedSpeaker":
                        {
                            m_associatedSpeaker = serializationInfo.GetString("m_associatedSpeaker");
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Holding the instance lock while the four values are added keeps concurrent
            // GetObjectData calls on the same object from overlapping.
            lock (this)
            {
                info.AddValue("m_id", m_id);
                info.AddValue("m_label", m_label);
                info.AddValue("m_guid", m_guid.ToString());
                info.AddValue("m_associatedSpeaker", m_associatedSpeaker);
            }
        }

        #endregion

        #region  Private Attributes region

        private int m_id;
        /// <summary>
        /// Applies when the object is built by deserialization and no "m_label" entry is present;
        /// the public constructor overwrites it, even with null.
        /// </summary>
        private string m_label = "";
        private Guid m_guid;
        private string m_associatedSpeaker;
        /// <summary>
        /// Only the public constructor and the setter assign this; serialization neither writes nor
        /// reads it.
        /// </summary>
        private bool m_decoderServiceFound;

        #endregion

        #region  Public Properties region

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        public Guid MonitorGuid
        {
            get { return m_guid; }
            set { m_guid = value; }
        }

        public string AssociatedSpeaker
        {
            get { return m_associatedSpeaker; }
            set { m_associatedSpeaker = value; }
        }

        public bool DecoderServiceFound
        {
            get { return m_decoderServiceFound; }
            set { m_decoderServiceFound = value; }
        }

        #endregion
    }
    #endregion //class MonitorInfo
}
