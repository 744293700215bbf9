/*
 * Represents one recent playback entry as a displayable ReviewObject: the camera, the played time
 * range, who watched it and when, a description, and image names. Display wraps this object and
 * optional extra data in a one-entry dictionary and publishes it globally on the event topic named
 * by DisplayEventName. That name defaults to DisplayRecentPlayback and can be replaced to send the
 * display to another subscriber.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Recorded.BusinessEntities
{
    public class RecentPlaybackObject : ReviewObject, IRecentPlaybackObject
    {
        #region MEMBERS
        private DateTime m_WatchedTime;
        private IReviewUserData m_WatchedBy;
        private IReviewCamera m_Camera;
        private DateTime m_Start;
        private DateTime m_End;
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string m_Description = String.Empty;
        private string m_DisplayEventName;
        /// <summary>
        /// Protected so derived types can set the image arrays directly, without the properties.
        /// </summary>
        protected string[] m_Images;
        protected string[] m_OverlayImages;
        protected string m_DigitalPresetID; 

        #endregion MEMBERS

        #region PROPERTIES
       
        public DateTime WatchedTime { get { return m_WatchedTime; } set { m_WatchedTime = value; } }
        public IReviewUserData WatchedBy { get { return m_WatchedBy; } set { m_WatchedBy = value; } }
        public IReviewCamera Camera { get { return m_Camera; } set { m_Camera = value; } }
        public DateTime Start { get { return m_Start; } set { m_Start = value; } }
        public DateTime End { get { return m_End; } set { m_End = value; } }
        public string Description { get { return m_Description; } set { m_Description = value; } }
        public string DisplayEventName { get { return m_DisplayEventName; } set { m_DisplayEventName = value; } }
        #region [ Images ]
        /// <summary>
        /// Gets or sets the images names.
        /// </summary>
        /// <value>The images names.</value>
        public string[] ImagesNames
        {
            get { return m_Images; }
            set { m_Images = value; }
        }
        /// <summary>
        /// Gets or sets the overlay images names.
        /// </summary>
        /// <value>The overlay images names.</value>
        public string[] OverlayImagesNames
        {
            get { return m_OverlayImages; }
            set { m_OverlayImages = value; }
        }

        /// <summary>
        /// Gets or sets the digital preset ID.
        /// </summary>
        /// <value>The digital preset ID.</value>
        public string DigitalPresetID
        {
            get { return m_DigitalPresetID; }
            set { m_DigitalPresetID = value; }
        }
        #endregion [ Images ] 
        #endregion PROPERTIES
        #region CONSTRUCTOR

        public RecentPlaybackObject()
        {
            // The default topic; callers may replace it before calling Display.
            m_DisplayEventName = "DisplayRecentPlayback";
        }
        #endregion
        #region PUBLIC
        /// <summary>
        /// The data may be null, as Display() passes it; subscribers receive it as the value paired
        /// with this object.
        /// </summary>
        public void Display(DisplaybleExtendedData data)
        {
            try
            {
                Dictionary<IDisplayable, DisplaybleExtendedData> displayData = new Dictionary<IDisplayable, DisplaybleExtendedData>();
                displayData.Add(this, data);
                // A null name is logged as an error instead of fired.
                if (DisplayEventName != null)
                    ReviewHelper.Instance.WorkItem.EventTopics[DisplayEventName].Fire(this, new DisplayEventArgs(displayData),
                        ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                else
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "DisplayEventName is null");
            }
            catch (Exception eX)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, eX.ToString());
                // Rethrows with throw; so the caller sees the original stack trace after logging.
                throw;
            }
        }

        public void Display()
        {
            Display(null);
        }

        public bool ContinuousPlayback
        {
            get;
            set;
        }
        #endregion PUBLIC
    }
}
