/*
 * Builds the property bag that describes one camera for a client. GetCamera reads the camera's row
 * from the data layer and fetches each encoder service's bag by GUID, nesting it under a fixed
 * name. It then adds VSIP detection, camera tampering, motion detection, PTZ, ESM retention, audio
 * association, panomorph lens and media platform properties. Profiles come from the profile
 * manager, and services come from ServiceFactory, keyed either by upper-case GUID text or by
 * profile. An exception is either logged inside its helper or published by GetCamera's catch, and
 * in both cases the bag built so far is still returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syravex.Video.Data.TypedDataSet;
using Syravex.Vms.Monitoring;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common.IO;
using Syravex.VideoSolutions.Services;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Services.Common.IO;
using Syravex.VideoSolutions.Metadata.Services.Common.IO;
using Syravex.VideoSolutions.Recorders.Services.Common;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common.DataTypes;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common.VsnpEventsData;
using Syravex.VideoSolutions.Utilities;

using VsDataTypes = Syravex.VideoSolutions.Recorders.Services.Common.DataTypes;
using System.Xml;
using System.IO;

using RMDataTypes = Syravex.VideoSolutions.Recorders.Services.Common.DataTypes;
using System.ServiceModel;
using Syravex.VideoSolutions.Media.Common;
using Syravex.VideoSolutions.VisualIntelligence.FaceRecognition;
using Syravex.Vms.DeviceManagement;
using Syravex.Vms.DeviceManagement.Common;
using Syravex.Vms.DeviceManagement.AutoDiscovery;
using Syravex.Vms.EventManager.Common;
using Syravex.Vms.Monitoring.Common;
using Syravex.VideoSolutions.Business.Server;
using Syravex.VideoSolutions.Business.Services.Common;
using DataManager = Syravex.Video.Data.DataAccess.DataManager;
using Syravex.Video.Data.TypedDataSet.Studio;
using Syravex.Vms.CameraAdaptors.Common;
using Syravex.VideoSolutions.SmartVideoViewer;
using Syravex.VideoSolutions.Property;

namespace Syravex.VideoSolutions.Business.Services
{
    /// <summary>
    /// Handles all the things camera related need to be handled, instead of the BusinessLogic partial class
    /// </summary>
    public partial class Cameras : IProbableDictionary<Int32, InputInfo>
    {
        /// <summary>
        /// Hashtable keyed by camera; it is not read or written by any method here.
        /// </summary>
        private Hashtable m_camerasTamperedStateTable = new Hashtable();
        /// <summary>
        /// Filled by the constructor with seven property names.
        /// </summary>
        ArrayList m_UnwantedProperties;
        /// <summary>
        /// Singleton from Utilities.GetInstance. Each data access object created here receives its
        /// authentication token from it.
        /// </summary>
        Utilities m_utilities;
        private CameraListDS m_cameraListDS;
        private CameraGroupsDS m_cameraGroupsDS;
        private CameraGroupLinksDS m_cameraGroupLinksDS;
        /// <summary>
        /// Key under which GetCamera nests the recording encoder's bag when the camera also has a
        /// separate live encoder.
        /// </summary>
        private const string m_encoderBagRecorded = "Video Encoder for Recorded Stream";
        /// <summary>
        /// Key under which GetCamera nests the recording encoder's bag when no live encoder GUID is
        /// set, because that one encoder then serves both streams.
        /// </summary>
        private const string m_encoderBagRecordedAndLive = "Video Encoder for Recorded and Live Stream";
        /// <summary>
        /// Key under which GetCamera nests the live encoder's bag. It is used whenever the camera
        /// row has a live encoder GUID.
        /// </summary>
        private const string m_encoderBagLive = "Video Encoder for Live Stream";
        private const string m_encoderBagSpecial = "Video Encoder for extra properties";
        private Syravex.Video.Data.DataAccess.Recording m_rec;
        private BusinessLogic m_businessLogicObj;
        /// <summary>
        /// Composite format string with four placeholders, filled in order with camera id, name,
        /// live encoder and recording encoder.
        /// </summary>
        private const string LogPrefixFormat = "[ID={0} Name={1} LiveEnc={2} RecEnc={3}] ";
        private event ContentChanged<DictionaryContentChangedArgs<Int32, InputInfo>> m_contentChanged;
        /// <summary>
        /// Nine property names: eight tampering settings from PropertyDefConst plus the coverages
        /// constant.
        /// </summary>
        private StringList m_CameraTamperingBagProperties = new StringList(new string[] 
                                                                               { PropertyDefConst.CameraTampering_Detection, 
                                                                                 PropertyDefConst.CameraTampering_OoFDetection, 
                                                                                 PropertyDefConst.CameraTampering_OoPDetection,
                                                                                 PropertyDefConst.CameraTampering_ResetOnSchedule,
                                                                                 PropertyDefConst.CameraTampering_OoFSensitivityThreshold,
                                                                                 PropertyDefConst.CameraTampering_OoPSensitivityThreshold,
                                                                                 PropertyDefConst.CameraTampering_OoFDetectionPersistence,
                                                                                 PropertyDefConst.CameraTampering_OoPDetectionPersistence,
                                                                                 Syravex.VideoSolutions.Business.Services.Common.CameraTamperingConstants.Coverages } );

        /// <summary>
        /// The constructor keeps the BusinessLogic reference and fetches the Utilities singleton.
        /// It also builds the unwanted-property list; it makes no data or service calls.
        /// </summary>
        public Cameras(BusinessLogic businessLogicObj)
        {
            m_businessLogicObj = businessLogicObj;

            m_utilities = Utilities.GetInstance();

            // The seven adds below are the whole content of the list; nothing else in these
            // methods adds to it.
            m_UnwantedProperties = new ArrayList();
            m_UnwantedProperties.Add(Property.PropertyDefConst.VideoTargetCapGuid);
            m_UnwantedProperties.Add(Property.PropertyDefConst.VideoTargetIpAddress);
            m_UnwantedProperties.Add(Property.PropertyDefConst.VideoCurrentState);
            m_UnwantedProperties.Add(Property.PropertyDefConst.VideoInitialState);
            m_UnwantedProperties.Add(Property.PropertyDefConst.PortNumber);
            m_UnwantedProperties.Add(Property.PropertyDefConst.VideoEnergyVectorFrequency);
            m_UnwantedProperties.Add(Property.PropertyDefConst.InfoString);
        }
        /// <summary>
        /// GetCamera returns a camera bag based on its GUID
        /// </summary>
        /// <param name="camIdStr"></param>
        /// <param name="keys"></param>
        /// <returns></returns>
        public Syravex.VideoSolutions.Collections.PropertyBag GetCamera(string camIdStr, Syravex.VideoSolutions.Collections.StringList keys)
        {
            // Stays -1 only until the parse below; every path that uses it has parsed the id
            // first.
            int videoInputId = -1;

            // Null or empty id returns null rather than an empty bag, so callers must handle both
            // null and empty results.
            if (camIdStr == null || camIdStr.Length == 0)
            {
                return null;
            }

            // The profile manager is taken from AppDomain data here, whereas
            // GetMotionDetectionProperties uses ProfileManager.GetInstance.
            IProfileManager pm = System.AppDomain.CurrentDomain.GetData("profile.manager") as IProfileManager;

            // Without a profile manager no profile lookups are possible, so the method gives up
            // with null before touching the data layer.
            if (pm == null)
            {
                m_logger.SystemLogger.Error("GetCamera - could not get the profileManager.");
                return null;
            }

            PropertyBag retVal = new PropertyBag();
            // Parse sits outside the try, so a non-numeric id throws FormatException to the caller
            // instead of being published. For example, "12" gives 12.
            videoInputId = Int32.Parse(camIdStr);

            // Anything thrown from here on is published, and the partly built bag is still cleaned
            // and returned below.
            try
            {
                Syravex.Video.Data.DataAccess.AudioVideo audioVideo = new Video.Data.DataAccess.AudioVideo(m_utilities.GetAuthenticationToken());

                // If the dataset is null or has no rows, the result is an empty bag, not null.
                CameraListDS cameraListDs = audioVideo.GetCamera(videoInputId);

                if (cameraListDs != null && cameraListDs.Tables.Count > 0)
                {
                    if (cameraListDs.Tables[0].Rows.Count > 0)
                    {
                        CameraListDS.CameraListRow camListRow = cameraListDs.CameraList.Rows[0] as CameraListDS.CameraListRow;

                        if (camListRow != null)
                        {
                            // This mutates the caller's list in place. A null list is left null,
                            // and a list that already holds CapabilityGuid gets no duplicate.
                            if (keys != null && (!keys.Contains((string)PropertyDefConst.CapabilityGuid)))
                            {
                                keys.Add((string)PropertyDefConst.CapabilityGuid);    // We always need the CapabilityGuid, it has the camera device driver type
                            }

                            retVal = new PropertyBag();

                            //Video Encoder
                            if (!camListRow.IsencoderGUIDNull())
                            {
                                // GetEncoderServicePropertyBag returns null when no service is
                                // found; then no bag is added for this encoder.
                                PropertyBag pb = GetEncoderServicePropertyBag(camListRow.encoderGUID, null);

                                // The encoder's resolution property is stripped before the bag is
                                // nested, so the camera bag never carries it from either encoder.
                                if (pb != null && pb.ContainsKey((string)StandardProperties.VideoEncoder.VideoEncoder_VideoResolution))
                                {
                                    pb.Remove((string)StandardProperties.VideoEncoder.VideoEncoder_VideoResolution);
                                }

                                // The nesting key depends on the live encoder GUID. With both
                                // GUIDs set, the recording bag goes under the recorded-only name.
                                // With only the recording GUID set, it goes under the
                                // recorded-and-live name.
                                if (pb != null && !camListRow.IsliveEncoderGUIDNull())
                                {
                                    retVal.Add(m_encoderBagRecorded, pb);   //Rename this bag so client can differentiate them
                                }
                                else if (pb != null)
                                {
                                    retVal.Add(m_encoderBagRecordedAndLive, pb);
                                }
                            }

                            //Live Video Encoder
                            if (!camListRow.IsliveEncoderGUIDNull())
                            {                                
                                // As above, a null bag means no bag is added for this encoder.
                                PropertyBag pb = GetEncoderServicePropertyBag(camListRow.liveEncoderGUID, null);

                                // Same resolution removal as for the recording encoder, applied to
                                // the live encoder's bag.
                                if (pb != null && pb.ContainsKey((string)StandardProperties.VideoEncoder.VideoEncoder_VideoResolution))
                                {
                                    pb.Remove((string)StandardProperties.VideoEncoder.VideoEncoder_VideoResolution);
                                }

                                if (pb != null)
                                {
                                    retVal.Add(m_encoderBagLive, pb);   //Rename this bag so client can differentiate them
                                }
                            }
                            
                            // Every step below needs the camera row, so they all run only once
                            // retVal holds the row's encoder bags.
                            if (retVal != null)
                            {
                                // Profiles are looked up by upper-case GUID text. A camera with no
                                // recording encoder gets no profile.
                                retVal.Profile = camListRow.IsencoderGUIDNull() ? null : pm[camListRow.encoderGUID.ToString().ToUpper()];
                                // videoInputProfile may be null. IsVsipDevice, GetPtzProperties
                                // and the motion detection call all check for that.
                                Profile videoInputProfile = pm[camListRow.VideoInputUniqueId.ToString().ToUpperInvariant()];

                                // Runs before PTZ because the returned flag feeds FindVMProtocols.
                                // It also adds the IsVSIP entry when a video input profile was
                                // found.
                                bool isVsip = IsVsipDevice(retVal, videoInputProfile);

                                //Camera Tampering
                                GetCameraTamperingProperties(ref retVal, videoInputId);

								//MotionDetection
								if (videoInputProfile != null)
									GetMotionDetectionProperties(ref retVal, videoInputProfile.UniqueId);
	

                                //PTZ
                                GetPtzProperties(retVal, camListRow, isVsip, videoInputProfile);

                                // Passes the whole dataset, not just this row, because the ESM
                                // step inspects every row in it.
                                GetESMRetentionProperties(retVal, camListRow, cameraListDs);

                                //audio association
                                retVal.Add(Syravex.VideoSolutions.Business.Services.Common.PropertyNameConstants.AudioAssociation, camListRow.IsAudioIdNull() ? -1 : camListRow.AudioId,
                                    "Id of associated audio source", false);

                                // Panomorph and media platform steps come last and catch their own
                                // exceptions, so a failure in either leaves the earlier properties
                                // intact.
                                GetPanomorphProperties(ref retVal, videoInputId);
                                GetMediaPlatformProperties(ref retVal, videoInputId);
                            }
                        }
                        else
                        {
                            m_logger.SystemLogger.Error("GetCamera - could not get CameraDS row");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is published and swallowed, so the caller still gets whatever was
                // added before the failure.
                ExceptionManager.PublishNow(ex);
            }

            if (retVal != null)
            {
                // Cleaning runs after every helper has added its entries, including those from the
                // catch path.
                CleanBag(retVal);
            }

            if (retVal != null)
            {
                // Runs last so the bag handed back starts with no properties marked dirty, despite
                // all the Add calls above.
                retVal.ResetDirtyProperties();
            }

            return retVal;
        }

        /// <summary>
        /// GetMotionDetectionProperties reads all the properties in the MotionDetection device category
        /// </summary>
        /// <param name="bag"></param>
        /// <param name="videoInputUniqueId"></param>
        private void GetMotionDetectionProperties(ref PropertyBag bag, string videoInputUniqueId)
        {
            // Unlike GetCamera, this lookup uses the ProfileManager singleton. A null manager
            // makes the method a silent no-op.
            Syravex.VideoSolutions.IProfileManager pm = Syravex.VideoSolutions.Services.ProfileManager.GetInstance();

            if (pm != null)
            {
                // Queries profiles whose parent is the given video input and whose category is a
                // fixed GUID. Only the first match is used.
                Syravex.VideoSolutions.Collections.LinkedList result = pm.Query(
                    string.Format(ProfileQuery.QueryParentCategory, videoInputUniqueId, "F2E1923C-227D-4f0f-AE8C-CE4DEB42D0C0"));

                if (result != null && result.Count > 0)
                {
                    Profile content = result[0] as Profile;

                    if (content != null)
                    {
                        // The service is built from the matched profile itself, not from a GUID
                        // string.
                        Syravex.VideoSolutions.IService motionDetectionService =
                            (Syravex.VideoSolutions.IService)Syravex.VideoSolutions.ServiceFactory.GetService(
                                typeof(Syravex.VideoSolutions.IService), content);

                        if (motionDetectionService != null)
                        {
                            // Null asks the service for its properties without naming a subset,
                            // and the result is merged whole.
                            Syravex.VideoSolutions.Collections.PropertyBag md = motionDetectionService.GetProperties(null);

                            if (md != null)
                            {

                                // FullMerge returns the merged bag, which replaces the caller's
                                // reference through ref. That is why the parameter is ref.
                                bag = Syravex.VideoSolutions.Collections.PropertyBag.FullMerge(bag, md); 
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// GetEncoderServicePropertyBag gets the encoder service property bag based on its guid
        /// </summary>
        /// <param name="encoderGUID"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        private static PropertyBag GetEncoderServicePropertyBag(System.Guid encoderGUID, StringList properties)
        {
            // Services are keyed by upper-case GUID text, the same form GetCamera uses for profile
            // lookups.
            IService service = (IService)ServiceFactory.GetService(typeof(IService), encoderGUID.ToString().ToUpper());

            if (service != null)
            {
                // The properties list is passed straight through. GetCamera always passes null
                // here.
                return service.GetProperties(properties);
            }

            // The miss is logged and null is returned. GetCamera treats null as "add no bag for
            // this encoder".
            m_logger.SystemLogger.Error("GetEncoderServicePropertyBag can't get encoderService for encoderGUID " + encoderGUID);

            return null;
        }

        /// <summary>
        /// Helper method to detect VSIP device
        /// </summary>
        /// <param name="bag"></param>
        /// <param name="videoInputProfile"></param>
        /// <returns></returns>
        private bool IsVsipDevice(Syravex.VideoSolutions.Collections.PropertyBag bag, Profile videoInputProfile)
        {
            bool isVsip = false;

            // With no profile the method returns false and adds no IsVSIP entry, so the key's
            // absence means "unknown", not "not VSIP".
            if (videoInputProfile != null)
            {
                // Scans the profile's categories for one whose name equals a fixed GUID string,
                // stopping at the first match.
                foreach (Category c in videoInputProfile.Categories.Category)
                {
                    if (c.name == "FAEA89DC-497D-4300-96A0-76EFF8790D90")
                    {
                        isVsip = true;
                        break;
                    }
                }

                // The entry is added whether the result is true or false, as long as a profile
                // exists.
                bag.Add("IsVSIP", isVsip, "IsVsip", "Describe whether the unit is a VSIP unit or not", true, "", false);
            }

            return isVsip;
        }

        /// <summary>
        /// Wraps the two-argument overload and merges its bag into the caller's via ref. Errors are
        /// only logged, so the bag keeps its earlier content.
        /// </summary>
        private void GetCameraTamperingProperties(ref Syravex.VideoSolutions.Collections.PropertyBag bag, int camId)
        {
            try
            {
                // Null passed to the overload asks for its properties without naming a subset.
                Syravex.VideoSolutions.Collections.PropertyBag cameraTampering = GetCameraTamperingProperties(camId, null);

                if (cameraTampering != null)
                {
                    bag = Syravex.VideoSolutions.Collections.PropertyBag.FullMerge(bag, cameraTampering);
                }
            }
            catch (System.Exception ex)
            {
                m_logger.SystemLogger.Error(string.Format("Error querying Camera Tampering capabilities: {0}", ex.Message));
            }     
        }

        /// <summary>
        /// Adds panomorph lens type and mounting type as enumerable string properties, plus an
        /// optional recommended lens. All are tagged with the "Panomorph" category name.
        /// </summary>
        private void GetPanomorphProperties(ref Syravex.VideoSolutions.Collections.PropertyBag bag, int camId)
        {
            try
            {
                Video.Data.DataAccess.DataManager.SmartVideoProfiles.PanomorphLensesDM lensManager = 
                    new DataManager.SmartVideoProfiles.PanomorphLensesDM(m_utilities.GetAuthenticationToken());
                // Info may be null for a camera with no panomorph record. Both properties then
                // default to "0".
                DataManager.SmartVideoProfiles.CameraPanomorphInformationDTO info = lensManager.GetCameraPanomorphInfo(camId);

                // IDs are formatted with invariant culture so the stored value text matches the
                // enum entry values built the same way below.
                bag.Add( "PanomorphLensType", info != null && info.LensTypeID != null ? info.LensTypeID.Value.ToString(
                    System.Globalization.NumberFormatInfo.InvariantInfo) : "0",
                    "Lens Type", "Type of panomorph lens", false, "0", true, "Panomorph");

                PropertyDef lensTypeProperty = bag.GetPropertyDef("PanomorphLensType");
                lensTypeProperty.Enumerable = true;
                // Enum list order is fixed: a blank entry, "None" mapped to "0", then one entry
                // per lens type.
                lensTypeProperty.EnumEntries.Add(new EnumEntry(string.Empty, string.Empty));
                lensTypeProperty.EnumEntries.Add(new EnumEntry("None", "0"));
                // Lens types are ordered by provider name.
                foreach( DataManager.SmartVideoProfiles.PanomorphLensTypeDTO dto in lensManager.GetLensTypes().OrderBy(
                    dto => dto.ProviderName ))
                {
                    // The display name joins provider and lens type unless they are equal. For
                    // example, provider "P" with type "T" gives "P T", while provider "P" with
                    // type "P" gives "P".
                    string dispName = dto.ProviderName != dto.LensType ? 
                        dto.ProviderName + " " + dto.LensType :
                        dto.ProviderName;
                    lensTypeProperty.EnumEntries.Add(new EnumEntry(dispName, dto.LensTypeID.ToString(
                        System.Globalization.NumberFormatInfo.InvariantInfo)));
                }

                // Same defaulting as the lens type: a missing record or null mounting ID yields
                // "0".
                bag.Add("PanomorphMountingType", info != null && info.MountingTypeID != null ? info.MountingTypeID.Value.ToString(
                    System.Globalization.NumberFormatInfo.InvariantInfo) : "0", "Camera Mounting", 
                                "Mounting type of panomorph lens", false, "0", true, "Panomorph");

                PropertyDef mountTypeProperty = bag.GetPropertyDef("PanomorphMountingType");
                mountTypeProperty.Enumerable = true;
                // Mounting entries follow the same pattern: blank, "Unknown" mapped to "0", then
                // every mounting type ordered by its name.
                mountTypeProperty.EnumEntries.Add(new EnumEntry(string.Empty, string.Empty));
                mountTypeProperty.EnumEntries.Add(new EnumEntry("Unknown", "0"));
                foreach (DataManager.SmartVideoProfiles.PanomorphMountingTypeDTO dto in lensManager.GetMountingTypes().OrderBy(
                    dto => dto.MountingType))
                {
                    mountTypeProperty.EnumEntries.Add(new EnumEntry(dto.MountingType, dto.MountingTypeID.ToString(
                        System.Globalization.NumberFormatInfo.InvariantInfo)));
                }
                
                // The recommended lens is copied only when the camera's video input properties
                // contain it.
                PropertyBag camCaps = GetCameraVideoInputProperties(camId, null);
                if (camCaps != null && camCaps.ContainsKey("ImmervisionRPLnumber"))
                {
                    PropertyEntry immerVisionLensType = camCaps.GetPropertyEntry("ImmervisionRPLnumber");
                    bag.Add("ImmervisionRPLnumber", immerVisionLensType.Value,
                            "Recommended ImmerVision Lens", "Recommended ImmerVision panomorph lens", true, string.Empty, 
                                        true, "Panomorph");
                }
            }
            catch (System.Exception ex)
            {
                m_logger.SystemLogger.Error(string.Format("Error querying Panomorph capabilities: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Adds live and playback media platform choices, each defaulting to "0". When the device
        /// service supplies its own defaults, they replace both the definition and the value.
        /// </summary>
        private void GetMediaPlatformProperties(ref Syravex.VideoSolutions.Collections.PropertyBag bag, int camId)
        {
            try
            {
                Video.Data.DataAccess.DataManager.SmartVideoProfiles.MediaPlatformDM mediaPlatformManager = 
                    new DataManager.SmartVideoProfiles.MediaPlatformDM(m_utilities.GetAuthenticationToken());
                DataManager.SmartVideoProfiles.CameraMediaPlatformInformationDTO info = 
                    mediaPlatformManager.GetCameraMediaPlatformInfo(camId);

                // Value is the stored platform ID as invariant text, or "0" when there is no
                // record or no ID.
                bag.Add("LiveMediaPlatform", info != null && info.LiveMediaPlatformID != null ? 
                                info.LiveMediaPlatformID.Value.ToString(
                    System.Globalization.NumberFormatInfo.InvariantInfo) : "0", "Live media platform", 
                                "Media platform to use with live view", false, "0", true, "Default Media Platform");

                bag.Add("PlaybackMediaPlatform", info != null && info.PlaybackMediaPlatformID != null ? 
                                info.PlaybackMediaPlatformID.Value.ToString(
                    System.Globalization.NumberFormatInfo.InvariantInfo) : "0", "Playback media platform", 
                                "Media platform to use with playback view", false, "0", true, "Default Media Platform");

                PropertyDef liveMediaPlatformProperty = bag.GetPropertyDef("LiveMediaPlatform");
                liveMediaPlatformProperty.Enumerable = true;
                // Both lists follow the same order: blank, "Inherit" mapped to "0", then every
                // platform in the order GetMediaPlatforms returns them.
                liveMediaPlatformProperty.EnumEntries.Add(new EnumEntry(string.Empty, string.Empty));
                liveMediaPlatformProperty.EnumEntries.Add(new EnumEntry("Inherit", "0"));
                foreach (DataManager.SmartVideoProfiles.MediaPlatformDTO dto in mediaPlatformManager.GetMediaPlatforms())
                {
                    liveMediaPlatformProperty.EnumEntries.Add(new EnumEntry(dto.MediaPlatformName, dto.MediaPlatformID.ToString(
                        System.Globalization.NumberFormatInfo.InvariantInfo)));
                }

                PropertyDef playbackMediaPlatformProperty = bag.GetPropertyDef("PlaybackMediaPlatform");
                playbackMediaPlatformProperty.Enumerable = true;
                playbackMediaPlatformProperty.EnumEntries.Add(new EnumEntry(string.Empty, string.Empty));
                playbackMediaPlatformProperty.EnumEntries.Add(new EnumEntry("Inherit", "0"));
                // GetMediaPlatforms is called a second time here to build the playback list.
                foreach (DataManager.SmartVideoProfiles.MediaPlatformDTO dto in mediaPlatformManager.GetMediaPlatforms())
                {
                    playbackMediaPlatformProperty.EnumEntries.Add(new EnumEntry(dto.MediaPlatformName, dto.MediaPlatformID.ToString(
                        System.Globalization.NumberFormatInfo.InvariantInfo)));
                }

                // bag.Profile is the recording encoder profile set by GetCamera. A camera without
                // a recording encoder skips the device override entirely.
                if( bag.Profile != null && !string.IsNullOrEmpty(bag.Profile.UniqueId) )
                {
                    IService deviceService = ServiceFactory.GetService(typeof(IService), bag.Profile) as IService;
                    if( deviceService != null )
                    {
                        PropertyBag deviceDefaults = deviceService.GetProperties(null);
                        bool bPatchedUnit = false;

                        // When the device declares its own value, both the property definition and
                        // the value are replaced, discarding the enum list built above.
                        if( deviceDefaults.ContainsKey("LiveMediaPlatform") )
                        {
                            m_logger.SystemLogger.Audit(string.Format("This model will use direct show for live view instead of media foundation as a result of bug in decoder: {0}", bag.Profile.FriendlyName));
                            PropertyEntry entry = bag.GetPropertyEntry("LiveMediaPlatform");
                            entry.PropertyDef = deviceDefaults.GetPropertyDef("LiveMediaPlatform");
                            entry.Value = deviceDefaults.GetPropertyEntry("LiveMediaPlatform").Value;
                            bPatchedUnit = true;
                        }

                        if (deviceDefaults.ContainsKey("PlaybackMediaPlatform"))
                        {
                            m_logger.SystemLogger.Audit(string.Format("This model will use direct show for playback view instead of media foundation as a result of bug in decoder: {0}", bag.Profile.FriendlyName));
                            PropertyEntry entry = bag.GetPropertyEntry("PlaybackMediaPlatform");
                            entry.PropertyDef = deviceDefaults.GetPropertyDef("PlaybackMediaPlatform");
                            entry.Value = deviceDefaults.GetPropertyEntry("PlaybackMediaPlatform").Value;
                            bPatchedUnit = true;
                        }

                        // SetMediaPlatformProperties is called only when at least one of the two
                        // entries was overridden.
                        if (bPatchedUnit)
                        {
                            SetMediaPlatformProperties(bag, camId);
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                m_logger.SystemLogger.Error(string.Format("Error querying Media Platform capabilities: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Copies up to five PTZ-related properties from the video input service. When protocol,
        /// address and serial port are all present, it adds the PTZ flag, the serial-port protocol
        /// choice and the friendly protocol lists.
        /// </summary>
        private void GetPtzProperties(Syravex.VideoSolutions.Collections.PropertyBag bag, CameraListDS.CameraListRow row, bool isVSIP, Profile videoInputProfile)
        {
            bool isPtz = false;

            // With no profile nothing is copied, so the three-key check below normally fails
            // unless earlier steps already added those keys.
            if (videoInputProfile != null)
            {
                IService videoInputService = ServiceFactory.GetService(typeof(IService), videoInputProfile) as IService;

                if (videoInputService != null)
                {
                    PropertyBag videoInputServicePropertyBag = videoInputService.GetProperties(null);

                    if (videoInputServicePropertyBag.Count > 0)
                    {
                        if (videoInputServicePropertyBag.ContainsKey(PropertyDefConst.CameraPtzProtocolName))
                        {
                            bag.Add(PropertyDefConst.CameraPtzProtocolName, videoInputServicePropertyBag[PropertyDefConst.CameraPtzProtocolName]);
                        }
                        if (videoInputServicePropertyBag.ContainsKey(PropertyDefConst.CameraPtzSerialPortId))
                        {
                            bag.Add(PropertyDefConst.CameraPtzSerialPortId, videoInputServicePropertyBag[PropertyDefConst.CameraPtzSerialPortId]);
                        }
                        if (videoInputServicePropertyBag.ContainsKey(PropertyDefConst.CameraPtzAddress))
                        {
                            bag.Add(PropertyDefConst.CameraPtzAddress, videoInputServicePropertyBag[PropertyDefConst.CameraPtzAddress]);
                        }
                        // The pass-through key is read later as a bool to choose which protocol
                        // list to load.
                        if (videoInputServicePropertyBag.ContainsKey(PtzPassThroughType.PtzOnTheEdge))
                        {
                            bag.Add(PtzPassThroughType.PtzOnTheEdge, videoInputServicePropertyBag[PtzPassThroughType.PtzOnTheEdge]);
                        }
                        if (videoInputServicePropertyBag.ContainsKey("CameraPtzAutoAssign"))
                        {
                            bag.Add("CameraPtzAutoAssign", videoInputServicePropertyBag["CameraPtzAutoAssign"], "CameraPtzAutoAssign", "CameraPtzAutoAssign", true, "", false);
                        }
                    }
                }
            }

            // All three keys must be present; missing any one of them skips the whole PTZ block.
            if (bag.ContainsKey(PropertyDefConst.CameraPtzProtocolName) && bag.ContainsKey(PropertyDefConst.CameraPtzAddress)
                && bag.ContainsKey(PropertyDefConst.CameraPtzSerialPortId))
            {
                // The PTZ flag comes from the camera row's pan-tilt column, not from the service.
                isPtz = row.pantiltflg;             // Not the authority - PTZProtocols is the authority
                bag.Add(PropertyNameConstants.PTZ, isPtz, "Pan tilt zoom camera", false);

                // Added with an empty value; its only choices are the two serial standards, each
                // using the same text as name and value.
                bag.Add(PropertyNameConstants.SerialPortProtocol, "", "Camera Serial Port Protocol", false);
                PropertyDef sPProt = bag.GetPropertyDef(PropertyNameConstants.SerialPortProtocol);
                sPProt.EnumEntries.Clear();
                sPProt.EnumEntries.Add(new EnumEntry("RS232", "RS232"));
                sPProt.EnumEntries.Add(new EnumEntry("RS422", "RS422"));

                // update the bag with the friendly PTZ protocol name
                string friendlyPtzProtocolName = FindVMProtocolName(bag[PropertyDefConst.CameraPtzProtocolName].ToString());
                // The raw protocol value is replaced only when a friendly name is found. Otherwise
                // it keeps the service's text.
                if (friendlyPtzProtocolName != null)
                    bag[PropertyDefConst.CameraPtzProtocolName] = friendlyPtzProtocolName;

                // update the PTZProtocol property so that its enumEntries have the friendly protocol names
                PropertyDef protocolDef = bag.GetPropertyDef(PropertyDefConst.CameraPtzProtocolName);
                // "On the fly" means the top-level bag has no CapabilityGuid entry.
                bool onTheFly = !bag.ContainsKey(PropertyDefConst.CapabilityGuid);
                bool isPassThrough = false;
                if (bag.ContainsKey(PtzPassThroughType.PtzOnTheEdge))
                {
                    // This cast throws if the stored value is not a bool. The exception then
                    // reaches GetCamera's catch.
                    isPassThrough = (bool)bag[PtzPassThroughType.PtzOnTheEdge];
                }
                ArrayList protocols = FindVMProtocols(onTheFly, isPassThrough, isVSIP);
                // A null result leaves the service's own enum entries on the protocol definition.
                if (protocols != null)
                    protocolDef.EnumEntries = protocols;

                PropertyDef paramDef = bag.GetPropertyDef(PropertyDefConst.CameraPtzAddress);
                PropertyDef serialPortDef = bag.GetPropertyDef(PropertyDefConst.CameraPtzSerialPortId);
                // The PTZ flag becomes read-only only when all three source definitions exist and
                // are read-only.
                if ((protocolDef != null && protocolDef.ReadOnly) &&
                    (paramDef != null && paramDef.ReadOnly) &&
                    (serialPortDef != null && serialPortDef.ReadOnly))
                {   // when both hide the address and serial port and the protocol is inaccessible
                    PropertyDef ptz = bag.GetPropertyDef(PropertyNameConstants.PTZ);
                    ptz.ReadOnly = true;        // read-only; show is read-only
                }
            }
        }

        /// <summary>
        /// Adds the ESM existence flag and, when ESM exists, the use flags and retention values
        /// taken from either the global settings row or the camera row.
        /// </summary>
        private void GetESMRetentionProperties(Syravex.VideoSolutions.Collections.PropertyBag bag, CameraListDS.CameraListRow row, CameraListDS cameraDS)
        {
            //If Esm Global Settings exists, use the values there, else use camera-specific settings
            Video.Data.DataAccess.GlobalSettings global = new Video.Data.DataAccess.GlobalSettings(m_utilities.GetAuthenticationToken());
            // Global settings are fetched even when ESM turns out not to exist.
            EsmGlobalSettingsDS esmGlobalSettings = global.GetEsmGlobalSettings();

            Video.Data.DataAccess.Esm esm = new Syravex.Video.Data.DataAccess.Esm(m_utilities.GetAuthenticationToken());

            if (esm.DoesEsmExist())
            {
                int minRetentionInHrs = 0;
                int maxRetentionInHrs = 0;

                bool useMinRetention = true; bool useMaxRetention = true;

                // Marks ESM as present before the retention entries below are added.
                bag.Add(PropertyNameConstants.ESMExists, true, "Does ESM exist", true);

                bool isEsmGlobal = false;
                CameraListDS.CameraListRow tempRow = null;

                // Only the first global settings row is read, and the code expects that row to
                // exist.
                EsmGlobalSettingsDS.EsmGlobalSettingsRow esmRow = (EsmGlobalSettingsDS.EsmGlobalSettingsRow)esmGlobalSettings.EsmGlobalSettings.Rows[0];

                // isEsmGlobal becomes true if any row has both min and max null, and tempRow ends
                // as the last row. GetCamera only calls this with at least one row, so tempRow is
                // set.
                foreach (CameraListDS.CameraListRow camRow in cameraDS.CameraList)
                {
                    tempRow = camRow;
                    if (camRow.IsMinEsmRetentionHoursNull() && camRow.IsMaxEsmRetentionHoursNull())
                    {
                        isEsmGlobal = true;
                    }
                }
                bag.Add(PropertyNameConstants.UseGlobalEsmSettings, isEsmGlobal, "Use Global ESM settings", false);

                if (isEsmGlobal)
                {
                    // A null global value turns the matching "use" flag off and leaves the value
                    // at 0.
                    if (esmRow.IsMinEsmRetentionHoursNull())
                    {
                        useMinRetention = false;
                    }
                    else
                    {
                        minRetentionInHrs = esmRow.MinEsmRetentionHours;
                        // Integer division turns hours into whole days, dropping the remainder.
                        // For example, 168 gives 7, 50 gives 2 and 23 gives 0.
                        minRetentionInHrs /= 24;
                    }
                    // Both the flag and the number are stored as text. bool.ToString gives "True"
                    // or "False".
                    bag.Add(PropertyNameConstants.UseEsmMinRetention, useMinRetention.ToString(), "Use ESM Minimum Retention Hours", false);
                    bag.Add(PropertyNameConstants.MinEsmRetention, minRetentionInHrs.ToString(), "ESM Minimum Retention", false);

                    if (esmRow.IsMaxEsmRetentionHoursNull())
                    {
                        useMaxRetention = false;
                    }
                    else
                    {
                        maxRetentionInHrs = esmRow.MaxEsmRetentionHours;
                        maxRetentionInHrs /= 24;
                    }
                    bag.Add(PropertyNameConstants.UseEsmMaxRetention, useMaxRetention.ToString(), "Use ESM Maximum Retention Hours", false);
                    bag.Add(PropertyNameConstants.MaxEsmRetention, maxRetentionInHrs.ToString(), "ESM Maximum Retention", false);
                }
                else
                {
                    // Camera-specific branch: values come from the last camera row, with the same
                    // null handling and hours-to-days division as the global branch.
                    if (tempRow.IsMinEsmRetentionHoursNull())
                    {
                        useMinRetention = false;
                    }
                    else
                    {
                        minRetentionInHrs = tempRow.MinEsmRetentionHours;
                        // Same truncation as above; for example, 36 hours becomes 1.
                        minRetentionInHrs /= 24;
                    }
                    bag.Add(PropertyNameConstants.UseEsmMinRetention, useMinRetention.ToString(), "Use ESM Minimum Retention Hours", false);
                    bag.Add(PropertyNameConstants.MinEsmRetention, minRetentionInHrs.ToString(), "ESM Minimum Retention", false);

                    if (tempRow.IsMaxEsmRetentionHoursNull())
                    {
                        useMaxRetention = false;
                    }
                    else
                    {
                        maxRetentionInHrs = tempRow.MaxEsmRetentionHours;
                        maxRetentionInHrs /= 24;
                    }
                    bag.Add(PropertyNameConstants.UseEsmMaxRetention, useMaxRetention.ToString(), "Use ESM Maximum Retention Hours", false);
                    bag.Add(PropertyNameConstants.MaxEsmRetention, maxRetentionInHrs.ToString(), "ESM Maximum Retention", false);
                }
            }
            else
            {
                // Without ESM only the false flag is added; no retention entries appear in the
                // bag.
                bag.Add(PropertyNameConstants.ESMExists, false, "Does ESM exist", true);
            }
        }
    }
}
