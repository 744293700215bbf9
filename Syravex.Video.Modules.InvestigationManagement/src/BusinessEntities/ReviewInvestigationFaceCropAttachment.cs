/*
 * An investigation attachment that holds a face crop, the video attachments derived from it, image
 * and overlay image name lists for reports, and an optional local file. Display sends the
 * attachment, with optional extra data, to subscribers of a named event topic on the shared
 * ReviewHelper work item. Disposal, whether explicit or by the finalizer, deletes the local file,
 * but only when it sits directly in the application startup folder.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.VideoSolutions.Business.Common;
using VMBEInterface = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using VMBE=Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using VMIHelper = Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using VMI = Syravex.Video.Modules.Infrastructure.Interface;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


namespace Syravex.Video.Modules.InvestigationManagement.BusinessEntities
{
        /// <summary>
        /// Describe cross the whole company Investigation attachment object. 
        /// </summary>
        internal class ReviewInvestigationFaceCropAttachment : ReviewInvestigationAttachment, IReviewInvestigationFaceCropAttachment
        {
                #region Private Fields

                private string m_DisplayEventName;
                private VMBEInterface.Interfaces.IReviewImage m_faceCrop;
                /// <summary>
                /// These fields are protected so derived attachments can fill the name arrays
                /// directly; both stay null until set.
                /// </summary>
                protected string[] m_Images;
                protected string[] m_OverlayImages;
                #endregion

                #region C'tor
                
                public ReviewInvestigationFaceCropAttachment()
                        : base()
                {
                        // Display routes through the topic named here unless a caller assigns a
                        // different name. If the name is set to null, Display only logs an error.
                        m_DisplayEventName = "DisplayInvestigationFaceAttachment";
                }

                /// <summary>
                /// Finalizer path for an attachment that was never disposed; it runs the same file
                /// cleanup as Dispose().
                /// </summary>
                ~ReviewInvestigationFaceCropAttachment()
                {
                        Dispose(false);
                }
                #endregion public C'tor

                #region Public Properties


                /// <summary>
                /// The string suffix keeps this ID apart from a receipt attachment with the same
                /// ResourceID, which hashes a different suffix. Two face crop attachments with
                /// equal ResourceIDs give equal IDs.
                /// </summary>
                public override int UniquID
                {
                        get
                        {
                                //created this way, so there wil be low chance to have a collision between an investigation id and a face crop id.
                                return (ResourceID +"ReviewInvestigationFaceCropAttachment").GetHashCode();
                        }
                }

                public override string ToString()
                {
                        return "FaceCrop";
                }

                public DataObjectCollection OriginalAttachments
                {
                        get;
                        set;
                }
                #endregion Public Properties

                #region Public Methods

                #region IDisplayable Members

                public string DisplayEventName
                {
                        get
                        {
                                return m_DisplayEventName;
                        }
                        set
                        {
                                m_DisplayEventName = value;
                        }
                }

                /// <summary>
                /// Fires the topic with a one-entry dictionary mapping this attachment to data,
                /// published at WorkItem scope on ReviewHelper's work item. data may be null, as
                /// Display() passes. A null DisplayEventName is logged and skipped without
                /// throwing. Any exception raised while looking up or firing the topic is logged at
                /// error level and rethrown to the caller.
                /// </summary>
                public void Display(VMBE.DisplaybleExtendedData data)
                {
                        try
                        {
                                Dictionary<VMBE.Interfaces.IDisplayable, VMBE.DisplaybleExtendedData> d = new Dictionary<VMBE.Interfaces.IDisplayable, VMBE.DisplaybleExtendedData>();
                                d.Add(this, data);

                                if (DisplayEventName != null)
                                        ReviewHelper.Instance.WorkItem.EventTopics[DisplayEventName].Fire(this, new VMI.DisplayEventArgs(d),
                                            ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.WorkItem);
                                else
                                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "DisplayEventName is null");
                                
                        }
                        catch (Exception ex)
                        {
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                                throw;
                        }
                }

                /// <summary>
                /// Same as Display(null): no extra data goes with the event.
                /// </summary>
                public void Display()
                {
                        Display(null);
                }
                #endregion

                #region IReportableImage Members

                /// <summary>
                /// The array is returned and stored by reference, so edits to it are seen by every
                /// holder.
                /// </summary>
                public string[] ImagesNames
                {
                        get
                        {
                                return m_Images;
                        }
                        set
                        {
                                m_Images = value;
                        }
                }

                public string[] OverlayImagesNames
                {
                        get
                        {
                                return m_OverlayImages;
                        }
                        set
                        {
                                m_OverlayImages = value;
                        }
                }
                #endregion
                /// <summary>
                /// list of video attachments that has been created on the fly based on the received face crop, includes images, maps overlay image and etc...
                /// </summary>
                private List<VMBE.IReviewFaceCropVideoAttachment> m_videoAttachments = new List<VMBE.IReviewFaceCropVideoAttachment>();
                /// <summary>
                /// Starts as an empty list, so readers can enumerate without a null check unless
                /// someone assigns null.
                /// </summary>
                public List<VMBE.IReviewFaceCropVideoAttachment> VideoAttachments
                {
                        get { return m_videoAttachments; }
                        set { m_videoAttachments = value; }
                }

                /// <summary>
                /// Path of a local file tied to this attachment; Dispose deletes it only under the
                /// rule checked in Dispose(bool).
                /// </summary>
                public string FileName { get; set; }
                #endregion

                #region Protected Methods

                /// <summary>
                /// Deletes the file, then suppresses finalization so the cleanup does not run a
                /// second time from the finalizer.
                /// </summary>
                public void Dispose()
                {
                        Dispose(true);
                        GC.SuppressFinalize(this);
                }
                /// <summary>
                /// disposing is not consulted, so the explicit path and the finalizer path do the
                /// same file check and delete. Every exception, including IO and access errors, is
                /// swallowed, so disposal does not throw.
                /// </summary>
                private void Dispose(bool disposing)
                {
                        try
                        {
                                if (!string.IsNullOrEmpty(FileName) ) 
                                {
                                        FileInfo file = new FileInfo(FileName);
                                        if (file.Exists)
                                        {
                                                // Deletes only a file whose folder is exactly the
                                                // application startup folder, compared by ordinal
                                                // string equality. Files elsewhere, including those
                                                // in subfolders, are left in place. For example,
                                                // with startup folder C:\App, C:\App\crop.jpg is
                                                // deleted but C:\App\tmp\crop.jpg is not.
                                                if (file.Directory.FullName == Application.StartupPath)
                                                {
                                                        File.Delete(FileName);
                                                }
                                                    
                                        }
                                }

                        }
                        catch
                        {
                        }
                }
                #endregion Protected Methods

        }
}
