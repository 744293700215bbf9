/*
 * Holds an investigation image attachment, with its image, file content, paths and image-name
 * lists, and publishes it for display through the composite UI event broker. The constructor gives
 * it an empty ReviewImage and the name of its display topic. Display then pairs this object with
 * optional extra data in a one-entry dictionary and fires that topic with global scope on the
 * helper's work item.
 */
using System;
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewInvestigationImageAttachment : ReviewInvestigationAttachment, IReviewInvestigationImageAttachment, Interfaces.IDisplayable
    {
        #region Constructor

        public ReviewInvestigationImageAttachment()
            : base()
        {
            m_Image = new ReviewImage();
            m_DisplayEventName = "DisplayInvestigationImageAttachment";
        }
        
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Hashes ResourceID joined with a type suffix, so an image and a video attachment with the
        /// same ResourceID get different IDs. For example, a ResourceID of 42 hashes the text
        /// 42ReviewInvestigationImageAttachment. The tree nodes use this value as their key.
        /// </summary>
        public override int UniquID
        {
            get
            {
                return (ResourceID + "ReviewInvestigationImageAttachment").GetHashCode();
            }
        }

        #region Image

        /// <summary>
        /// The constructor replaces this null with a new ReviewImage, so Image is non-null until a
        /// caller sets it otherwise.
        /// </summary>
        Interfaces.IReviewImage m_Image = null;

        public Interfaces.IReviewImage Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        #endregion Image

        #region FileContent
        ReviewFile m_FileContent;

        public ReviewFile FileContent
        {
            get { return m_FileContent; }
            set { m_FileContent = value; }
        }

        #region ImagePath

        string m_ImagePath = null;

        public string ImagePath
        {
            get { return m_ImagePath; }
            set { m_ImagePath = value; }
        }
        #endregion ImagePath
        #endregion FileContent
        #endregion // Properties

        #region Methods

        #region ToString

        /// <summary>
        /// Returns a fixed label for the attachment kind; no instance data goes into it.
        /// </summary>
        public override string ToString()
        {
            return "Image";
        }
        #endregion //ToString
        #region IDisplayable Members
        private string m_FilePath;

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }
        private string m_FileName;

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// This field is protected and set by the constructor. If it is set to null, Display logs
        /// an error and fires nothing.
        /// </summary>
        protected string m_DisplayEventName;

        public string DisplayEventName
        {
            get { return m_DisplayEventName; }
            set { m_DisplayEventName = value; }
        }

        /// <summary>
        /// The topic is looked up by DisplayEventName on every call, so changing the name redirects
        /// later displays. Any exception from building the dictionary, looking up the topic or
        /// firing it is logged at error level and rethrown unchanged, so callers still see it.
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
        /// Shorthand with no extra data. This object is still published, with null as the value of
        /// its dictionary entry.
        /// </summary>
        public void Display()
        {
            Display(null);
        }
        /// <summary>
        /// The image-name arrays are stored and returned by reference, so the caller and this
        /// object share the same array.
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
