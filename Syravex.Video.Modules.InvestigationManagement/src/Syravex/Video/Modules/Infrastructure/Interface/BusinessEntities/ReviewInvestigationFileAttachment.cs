/*
 * Represents a file attached to an investigation: its local path, name and content object, plus
 * the image name arrays used to draw it. Display publishes the attachment, with optional extra
 * data, on the global event topic named by DisplayEventName.
 */
#region using directives

using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
#endregion

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewInvestigationFileAttachment : ReviewInvestigationAttachment, IReviewInvestigationFileAttachment
    {
        /// <summary>
        /// File starts as a new empty ReviewFile rather than null, and DisplayEventName starts with
        /// this class's own topic name.
        /// </summary>
        public ReviewInvestigationFileAttachment()
        {
            m_File = new ReviewFile();
            m_DisplayEventName = "DisplayInvestigationFileAttachment";
        }


        #region IReviewFileAttachment Members

        /// <summary>
        /// Hashed from ResourceID and a suffix used only by this class, so equal ResourceIDs give
        /// equal ids.
        /// </summary>
        public override int UniquID
        {
            get { return (base.ResourceID + "ReviewInvestigationFileAttachment").GetHashCode(); }
        }

        string m_FilePath;
        /// <summary>
        /// The path of the file if it is saved locally
        /// </summary>
        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        string m_FileName;
        /// <summary>
        /// The file's name
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        IReviewFile m_File;
        /// <summary>
        /// The file's byte array
        /// </summary>
        public IReviewFile File
        {
            get { return m_File; }
            set { m_File = value; }
        }


        #endregion

        #region IReviewInvestigationFileAttachment Members

        public override string ToString()
        {
            return "File" ;
        }

        #endregion

        #region IDisplayable Members

        string m_DisplayEventName;

        public string DisplayEventName
        {
            get { return m_DisplayEventName; }
            set { m_DisplayEventName = value; }
        }


        /// <summary>
        /// Same as Display with no extra data.
        /// </summary>
        public void Display()
        {
            Display(null);
        }

        /// <summary>
        /// Wraps this attachment and data, which may be null, in a one-entry dictionary for
        /// DisplayEventArgs. A null DisplayEventName logs an error and fires nothing; any exception
        /// is logged and then rethrown with its stack kept, so callers still see it.
        /// </summary>
        public void Display(DisplaybleExtendedData data)
        {
            try
            {
                Dictionary<IDisplayable, DisplaybleExtendedData> disp = new Dictionary<IDisplayable, DisplaybleExtendedData>();
                disp.Add(this, data);

                if (DisplayEventName != null)
                    ReviewHelper.Instance.WorkItem.EventTopics[DisplayEventName].Fire(this, new DisplayEventArgs( disp), ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                else
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "DisplayEventName is null");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;  
            }
            
               
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so later edits to that array show here;
        /// OverlayImagesNames works the same way.
        /// </summary>
        public string[] ImagesNames
        {
            get { return m_Images; }
            set 
            { 
                m_Images = value;
            }
        }

        protected string[] m_Images;
        public string[] OverlayImagesNames
        {
            get { return m_OverlayImages; }
            set 
            { 
                m_OverlayImages = value;
            }
        }
        protected string[] m_OverlayImages;

        #endregion
    }
}
