/*
 * Holds an investigation video attachment: its camera, an optional digital PTZ position with a
 * preset name, and a Start and End time. Like the image attachment, it publishes itself for
 * display by firing the event topic named in DisplayEventName, with global scope, on the helper's
 * work item. It sends a one-entry dictionary from this object to the optional extra data. The
 * video attachment tree node reads Camera and Position to choose this attachment's icon.
 */
using System.Collections.Generic;
using System;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewInvestigationVideoAttachment : ReviewInvestigationAttachment, IReviewInvestigationVideoAttachment, Interfaces.IDisplayable
    {
        #region Constructor

        public ReviewInvestigationVideoAttachment()
            : base()
        {
            m_DisplayEventName = "DisplayInvestigationVideoAttachment";
        }
        
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Same scheme as the image attachment with a different suffix. For example, a ResourceID
        /// of 42 hashes the text 42ReviewInvestigationVideoAttachment, so it never matches the
        /// image attachment's text for the same ResourceID.
        /// </summary>
        public override int UniquID
        {
            get
            {
                return (ResourceID + "ReviewInvestigationVideoAttachment").GetHashCode();
            }
        }

        #region Camera

        IReviewCamera m_Camera = null;

        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        #endregion Camera
        #region Position

        /// <summary>
        /// Starts null. The video tree node treats null as no position and shows the camera icon;
        /// any non-null value, including the null-object position, shows the preset icon.
        /// </summary>
        IReviewDigitalPtzPosition m_Position = null;

        public IReviewDigitalPtzPosition Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        #endregion
        #region DigitalPresetName

        string m_digitalPresetName;
        public string DigitalPresetName
        {
            get { return m_digitalPresetName; }
            set { m_digitalPresetName = value; }
        }
        #endregion //DigitalPresetName
        #region Time

        /// <summary>
        /// Start and End are stored independently: nothing here orders them. Both default to
        /// DateTime.MinValue until set.
        /// </summary>
        DateTime m_Start;

        public DateTime Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        DateTime m_End;

        public DateTime End
        {
            get { return m_End; }
            set { m_End = value; }
        }
        #endregion // Time
        #endregion // Properties

        #region Methods

        #region ToString

        public override string ToString()
        {
            return "Video";
        }
        #endregion //ToString
        #region IDisplayable Members

        #region DisplayEventName
        /// <summary>
        /// This field is private, unlike the protected one in the image attachment. The constructor
        /// sets it; if it is null, Display only logs an error.
        /// </summary>
        private string m_DisplayEventName;
        public string DisplayEventName
        {
            get { return m_DisplayEventName; }
            set { m_DisplayEventName = value; }
        }

        #endregion        
        #region Display

        /// <summary>
        /// Builds the dictionary anew on each call and fires the topic found by the current
        /// DisplayEventName. Any exception along the way is logged at error level and then
        /// rethrown, so the caller still sees the failure.
        /// </summary>
        public void Display(DisplaybleExtendedData data)
        {
            try
            {
                Dictionary<Interfaces.IDisplayable, DisplaybleExtendedData> dict = new Dictionary<Interfaces.IDisplayable, DisplaybleExtendedData>();
                dict.Add(this, data);

                if (null != DisplayEventName)
                {
                    ReviewHelper.Instance.WorkItem.EventTopics[DisplayEventName].Fire(this, new DisplayEventArgs(dict), ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "DisplayEventName is null");
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Publishes with no extra data; null becomes the value stored for this object in the
        /// dictionary.
        /// </summary>
        public void Display()
        {
            Display(null);
        }

        #endregion // Display

        /// <summary>
        /// These arrays are kept and handed out by reference, so changes through either side are
        /// seen by both.
        /// </summary>
        protected string[] m_Images;

        public string[] ImagesNames
        {
            get { return m_Images; }
            set { m_Images = value; }
        }
        protected string[] m_OverlayImages;

        public string[] OverlayImagesNames
        {
            get { return m_OverlayImages; }
            set { m_OverlayImages = value; }
        }
        #endregion
        #endregion //Methods
    }
}
