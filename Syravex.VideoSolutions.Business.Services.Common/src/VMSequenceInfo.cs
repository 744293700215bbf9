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

        /// <summary>A tour without steps.</summary>
        public VMSequenceInfo()
        {
        }

        /// <summary>A tour: its steps, ID (text), tour ID, dwell time and name.</summary>
        public VMSequenceInfo(VMSequenceItemInfo[] sequenceItems, string id, int tourId, int defaultDwellTime, string name)
        {
            m_sequenceItems = sequenceItems != null ? new List<VMSequenceItemInfo>(sequenceItems) : new List<VMSequenceItemInfo>();
            Id = id;
            TourId = tourId;
            DefaultDwellTime = defaultDwellTime;
            Name = name;
        }

        /// <summary>How long (seconds) a step lasts when it sets no time.</summary>
        public int DefaultDwellTime { get; set; }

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

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>A tour would run itself (a tour among its steps leads back to it).</summary>
    [Serializable]
    public class CircularSequenceException : Exception
    {
        /// <summary>The exception with its message.</summary>
        public CircularSequenceException(string message)
            : base(message)
        {
        }

        /// <summary>Rebuilds the exception sent across a remoting boundary.</summary>
        protected CircularSequenceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
