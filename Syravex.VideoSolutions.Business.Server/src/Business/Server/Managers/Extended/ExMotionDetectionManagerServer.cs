/*
 * Moves motion detection settings between the data layer's MotionDetectionDTO and the
 * ExMotionDetectionDC contract type, and passes per-camera image masks through unchanged. Each
 * public method fetches the caller's authentication token, builds a fresh MotionDetectionDM with
 * it, and hands the read, add, modify, delete or mask call to that manager. Read paths copy every
 * DTO field onto a new DC, turning ID into ObjectID and unwrapping RegionCount and RegionType with
 * .Value. The save path goes the other way through the DTO constructor. No state is kept between
 * calls, but delete and the modify branch of save need an ObjectID that came from an earlier read
 * or save.
 */
using System.Collections.Generic;
using System.ServiceModel;

using Syravex.Vms.ServiceSDK.Common;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs.Extended;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Security;
using Syravex.Video.Data.DataAccess;
using TD = Syravex.Video.Data.TypedDataSet;
using DAL = Syravex.Video.Data.DataAccessInterfaces;


namespace Syravex.VideoSolutions.Business.Server.Managers.Extended
{
    /// <summary>
    /// ExMotionDetectionManagerServer Server class.
    /// </summary>
    internal class ExMotionDetectionManagerServer : ManagerSkeletonServer
    {
        /// <summary>
        /// Looks up the settings for one camera and schedule pair. It returns null when the data
        /// manager finds nothing, so callers must test for null before using the result.
        /// </summary>
        public ExMotionDetectionDC GetMotionDetectionFromCameraIdScheduleID(int aCameraID, int aScheduleID)
        {
            // Left null unless a DTO is found, so null is the only "not found" signal this method
            // gives.
            ExMotionDetectionDC exMotionDetectionDC = null;

            // get authentication token
            ISecurityToken authenticationToken = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

            // A new data manager is built on every call with the token just fetched, so no manager
            // instance or identity carries over between requests.
            MotionDetectionDM motionDetectionDM = new MotionDetectionDM(authenticationToken);
            MotionDetectionDTO motionDetectionDTO = motionDetectionDM.GetMotionDetectionFromCameraIDScheduleID(aCameraID, aScheduleID);

            // Only a found record is mapped. A null DTO skips the block and the method returns the
            // null set above.
            if (motionDetectionDTO != null)
            {
                exMotionDetectionDC = new ExMotionDetectionDC();
                exMotionDetectionDC.BlockSize = motionDetectionDTO.BlockSize;
                exMotionDetectionDC.CameraID = motionDetectionDTO.CameraID;
                exMotionDetectionDC.ConsecFrames = motionDetectionDTO.ConsecFrames;
                exMotionDetectionDC.ContiguousBlocks = motionDetectionDTO.ContiguousBlocks;
                exMotionDetectionDC.Coverage = motionDetectionDTO.Coverage;
                exMotionDetectionDC.CustomParameters = motionDetectionDTO.CustomParameters;
                // The DTO's ID becomes ObjectID, which is the key SaveMotionDetection later checks
                // to choose between adding and modifying.
                exMotionDetectionDC.ObjectID = motionDetectionDTO.ID;
                exMotionDetectionDC.LowerThreshold = motionDetectionDTO.LowerThreshold;
                exMotionDetectionDC.MinTimeBetweenConsecMotionEvents = motionDetectionDTO.MinTimeBetweenConsecMotionEvents;
                exMotionDetectionDC.Provider = motionDetectionDTO.Provider;
                // RegionCount and RegionType are read through .Value while the DC takes the plain
                // value. A stored record therefore needs both set for this copy to succeed.
                exMotionDetectionDC.RegionCount = motionDetectionDTO.RegionCount.Value;
                exMotionDetectionDC.RegionType = motionDetectionDTO.RegionType.Value;
                exMotionDetectionDC.SampleRate = motionDetectionDTO.SampleRate;
                exMotionDetectionDC.ScheduleID = motionDetectionDTO.ScheduleID;
                exMotionDetectionDC.Sensitivity = motionDetectionDTO.Sensitivity;
                exMotionDetectionDC.SetTime = motionDetectionDTO.SetTime;
                exMotionDetectionDC.VectorLength = motionDetectionDTO.VectorLength;
            }

            // Either a fully copied DC or null; a partly filled object is never returned.
            return (exMotionDetectionDC);
        }

