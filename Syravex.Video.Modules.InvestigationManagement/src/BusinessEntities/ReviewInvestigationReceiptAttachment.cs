/*
 * An investigation attachment that wraps a receipt, along with the receipt video attachments built
 * for it, image and overlay image name lists for reports, and a file name. Display hands the
 * attachment and optional extra data to subscribers of a named event topic on the shared
 * ReviewHelper work item, published at WorkItem scope. Unlike the face crop attachment, it has no
 * disposal logic, so nothing here deletes the file named by FileName.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.VideoSolutions.Business.Common;
using VMBEInterface = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using VMBE=Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using VMIHelper = Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using VMI = Syravex.Video.Modules.Infrastructure.Interface;
using System.Diagnostics;

namespace Syravex.Video.Modules.InvestigationManagement.BusinessEntities
{
        /// <summary>
        /// Describe cross the whole company Investigation attachment object. 
        /// </summary>
        internal class ReviewInvestigationReceiptAttachment : ReviewInvestigationAttachment, VMBEInterface.Interfaces.IReviewInvestigationReceiptAttachment
        {
                #region Private Fields

                private string m_DisplayEventName;
                private VMI.IReviewReceipt m_Receipt;
                protected string[] m_Images;
                protected string[] m_OverlayImages;
                private string m_FileName;

                #endregion

                #region C'tor
                
                public ReviewInvestigationReceiptAttachment()
                        : base()
                {
                        // Default topic for Display; setting DisplayEventName to null makes
                        // Display log an error instead of firing.
                        m_DisplayEventName = "DisplayInvestigationReceiptAttachment";
                }

                #endregion

                #region Public Properties

                /// <summary>
                /// Hashing ResourceID with this suffix separates the ID from a face crop attachment
                /// that shares the same ResourceID. Two receipt attachments with equal ResourceIDs
                /// get equal IDs.
                /// </summary>
                public override int UniquID
                {
                        get
                        {
                                // created this way, so there wil be low chance to have a collision between an investigation ID and a receipt ID.
                                return (ResourceID +"ReviewInvestigationReceiptAttachment").GetHashCode();
                        }
                }

                public override string ToString()
                {
                        return "Receipt";
                }

                #endregion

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
                /// Wraps this attachment and data, which may be null, in a one-entry dictionary and
                /// fires it through DisplayEventArgs. A null topic name is only logged. Exceptions
                /// raised while looking up or firing the topic are logged at error level and
                /// rethrown unchanged.
                /// </summary>
                public void Display(VMBEInterface.DisplaybleExtendedData data)
                {
                        try
                        {
                                Dictionary<VMBEInterface.Interfaces.IDisplayable, VMBEInterface.DisplaybleExtendedData> d = new Dictionary<VMBEInterface.Interfaces.IDisplayable, VMBEInterface.DisplaybleExtendedData>();
                                d.Add(this, data);

                                if (DisplayEventName != null)
                                        VMIHelper.ReviewHelper.Instance.WorkItem.EventTopics[DisplayEventName].Fire(this, new VMI.DisplayEventArgs(d),
                                            VMIHelper.ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.WorkItem);
                                else
                                        VMIHelper.ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "DisplayEventName is null");
                        }
                        catch (Exception ex)
                        {
                                VMIHelper.ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                                throw;
                        }
                }

                /// <summary>
                /// Fires the display topic with no extra data.
                /// </summary>
                public void Display()
                {
                        Display(null);
                }
                #endregion

                #region IReportableImage Members

                /// <summary>
                /// Arrays are kept by reference; both default to null until assigned.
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
                /// Stores whatever receipt object was assigned; it is null by default.
                /// </summary>
                public VMI.IReviewReceipt receipt
                {
                        get { return m_Receipt; }
                        set { m_Receipt = value; }
                }

                /// <summary>
                /// Initialized to an empty list so callers can add video attachments straight away;
                /// the setter may replace it with another list or with null.
                /// </summary>
                private List<VMBEInterface.IReviewReceiptVideoAttachment> m_ReceiptVideoAttachments = new List<VMBEInterface.IReviewReceiptVideoAttachment>();
                public List<VMBEInterface.IReviewReceiptVideoAttachment> ReceiptVideoAttachments
                {
                        get { return m_ReceiptVideoAttachments; }
                        set { m_ReceiptVideoAttachments = value; }
                }

                /// <summary>
                /// Plain storage; no check is made that the path exists.
                /// </summary>
                public string FileName
                {
                        get { return m_FileName; }
                        set { m_FileName = value; }
                }
                #endregion
        }
}
