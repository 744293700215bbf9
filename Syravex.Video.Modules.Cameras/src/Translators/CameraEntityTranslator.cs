/*
 * Converts cameras between the service ICamera type and the review IReviewCamera entity.
 * ServiceToBusiness builds a new ReviewCamera by copying the identifying and capability fields,
 * reducing connection and recording states to two values each, and storing the original service
 * object in ExtensionData. BusinessToService does not rebuild a service camera from those fields;
 * it returns the stored object, so a round trip yields the same ICamera instance. Both directions
 * return null when the needed data is missing.
 */
namespace Syravex.Video.Modules.Cameras.Translators
{
    using System;
    using System.Diagnostics;
    using Microsoft.Practices.CompositeUI;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;

    public class CameraEntityTranslator :
        EntityMapperTranslator<IReviewCamera, VideoSolutions.Business.Common.ICamera>
    {
        private WorkItem m_WorkItem;

        public CameraEntityTranslator(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        protected override VideoSolutions.Business.Common.ICamera BusinessToService(IEntityTranslatorService service, IReviewCamera value)
        {
            VideoSolutions.Business.Common.ICamera cameraEntity = null;
            // Yields null when the entity, its ExtensionData or the key is missing, or when the
            // stored object is not an ICamera.
            if (value != null && value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaCameraExtenstion"))
            {
                cameraEntity = value.ExtensionData["NextivaCameraExtenstion"] as VideoSolutions.Business.Common.ICamera;
            }

            return cameraEntity;
        }

        protected override IReviewCamera ServiceToBusiness(IEntityTranslatorService service, VideoSolutions.Business.Common.ICamera value)
        {
            // Locking on the translator instance lets only one conversion run at a time through
            // this object.
            lock (this)
            {
                try
                {
                    // A camera without an identifier or site ID gives null instead of a partly
                    // filled entity.
                    if (value == null || value.Identifier == null || string.IsNullOrEmpty(value.Identifier.SiteID))
                    {
                        return null;
                    }

                    ReviewCamera retVal = null;
                    retVal = new ReviewCamera();
                    retVal.SiteID = value.Identifier.SiteID;
                    retVal.ResourceID = value.ResourceID;
                    retVal.Name = value.Name;
                    retVal.HasAudioAssociated = value.HasAudioAssociated;
                    retVal.IsPTZ = value.IsPTZ;
                    retVal.RecordingStatus = GetRecordingStatus(value.RecordingStatus);
                    retVal.ConnectionState = GetConnetionState(value.ConnectionState);
                    retVal.IsPanomorph = value.LensTechnology == VideoSolutions.Business.Common.LensTechnologies.Panomorph;
                    // This key must match the one BusinessToService reads, or the reverse
                    // translation returns null.
                    retVal.ExtensionData.Add("NextivaCameraExtenstion", value);
                    retVal.IntelliStreamCameraNumber = value.IntelliStreamCameraNumber;
                    return retVal;
                }
                catch (Exception e)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
                    // The error is logged and then rethrown with its original stack, so callers
                    // still see the failure.
                    throw;
                }
            }
        }

        private static ConnectionState GetConnetionState(VideoSolutions.Business.Common.CameraConnectionStates cameraConnectionStates)
        {
            // Every state other than Connected maps to Disconnected.
            if (cameraConnectionStates == VideoSolutions.Business.Common.CameraConnectionStates.Connected)
            {
                return ConnectionState.Connected;
            }
            else
            {
                return ConnectionState.Disconnected;
            }
        }

        private static RecordingStatus GetRecordingStatus(VideoSolutions.Business.Common.RecStatus recStatus)
        {
            // Every status other than Recording maps to NotRecording.
            if (recStatus == VideoSolutions.Business.Common.RecStatus.Recording)
            {
                return RecordingStatus.Recording;
            }

            return RecordingStatus.NotRecording;
        }

        #region properties
        private IReviewSite Site
        {
            // Reads the "Site" entry from the root work item's state; the as cast gives null when
            // the entry is missing or not an IReviewSite.
            get { return m_WorkItem.RootWorkItem.State["Site"] as IReviewSite; }
        }

        #endregion
    }
}