        /// <summary>
        /// Lists all motion detection records the data manager returns. The list is created up
        /// front, so an empty source yields an empty list rather than null.
        /// </summary>
        public List<ExMotionDetectionDC> GetMotionDetections()
        {
            List<ExMotionDetectionDC> exMotionDetectionDCs = new List<ExMotionDetectionDC>();

            // get authentication token
            ISecurityToken authenticationToken = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

            MotionDetectionDM motionDetectionDM = new MotionDetectionDM(authenticationToken);
            List<MotionDetectionDTO> motionDetectionDTOs = motionDetectionDM.GetAllMotionDetections();

            // This field-by-field copy matches the one in the single-record read and the
            // per-camera overload. When the DC or DTO gains a field, all three copies must be
            // changed together, or the results will differ by entry point.
            foreach (MotionDetectionDTO motionDetectionDTO in motionDetectionDTOs)
            {
                ExMotionDetectionDC exMotionDetectionDC = new ExMotionDetectionDC();
                exMotionDetectionDC.BlockSize = motionDetectionDTO.BlockSize;
                exMotionDetectionDC.CameraID = motionDetectionDTO.CameraID;
                exMotionDetectionDC.ConsecFrames = motionDetectionDTO.ConsecFrames;
                exMotionDetectionDC.ContiguousBlocks = motionDetectionDTO.ContiguousBlocks;
                exMotionDetectionDC.Coverage = motionDetectionDTO.Coverage;
                exMotionDetectionDC.CustomParameters = motionDetectionDTO.CustomParameters;
                exMotionDetectionDC.ObjectID = motionDetectionDTO.ID;
                exMotionDetectionDC.LowerThreshold = motionDetectionDTO.LowerThreshold;
                exMotionDetectionDC.MinTimeBetweenConsecMotionEvents = motionDetectionDTO.MinTimeBetweenConsecMotionEvents;
                exMotionDetectionDC.Provider = motionDetectionDTO.Provider;
                exMotionDetectionDC.RegionCount = motionDetectionDTO.RegionCount.Value;
                exMotionDetectionDC.RegionType = motionDetectionDTO.RegionType.Value;
                exMotionDetectionDC.SampleRate = motionDetectionDTO.SampleRate;
                exMotionDetectionDC.ScheduleID = motionDetectionDTO.ScheduleID;
                exMotionDetectionDC.Sensitivity = motionDetectionDTO.Sensitivity;
                exMotionDetectionDC.SetTime = motionDetectionDTO.SetTime;
                exMotionDetectionDC.VectorLength = motionDetectionDTO.VectorLength;
                exMotionDetectionDCs.Add(exMotionDetectionDC);
            }

            return exMotionDetectionDCs;
        }

        /// <summary>
        /// Adds or updates depending on whether the incoming object already has an ObjectID. It
        /// returns the same instance it was given, changed in place, so the caller's reference also
        /// shows a newly assigned ID.
        /// </summary>
        public ExMotionDetectionDC SaveMotionDetection(ExMotionDetectionDC aMotionDetection)
        {
            // get authentication token
            ISecurityToken authenticationToken = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

            MotionDetectionDM motionDetectionDM = new MotionDetectionDM(authenticationToken);

            // A null ObjectID marks a new record. A DC that came from one of the read methods
            // carries the DTO's ID, so saving it again takes the update branch.
            if (aMotionDetection.ObjectID == null)
            {
                //Add new motionDetection
                MotionDetectionDTO motionDetectionDTO = new MotionDetectionDTO(aMotionDetection.CameraID, aMotionDetection.ScheduleID, aMotionDetection.SetTime, 
                                                                            aMotionDetection.BlockSize, aMotionDetection.Sensitivity, aMotionDetection.ConsecFrames, 
                                                                            aMotionDetection.ContiguousBlocks, aMotionDetection.SampleRate, aMotionDetection.MinTimeBetweenConsecMotionEvents,
                                                                            aMotionDetection.Coverage, aMotionDetection.LowerThreshold, aMotionDetection.Provider,
                                                                            aMotionDetection.VectorLength, aMotionDetection.CustomParameters, aMotionDetection.RegionType, 
                                                                            aMotionDetection.RegionCount);
                // The ID from the add is stored back on the argument. Saving the same object a
                // second time therefore modifies the record instead of adding a duplicate.
                aMotionDetection.ObjectID = motionDetectionDM.AddMotionDetection(motionDetectionDTO);
            }
            else
            {
                //Update existing motionDetection
                MotionDetectionDTO motionDetectionDTO = new MotionDetectionDTO(aMotionDetection.CameraID, aMotionDetection.ScheduleID, aMotionDetection.SetTime,
                                                                            aMotionDetection.BlockSize, aMotionDetection.Sensitivity, aMotionDetection.ConsecFrames,
                                                                            aMotionDetection.ContiguousBlocks, aMotionDetection.SampleRate, aMotionDetection.MinTimeBetweenConsecMotionEvents,
                                                                            aMotionDetection.Coverage, aMotionDetection.LowerThreshold, aMotionDetection.Provider,
                                                                            aMotionDetection.VectorLength, aMotionDetection.CustomParameters, aMotionDetection.RegionType,
                                                                            aMotionDetection.RegionCount);
                // Both branches build the DTO the same way. On update the ID goes in as a separate
                // argument, because the DTO constructor takes no ID.
                motionDetectionDM.ModifyMotionDetection(aMotionDetection.ObjectID.Value, motionDetectionDTO);

            }
            // The returned object is the argument itself, not a copy read back from the data
            // layer. Any values the data layer sets during save, other than the new ID, are not
            // shown here.
            return aMotionDetection;
        }

