/*
 * Monitor business entity built on ReviewObject. It adds multisite support, an IntelliStream
 * monitor number and an audio flag, and derives its unique ID from the resource ID, site ID and a
 * type tag.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Monitors.BusinessEntities
{
    public class ReviewMonitor : ReviewObject, IReviewMonitor
    {

        #region constructors

        public ReviewMonitor()
        {
        }
        public ReviewMonitor(string resourceID, string name)
            : base(resourceID, name)
        {
        }
      
        #endregion
       
        #region IReviewMonitor Members

        private bool supportsMultisite;
        public bool SupportsMultisite
        {
            get
            {
                return supportsMultisite;
            }
            set
            {
                supportsMultisite = value;
            }
        }

        private bool hasAudioAssociated ;
        public bool HasAudioAssociated
        {
            get { return hasAudioAssociated; }
        }

        private int intelliStreamMonitorNumber;
        public int IntelliStreamMonitorNumber
        {
            get
            {
                return intelliStreamMonitorNumber;
            }
            set
            {
                intelliStreamMonitorNumber = value;
            }
        }

        #endregion
        #region IReviewObject Members

        public override int UniquID
        {
            get
            {
                // Concatenates resource ID, site ID and a Monitor tag, so other object kinds with
                // the same IDs usually hash differently; string.GetHashCode can differ between
                // processes, so the value suits in-memory comparison only.
                return (this.ResourceID + this.SiteID + "Monitor").GetHashCode();
            }
        }


        #endregion
    }
}
