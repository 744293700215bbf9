/*
 * Defines a display request for a tour and the task type that reports it. Both types pass their
 * constructor arguments on to base constructors.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayTourInfo : DisplayInfo
    {
        public DisplayTourInfo(TourID tour) : base(tour)
        {
            Tour = tour;
        }
        
        public DisplayTourInfo(CellInfo cell, TourID tour) : base(cell, tour)
        {
            Tour = tour;
        }

        private TourID m_Tour;

        [DataMember]
        public TourID Tour 
        {
            get
            {
                return m_Tour;
            }
            set
            {
                m_Tour = value;
                // Keeps the inherited ObjectID equal to the tour. The deserializer skips
                // constructors but does call this setter, so the link also holds after a round
                // trip.
                ObjectID = value;
            }
        }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayTourTaskInfo : DisplayTaskInfo
    {
        public DisplayTourTaskInfo(string resourceID, TaskStatus status, DisplayTourInfo info) : base(resourceID, status)
        {
            TaskInfo = info;
        }
        [DataMember]
        public DisplayTourInfo TaskInfo { get; set; }
    }
}