        /// <summary>
        /// Only ObjectID is used, and all other fields are ignored. An unsaved DC with a null
        /// ObjectID fails at .Value before the data manager is called.
        /// </summary>
        public void DeleteMotionDetection(ExMotionDetectionDC aMotionDetection)
        {
            // get authentication token
            ISecurityToken authenticationToken = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

            MotionDetectionDM motionDetectionDM = new MotionDetectionDM(authenticationToken);
            motionDetectionDM.DeleteMotionDetection(aMotionDetection.ObjectID.Value);
        }

        /// <summary>
        /// Reads the mask for a camera and schedule, the same key pair as the single-record
        /// settings read. The bytes come straight from the data manager with no checking or
        /// reshaping.
        /// </summary>
        public byte[] GetImageMask(int aCameraID, int aScheduleID)
        {
            // get authentication token
            ISecurityToken authenticationToken = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

            MotionDetectionDM motionDetectionDM = new MotionDetectionDM(authenticationToken);
            return motionDetectionDM.GetImageMask(aCameraID, aScheduleID);
        }

        /// <summary>
        /// Stores a mask for the camera and schedule pair exactly as given, with no checking here.
        /// SaveMotionDetection never touches the mask, so settings and mask have to be saved by
        /// separate calls.
        /// </summary>
        public void UpdateImageMask(int aCameraID, int aScheduleId, byte[] anImageMask)
        {
            // get authentication token
            ISecurityToken authenticationToken = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

            MotionDetectionDM motionDetectionDM = new MotionDetectionDM(authenticationToken);
            motionDetectionDM.UpdateImageMask(aCameraID, aScheduleId, anImageMask);
        }

        /// <summary>
        /// Same mapping as the parameterless overload, but the data manager limits the records to
        /// one camera ID. The result is one DC per record returned, which can cover several
        /// schedules.
        /// </summary>
        public List<ExMotionDetectionDC> GetMotionDetections(int aCameraID)
        {
            List<ExMotionDetectionDC> exMotionDetectionDCs = new List<ExMotionDetectionDC>();

            // get authentication token
            ISecurityToken authenticationToken = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

            MotionDetectionDM motionDetectionDM = new MotionDetectionDM(authenticationToken);
            List<MotionDetectionDTO> motionDetectionDTOs = motionDetectionDM.GetAllMotionDetectionsFromCameraID(aCameraID);

            // Each record is mapped on its own. If the data manager returns no records, the loop
            // body never runs and the list stays empty.
            foreach (MotionDetectionDTO motionDetectionDTO in motionDetectionDTOs)
            {
                ExMotionDetectionDC exMotionDetectionDC = new ExMotionDetectionDC();
                exMotionDetectionDC.BlockSize = motionDetectionDTO.BlockSize;
                exMotionDetectionDC.CameraID = motionDetectionDTO.CameraID;
                exMotionDetectionDC.ConsecFrames = motionDetectionDTO.ConsecFrames;
                exMotionDetectionDC.ContiguousBlocks = motionDetectionDTO.ContiguousBlocks;
                exMotionDetectionDC.Coverage = motionDetectionDTO.Coverage;
                exMotionDetectionDC.CustomParameters = motionDetectionDTO.CustomParameters;
                exMotionDetectionDC.ObjectID = motionDetectionDTO.ID;
                exMotionDetectionDC.LowerThreshold = motionDetectionDTO.LowerThreshold;
                exMotionDetectionDC.MinTimeBetweenConsecMotionEvents = motionDetectionDTO.MinTimeBetweenConsecMotionEvents;
                exMotionDetectionDC.Provider = motionDetectionDTO.Provider;
                exMotionDetectionDC.RegionCount = motionDetectionDTO.RegionCount.Value;
                exMotionDetectionDC.RegionType = motionDetectionDTO.RegionType.Value;
                exMotionDetectionDC.SampleRate = motionDetectionDTO.SampleRate;
                exMotionDetectionDC.ScheduleID = motionDetectionDTO.ScheduleID;
                exMotionDetectionDC.Sensitivity = motionDetectionDTO.Sensitivity;
                exMotionDetectionDC.SetTime = motionDetectionDTO.SetTime;
                exMotionDetectionDC.VectorLength = motionDetectionDTO.VectorLength;
                exMotionDetectionDCs.Add(exMotionDetectionDC);
            }

            // An empty list means the camera has no stored settings. It is never null, unlike the
            // single-record lookup.
            return exMotionDetectionDCs;
        }

    }
}
