/*
 * Builds the service-layer metadata for one discovered device by querying the device SDK, checking
 * the result and giving the device and its sub-services display names and unique ids.
 * FillDeviceMetaData converts the caller's discovery info to SDK form, asks the SDK generator for
 * device metadata, adds audio-analytics and information-security data, and rejects results with an
 * empty discovery id or a bad MAC address. For devices already in the database, found by IP
 * address, it syncs the stored certification level. It then converts the metadata back and fills
 * names and ids for the device and each service type. The metadata object is changed in place
 * throughout, and the caller's ref identifier is set only once validation passes.
 */
using System;
using System.Linq;
using System.Text;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.ServiceSDK.Adaptors.Helpers;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.Logging;
using Syravex.Vms.ServiceSDK.Common.SdkMetaData;
using DeviceCertificationLevels = Syravex.Video.Data.DataAccess.DeviceCertificationLevels;

namespace Syravex.VideoSolutions.ServiceSDK.Adaptors
{
    public partial class NextivaServiceGenerator : BaseNextivaService, INextivaGenerator
    {
        #region IServiceGenerator methods

        /// <summary>
        /// Returns null when no SDK generator is available or an exception is caught. Recoverable
        /// failures return a metadata object built from discoveryInfo that carries a
        /// DiscoveryError. The ref identifier receives the validated discovery id only on the paths
        /// that get past the id and MAC checks.
        /// </summary>
        public Enterprise.Services.Common.DeviceMetaData FillDeviceMetaData(Enterprise.Services.Common.DiscoveryInfo discoveryInfo, ref Guid deviceUniqueIdentifier)
        {
            if (discoveryInfo == null)
            {
                throw new ArgumentNullException("discoveryInfo");
            }

            // Reset first so every early return leaves the caller with Guid.Empty rather than a
            // stale value.
            deviceUniqueIdentifier = Guid.Empty;
            try
            {
                // Without an SDK generator the method returns null instead of an error-tagged
                // metadata object, so callers must handle both shapes of failure.
                if (GetBaseSdkClass(false) == null)
                {
                    m_ADLogger.SystemLogger.Error(string.Format("No SDK Generator for {0} to FillDeviceMetaData for device {1}", AdaptorName, discoveryInfo.LogIdentifier));
                    return null;
                }

                // The ping test runs only when the generator supports pinging. An unreachable
                // device returns DeviceNotReachable without any SDK metadata query.
                if (SdkDeviceGenerator.CanPingDevices && !SdkDeviceGenerator.CanCommunicateWithDevice(discoveryInfo.IPAddress))
                {
                    Logger.LogInfo(AdaptorName, () => string.Format("FillDeviceMetaData: device not reachable via ping - {0}", discoveryInfo.LogIdentifier));
                    return new Enterprise.Services.Common.DeviceMetaData(discoveryInfo)
                    {
                        DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.DeviceNotReachable
                    };
                }

                m_ADLogger.SystemLogger.Info(() => string.Format("{0} attempting to convert DiscoveryInfo for FillDeviceMetaData for device {1}", AdaptorName, discoveryInfo.LogIdentifier));
                // The SDK copy is changed later (Model, DiscoveryUniqueId) before the capability
                // queries and the final conversion use it.
                var sdkDiscoveryInfo = ConvertBetweenSdkMetaDataAndMetaDataHelpers.ConvertDiscoveryInfoToSdkDiscoveryInfo(discoveryInfo);
                Logger.LogInfo(AdaptorName, () => "calling GetSdkDeviceMetaData for " + discoveryInfo.LogIdentifier);
                Guid discoveryUniqueId;
                SdkMetaData.SdkDeviceMetaData sdkMetaData;
                // One call yields three results: the status, the device's discovery id and the SDK
                // metadata.
                var status = SdkDeviceGenerator.GetSdkDeviceMetaData(sdkDiscoveryInfo, m_videoStandard, out discoveryUniqueId, out sdkMetaData);
                // SuccessWithWarnings passes this gate like Success, and the warning is applied to
                // the result near the end. Any other status, or null metadata, is mapped through
                // ConvertError.
                if ((status != SdkStatusEnum.Success && status != SdkStatusEnum.SuccessWithWarnings) || sdkMetaData == null)
                {
                    Logger.LogWarning(AdaptorName, () => "FillDeviceMetaData: attempt failed to get device metadata for " + discoveryInfo.LogIdentifier);
                    return new Enterprise.Services.Common.DeviceMetaData(discoveryInfo) { DiscoveryError = ConvertError(status) };
                }

                Logger.LogInfo(AdaptorName, () => "GetSdkDeviceMetaData succeed for " + discoveryInfo.LogIdentifier + " fill services data");

                if (sdkMetaData != null && sdkMetaData.Device != null)
                {
                    // Copies the model the device reported so the additional-capability queries
                    // below receive it.
                    sdkDiscoveryInfo.Model = sdkMetaData.Device.Model;
                }
                // Both capability queries may replace sdkMetaData through the ref argument. Their
                // failures are only logged, and the method returns Success either way.
                GetMetaDataForAdditionalCapabilities(sdkDiscoveryInfo, ref sdkMetaData);

                // Checked again because the ref call above can hand back a different metadata
                // object.
                if (sdkMetaData == null)
                {
                    Logger.LogWarning(AdaptorName, () => "FillDeviceMetaData: attempt failed to get device metadata for " + discoveryInfo.LogIdentifier);
                    return new Enterprise.Services.Common.DeviceMetaData(discoveryInfo) { DiscoveryError = ConvertError(status) };
                }

                // An empty discovery id gives DiscoveredWithErrors when the SDK already reported
                // warnings, and gives InvalidDeviceData with a logged error otherwise.
                if (discoveryUniqueId.Equals(Guid.Empty))
                {
                    if (status != SdkStatusEnum.SuccessWithWarnings)
                    {
                        Logger.LogError(AdaptorName, () => "FillDeviceMetaData: invalid discovery unique identifier - " + discoveryInfo.LogIdentifier);
                    }
                    return new Enterprise.Services.Common.DeviceMetaData(discoveryInfo)
                    {
                        DiscoveryError = status == SdkStatusEnum.SuccessWithWarnings ? Enterprise.Services.Common.DiscoveryErrorEnum.DiscoveredWithErrors : Enterprise.Services.Common.DiscoveryErrorEnum.InvalidDeviceData
                    };
                }

                // Same warning-dependent outcome as the id check: a missing or malformed MAC stops
                // discovery, because unique ids are later derived from the MAC.
                if (string.IsNullOrEmpty(sdkMetaData.Device.MacAddress) || !Constants.IsValidMacAddress(sdkMetaData.Device.MacAddress))
                {
                    if (status != SdkStatusEnum.SuccessWithWarnings)
                    {
                        Logger.LogError(AdaptorName, () => "FillDeviceMetaData: invalid mac address - " + discoveryInfo.LogIdentifier);
                    }
                    return new Enterprise.Services.Common.DeviceMetaData(discoveryInfo)
                    {
                        DiscoveryError = status == SdkStatusEnum.SuccessWithWarnings ? Enterprise.Services.Common.DiscoveryErrorEnum.DiscoveredWithErrors : Enterprise.Services.Common.DiscoveryErrorEnum.InvalidDeviceData
                    };
                }
                // Reached only after both the id and the MAC checks, so the caller never receives
                // an id for data that was rejected.
                deviceUniqueIdentifier = discoveryUniqueId;

                // Existing ids are kept. The discovered id fills in only when the SDK copy has
                // none.
                if (sdkDiscoveryInfo.DiscoveryUniqueId.Equals(Guid.Empty))
                {
                    sdkDiscoveryInfo.DiscoveryUniqueId = discoveryUniqueId;
                }

                // The caller's own discoveryInfo object is changed here, in the same way, when its
                // id is empty.
                if (discoveryInfo.DiscoveryUniqueID == Guid.Empty)
                {
                    discoveryInfo.DiscoveryUniqueID = deviceUniqueIdentifier;
                }

                // Looking the device up by IP address decides whether it is new. That choice
                // controls the certification sync, the GUID reuse in FillDeviceData and the
                // isNewDevice flag passed to the fill and finalize steps.
                var devices = new Devices(Security.GetAuthenticationToken());
                var device = devices.GetDeviceLightByIPAddress(sdkDiscoveryInfo.IpAddress);
                var isNewDevice = device == null;

                if (!isNewDevice)
                {
                    // Runs only for devices that already exist in the database.
                    UpgradeDiscoveryUniqueIdFromPreviousVersion(deviceUniqueIdentifier, discoveryInfo, sdkMetaData, device);
                    // ConvertCertificationLevel throws on levels it does not map, and the catch
                    // block below then makes this method return null.
                    var convertedCertificationLevel = ConvertCertificationLevel(sdkMetaData.Device.DeviceCertificationLevel);
                    // The database is written only when the level differs. The local copy is
                    // updated only after a successful write, so the log shows the stored value.
                    if (device.CertificationLevel != convertedCertificationLevel)
                    {
                        var success = devices.SetDeviceCertificationLevel(device.ID, convertedCertificationLevel);
                        if (success)
                        {
                            device.CertificationLevel = convertedCertificationLevel;
                            Logger.LogInfo(AdaptorName, () => "Successfully updated device certification level in DB for " + discoveryInfo.LogIdentifier + " to " + device.CertificationLevel);
                        }
                        else
                        {
                            Logger.LogWarning(AdaptorName, () => "Failed at updating device certification level in DB for " + discoveryInfo.LogIdentifier);
                        }
                    }
                }

                var inputs = sdkMetaData.GetVideoInputs();
                // Only a device with exactly one video input, whose PTZ does not abstract a serial
                // port, gets the pass-through auto-configure parameters. Devices with several
                // inputs never get them.
                if (inputs != null && inputs.Count == 1 && inputs[0].PtzData != null && !inputs[0].PtzData.IsAbstractingSerialPort)
                {
                    sdkMetaData.Device.AddParameter(PropertiesConstants.Ptz.AutoConfigure, true);
                    sdkMetaData.Device.AddParameter(PropertiesConstants.Ptz.AutoConfigureProtocol, PropertiesConstants.Ptz.ProtocolValue.PassThrough);
                }


                // Converts to service-layer metadata tagged with this generator's id. The naming
                // and id filling below works on this converted object.
                var deviceMetaData = ConvertBetweenSdkMetaDataAndMetaDataHelpers.ConvertSdkDeviceMetaDataToDeviceMetaData(AdaptorGeneratorId, sdkMetaData);
                // The replacement flag comes from the caller's discoveryInfo. FillDeviceData reads
                // it to decide whether to rebuild the device UniqueId from the MAC.
                deviceMetaData.Device.DeviceDiscoveryInfo.IsForDeviceReplacement = discoveryInfo.IsForDeviceReplacement;
                if (deviceMetaData.DiscoveryError == Enterprise.Services.Common.DiscoveryErrorEnum.None)
                {
                    // The stored GUID is looked up by the discovery id's string form. When none
                    // comes back, FillDeviceData falls back to a MAC-derived id and logs a
                    // warning.
                    var configuredGuid = devices.GetDeviceGUID(deviceUniqueIdentifier.ToString());
                    FillServicesInformation(deviceMetaData, device == null, configuredGuid);
                }

                // Runs whatever DiscoveryError is set, unlike the fill and finalize steps around
                // it.
                UpgradeFrom6_3(deviceMetaData, AdaptorName, this);

                if (deviceMetaData.DiscoveryError == Enterprise.Services.Common.DiscoveryErrorEnum.None)
                {
                    // Skipped when an error was set here or in FillServicesInformation, for
                    // example InternalMetadataError.
                    FinalizeFillDeviceMetaData(deviceMetaData, device == null);
                }

                // Applied last, so a device whose SDK query returned warnings still gets names and
                // ids filled but is reported as DiscoveredWithErrors.
                if (status == SdkStatusEnum.SuccessWithWarnings)
                {
                    deviceMetaData.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.DiscoveredWithErrors;
                }

                if (deviceMetaData.DiscoveryError == Enterprise.Services.Common.DiscoveryErrorEnum.None)
                {
                    Logger.LogInfo(AdaptorName, () => "successfully completed FillDeviceMetaData for " + discoveryInfo.LogIdentifier);
                }
                else
                {
                    Logger.LogInfo(AdaptorName, () => "DiscoveryError for " + discoveryInfo.LogIdentifier);
                }
                return deviceMetaData;
            }
            catch (Exception e)
            {
                // A ref parameter cannot be captured by a lambda, so its value is copied to a
                // local. It is the empty GUID if the failure happened before the identifier was
                // assigned.
                var identifier = deviceUniqueIdentifier.ToString();
                Logger.LogError(AdaptorName, () => "General error during FillDeviceMetaData for " + identifier + " " + e);
                // The exception is published before null is returned, so the caller receives no
                // metadata object at all.
                Diagnostics.ExceptionHandling.ExceptionManager.PublishNow(e);
                return null;
            }
        }

