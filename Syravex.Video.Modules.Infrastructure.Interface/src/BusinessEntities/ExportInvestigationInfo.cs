/*
 * Holds everything an investigation export needs: the investigation, a destination folder, a file
 * name, a CD/DVD flag with a staging folder, and export options. It also holds lists and
 * dictionaries of cameras, images, files, receipts and face crops, plus nested child exports of
 * the same type. The constructors only set the investigation, names and paths; every list and
 * dictionary starts null and must be assigned before use. The small information classes below each
 * pair one attachment object with a path and name. CameraInfo records a camera with its time range
 * and an optional digital PTZ position.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.IO;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Structure which defines the attachment information.
    /// </summary>
    public class ExportInvestigationInfo : IExportInvestigationInfo
    {
        #region Instance Variables

        /// <summary>
        /// The investigation being exported, returned both by Investigation and, typed more
        /// generally, by ExportedObject.
        /// </summary>
        private IReviewInvestigation m_Investigation;
        private bool m_IsCDorDVD;
        private string m_Destination;
        /// <summary>
        /// Staging folder that the constructors always end with a backslash; they set it only when
        /// the CD/DVD flag is true, otherwise it stays null until the setter is used.
        /// </summary>
        private string m_TempDestination;
        private string m_FileName;

        private bool m_ServerSideExport;
        private ReviewExportOptions m_ReviewExportOptions;

        /// <summary>
        /// Nested exports of this same type, so one export can form a tree of investigations; null
        /// until assigned.
        /// </summary>
        private SynchronizedList<ExportInvestigationInfo> m_ChildrenInvestigations;

        private SynchronizedList<CameraInfo> m_CameraInfo;

        private SynchronizedList<ImageInformation> m_AlarmImagesInfo;
        private SynchronizedList<ImageInformation> m_ImageInfo;
        private SynchronizedList<FileInformation> m_FileInfo;
        private SynchronizedList<ReceiptInformation> m_ReceiptInfo;
        private SynchronizedList<FaceFinderInformation> m_FaceFinderInfo;

        /// <summary>
        /// String-to-string maps, one per content kind; no constructor creates them, so they are
        /// null until a caller assigns an instance.
        /// </summary>
        private SynchronizedDictionary<string, string> m_Images;
        private SynchronizedDictionary<string, string> m_AlarmImages;
        private SynchronizedDictionary<string, string> m_Files;
        private SynchronizedDictionary<string, string> m_Receipts;

        #endregion

        #region public properties
        public string ExportTitle { get; set; }

        public bool ServerSideExport
        {
            get { return m_ServerSideExport; }
            set { m_ServerSideExport = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default, null references and false flags, so callers build the
        /// object up through the setters.
        /// </summary>
        public ExportInvestigationInfo()
        {

        }
        /// <summary>
        /// Trims trailing spaces only, so tabs and leading spaces stay. For CD/DVD exports the
        /// staging folder is the trimmed destination plus a backslash if it lacks one: "D:\Out "
        /// gives Destination "D:\Out" and TempDestination "D:\Out\", and an empty destination gives
        /// "\". With isCDorDVD true the destination must be non-null, since EndsWith is called on
        /// it.
        /// </summary>
        public ExportInvestigationInfo(IReviewInvestigation investigation, string htmlName, bool isCDorDVD, string destination)
        {
            m_Investigation = investigation;
            m_IsCDorDVD = isCDorDVD;
            m_FileName = htmlName;
            if (!string.IsNullOrEmpty(destination))
                destination = destination.TrimEnd(' ');
            m_Destination = destination;
            if (isCDorDVD)
            {
                m_TempDestination = destination;
                if (!m_TempDestination.EndsWith("\\"))
                    m_TempDestination += "\\";
            }
        }

        /// <summary>
        /// Differs from the constructor above only in taking the staging folder from
        /// tempDestination. That value is used untrimmed and must be non-null when isCDorDVD is
        /// true, while destination is still trimmed of trailing spaces.
        /// </summary>
        public ExportInvestigationInfo(IReviewInvestigation investigation, string htmlName, bool isCDorDVD, string tempDestination, string destination)
        {
            m_Investigation = investigation;
            m_IsCDorDVD = isCDorDVD;
            m_FileName = htmlName;
            if (!string.IsNullOrEmpty(destination))
                destination = destination.TrimEnd(' ');

            m_Destination = destination;
            if( isCDorDVD )
            {
                m_TempDestination = tempDestination;
                if( !m_TempDestination.EndsWith("\\") )
                    m_TempDestination += "\\";
            }
        }
        #endregion

        /// <summary>
        /// AlarmImagesInfo and ImageInfo hold the same item type; which attachment property of each
        /// item is set depends on the ImageInformation constructor that built it.
        /// </summary>
        public SynchronizedList<ImageInformation> AlarmImagesInfo
        {
            get { return m_AlarmImagesInfo; }
            set { m_AlarmImagesInfo = value; }
        }
        public SynchronizedList<ImageInformation> ImageInfo
        {
            get { return m_ImageInfo; }
            set { m_ImageInfo = value; }
        }

        public SynchronizedList<FileInformation> FileInfo
        {
            get { return m_FileInfo; }
            set { m_FileInfo = value; }
        }
        public SynchronizedList<ReceiptInformation> ReceiptInfo
        {
            get { return m_ReceiptInfo; }
            set { m_ReceiptInfo = value; }
        }
        public SynchronizedList<FaceFinderInformation> FaceFinderInfo
        {
            get { return m_FaceFinderInfo; }
            set { m_FaceFinderInfo = value; }
        }
        
        public SynchronizedList<ExportInvestigationInfo> ChildrenInvestigations
        {
            get { return m_ChildrenInvestigations; }
            set { m_ChildrenInvestigations = value; }
        }
        /// <summary>
        /// Stores the value as given, without the trailing-backslash step the constructors apply.
        /// </summary>
        public string TempDestination
        {
            get { return m_TempDestination; }
            set { m_TempDestination = value; }
        }
        public ReviewExportOptions ReviewExportOptions
        {
            get { return m_ReviewExportOptions; }
            set { m_ReviewExportOptions = value; }
        }
        public string FileName
        {
            get { return m_FileName; } 
            set { m_FileName = value; }
        }
        /// <summary>
        /// Stores the value untrimmed; only the constructors strip trailing spaces.
        /// </summary>
        public string Destination
        {
            get { return m_Destination; }
            set { m_Destination = value; }
        }
        public SynchronizedDictionary<string, string> Files
        {
            get { return m_Files; }
            set { m_Files = value; }
        }
        public SynchronizedDictionary<string, string> AlarmImages
        {
            get { return m_AlarmImages; }
            set { m_AlarmImages = value; }
        }
        public SynchronizedDictionary<string, string> Images
        {
            get { return m_Images; }
            set { m_Images = value; }
        }
        public SynchronizedDictionary<string, string> Receipts
        {
            get { return m_Receipts; }
            set { m_Receipts = value; }
        }
        /// <summary>
        /// The only map here backed by an auto-property rather than a named field; it too starts
        /// null.
        /// </summary>
        public SynchronizedDictionary<string, string> Faces { get; set; }
        public SynchronizedList<CameraInfo> CameraInfo
        {
            get { return m_CameraInfo; }
            set { m_CameraInfo = value; }
        }
        public bool IsCDorDVD
        {
            get { return m_IsCDorDVD; }
            set { m_IsCDorDVD = value; }
        }
        /// <summary>
        /// Read-only view of the same field as Investigation, so assigning Investigation also
        /// changes what this returns.
        /// </summary>
        public IReviewObject ExportedObject
        {
            get { return m_Investigation; }
        }
        public IReviewInvestigation Investigation
        {
            get { return m_Investigation; }
            set { m_Investigation = value; }
        }
    }
    /// <summary>
    /// Stores a path and name as public settable properties and keeps the resource id in a private
    /// field; neither this class nor the subclasses below read that id back.
    /// </summary>
    public class BaseInvestigationInformation
    {
        public string Path { get; set; }
        public string Name { get; set; }
        private string m_ResourceID;

        public BaseInvestigationInformation(string path, string name,
            string resourceID)
        {
            Path = path;
            Name = name;
            m_ResourceID = resourceID;
        }
    }
    public class FileInformation : BaseInvestigationInformation
    { 
        private IReviewInvestigationFileAttachment m_FileAttachment;
        
        /// <summary>
        /// Keeps one file attachment alongside the path and name handed to the base.
        /// </summary>
        public FileInformation(IReviewInvestigationFileAttachment fileAttachment, string path, string name,
            string resourceID) : base(path, name, resourceID)
        {
            m_FileAttachment = fileAttachment;
        }
        
        public IReviewInvestigationFileAttachment FileAttachment
        {
            get { return m_FileAttachment; }
            set { m_FileAttachment = value; }
        }
    }

    /// <summary>
    /// Each of the two constructors fills exactly one attachment field and leaves the other null.
    /// Callers tell an alarm image from an investigation image by checking which property is set.
    /// </summary>
    public class ImageInformation : BaseInvestigationInformation
    { 
        private IReviewInvestigationImageAttachment m_ImageAttachment;
        IReviewAlarmImageAttachment m_AlarmImageAttachment;

        public ImageInformation(IReviewAlarmImageAttachment imageAttachment, string path, string name,
           string resourceID) : base(path, name, resourceID)
        {
            m_AlarmImageAttachment = imageAttachment;
        }

        public ImageInformation(IReviewInvestigationImageAttachment imageAttachment, string path, string name,
           string resourceID) : base(path, name, resourceID)
        {
            m_ImageAttachment = imageAttachment;
        }

        public IReviewInvestigationImageAttachment ImageAttachment
        {
            get { return m_ImageAttachment; }
            set { m_ImageAttachment = value; }
        }

        public IReviewAlarmImageAttachment AlarmImageAttachment
        {
            get { return m_AlarmImageAttachment; }
            set { m_AlarmImageAttachment = value; }
        }
    }


    public class FaceFinderInformation : BaseInvestigationInformation
    {
        private IReviewInvestigationFaceCropAttachment m_FaceAttachment;

        /// <summary>
        /// Keeps one face crop attachment, exposed below under the property name FileAttachment
        /// like the other information classes.
        /// </summary>
        public FaceFinderInformation(IReviewInvestigationFaceCropAttachment faceAttachment, string path, string name,
            string resourceID) : base(path, name, resourceID)
        {
            m_FaceAttachment = faceAttachment;
        }


        public IReviewInvestigationFaceCropAttachment FileAttachment
        {
            get { return m_FaceAttachment; }
            set { m_FaceAttachment = value; }
        }
    }
    public class ReceiptInformation : BaseInvestigationInformation
    {
        private IReviewInvestigationReceiptAttachment m_ReceiptAttachment;


        /// <summary>
        /// Turns the name into a text file name: every colon becomes an equals sign and ".txt" is
        /// appended, so "Receipt 10:45" becomes "Receipt 10=45.txt". The name must be non-null,
        /// since Replace runs on it before the base constructor.
        /// </summary>
        public ReceiptInformation(IReviewInvestigationReceiptAttachment ReceiptAttachment, string path,
            string name,
            string resourceID)
            : base(path, name.Replace(":", "=") + ".txt", resourceID)
        {
            m_ReceiptAttachment = ReceiptAttachment;
        }

        public IReviewInvestigationReceiptAttachment FileAttachment
        {
            get { return m_ReceiptAttachment; }
            set { m_ReceiptAttachment = value; }
        }

    }
    /// <summary>
    /// Describes one camera segment of an export: a camera, title, start and end times and a
    /// resource id, plus optional digital PTZ data.
    /// </summary>
    public class CameraInfo
    {
        private IReviewCamera m_Camera;
        private string m_VideoTitle;
        private DateTime m_StartTime;
        private DateTime m_EndTime;
        private string m_ResourceID;
        /// <summary>
        /// Has a private setter; only the six-argument constructor assigns it, so it is null for
        /// objects built any other way.
        /// </summary>
        public IReviewDigitalPtzPosition DigitalPtzPosition { get; private set; }
        public string DigitalPresetName { get; private set; }

        public CameraInfo()
        {

        }
        /// <summary>
        /// Runs the five-argument constructor first, then adds the PTZ position.
        /// </summary>
        public CameraInfo(IReviewCamera camera, string videoTitle, DateTime startTime, DateTime endTime,
            string resourceID, IReviewDigitalPtzPosition digitalPtzPosition)
            : this(camera, videoTitle, startTime, endTime, resourceID)
        {
            DigitalPtzPosition = digitalPtzPosition;
        }
        /// <summary>
        /// Copies the values without checks; nothing requires startTime to precede endTime.
        /// </summary>
        public CameraInfo(IReviewCamera camera, string videoTitle, DateTime startTime, DateTime endTime,
            string resourceID)
        {
            m_Camera = camera;
            m_VideoTitle = videoTitle;
            m_StartTime = startTime;
            m_EndTime = endTime;
            m_ResourceID = resourceID;
        }

        public string ResourceID
        {
            get { return m_ResourceID; }
            set { m_ResourceID = value; }
        }

        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }
        public string VideoTitle
        {
            get { return m_VideoTitle; }
            set { m_VideoTitle = value; }
        }

        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }
    }
}
