/*
 * Data holder for one video export request: the camera and time range, content mode and audio
 * flag, destination paths and file name, export options and delivery flags. Most values sit in
 * private fields behind plain getters and setters, and a few are auto-properties. Nothing
 * validates, derives or links the values, except that the camera also backs the read-only
 * ExportedObject.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ExportVideoInfo : IExportVideoInfo
    {
        /// <summary>
        /// One field serves both Camera and ExportedObject, so assigning Camera also changes what
        /// ExportedObject returns.
        /// </summary>
        private IReviewCamera m_Camera;
        private DateTime m_StartDate;
        private DateTime m_EndDate;
        private bool m_ExportAudio;
        private ContentType m_CameraMode;
        private bool isCDorDVD;
        private string m_ViewGuid;
        private string m_Destination;
        private string m_TempDestination;
        private string m_FileName;
        private ReviewExportOptions m_ReviewExportOptions;

        private bool m_ServerSideExport;

        /// <summary>
        /// An independent auto-property. Nothing here derives it from StartDate and EndDate, so it
        /// holds only what a caller sets, and 0 by default.
        /// </summary>
        public int ExportDurationInMinutes { get; set; }

        public bool ServerSideExport
        {
            get { return m_ServerSideExport; }
            set { m_ServerSideExport = value; }
        }

        #region IExportInfo Members

        /// <summary>
        /// Has no setter. It returns the camera as a general review object, and returns null until
        /// Camera is assigned.
        /// </summary>
        public IReviewObject ExportedObject
        {
            get { return m_Camera; }
        }

        public Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewExportOptions ReviewExportOptions
        {
            get { return m_ReviewExportOptions; }
            set { m_ReviewExportOptions = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public string Destination
        {
            get { return m_Destination; }
            set { m_Destination = value; }
        }

        /// <summary>
        /// Stored separately from Destination. No path in this class is built from the other.
        /// </summary>
        public string TempDestination
        {
            get { return m_TempDestination; }
            set { m_TempDestination = value; }
        }

        public string ViewGuid
        {
            get { return m_ViewGuid; }
            set { m_ViewGuid = value; }
        }

        /// <summary>
        /// Backed by isCDorDVD, which stays false until a caller sets it.
        /// </summary>
        public bool IsCDorDVD
        {
            get { return isCDorDVD; }
            set { isCDorDVD = value; }
        }

        #endregion

        #region IExportVideoInfo Members

        public ContentType CameraMode
        {
            get
            {
                return m_CameraMode;
            }
            set
            {
                m_CameraMode = value;
            }
        }

        #endregion

        #region IVideoInfo Members

        public IReviewCamera Camera
        {
            get
            {
                return m_Camera;
            }
            set
            {
                m_Camera = value;
            }
        }

        /// <summary>
        /// Stored unchanged. This class makes no check that StartDate precedes EndDate, and a
        /// default DateTime remains until one is assigned.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return m_StartDate;
            }
            set
            {
                m_StartDate = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return m_EndDate;
            }
            set
            {
                m_EndDate = value;
            }
        }

        public bool ExportAudio
        {
            get
            {
                return m_ExportAudio;
            }
            set
            {
                m_ExportAudio = value;
            }
        }

        #endregion

        #region IExportInfo Members

        public string ExportTitle
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        #endregion

        #region IExportVideoInfo Members


        /// <summary>
        /// DigitalPosition and DigitalPreset are independent auto-properties that default to null.
        /// No code here ties one to the other or to Camera.
        /// </summary>
        public IReviewDigitalPtzPosition DigitalPosition
        {
            get;
            set;
        }

        #endregion

        #region IExportVideoInfo Members

        public IReviewDigitalPreset DigitalPreset { get; set; }

        #endregion
    }
}