        /// <summary>
        /// Each query may replace sdkMetaData through the ref argument, and the second query sees
        /// any change the first one made. A non-Success status is logged as a warning and not
        /// passed on, so the method returns Success in every case.
        /// </summary>
        private SdkStatusEnum GetMetaDataForAdditionalCapabilities(SdkDiscoveryInfo discoveryInfo, ref SdkDeviceMetaData sdkMetaData)
        {
            var status = SdkDeviceGenerator.GetSdkAudioAnalyticsMetaData(discoveryInfo, ref sdkMetaData);
            if (status != SdkStatusEnum.Success)
            {
                Logger.LogWarning(AdaptorName, () => string.Format("GetSdkGetAudioAnalyticsMetaData for device {0} failed with {1}", discoveryInfo.IpAddress, status));
            }

            status = SdkDeviceGenerator.GetSdkInformationSecurityMetaData(discoveryInfo, ref sdkMetaData);
            if (status != SdkStatusEnum.Success)
            {
                Logger.LogWarning(AdaptorName, () => string.Format("GetSdkInformationSecurityMetaData for device {0} failed with {1}", discoveryInfo.IpAddress, status));
            }

            return SdkStatusEnum.Success;
        }

        /// <summary>
        /// Maps the three SDK certification levels one to one onto the data-layer enum. Any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        public static DeviceCertificationLevels ConvertCertificationLevel(SdkMetaData.DeviceCertificationLevel level)
        {
            switch (level)
            {
                case SdkMetaData.DeviceCertificationLevel.CertifiedBySyravex:
                    return DeviceCertificationLevels.CertifiedBySyravex;

                case SdkMetaData.DeviceCertificationLevel.VerificationFailed:
                    return DeviceCertificationLevels.VerificationFailed;

                case SdkMetaData.DeviceCertificationLevel.CommunityCode:
                    return DeviceCertificationLevels.CommunityCode;

                default:
                    throw new ArgumentOutOfRangeException("level");
            }
        }

