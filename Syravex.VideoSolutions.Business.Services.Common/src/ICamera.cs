/*
 * Declares the camera configuration contract: reading and writing property bags, editing the
 * camera group tree, batch updates, audio sources, retention and tampering settings. Results come
 * back as booleans, property bags or arrays. Several calls also hand back error lists through out
 * parameters.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    public interface ICamera
    {
        PropertyBag GetCamera(string guid, StringList keys);
        PropertyBag GetCameras(StringList ids, StringList keys);
        Hashtable GetCameraIdsWithGroup();

        /// <summary>
        /// Besides the apply result, returns two things through out parameters: a flag saying
        /// whether recorders need notifying, and the list of property errors.
        /// </summary>
        ApplyingSettingsToDeviceReturnType SetCamera(string camIdStr, PropertyBag bag, bool batchMode, out bool notifyRecordersRequired, out StringList propertyErrorList);
		bool AddCameraToGroup(long groupId, long deviceId);
        bool RemoveCameraFromGroup(long groupId, long deviceId);
        bool RenameCamera(long deviceId, string deviceName);
        long AddCameraGroup(long parentNodeId, string nodeName);
        bool MoveCameraGroup(long groupId, long currentParentNodeId, long newParentNodeId);
        PropertyBag UpdateCamera(PropertyBag cameraProps, object[] keys);
        /// <summary>
        /// The batch form takes and returns untyped object arrays, and one keys array covers every
        /// camera in the batch.
        /// </summary>
        object[] UpdateCameras(object[] cameras, object[] keys);
        bool DeleteCamera(string guid);
        bool DeleteCameraGroup(long nodeId);
        /// <summary>
        /// Unlike DeleteCamera, this takes and returns object arrays rather than a single bool.
        /// </summary>
        object[] DeleteCameras(object[] cameraGuids);
        DataObject[] GetCameraGroup(string groupID);
        DataObject[] GetAllCameraGroups();
        bool RenameCameraGroup(long nodeId, string nodeName);

        void BeginUpdateVMVideoSources();
        void EndUpdateVMVideoSources();
        void UpdateVMVideoSources();

        ArrayList GetAudioSources();

        List<AudioAssociation> GetAudioAssociationsForCamera(int CameraID);
        bool SetAudioInputAndEncoder(string inputSvcId, PropertyBag bag, out StringList errorList);
        void NotifyRecorderAdaptorsOfConfigurationChange();

        /// <summary>
        /// Retention is read back as a dictionary keyed by integer camera id, with a list of
        /// entries for each camera.
        /// </summary>
        Dictionary<int, List<CameraRetentionInfo>> GetCameraRetention(List<int> cameraIds);
        void DeleteCameraRetention(List<CameraRetentionInfo> cameraRetentionList);
        void SetCameraRetention(List<CameraRetentionInfo> cameraRetentionList);

        /// <summary>
        /// The two tampering areas go in as streams and come back from the getter as two byte
        /// arrays.
        /// </summary>
        bool SetCameraTamperingAOI(int camId, Stream OoF, Stream OoP);
        bool GetCameraTamperingAOI(int camId, out byte[] OoF, out byte[] OoP);
        PropertyBag GetCameraTamperingProperties(int camId, StringList properties);
        bool SetCameraTamperingProperties(int camId, PropertyBag bag, out StringList errors);
        bool ResetCameraTamperingOoF(int camId);
        bool ResetCameraTamperingOoP(int camId);
        bool ResetCameraTamperingAlarmStatus(int camId);
        bool ResetCameraTamperingReferenceFrame(int camId);
        Hashtable GetCamerasTamperingState();

        /// <summary>
        /// Fills a list of new tampering info for the given unique ids, returned through the out
        /// parameter.
        /// </summary>
        void UpdateNewCameraTamperingDueToFirmwareOrNextivaUpgrade(List<string> cameraTamperingUniqueIdList, out List<NewCameraTamperingInfo> newCameraTamperingInfoList);
    }
}
