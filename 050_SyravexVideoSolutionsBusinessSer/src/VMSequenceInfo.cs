using System.Collections.Generic;
using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A sequence (tour) of the virtual matrix.
    /// </summary>
    [Serializable]
    public class VMSequenceInfo
    {
        private List<VMSequenceItemInfo> m_sequenceItems = new List<VMSequenceItemInfo>();

        /// <summary>The sequence's ID in the virtual matrix.</summary>
        public string Id { get; set; }

        /// <summary>The sequence's name.</summary>
        public string Name { get; set; }

        /// <summary>The tour of the site's database the sequence stands for.</summary>
        public int TourId { get; set; }

        /// <summary>The steps of the sequence.</summary>
        public List<VMSequenceItemInfo> SequenceItems
        {
            get { return m_sequenceItems; }
            set { m_sequenceItems = value; }
        }
    }
}