        /// <summary>
        /// Returns false for any pair of inputs, so no change in custom discovery info is ever
        /// reported.
        /// </summary>
        public bool CustomDiscoveryInfoChanged(Enterprise.Services.Common.DiscoveryInfo oldInfo, Enterprise.Services.Common.DiscoveryInfo newInfo)
        {
            return false;
        }

        /// <summary>
        /// FillDeviceData must run first because it sets the device FriendlyName and UniqueId,
        /// which every later step builds child names and ids from. A failing step sets
        /// InternalMetadataError but does not stop the steps after it.
        /// </summary>
        private void FillServicesInformation(Enterprise.Services.Common.DeviceMetaData device, bool isNewDevice, Guid? configuredDeviceGUID, bool ignoreExistingFriendlyName = false)
        {
            if (!FillDeviceData(device,
                                isNewDevice,
                                configuredDeviceGUID,
                                ignoreExistingFriendlyName))
            {
                device.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.InternalMetadataError;
            }
            // True when the device UniqueId equals the id derived from its MAC. That holds
            // whenever FillDeviceData took a MAC branch (new device, replacement flag set, or no
            // configured GUID). The MAC falls back to the discovery info's MAC when the device has
            // none. The value is passed on as each fill method's isNewGuidNaming.
            var isForDeviceReplacement = device.Device.UniqueId == Constants.ConvertGuidToString(Constants.CreateDeviceUniqueIdFromMacAddress(device.Device.MacAddress ?? device.Device.DeviceDiscoveryInfo.MacAddress));

            if (!FillVideoInputData(device,
                                    isNewDevice, isForDeviceReplacement,
                                    device.Device.UniqueId,
                                    ignoreExistingFriendlyName))
            {
                device.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.InternalMetadataError;
            }

            if (!FillAudioInputData(device,
                                    isNewDevice, isForDeviceReplacement,
                                    device.Device.UniqueId,
                                    ignoreExistingFriendlyName))
            {
                device.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.InternalMetadataError;
            }

            if (!FillInputDryContactData(device,
                                         isNewDevice, isForDeviceReplacement,
                                         device.Device.UniqueId,
                                         ignoreExistingFriendlyName))
            {
                device.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.InternalMetadataError;
            }

            if (!FillOutputRelayData(device,
                                     isNewDevice, isForDeviceReplacement,
                                     device.Device.UniqueId,
                                     ignoreExistingFriendlyName))
            {
                device.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.InternalMetadataError;
            }

            if (!FillSerialPortData(device,
                                    isNewDevice, isForDeviceReplacement,
                                    device.Device.UniqueId,
                                    ignoreExistingFriendlyName))
            {
                device.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.InternalMetadataError;
            }

            if (!FillInformationSecurityData(device,
                                             isNewDevice, isForDeviceReplacement,
                                             device.Device.UniqueId,
                                             ignoreExistingFriendlyName))
            {
                device.DiscoveryError = Enterprise.Services.Common.DiscoveryErrorEnum.InternalMetadataError;
            }
        }

