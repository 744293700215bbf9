/*
 * Converts investigations in both directions between the client review model and the server
 * investigation model. BusinessToService reuses the server object stored in the client object's
 * extension data or asks the site's manager for a new one, then copies fields only when the client
 * reports changes. ServiceToBusiness builds a fresh client object with tracking off, stores the
 * server object for the return trip, and copies fields, attachments and children through the
 * translator service. Attachment kinds are chosen by runtime type or, for server file attachments,
 * by their notes text. Outbound errors are logged and rethrown; inbound errors are logged and
 * shown, and the partial object is still returned.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.InvestigationManagement.Translators
{
    /// <summary>
    /// Maps investigations between the client model and the server model, including attachments and
    /// child investigations, which are translated one by one through the translator service.
    /// </summary>
    public class InvestigationEntityTranslator : EntityMapperTranslator<IReviewInvestigation, IInvestigation>
    {
        /// <summary>
        /// Returns the server object that will be saved. When the client object was loaded from the
        /// server, this is that same instance, so fields this method never copies, such as owner
        /// and creation time, keep their server values.
        /// </summary>
        protected override IInvestigation BusinessToService(IEntityTranslatorService service, IReviewInvestigation value)
        {
            // Any exception is logged and passed on to the caller, so a partly updated object is
            // never returned as if the translation succeeded.
            IInvestigation serviceInvestigation = null;

            try
            {
                // ServiceToBusiness stores this key, so only objects loaded from the server take
                // this branch; objects created on the client go to the manager.
                if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaInvestigationExtenstion"))
                {
                    serviceInvestigation = value.ExtensionData["NextivaInvestigationExtenstion"] as IInvestigation;
                }
                else
                {
                    // The manager is looked up by the client object's SiteID, so a newly created
                    // investigation belongs to that site.
                    IInvestigationManagerService investigationManagerService = ReviewHelper.Instance.WorkItem.Services.Get<IInvestigationManagerService>();
                    IInvestigationManager manager = investigationManagerService.GetManager(value.SiteID);
                    serviceInvestigation = manager.NewInvestigation();
                }

                //// Update property values
                if (value.HasChanges)
                {
                    // When HasChanges is false nothing is copied: a reused server object comes
                    // back exactly as it was loaded, and a new one comes back blank.
                    serviceInvestigation.Name = value.Name;
                    // Sensitive takes precedence over ReadOnly; an investigation with both flags
                    // set is sent as Sensitive.
                    if (value.Sensitive)
                        serviceInvestigation.Privileges = InvestigationPrivileges.Sensitive;
                    else if (value.ReadOnly)
                        serviceInvestigation.Privileges = InvestigationPrivileges.ReadOly;
                    else
                        serviceInvestigation.Privileges = InvestigationPrivileges.Normal;
                    serviceInvestigation.Description = value.Description;

                    //// Update attachments
                    if (value.AttachmentsCollectionChanged)
                    {
                        // The attachment list is rebuilt only when AttachmentsCollectionChanged is
                        // set; a change to plain fields alone leaves the server attachments as
                        // they are.
                        IList<IReviewInvestigationAttachment> attachments = value.InvestigationAttachments;
                        // The server list is rebuilt from scratch, so attachments removed on the
                        // client are also dropped on the server. The order follows the client
                        // list.
                        serviceInvestigation.Attachments.Clear();

                        // The type checks are separate ifs rather than else-ifs, so an attachment
                        // that implements several client interfaces is translated and added once
                        // for each interface it matches.
                        foreach (IReviewInvestigationAttachment attachment in attachments)
                        {
                            if (attachment is IReviewInvestigationVideoAttachment)
                            {
                                // The requested target type decides which translation the service
                                // performs; here a client video attachment becomes an
                                // IInvestigationVideoAttachment.
                                IInvestigationVideoAttachment vidAtt = service.Translate<IInvestigationVideoAttachment>(attachment as IReviewInvestigationVideoAttachment);
                                serviceInvestigation.Attachments.Add(vidAtt);
                            }
                            if (attachment is IReviewInvestigationAlarmAttachment)
                            {
                                IInvestigationAlarmAttachment AlarmAtt = service.Translate<IInvestigationAlarmAttachment>(attachment as IReviewInvestigationAlarmAttachment);
                                serviceInvestigation.Attachments.Add(AlarmAtt);
                            }
                            // File, image, receipt and face crop attachments are all sent as file
                            // attachments, and a null translation is skipped. Video and alarm
                            // results are added without a null check.
                            if (attachment is IReviewInvestigationFileAttachment)
                            {
                                IInvestigationFileAttachment fileAtt = service.Translate<IInvestigationFileAttachment>(attachment as IReviewInvestigationFileAttachment);
                                if (fileAtt != null)
                                {
                                    serviceInvestigation.Attachments.Add(fileAtt);
                                }
                            }
                            if (attachment is IReviewInvestigationImageAttachment)
                            {
                                // Image, receipt and face crop attachments all request
                                // IInvestigationFileAttachment; on the way back, ServiceToBusiness
                                // chooses among these kinds by the AttachmentNotes value.
                                IInvestigationFileAttachment imgAtt = service.Translate<IInvestigationFileAttachment>(attachment as IReviewInvestigationImageAttachment);
                                if (imgAtt != null)
                                {
                                    serviceInvestigation.Attachments.Add(imgAtt);
                                }
                            }
                            if (attachment is IReviewInvestigationReceiptAttachment)
                            {
                                IInvestigationFileAttachment imgAtt = service.Translate<IInvestigationFileAttachment>(attachment as IReviewInvestigationReceiptAttachment);
                                if (imgAtt != null)
                                {
                                    serviceInvestigation.Attachments.Add(imgAtt);
                                }
                            }
                            if (attachment is IReviewInvestigationFaceCropAttachment)
                            {
                                IInvestigationFileAttachment imgAtt = service.Translate<IInvestigationFileAttachment>(attachment as IReviewInvestigationFaceCropAttachment);
                                if (imgAtt != null)
                                {
                                    serviceInvestigation.Attachments.Add(imgAtt);
                                }
                            }
                        }
                    }

                    // Children are only replaced when their count changed, so edits inside
                    // existing children are not sent through this branch.
                    if (value.ChildrenCollectionCountChanged)
                    {
                        // Clearing and then re-adding replaces the whole server child list with
                        // the client children, each one translated by the service into an
                        // IInvestigation in client order.
                        serviceInvestigation.ChildrenInvestigations.Clear();
                        foreach (IReviewInvestigation childInvestigation in value.ChildrenInvestigations)
                        {
                            serviceInvestigation.ChildrenInvestigations.Add(service.Translate<IInvestigation>(childInvestigation));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is logged, and the bare throw
                // rethrows the same exception with its original stack.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }

            return serviceInvestigation;
        }

        /// <summary>
        /// Always returns a new client object, even when translation fails partway, so the return
        /// value alone does not show that an error occurred.
        /// </summary>
        protected override IReviewInvestigation ServiceToBusiness(IEntityTranslatorService service, IInvestigation value)
        {
            ReviewInvestigation businessInvestigation = new ReviewInvestigation();
            // Tracking is off while fields are filled so the load does not count as user changes.
            // It is turned back on and changes accepted at the end, which leaves the object
            // unchanged.
            businessInvestigation.TrackChanges = false;

            try
            {
                // Keeping the server object lets BusinessToService update this instance rather
                // than create a new one.
                businessInvestigation.ExtensionData.Add("NextivaInvestigationExtenstion", value);

                //// Update ResourceID
                businessInvestigation.Name = value.Name;
                businessInvestigation.ResourceID = value.ResourceID;
                // A null Owner throws here and jumps to the catch, which leaves every field below
                // it unset.
                businessInvestigation.CreatedBy = new ReviewUserData(value.Owner.ResourceID, value.Owner.Login);
                // Each flag is true only for its exact privilege value, so Normal leaves both
                // false. Sensitive and ReadOly come back out of BusinessToService as the same
                // privileges they went in as.
                businessInvestigation.Sensitive = (value.Privileges == InvestigationPrivileges.Sensitive);
                businessInvestigation.ReadOnly = (value.Privileges == InvestigationPrivileges.ReadOly);
                IDateTimeManagerService dateTimeManager = ReviewHelper.Instance.WorkItem.Services.Get<IDateTimeManagerService>();
                // The server time is converted to local time through the date-time manager
                // service.
                businessInvestigation.CreationTime = dateTimeManager.ToLocalTime(value.CreationTime);
                businessInvestigation.Description = value.Description;
                // SiteID is taken from the server identifier. RevisionHistoryView uses it to
                // choose the site to query, and BusinessToService uses it to find a manager.
                businessInvestigation.SiteID = value.Identifier.SiteID;

                // Attachments are added in server order, and as in BusinessToService each type
                // check is a separate if.
                foreach (IInvestigationAttachment att in value.Attachments)
                {
                    if (att is IInvestigationVideoAttachment)
                    {
                        IReviewInvestigationVideoAttachment vidAtt = service.Translate<IReviewInvestigationVideoAttachment>(att as IInvestigationVideoAttachment);
                        if (vidAtt != null)
                        {
                            businessInvestigation.InvestigationAttachments.Add(vidAtt);
                        }
                    }
                    if (att is IInvestigationAlarmAttachment)
                    {
                        IReviewInvestigationAlarmAttachment AlarmAtt = service.Translate<IReviewInvestigationAlarmAttachment>(att as IInvestigationAlarmAttachment);
                        businessInvestigation.InvestigationAttachments.Add(AlarmAtt);
                    }
                    if (att is IInvestigationFileAttachment)
                    {
                        IInvestigationFileAttachment fileAttachment = (IInvestigationFileAttachment)att;
                        // AttachmentNotes tells which client type a server file attachment
                        // becomes. Unknown values are treated as plain files, like "File".
                        switch (fileAttachment.AttachmentNotes)
                        {
                            // The match is exact and case-sensitive, so a note of "image" falls to
                            // the default branch and becomes a plain file attachment.
                            case "File":
                                IReviewInvestigationFileAttachment attachment = service.Translate<IReviewInvestigationFileAttachment>(fileAttachment);
                                businessInvestigation.InvestigationAttachments.Add(attachment);
                                break;
                            case "Image":
                                IReviewInvestigationImageAttachment imgAtt = service.Translate<IReviewInvestigationImageAttachment>(fileAttachment);
                                businessInvestigation.InvestigationAttachments.Add(imgAtt);
                                break;
                            case "Receipt":
                                IReviewInvestigationReceiptAttachment receiptAtt = service.Translate<IReviewInvestigationReceiptAttachment>(fileAttachment);
                                if (receiptAtt != null)
                                {
                                    businessInvestigation.InvestigationAttachments.Add(receiptAtt);
                                }
                                break;
                            case "FaceCrop":
                                IReviewInvestigationFaceCropAttachment faceCropAtt = service.Translate<IReviewInvestigationFaceCropAttachment>(fileAttachment);
                                if (faceCropAtt != null)
                                {
                                    businessInvestigation.InvestigationAttachments.Add(faceCropAtt);
                                }
                                break;
                            default:
                                IReviewInvestigationFileAttachment businessFileAttachment = service.Translate<IReviewInvestigationFileAttachment>(fileAttachment);
                                businessInvestigation.InvestigationAttachments.Add(businessFileAttachment);
                                break;
                        }
                    }
                }

                // value is already used above, so only a null ChildrenInvestigations can reach the
                // warning branch.
                if ((value != null) && (value.ChildrenInvestigations != null))
                {
                    // Each child goes through the service into a client investigation and is
                    // appended in server order.
                    foreach (IInvestigation childInvestigation in value.ChildrenInvestigations)
                    {
                        businessInvestigation.ChildrenInvestigations.Add(service.Translate<IReviewInvestigation>(childInvestigation));
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Warning, "try to translate a null value");
                }

                // These two lines close the try block, so an exception anywhere above skips them
                // and the returned object still has tracking off.
                businessInvestigation.TrackChanges = true;
                businessInvestigation.AcceptChanges();
            }

            catch (Exception ex)
            {
                // The exception is both logged and shown to the user as full text, and it is not
                // rethrown.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ex.ToString(),
                                           MessageBoxButtons.OK,
                                           MessageBoxIcon.Error);
            }

            return businessInvestigation;
        }
    }
}
