using System;
using System.Xml.Serialization;

using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Adaptors.Services.LVM.Common
{
    /// <summary>
    /// One item of a saved salvo (<see cref="SalvoInfo"/>): the sequence a monitor of a site's
    /// virtual matrix shows.
    /// </summary>
    [Serializable]
    public class SalvoItemInfo : ISalvoItemInfo
    {
        /// <summary>The monitor.</summary>
        [XmlAttribute("MonitorId")]
        public int MonitorId { get; set; }

        /// <summary>The sequence shown on it.</summary>
        [XmlAttribute("SequenceId")]
        public int SequenceId { get; set; }

        /// <summary>The site's virtual matrix.</summary>
        [XmlAttribute("SiteVMID")]
        public int SiteVMID { get; set; }
    }
}