        /// <summary>
        /// Builds the device display name and picks its UniqueId. It returns true in every case.
        /// </summary>
        private bool FillDeviceData(Enterprise.Services.Common.DeviceMetaData metaData, bool isNewDevice, Guid? configuredDeviceGUID, bool ignoreExistingFriendlyName)
        {
            Logger.LogDebug(AdaptorName, () => string.Format("FillDeviceData: {0}. IgnoreExistingFriendlyName: {1}", metaData.Device.FriendlyName, ignoreExistingFriendlyName));

            // The name is rebuilt only when it is empty or the caller asks to ignore it, and only
            // when a model is known. With no model the name is left as it is, possibly empty.
            if (string.IsNullOrEmpty(metaData.Device.FriendlyName) || ignoreExistingFriendlyName)
            {
                if (!string.IsNullOrEmpty(metaData.Device.Model))
                {
                    if (metaData.Device.Model.Contains(AdaptorName)
                        || !string.IsNullOrEmpty(metaData.Device.Brand))
                    {
                        var friendlyName = new StringBuilder();
                        if (!string.IsNullOrEmpty(metaData.Device.Brand))
                        {
                            friendlyName.Append(metaData.Device.Brand);
                            friendlyName.Append(" ");
                        }

                        if (!string.IsNullOrEmpty(metaData.Device.FriendlyName) && !ignoreExistingFriendlyName)
                        {
                            friendlyName.Append(string.Format("{0} ({1}) ({2})", metaData.Device.Model, metaData.Device.FriendlyName,
                                                              metaData.Device.DeviceDiscoveryInfo.IPAddress));
                            metaData.Device.FriendlyName = friendlyName.ToString();
                        }
                        else
                        {
                            friendlyName.Append(string.Format("{0} ({1})", metaData.Device.Model,
                                                              metaData.Device.DeviceDiscoveryInfo.IPAddress));
                            metaData.Device.FriendlyName = friendlyName.ToString();
                        }
                    }
                    else if (!string.IsNullOrEmpty(metaData.Device.FriendlyName) && !ignoreExistingFriendlyName)
                    {
                        metaData.Device.FriendlyName = string.Format("{0} {1} ({2}) ({3})", AdaptorName, metaData.Device.Model, metaData.Device.FriendlyName,
                                  metaData.Device.DeviceDiscoveryInfo.IPAddress);
                    }
                    else
                    {
                        metaData.Device.FriendlyName = string.Format("{0} {1} ({2})", AdaptorName, metaData.Device.Model, metaData.Device.DeviceDiscoveryInfo.IPAddress);
                    }
                }
            }

            // A new or replacement device gets a MAC-derived UniqueId. An existing device keeps
            // its stored GUID when one is configured, so its services stay linked to the same
            // identity.
            if (isNewDevice || metaData.Device.DeviceDiscoveryInfo.IsForDeviceReplacement)
            {
                metaData.Device.UniqueId = Constants.ConvertGuidToString(Constants.CreateDeviceUniqueIdFromMacAddress(metaData.Device.MacAddress));
            }
            else if (!configuredDeviceGUID.HasValue)
            {
                Logger.LogWarning(AdaptorName, () => "No configured device GUID for existing device: " + metaData.Device.FriendlyName);
                // Falls back to the MAC-derived id so the device still gets a UniqueId, at the
                // risk of differing from what was stored before.
                metaData.Device.UniqueId = Constants.ConvertGuidToString(Constants.CreateDeviceUniqueIdFromMacAddress(metaData.Device.MacAddress));
            }
            else
            {
                metaData.Device.UniqueId = Constants.ConvertGuidToString((Guid)configuredDeviceGUID);
            }

            Logger.LogDebug(AdaptorName, () => string.Format("FillDeviceData: New metadata for {0}", metaData.Device.FriendlyName));
            return true;
        }

