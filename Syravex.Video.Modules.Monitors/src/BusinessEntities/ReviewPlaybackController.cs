/*
 * Stores a review controller's playback state as plain fields: absolute position, integer
 * position, rate, start, end and total duration, plus the resource ID, name and extension data of
 * a review object. Position, rate and identity can be set from outside. Start, End, TotalDuration
 * and ExtensionData have only getters, so only code inside the class can change them through their
 * backing fields. The setters do no validation or range checks.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Monitors.BusinessEntities
{
    public partial class ReviewPlaybackController : IReviewPlaybackController
    {
        #region IReviewPlaybackController implementation

        private DateTime absolutePosition;
        /// <summary>
        /// AbsolutePosition and Position are separate fields; setting one does not update the
        /// other.
        /// </summary>
        public DateTime AbsolutePosition
        {
            get
            {
                return absolutePosition;
            }
            set
            {
                absolutePosition = value;
            }
        }

        private DateTime end;
        public DateTime End
        {
            get
            {
                return end;
            }
        }
        
        private int position;
        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        
        private double rate;
        public double Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
            }
        }
        
        private DateTime start;
        public DateTime Start
        {
            get
            {
                return start;
            }
        }
        private int totalDuration;
        public int TotalDuration
        {
            get { return totalDuration; }
        }

        #endregion
        #region IReviewObject Members

        private string resourceID;
        public string ResourceID
        {
            get
            {
                return resourceID;
            }
            set
            {
                resourceID = value;
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public int UniquID
        {
            get
            {
                // Uses the same scheme as the monitor ID, with a controller tag so that a
                // controller and a monitor with equal resource and site IDs usually hash
                // differently.
                return (this.ResourceID + this.SiteID + "ReviewPlayBackController").GetHashCode();
            }
        }

        #endregion
        #region IExtensibleObject Members
        private IDictionary<string, object> m_ExtensionData;
        public IDictionary<string, object> ExtensionData
        {
            get
            {
                return m_ExtensionData;
            }
        }
        #endregion
    }
}
