using System.Collections.Generic;
using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A salvo of the virtual matrix.
    /// </summary>
    [Serializable]
    public class VMSalvoInfo
    {
        private List<VMSalvoItemInfo> m_salvoItems = new List<VMSalvoItemInfo>();

        /// <summary>A salvo without monitors.</summary>
        public VMSalvoInfo()
        {
        }

        /// <summary>A salvo: its monitors' tours, ID (text), salvo ID and name.</summary>
        public VMSalvoInfo(VMSalvoItemInfo[] salvoItems, string id, int salvoId, string name)
        {
            m_salvoItems = salvoItems != null ? new List<VMSalvoItemInfo>(salvoItems) : new List<VMSalvoItemInfo>();
            Id = id;
            SalvoId = salvoId;
            Name = name;
        }

        /// <summary>The salvo's ID in the virtual matrix.</summary>
        public string Id { get; set; }

        /// <summary>The salvo's name.</summary>
        public string Name { get; set; }

        /// <summary>The salvo's number in the site's database.</summary>
        public int SalvoId { get; set; }

        /// <summary>The monitors of the salvo and their tours.</summary>
        public List<VMSalvoItemInfo> SalvoItems
        {
            get { return m_salvoItems; }
            set { m_salvoItems = value; }
        }
    }
}