        private bool FillVideoInputData(Enterprise.Services.Common.DeviceMetaData metaData, bool isNewDevice, bool isNewGuidNaming, string existingDeviceGuid, bool ignoreExistingFriendlyName)
        {
            var videoInputs = metaData.GetVideoInputs();

            int inputNumber = 0;
            foreach (var viInput in videoInputs)
            {
                inputNumber++;

                // A name the device reported is kept in parentheses, unless the caller asks to
                // ignore existing names.
                if (!string.IsNullOrEmpty(viInput.FriendlyName) && !ignoreExistingFriendlyName)
                {
                    viInput.FriendlyName = string.Format("Video Input #{0} ({1}) on {2}", inputNumber, viInput.FriendlyName, metaData.Device.FriendlyName);
                }
                else
                {
                    viInput.FriendlyName = "Video Input #" + inputNumber + " on " + metaData.Device.FriendlyName;
                }

                // The input id must be set before its children are processed, because every child
                // id below is derived from viInput.UniqueId.
                SetServiceUniqueId(isNewDevice,
                                   existingDeviceGuid,
                                   isNewGuidNaming,
                                   NextivaServiceTypes.VideoInput,
                                   viInput,
                                   inputNumber);

                // Called after SetServiceUniqueId so it receives this input's final unique id.
                CleanUpUnnecessaryProfiles(AdaptorName, viInput.UniqueId);

                var videoEncoders = viInput.GetVideoEncoders();
                // Encoder numbering restarts at 1 for each input. Each encoder id gets both its
                // encoder number and the input number, so encoder #1 on input 1 and on input 2 get
                // different ids.
                int encoderNumber = 0;
                foreach (var viEncoder in videoEncoders)
                {
                    encoderNumber++;

                    if (!string.IsNullOrEmpty(viEncoder.FriendlyName) && !ignoreExistingFriendlyName)
                    {
                        viEncoder.FriendlyName = string.Format("Video Encoder #{0} ({1}) on {2}", encoderNumber, viEncoder.FriendlyName, viInput.FriendlyName);
                    }
                    else
                    {
                        viEncoder.FriendlyName = "Video Encoder #" + encoderNumber + " on " + viInput.FriendlyName;
                    }

                    SetServiceUniqueId(isNewDevice,
                                       viInput.UniqueId,
                                       isNewGuidNaming,
                                       NextivaServiceTypes.VideoEncoder,
                                       viEncoder,
                                       encoderNumber,
                                       inputNumber);
                }

                // PTZ, motion detection and tampering occur at most once per input and are always
                // numbered #1. Each passes only the input number to SetServiceUniqueId.
                if (viInput.PtzData != null)
                {
                    if (!string.IsNullOrEmpty(viInput.PtzData.FriendlyName) && !ignoreExistingFriendlyName)
                    {
                        viInput.PtzData.FriendlyName = string.Format("PTZ #1 ({0}) on {1}", viInput.PtzData.FriendlyName, viInput.FriendlyName);
                    }
                    else
                    {
                        viInput.PtzData.FriendlyName = "PTZ #1 on " + viInput.FriendlyName;
                    }

                    SetServiceUniqueId(isNewDevice,
                                       viInput.UniqueId,
                                       isNewGuidNaming,
                                       NextivaServiceTypes.Ptz,
                                       viInput.PtzData,
                                       inputNumber);
                }

                if (viInput.MotionDetection != null)
                {
                    if (!string.IsNullOrEmpty(viInput.MotionDetection.FriendlyName) && !ignoreExistingFriendlyName)
                    {
                        viInput.MotionDetection.FriendlyName = string.Format("MotionDetection #1 ({0}) on {1}", viInput.MotionDetection.FriendlyName, viInput.FriendlyName);
                    }
                    else
                    {
                        viInput.MotionDetection.FriendlyName = "MotionDetection #1 on " + viInput.FriendlyName;
                    }

                    SetServiceUniqueId(isNewDevice,
                                       viInput.UniqueId,
                                       isNewGuidNaming,
                                       NextivaServiceTypes.MotionDetection,
                                       viInput.MotionDetection,
                                       inputNumber);
                }

                if (viInput.CameraTampering != null)
                {
                    if (!string.IsNullOrEmpty(viInput.CameraTampering.FriendlyName) && !ignoreExistingFriendlyName)
                    {
                        viInput.CameraTampering.FriendlyName = string.Format("CameraTampering #1 ({0}) on {1}", viInput.CameraTampering.FriendlyName, viInput.FriendlyName);
                    }
                    else
                    {
                        viInput.CameraTampering.FriendlyName = "CameraTampering #1 on " + viInput.FriendlyName;
                    }

                    SetServiceUniqueId(isNewDevice,
                                       viInput.UniqueId,
                                       isNewGuidNaming,
                                       NextivaServiceTypes.CameraTampering,
                                       viInput.CameraTampering,
                                       inputNumber);
                }

                if (viInput.EdgeStorage != null)
                {
                    if (!string.IsNullOrEmpty(viInput.EdgeStorage.FriendlyName) && !ignoreExistingFriendlyName)
                    {
                        viInput.EdgeStorage.FriendlyName = string.Format("EdgeStorage #1 ({0}) on {1}", viInput.EdgeStorage.FriendlyName, viInput.FriendlyName);
                    }
                    else
                    {
                        viInput.EdgeStorage.FriendlyName = "EdgeStorage #1 on " + viInput.FriendlyName;
                    }

                    // Edge storage passes a fixed index of 1 plus the input number, following the
                    // same argument shape as the encoders.
                    SetServiceUniqueId(isNewDevice,
                                       viInput.UniqueId,
                                       isNewGuidNaming,
                                       NextivaServiceTypes.EdgeStorage,
                                       viInput.EdgeStorage,
                                       1, inputNumber);
                }

                if (viInput.CameraAnalytics != null)
                {
                    if (!string.IsNullOrEmpty(viInput.CameraAnalytics.FriendlyName) && !ignoreExistingFriendlyName)
                    {
                        viInput.CameraAnalytics.FriendlyName = string.Format("Analytics #1 ({0}) on {1}", viInput.CameraAnalytics.FriendlyName, viInput.FriendlyName);
                    }
                    else
                    {
                        viInput.CameraAnalytics.FriendlyName = "Analytics #1 on " + viInput.FriendlyName;
                    }

                    // Analytics uses the same fixed index of 1 plus the input number as edge
                    // storage.
                    SetServiceUniqueId(isNewDevice,
                                       viInput.UniqueId,
                                       isNewGuidNaming,
                                       NextivaServiceTypes.CameraAnalytics,
                                       viInput.CameraAnalytics,
                                       1, inputNumber);
                }
            }

            return true;
        }

        #endregion IServiceGenerator methods
    }
}
