/*
 * Wraps a list of RecentPlaybackData records so XmlSerializer can read and write them as repeated
 * RecentPlaybackData elements, using the prebuilt serializer assembly named in the attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syravex.Video.Modules.Recorded.BusinessEntities
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.Recorded.XmlSerializers.dll")]
    public class ArrayOfRecentPlaybackData
    {
        private List<RecentPlaybackData> arrayOfRecentPlaybackData;

        /// <summary>
        /// The property has only a getter; XmlSerializer fills a list property by adding to the
        /// list it returns, so the list must already exist.
        /// </summary>
        [XmlElement("RecentPlaybackData")]
        public List<RecentPlaybackData> RecentPlaybackDatas
        {
            get
            {
                return this.arrayOfRecentPlaybackData;
            }
        }

        /// <summary>
        /// Keeps a reference to the given list, so later changes to it show through here; a null
        /// argument leaves the property null.
        /// </summary>
        public ArrayOfRecentPlaybackData(List<RecentPlaybackData> tours)
        {
            this.arrayOfRecentPlaybackData = tours;
        }
        /// <summary>
        /// Creates an empty list so deserialization has a list to add elements to.
        /// </summary>
        public ArrayOfRecentPlaybackData()
        {
            this.arrayOfRecentPlaybackData = new List<RecentPlaybackData>();
        }
    }
}
