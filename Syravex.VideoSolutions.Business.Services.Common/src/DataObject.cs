using System;
using System.Collections;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A named object (such as a camera or monitor) or group of objects, with the ids of the
    /// groups it belongs to.
    /// </summary>
    [Serializable]
    public class DataObject
    {
        private ArrayList m_parentIDList = new ArrayList();

        /// <summary>True for a group, false for an object.</summary>
        public bool IsGroup { get; set; }

        /// <summary>The display name.</summary>
        public string Name { get; set; }

        /// <summary>The database id, as a string.</summary>
        public string ID { get; set; }

        /// <summary>The unique id of the object.</summary>
        public string GUID { get; set; }

        /// <summary>The unique id of the data behind the object.</summary>
        public string DataGUID { get; set; }

        /// <summary>True for a PTZ camera.</summary>
        public bool IsPTZ { get; set; }

        /// <summary>The ids of the groups this object belongs to.</summary>
        public ArrayList ParentIDList
        {
            get { return m_parentIDList; }
            set { m_parentIDList = value ?? new ArrayList(); }
        }

        /// <summary>
        /// Takes every value of <paramref name="source"/> into this object.
        /// </summary>
        public void Copy(DataObject source)
        {
            IsGroup = source.IsGroup;
            Name = source.Name;
            ID = source.ID;
            GUID = source.GUID;
            DataGUID = source.DataGUID;
            IsPTZ = source.IsPTZ;
            m_parentIDList = new ArrayList(source.ParentIDList);
        }
    }
}
