/*
 * Describes a saved salvo for XML serialization: its id is written as the "Id" attribute of a
 * "Salvo" root element, and its items as "SalvoItem" elements inside "SalvoItems". The items are
 * exposed through an interface array, and each element is mapped to SalvoItemInfo for the
 * serializer. The Id setter turns null into an empty string, so Id is never null.
 */
#region Usings

using System;
using System.Xml;
using System.Xml.Serialization;

using Syravex.VideoSolutions.Enterprise.Services.Common;
#endregion

namespace Syravex.VideoSolutions.Adaptors.Services.LVM.Common
{
    #region Class SalvoInfo
    /// <summary>
    /// class for a saved salvo
    /// </summary>
    [Serializable]
    [XmlRoot("Salvo")]
    public class SalvoInfo : ISalvoInfo
    {
        #region Constructors
        /// <summary>
        /// XmlSerializer needs a parameterless constructor; a new salvo starts with no item array
        /// and an empty id.
        /// </summary>
        public SalvoInfo()
        {
            SalvoItems = null;
            Id = string.Empty;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="salvoItems">The collection of salvo items.</param>
        /// <param name="id">Salvo ID</param>
        public SalvoInfo(SalvoItemInfo[] salvoItems, string id)
        {
            SalvoItems = salvoItems;
            Id = id;
        }
        #endregion

        #region public properties

        [XmlAttribute("Id")]
        public string Id
        {
            get { return m_id; }
            // Null becomes "", so the "Id" attribute is always present and callers need no null
            // check.
            set { m_id = value == null ? "" : value; }
        }

        /// <summary>
        /// The element type is an interface, so XmlArrayItem names SalvoItemInfo as the concrete
        /// type the serializer writes and creates for each item.
        /// </summary>
        [XmlArray("SalvoItems")]
        [XmlArrayItem("SalvoItem", typeof(SalvoItemInfo))]
        public ISalvoItemInfo[] SalvoItems
        {
            get { return m_SalvoItems; }
            set { m_SalvoItems = value; }
        }
        #endregion

        #region private members
        private ISalvoItemInfo[] m_SalvoItems;
        private string m_id;

        #endregion
    }
    #endregion
}
