using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;


namespace Syravex.VideoSolutions.ControlCenter.Core
{


    /// <summary>
    /// Stateless apart from its static option-list caches, the logger and the VideoQualityManager
    /// instance. Every catalog lookup indexes Models[cam.Model].Flavors[cam.Flavor] directly, so a
    /// camera whose model or flavor is missing from the catalog makes most methods throw.
    /// </summary>
    public static class CameraVideoInfoExtension
    {
        #region Public Methods

        /// <summary>
        /// Applies a profile to a camera modifying CameraVideoInfo as needed
        /// Only values that exist in the profile will be changed
        /// </summary>
        /// <param name="cam"></param>
        /// <param name="prof"></param>
        public static void ApplyCameraProfile(this CameraVideoInfo cam, CameraProfile prof)
        {
            // A null camera is ignored without error, and nothing is written anywhere.
            if (cam != null)
            {
                // The profile reference is stored even when it is null. A null profile therefore
                // clears the camera's link to a profile and leaves every other setting untouched.
                cam.CameraProfile = prof;

                // Clone to avoid any innocent but unexpected side-effects.
                Dictionary<int, RecordingInfo> recordingData = cam.RecordingInfo.Clone();

                // recordingData is the snapshot cloned just above, taken before anything changes.
                // The recording section replaces cam.RecordingInfo with a fresh dictionary, so
                // this snapshot is the only place it can still find a schedule's existing
                // continuous and event streams to reuse.
                if (prof != null)
                {
                    #region Input Settings

                    if (prof.InputSettings != null)
                    {
                        // SetCaptureMode resets every existing stream to the new mode's defaults
                        // through SetDefaultAllStreamValues. It therefore has to run before the
                        // live and recording values below are applied; moved later, it would wipe
                        // them.
                        if (prof.InputSettings.CaptureMode != null) //Applying a camera profile sets Capture Mode, if defined, ignoring reseting requirements
                        {
                            cam.SetCaptureMode(new CaptureModeInfo { Id = prof.InputSettings.CaptureMode.Id });
                        }
                        // The four input values are copied as they are, including a null. A
                        // profile that leaves one unset therefore clears the camera's value
                        // instead of keeping it.
                        cam.VideoInputValues.Brightness = prof.InputSettings.Brightness;
                        cam.VideoInputValues.Contrast = prof.InputSettings.Contrast;
                        cam.VideoInputValues.Hue = prof.InputSettings.Hue;
                        cam.VideoInputValues.Saturation = prof.InputSettings.Saturation;
                    }

                    #endregion Input Settings

                    #region Recording Settings

                    // When the profile does not cover live settings, the live stream and
                    // LiveSameAs are left exactly as they were.
                    if (prof.ProfileLiveSettings)
                    {
                        if (prof.LiveStreamInfo != null)
                        {
                            // A profile with its own live stream always makes live separate from
                            // recording.
                            cam.LiveSameAs = false;
                            if (cam.LiveStreamInfo == null) // If converting from LiveSameAs = true, create default live stream
                            {
                                // A new live stream needs an encoder before its defaults can be
                                // filled. The private SetDefaultStreamValues reads Encoder.Index
                                // and returns early when that encoder is not in the capture mode,
                                // so ChooseDefaultLiveEncoder must run first.
                                cam.LiveStreamInfo = new StreamInfo();
                                cam.ChooseDefaultLiveEncoder();
                                cam.SetDefaultLiveStreamValues();
                            }

                            // Compression, resolution and frame rate are applied in this order
                            // because SetCompression may reset resolution and frame rate, and
                            // SetResolution may reset frame rate. A later call therefore wins over
                            // the reset done by an earlier one.
                            StreamConfiguration prof_config = prof.LiveStreamInfo.ConfiguredValues;

                            // The arguments true, false, -1 address the live stream, so schedule
                            // id and continuity are ignored. SetCompression returns false without
                            // changing anything when the live stream already uses this
                            // compression.
                            if (prof_config.CompressionMode != null)
                            {
                                // Change compression to the profile selection, set all other live settings to defaults for that compression. 
                                // Do not consider recording settings that normally should match at 
                                cam.SetCompression(new CompressionModeInfo 
                                    { 
                                        Id = prof_config.CompressionMode.Id 
                                    }, true, false, -1);
                            }

                            // SetResolution does not check the id against the compression. It
                            // expects the id to be a key of the encoder's map for the current
                            // compression, since it reads that entry's frame-rate list right away.
                            if (prof_config.Resolution != null)
                            {
                                cam.SetResolution(new ResolutionInfo
                                    {
                                        Id = prof_config.Resolution.Id
                                    }, true, false, -1);
                            }

                            // SetFrameRate stores the value without checking it against the frame
                            // rates the resolution offers.
                            if (prof_config.FrameRate.HasValue)
                            {
                                cam.SetFrameRate(new FrameRateInfo
                                    {
                                        FrameRate = prof_config.FrameRate.Value
                                    }, true, false, -1);
                            }

                            // Quality and both quantizers follow the profile exactly: a missing
                            // profile value clears the camera's value to null.
                            if (prof_config.CompressionQuality.HasValue)
                            {
                                cam.LiveStreamInfo.ConfiguredValues.CompressionQuality = prof_config.CompressionQuality.Value;
                            }
                            else
                            {
                                cam.LiveStreamInfo.ConfiguredValues.CompressionQuality = null;
                            }

                            // Unlike quality, a missing key frame interval in the profile leaves
                            // the camera's current value in place. The same holds for bit-rate
                            // control just below.
                            if (prof_config.KeyFrameInterval.HasValue)
                            {
                                cam.LiveStreamInfo.ConfiguredValues.KeyFrameInterval = prof_config.KeyFrameInterval.Value;
                            }

                            if (prof_config.CompressionQuantizerMin.HasValue)
                            {
                                cam.LiveStreamInfo.ConfiguredValues.CompressionQuantizerMin = prof_config.CompressionQuantizerMin.Value;
                            }
                            else
                            {
                                cam.LiveStreamInfo.ConfiguredValues.CompressionQuantizerMin = null;
                            }

                            if (prof_config.CompressionQuantizerMax.HasValue)
                            {
                                cam.LiveStreamInfo.ConfiguredValues.CompressionQuantizerMax = prof_config.CompressionQuantizerMax.Value;
                            }
                            else
                            {
                                cam.LiveStreamInfo.ConfiguredValues.CompressionQuantizerMax = null;
                            }

                            if (prof_config.BitRateControl != null)
                            {
                                cam.LiveStreamInfo.ConfiguredValues.BitRateControl = prof_config.BitRateControl;
                            }

                            // BitRate is always copied. A null here means "automatic": BitRate()
                            // then reports the value calculated from compression, resolution and
                            // frame rate.
                            cam.LiveStreamInfo.ConfiguredValues.BitRate = prof_config.BitRate;

                            // The video profile is attached last because SetDefaultStreamValues
                            // clears VideoProfile. Applying it before the defaults were set would
                            // lose it.
                            if (prof.LiveStreamInfo.VideoProfile != null)
                            {
                                cam.SetVideoProfile(true, false, -1, prof.LiveStreamInfo.VideoProfile);
                            }
                        }
                        else
                        {
                            // A live-enabled profile with no live stream means live follows
                            // recording, so the camera's separate live stream is dropped.
                            cam.LiveSameAs = true;
                            cam.LiveStreamInfo = null;
                        }
                    }
                    // Recording settings are touched only when the profile covers them. Otherwise
                    // schedules and recorded streams stay as they are.
                    if (prof.ProfileRecordingSettings)
                    {
                        // A profile that covers recording but lists no schedules, or a null list,
                        // falls to the else branch and clears every recording schedule on the
                        // camera.
                        if (prof.RecordingInfo != null && prof.RecordingInfo.Count > 0)
                        {
                            // The dictionary is replaced outright, so schedules the camera had but
                            // the profile does not list are removed.
                            cam.RecordingInfo = new Dictionary<int,RecordingInfo>();
                            foreach (KeyValuePair<int, RecordingInfo> kvp in prof.RecordingInfo)
                            {
                                // Clone into a new object to make sure this profile object is not the same object as the camera's object. 
                                // Otherwise any changes to this profile will magically change the camera settings without you even asking.
                                // This is especially a bad thing if you have to decide to cancel the profile application because the user
                                // refused to apply allowable changes to the camera due to conflicting settings.

                                int scheduleId = kvp.Key;
                                RecordingInfo profileRecordingInfo = kvp.Value;
                                // The new Schedule carries only the id and a null second argument.
                                // Its Id is what FindFirstOtherRecordedStream and
                                // SetDefaultStreamValues match on, so it must equal the dictionary
                                // key.
                                cam.RecordingInfo[scheduleId] = new RecordingInfo();
                                cam.RecordingInfo[scheduleId].Schedule = new Schedule(scheduleId, null);
                                // Only Behaviour is cloned. The other per-schedule values are
                                // plain assignments of the profile's values.
                                cam.RecordingInfo[scheduleId].Behaviour = profileRecordingInfo.Behaviour.Clone();
                                cam.RecordingInfo[scheduleId].FlagEvent = profileRecordingInfo.FlagEvent;
                                cam.RecordingInfo[scheduleId].FlagAnalytics = profileRecordingInfo.FlagAnalytics;
                                cam.RecordingInfo[scheduleId].IsAudio = profileRecordingInfo.IsAudio;
                                cam.RecordingInfo[scheduleId].Pre = profileRecordingInfo.Pre;
                                cam.RecordingInfo[scheduleId].Post = profileRecordingInfo.Post;
                                cam.RecordingInfo[scheduleId].UseAlternateQualityForMotion = profileRecordingInfo.UseAlternateQualityForMotion;
                                cam.RecordingInfo[scheduleId].ESM = profileRecordingInfo.ESM;

                                // A continuous stream is created or kept only when the profile
                                // defines configured values for it. Otherwise the new
                                // RecordingInfo has no continuous stream.
                                if (profileRecordingInfo.ContinuousVideoSettings != null && profileRecordingInfo.ContinuousVideoSettings.ConfiguredValues != null)
                                {
                                    // If the camera already had a continuous stream for this
                                    // schedule, that stream object from the snapshot is reused.
                                    // Its encoder and current values are then the starting point
                                    // that the profile values are applied over.
                                    if (recordingData.ContainsKey(scheduleId) &&
                                        recordingData[scheduleId].ContinuousVideoSettings != null)
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings = recordingData[scheduleId].ContinuousVideoSettings;
                                    }
                                    else
                                    {
                                        // For a new stream, CopyEncoderFromOtherRecordedStream
                                        // puts it on the same encoder as another recorded stream,
                                        // or on the default recorded encoder when there is none.
                                        // SetDefaultStreamValues then fills it from that encoder.
                                        // Because null is passed as the other compression, the
                                        // encoder's default compression is used.
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings = new StreamInfo();
                                        cam.CopyEncoderFromOtherRecordedStream(true, scheduleId);
                                        cam.SetDefaultStreamValues(true, scheduleId, null);
                                    }

                                    StreamConfiguration prof_config = profileRecordingInfo.ContinuousVideoSettings.ConfiguredValues;

                                    if (prof_config.CompressionMode != null)
                                    {
                                        // Change compression to the profile selection, set all other live settings to defaults for that compression. 
                                        // Do not consider recording settings that normally should match at 
                                        cam.SetCompression(new CompressionModeInfo { Id = prof_config.CompressionMode.Id }, false, true, scheduleId);
                                    }

                                    if (prof_config.Resolution != null)
                                    {
                                        cam.SetResolution(new ResolutionInfo { Id = prof_config.Resolution.Id }, false, true, scheduleId);
                                    }

                                    if (prof_config.FrameRate.HasValue)
                                    {
                                        cam.SetFrameRate(new FrameRateInfo { FrameRate = prof_config.FrameRate.Value }, false, true, scheduleId);
                                    }

                                    if (prof_config.CompressionQuality.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.CompressionQuality = prof_config.CompressionQuality.Value;
                                    }
                                    else
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.CompressionQuality = null;
                                    }

                                    if (prof_config.KeyFrameInterval.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.KeyFrameInterval = prof_config.KeyFrameInterval.Value;
                                    }

                                    if (prof_config.CompressionQuantizerMin.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.CompressionQuantizerMin = prof_config.CompressionQuantizerMin.Value;
                                    }
                                    else
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.CompressionQuantizerMin = null;
                                    }

                                    if (prof_config.CompressionQuantizerMax.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.CompressionQuantizerMax = prof_config.CompressionQuantizerMax.Value;
                                    }
                                    else
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.CompressionQuantizerMax = null;
                                    }

                                    if (prof_config.BitRateControl != null)
                                    {
                                        cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.BitRateControl = prof_config.BitRateControl;
                                    }

                                    cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.BitRate = prof_config.BitRate;

                                    if (profileRecordingInfo.ContinuousVideoSettings.VideoProfile != null)
                                    {
                                        cam.SetVideoProfile(false, true, scheduleId, profileRecordingInfo.ContinuousVideoSettings.VideoProfile);
                                    }
                                }
                                // The event stream follows the same steps as the continuous stream
                                // above, with isContinuous false, reusing the snapshot's event
                                // stream when one exists.
                                if (profileRecordingInfo.EventVideoSettings != null && profileRecordingInfo.EventVideoSettings.ConfiguredValues != null)
                                {
                                    if (recordingData.ContainsKey(scheduleId) &&
                                        recordingData[scheduleId].EventVideoSettings != null)
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings = recordingData[scheduleId].EventVideoSettings;
                                    }
                                    else
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings = new StreamInfo();
                                        // When a continuous stream for this schedule already
                                        // exists, FindFirstOtherRecordedStream can return it. The
                                        // event stream then lands on the same encoder as its
                                        // sibling.
                                        cam.CopyEncoderFromOtherRecordedStream(false, scheduleId);
                                        cam.SetDefaultStreamValues(false, scheduleId, null);
                                    }

                                    StreamConfiguration prof_config = profileRecordingInfo.EventVideoSettings.ConfiguredValues;

                                    if (prof_config.CompressionMode != null)
                                    {
                                        // Change compression to the profile selection, set all other live settings to defaults for that compression. 
                                        // Do not consider recording settings that normally should match at 
                                        cam.SetCompression(new CompressionModeInfo { Id = prof_config.CompressionMode.Id }, false, false, scheduleId);
                                    }

                                    if (prof_config.Resolution != null)
                                    {
                                        cam.SetResolution(new ResolutionInfo { Id = prof_config.Resolution.Id }, false, false, scheduleId);
                                    }

                                    if (prof_config.FrameRate.HasValue)
                                    {
                                        cam.SetFrameRate(new FrameRateInfo { FrameRate = prof_config.FrameRate.Value }, false, false, scheduleId);
                                    }

                                    if (prof_config.CompressionQuality.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.CompressionQuality = prof_config.CompressionQuality.Value;
                                    }
                                    else
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.CompressionQuality = null;
                                    }

                                    if (prof_config.KeyFrameInterval.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.KeyFrameInterval = prof_config.KeyFrameInterval.Value;
                                    }

                                    if (prof_config.CompressionQuantizerMin.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.CompressionQuantizerMin = prof_config.CompressionQuantizerMin.Value;
                                    }
                                    else
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.CompressionQuantizerMin = null;
                                    }

                                    if (prof_config.CompressionQuantizerMax.HasValue)
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.CompressionQuantizerMax = prof_config.CompressionQuantizerMax.Value;
                                    }
                                    else
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.CompressionQuantizerMax = null;
                                    }

                                    if (prof_config.BitRateControl != null)
                                    {
                                        cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.BitRateControl = prof_config.BitRateControl;
                                    }

                                    cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.BitRate = prof_config.BitRate;

                                    if (profileRecordingInfo.EventVideoSettings.VideoProfile != null)
                                    {
                                        cam.SetVideoProfile(false, false, scheduleId, profileRecordingInfo.EventVideoSettings.VideoProfile);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Clear out all recording settings 
                            cam.RecordingInfo = new Dictionary<int, RecordingInfo>();
                        }
                    }

                    #endregion Recording Settings
                }
            }
        }

        /// <summary>
        /// Validates existing camera settings.
        /// 
        /// Returns a VideoSettingTypes value that represents the issue, e.g. VideoSettingTypes.Brightness. Or returns 
        /// VideoSettingTypes.All if there are no issues.
        /// </summary>
        /// <param name="cam"></param>
        /// <param name="cameraProfile"></param>
        public static VideoSettingTypes IsCameraProfileCompatible(this CameraVideoInfo cam, CameraProfile cameraProfile)
        {

            // -1 means no recorded encoder has been fixed yet. The recording loop sets it from the
            // first recorded stream that resolves an encoder, and the live check then avoids that
            // encoder.
            int recordingEncoderId = -1;

            ModelInfo prof_modelInfo = null;
            FlavorInfo prof_flavorInfo = null;

            // The sample model and flavor are looked up only when both ids are set. If either
            // lookup throws, for example because of a missing dictionary key, the catch returns
            // All, so the profile is reported compatible without any further check.
            if (cameraProfile.SampleModelInfoID.HasValue && cameraProfile.SampleFlavorInfoID.HasValue)
            {
                try
                {
                    prof_modelInfo = Models[cameraProfile.SampleModelInfoID.Value];
                    prof_flavorInfo = prof_modelInfo.Flavors[cameraProfile.SampleFlavorInfoID.Value];
                }
                catch
                {
                    return VideoSettingTypes.All;
                }
            }

            // The camera's own model and flavor are read outside any try. A camera missing from
            // the catalog throws to the caller.
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];

            // The capture mode used for checking is the first one listed for the camera's video
            // input, or the flavor default when the input lists none. The camera's current capture
            // mode is not used. Example: input 0 lists modes [4, 2] gives mode 4.
            int captureModeId = flavorInfo.DefaultCaptureMode;
            if (flavorInfo.CapturesModesPerInput.ContainsKey(cam.VideoInputIndex) &&
                flavorInfo.CapturesModesPerInput[cam.VideoInputIndex] != null &&
                flavorInfo.CapturesModesPerInput[cam.VideoInputIndex].Count > 0)
            {
                captureModeId = flavorInfo.CapturesModesPerInput[cam.VideoInputIndex][0];
            }
            CaptureModeInfo captureMode = flavorInfo.CaptureModes[captureModeId];

            // compatibleFlavor is true only when a sample flavor was found.
            // notEqualFlavorsSpecialCase is true when that sample flavor belongs to a different
            // model or flavor than the camera, which turns on the range-equality checks further
            // down.
            bool compatibleFlavor = prof_flavorInfo != null;
            bool notEqualFlavorsSpecialCase = false;
            if (compatibleFlavor)
            {
                if (cam.Model == cameraProfile.SampleModelInfoID.Value &&
                    cam.Flavor == cameraProfile.SampleFlavorInfoID.Value)
                {
                    notEqualFlavorsSpecialCase = false;
                }
                else
                {
                    notEqualFlavorsSpecialCase = true;
                }
            }

            #region Input Settings

            if (cameraProfile.InputSettings != null)
            {
                // A profile capture mode is rejected in two cases: the camera's input lists its
                // own modes and this one is not among them, or the flavor does not define the mode
                // at all. When accepted, it replaces the capture mode used for all stream checks
                // below.
                if (cameraProfile.InputSettings.CaptureMode != null)
                {
                    // Check to make sure the camera's input/flavor supports that capture mode
                    if (flavorInfo.CapturesModesPerInput.ContainsKey(cam.VideoInputIndex) &&
                        flavorInfo.CapturesModesPerInput[cam.VideoInputIndex] != null &&
                        flavorInfo.CapturesModesPerInput[cam.VideoInputIndex].Count > 0 &&
                        !flavorInfo.CapturesModesPerInput[cam.VideoInputIndex].Contains(cameraProfile.InputSettings.CaptureMode.Id))
                    {
                        return VideoSettingTypes.CaptureMode;
                    }
                    // Get CaptureModeInfo that will be used for next validation steps
                    if (flavorInfo.CaptureModes.ContainsKey(cameraProfile.InputSettings.CaptureMode.Id))
                    {
                        captureMode = flavorInfo.CaptureModes[cameraProfile.InputSettings.CaptureMode.Id];
                    }
                    else
                    {
                        return VideoSettingTypes.CaptureMode;
                    }
                }

                // Presence must match on both sides: the flavor defines a range exactly when the
                // profile sets a value. Example: the flavor has no Brightness range (null) and the
                // profile sets 50, giving true != false, which reports Brightness. Both present,
                // or both absent, passes.
                if ((null == flavorInfo.Brightness) != (!cameraProfile.InputSettings.Brightness.HasValue))
                {
                    //If one does already not exist there is a conflict
                    return VideoSettingTypes.Brightness;
                }

                if ((null == flavorInfo.Contrast) != (!cameraProfile.InputSettings.Contrast.HasValue))
                {
                    //If one does already not exist there is a conflict
                    return VideoSettingTypes.Contrast;
                }

                if ((null == flavorInfo.Hue) != (!cameraProfile.InputSettings.Hue.HasValue))
                {
                    //If one does already not exist there is a conflict
                    return VideoSettingTypes.Hue;
                }

                if ((null == flavorInfo.Saturation) != (!cameraProfile.InputSettings.Saturation.HasValue))
                {
                    //If one does already not exist there is a conflict
                    return VideoSettingTypes.Saturation;
                }

                // This runs only when the profile was built on a different flavor. A value chosen
                // against the sample flavor's range is accepted only when both flavors have
                // identical Min and Max. Example: camera 0..255 against sample 0..100 reports the
                // setting.
                if (compatibleFlavor)
                {
                    if (notEqualFlavorsSpecialCase)
                    {
                        if (flavorInfo.Brightness != null &&
                            prof_flavorInfo.Brightness != null)
                        {
                            if (flavorInfo.Brightness.Min != prof_flavorInfo.Brightness.Min)
                            {
                                return VideoSettingTypes.Brightness;
                            }

                            if (flavorInfo.Brightness.Max != prof_flavorInfo.Brightness.Max)
                            {
                                return VideoSettingTypes.Brightness;
                            }
                        }

                        if (flavorInfo.Contrast != null &&
                            prof_flavorInfo.Contrast != null)
                        {
                            if (flavorInfo.Contrast.Min != prof_flavorInfo.Contrast.Min)
                            {
                                return VideoSettingTypes.Contrast;
                            }

                            if (flavorInfo.Contrast.Max != prof_flavorInfo.Contrast.Max)
                            {
                                return VideoSettingTypes.Contrast;
                            }
                        }

                        if (flavorInfo.Hue != null &&
                            prof_flavorInfo.Hue != null)
                        {
                            if (flavorInfo.Hue.Min != prof_flavorInfo.Hue.Min)
                            {
                                return VideoSettingTypes.Hue;
                            }

                            if (flavorInfo.Hue.Max != prof_flavorInfo.Hue.Max)
                            {
                                return VideoSettingTypes.Hue;
                            }
                        }

                        if (flavorInfo.Saturation != null &&
                            prof_flavorInfo.Saturation != null)
                        {
                            if (flavorInfo.Saturation.Min != prof_flavorInfo.Saturation.Min)
                            {
                                return VideoSettingTypes.Saturation;
                            }

                            if (flavorInfo.Saturation.Max != prof_flavorInfo.Saturation.Max)
                            {
                                return VideoSettingTypes.Saturation;
                            }
                        }
                    }
                }
            }

            #endregion Input Settings

            #region Recording Settings

            // The recording streams are validated first so that their encoder is known before the
            // live stream is checked.
            recordingEncoderId = -1;
            if (cameraProfile.ProfileRecordingSettings && cameraProfile.RecordingInfo != null)
            {
                // Each scheduled recording in the profile is checked twice, once for its
                // continuous stream and once for its event stream. A null profile stream passes
                // straight through as All.
                foreach (KeyValuePair<int, RecordingInfo> kvp in cameraProfile.RecordingInfo)
                {
                    int scheduleId = kvp.Key;
                    int recordingEncoderIdOut;
                    StreamInfo profileRecordingContinuousStream = kvp.Value.ContinuousVideoSettings;

                    // The camera may have no stream for this schedule. In that case the validator
                    // falls back to the encoder's default compression and resolution instead of
                    // the camera's current ones.
                    StreamInfo camRecordingContinuousStream = cam.FindStream(false, true, scheduleId);
                    VideoSettingTypes videoSettingType = ValidateCameraProfileStream(profileRecordingContinuousStream, camRecordingContinuousStream, captureMode, flavorInfo, prof_flavorInfo, false, out recordingEncoderIdOut, recordingEncoderId);
                    // Only the first recorded stream that resolves an encoder fixes
                    // recordingEncoderId. Later streams still report their own encoder, but it is
                    // not stored.
                    if (VideoSettingTypes.All != videoSettingType)
                    {
                        return videoSettingType;
                    }
                    else if ((-1) != recordingEncoderIdOut && (-1) == recordingEncoderId)
                    {
                        // Choose a recorded encoder for this recording if it does not exist already. This is needed
                        // so that other recorded streams don't choose the same encoder unintentionally.
                        recordingEncoderId = recordingEncoderIdOut;
                    }

                    StreamInfo profileRecordingEventStream = kvp.Value.EventVideoSettings;
                    StreamInfo camRecordingEventStream = cam.FindStream(false, false, scheduleId);
                    // The event stream is validated with the same recordingEncoderId as the
                    // continuous one, so both resolve their compression under the same encoder
                    // constraint.
                    videoSettingType = ValidateCameraProfileStream(profileRecordingEventStream, camRecordingEventStream, captureMode, flavorInfo, prof_flavorInfo, false, out recordingEncoderIdOut, recordingEncoderId);
                    if (VideoSettingTypes.All != videoSettingType)
                    {
                        return videoSettingType;
                    }
                    else if ((-1) != recordingEncoderIdOut && (-1) == recordingEncoderId)
                    {
                        // Choose a recorded encoder for this recording if it does not exist already. This is needed
                        // so that other recorded streams don't choose the same encoder unintentionally.
                        recordingEncoderId = recordingEncoderIdOut;
                    }
                }
            }

            #endregion Recording Settings

            #region Live Settings

            // The live stream is validated last. Its compression search skips the encoder chosen
            // by the recording streams above.
            if (cameraProfile.ProfileLiveSettings)
            {
                if (cameraProfile.LiveStreamInfo != null)
                {
                    // A separate live stream needs its own encoder, so a capture mode with fewer
                    // than two encoders cannot take a profile that sets a separate live stream.
                    if (captureMode.Encoders.Count < 2)
                    {
                        return VideoSettingTypes.LiveSameAs;
                    }

                    if (cameraProfile.LiveStreamInfo != null)
                    {
                        // The live stream is compared against the camera's current live stream,
                        // which is null when live currently follows recording. Resolution and
                        // compression then come from the encoder defaults.
                        VideoSettingTypes videoSettingType = ValidateCameraProfileStream(cameraProfile.LiveStreamInfo, cam.LiveStreamInfo, captureMode, flavorInfo, prof_flavorInfo, true, out recordingEncoderId, recordingEncoderId);
                        if (VideoSettingTypes.All != videoSettingType)
                        {
                            return videoSettingType;
                        }
                    }
                }
            }

            #endregion Live Settings

            // All here means the input, recording and live checks all passed, or that the profile
            // touched none of them.
            return VideoSettingTypes.All;
        }

        /// <summary>
        /// Checks one profile stream against the flavor and capture mode and returns the first
        /// conflicting setting, or All. A null profile stream, or one without configured values,
        /// passes. For recorded streams, recordingEncoderIdOut reports the encoder whose
        /// compressions were used; it stays -1 for live streams.
        /// </summary>
        private static VideoSettingTypes ValidateCameraProfileStream(StreamInfo cameraProfileInfo, StreamInfo camInfo, CaptureModeInfo captureMode, FlavorInfo flavor, FlavorInfo camProfileFlavor, bool isLive, out int recordingEncoderIdOut, int recordingEncoderId)
        {
            recordingEncoderIdOut = -1;
            if (cameraProfileInfo != null)
            {
                // Any exception inside the checks, such as a compression id with no entry in
                // flavor.CompressionDefinitions, is logged and reported as CameraProfile instead
                // of being thrown.
                try
                {
                    StreamConfiguration prof_config = cameraProfileInfo.ConfiguredValues;
                    StreamConfiguration config = null;
                    if (camInfo != null)
                    {
                        config = camInfo.ConfiguredValues;
                    }
                    if (prof_config != null)
                    {
                        # region Resolve where the Compression should be found

                        int compressionModeId = -1;
                        CompressionInfo compression = null;
                        // The starting encoder is the capture mode's preferred live or preferred
                        // recorded encoder, depending on the stream kind.
                        int recordingEncoderDefault = isLive ? captureMode.PreferredLiveEncoder : captureMode.PreferredRecordedEncoder;
                        EncoderInfo defaultEncoderInfo = captureMode.Encoders[recordingEncoderDefault];
                        int compressionEncoder = (-1);
                        EncoderInfo compressionEncoderInfo = null;

                        // The compression id is taken from the profile first, then from the
                        // camera's stream, and finally from the preferred encoder's default
                        // compression.
                        if (prof_config.CompressionMode != null)
                        {
                            compressionModeId = prof_config.CompressionMode.Id;
                        }
                        else if (config != null && config.CompressionMode != null)
                        {
                            compressionModeId = config.CompressionMode.Id;
                        }
                        else
                        {
                            compressionModeId = defaultEncoderInfo.DefaultCompression;
                        }

                        // A negative id, for example an encoder default of -1, means no
                        // compression could be resolved.
                        if (compressionModeId < 0)
                        {
                            return VideoSettingTypes.CompressionMode;
                        }

                        // We have a valid compressionModeId, now we need to find the encoder that supports it:
                        // 1. In the device's preferred encoder
                        // 2. Any other encoder
                        if (defaultEncoderInfo.Compressions.ContainsKey(compressionModeId))
                        {
                            // The preferred encoder wins whenever it supports the compression,
                            // even for a live stream that would share it with recording.
                            compressionEncoder = recordingEncoderDefault;
                        }
                        else
                        {
                            // The fallback takes the first encoder in dictionary order that
                            // supports the compression. For a live stream, the encoder already
                            // chosen for recording is skipped. For recorded streams every encoder
                            // is eligible.
                            foreach (KeyValuePair<int, EncoderInfo> keyValuePair in captureMode.Encoders)
                            {
                                if (!isLive || (keyValuePair.Key != recordingEncoderId)) //Live stream must follow one of the existing recording streams.  
                                { //Check whether this is already checked in recording, as compression can only be chosen for entire series of Recording and Live streams
                                    if (keyValuePair.Value.Compressions.ContainsKey(compressionModeId))
                                    {
                                        compressionEncoder = keyValuePair.Key;
                                        break;
                                    }
                                }
                            }
                        }

                        if (compressionEncoder == (-1)) //don't try to continue if something isn't there
                        {
                            return VideoSettingTypes.CompressionMode;
                        }

                        // Resolution and frame-rate lists are read from the encoder that actually
                        // carries the compression, which may differ from the preferred one.
                        compressionEncoderInfo = captureMode.Encoders[compressionEncoder]; //Needed to check for resolution and others

                        compression = compressionEncoderInfo.Compressions[compressionModeId];
                        
                        // A recorded stream reports this encoder back to the caller, which keeps
                        // the first such value for the live check.
                        if (!isLive) //Live stream algorithm must use put Live on the same encoder as the recorded compression
                        {
                            //The encoder to apply the compression must be the same for all of the recorded streams
                            recordingEncoderIdOut = compressionEncoder;
                        }
                        
                        #endregion Resolve where the Compression should be found

                        #region Resolve where the Resolution should be found

                        // Only a resolution set by the profile is checked against the compression.
                        // A resolution taken from the camera or from the encoder default is used
                        // as it is.
                        int resolutionId = -1;

                        //Look for the resolution
                        //1. Profile
                        //2. Current Camera Values
                        //3. Default
                        if (prof_config.Resolution != null)
                        {
                            resolutionId = prof_config.Resolution.Id;
                            //Compression already checked at this point: must have this resolution, otherwise the resolution is incompatible
                            if (!compression.ResolutionFrameRates.ContainsKey(prof_config.Resolution.Id))
                            {
                                return VideoSettingTypes.Resolution;
                            }
                        }
                        else
                        {
                            if (config != null && config.Resolution != null)
                            {
                                resolutionId = config.Resolution.Id;
                            }
                            else
                            {
                                resolutionId = compressionEncoderInfo.DefaultResolution;
                            }
                        }

                        #endregion Resolve where the Resolution should be found

                        #region Resolve where the Framerate should be found

                        //Look for the framerate
                        //1. Profile
                        //Get Compression-specific Framerates
                        if (prof_config.FrameRate != null)
                        {
                            // Frame rates are matched with exact float equality against the list
                            // for the resolved resolution. Example: the profile sets 15 and the
                            // list is {7.5, 15, 30}, so it matches. When the resolution is not a
                            // key of the compression's map, any profile frame rate is reported.
                            bool match = false;
                            if (compression.ResolutionFrameRates.ContainsKey(resolutionId))
                            {
                                foreach (float supportedFrameRate in compression.ResolutionFrameRates[resolutionId])
                                {
                                    if (prof_config.FrameRate.Value == supportedFrameRate)
                                    {
                                        match = true;
                                        break;
                                    }
                                }
                            }

                            if (!match)
                            {
                                return VideoSettingTypes.FrameRate;
                            }
                        }

                        #endregion Resolve where the Framerate should be found

                        #region CompressionQuantizerMin
                        // Each advanced setting follows the same rule. If the profile sets it, the
                        // flavor must define a range, the value must lie within Min..Max, and a
                        // sample flavor that defines a range must have the same Min and Max. If
                        // the profile leaves it unset, the flavor must not define it. Example:
                        // range 10..51 with profile 5 reports CompressionQuantizerMin.
                        if (prof_config.CompressionQuantizerMin != null)
                        {
                            if (flavor.CompressionDefinitions[compressionModeId].CompressionQuality != null &&
                                flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMin != null)
                            {
                                var flavorCompressionQuantizerMinRangeType = flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMin;
                                if (prof_config.CompressionQuantizerMin.Value < flavorCompressionQuantizerMinRangeType.Min ||
                                    prof_config.CompressionQuantizerMin.Value > flavorCompressionQuantizerMinRangeType.Max)
                                {
                                    // We are playing a little bit fast-and-loose. When editing a camera, if a setting is not defined, it is set to the flavor's default value.
                                    // When verifying the camera we have to check against the flavor's default value because we don't keep track of whether it is defined or not.
                                    // We'll check for no matches, then check agains the flavor's default value.
                                    return VideoSettingTypes.CompressionQuantizerMin;
                                }
                                // The sample-flavor comparison runs only when a sample flavor was
                                // found and defines this range. The flavors must agree on both
                                // bounds, not only on the value.
                                if (null != camProfileFlavor && null != camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality && null != camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMin &&
                                    (camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMin.Min != flavorCompressionQuantizerMinRangeType.Min ||
                                     camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMin.Max != flavorCompressionQuantizerMinRangeType.Max))
                                {
                                    return VideoSettingTypes.CompressionQuantizerMin;
                                }
                            }
                            else
                            {
                                return VideoSettingTypes.CompressionQuantizerMin;
                            }
                        }
                        else
                        {
                            // An unset profile value fails whenever the flavor defines the range,
                            // as the comment above describes.
                            if (flavor.CompressionDefinitions[compressionModeId].CompressionQuality != null &&
                                flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMin != null)
                            {
                                return VideoSettingTypes.CompressionQuantizerMin;
                            }
                        }
                        #endregion CompressionQuantizerMin

                        #region CompressionQuantizerMax
                        // Same rule as the quantizer minimum, applied to the quantizer maximum
                        // range.
                        if (prof_config.CompressionQuantizerMax != null)
                        {
                            if (flavor.CompressionDefinitions[compressionModeId].CompressionQuality != null &&
                                flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMax != null)
                            {
                                var flavorCompressionQuantizerMaxRangeType = flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMax;
                                if (prof_config.CompressionQuantizerMax.Value < flavorCompressionQuantizerMaxRangeType.Min ||
                                    prof_config.CompressionQuantizerMax.Value > flavorCompressionQuantizerMaxRangeType.Max)
                                {
                                    // We are playing a little bit fast-and-loose. When editing a camera, if a setting is not defined, it is set to the flavor's default value.
                                    // When verifying the camera we have to check against the flavor's default value because we don't keep track of whether it is defined or not.
                                    // We'll check for no matches, then check agains the flavor's default value.
                                    return VideoSettingTypes.CompressionQuantizerMax;
                                }
                                if (null != camProfileFlavor && null != camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality && null != camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMax &&
                                    (camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMax.Min != flavorCompressionQuantizerMaxRangeType.Min ||
                                     camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMax.Max != flavorCompressionQuantizerMaxRangeType.Max))
                                {
                                    return VideoSettingTypes.CompressionQuantizerMax;
                                }
                            }
                            else
                            {
                                return VideoSettingTypes.CompressionQuantizerMax;
                            }
                        }
                        else
                        {
                            if (flavor.CompressionDefinitions[compressionModeId].CompressionQuality != null &&
                                flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuantizerMax != null)
                            {
                                return VideoSettingTypes.CompressionQuantizerMax;
                            }
                        }
                        #endregion CompressionQuantizerMax

                        #region CompressionQuality
                        // Same rule as the quantizers. The flavor's bounds are first put in order,
                        // so a range stored high-to-low works too. Example: Min 100 and Max 0 give
                        // the accepted span 0..100.
                        if (prof_config.CompressionQuality != null)
                        {
                            if (flavor.CompressionDefinitions[compressionModeId].CompressionQuality != null &&
                                flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuality != null)
                            {
                                var flavorCompressionQualityRangeType = flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuality;
                                double minQuality = Math.Min(flavorCompressionQualityRangeType.Min, flavorCompressionQualityRangeType.Max);
                                double maxQuality = Math.Max(flavorCompressionQualityRangeType.Min, flavorCompressionQualityRangeType.Max);
                                if (prof_config.CompressionQuality.Value < minQuality ||
                                    prof_config.CompressionQuality.Value > maxQuality)
                                {
                                    // We are playing a little bit fast-and-loose. When editing a camera, if a setting is not defined, it is set to the flavor's default value.
                                    // When verifying the camera we have to check against the flavor's default value because we don't keep track of whether it is defined or not.
                                    // We'll check for no matches, then check agains the flavor's default value.
                                    return VideoSettingTypes.CompressionQuality;
                                }
                                // The sample-flavor comparison uses the raw Min and Max, not the
                                // ordered bounds. Two ranges with the same ends in swapped order
                                // therefore count as different.
                                if (null != camProfileFlavor && null != camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality && null != camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuality &&
                                    (camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuality.Min != flavorCompressionQualityRangeType.Min ||
                                     camProfileFlavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuality.Max != flavorCompressionQualityRangeType.Max))
                                {
                                    return VideoSettingTypes.CompressionQuality;
                                }
                            }
                            else
                            {
                                return VideoSettingTypes.CompressionQuality;
                            }
                        }
                        else
                        {
                            if (flavor.CompressionDefinitions[compressionModeId].CompressionQuality != null &&
                                flavor.CompressionDefinitions[compressionModeId].CompressionQuality.CompressionQuality != null)
                            {
                                return VideoSettingTypes.CompressionQuality;
                            }
                        }
                        #endregion CompressionQuality

                        #region KeyFrameInterval
                        // Key frame interval follows the same rule, but its range sits directly on
                        // the compression definition rather than under CompressionQuality.
                        if (prof_config.KeyFrameInterval != null)
                        {
                            if (flavor.CompressionDefinitions[compressionModeId].KeyFrameInterval != null)
                            {
                                var flavorKeyFrameInterval = flavor.CompressionDefinitions[compressionModeId].KeyFrameInterval;
                                if (prof_config.KeyFrameInterval.Value < flavorKeyFrameInterval.Min ||
                                    prof_config.KeyFrameInterval.Value > flavorKeyFrameInterval.Max)
                                {
                                    // We are playing a little bit fast-and-loose. When editing a camera, if a setting is not defined, it is set to the flavor's default value.
                                    // When verifying the camera we have to check against the flavor's default value because we don't keep track of whether it is defined or not.
                                    // We'll check for no matches, then check agains the flavor's default value.
                                    return VideoSettingTypes.KeyFrameInterval;
                                }
                                if (null != camProfileFlavor && null != camProfileFlavor.CompressionDefinitions[compressionModeId].KeyFrameInterval &&
                                    (camProfileFlavor.CompressionDefinitions[compressionModeId].KeyFrameInterval.Min != flavorKeyFrameInterval.Min ||
                                     camProfileFlavor.CompressionDefinitions[compressionModeId].KeyFrameInterval.Max != flavorKeyFrameInterval.Max))
                                {
                                    return VideoSettingTypes.KeyFrameInterval;
                                }
                            }
                            else //Special Case: To override Normal not set scenario: compressionProfileInfo.KeyFrameInterval != null, but flavor.CompressionDefinitions[compressionInfo.Id].KeyFrameInterval == null, 
                            {
                                return VideoSettingTypes.KeyFrameInterval;
                            }
                        }
                        else
                        {
                            if (flavor.CompressionDefinitions[compressionModeId].KeyFrameInterval != null)
                            {
                                return VideoSettingTypes.KeyFrameInterval;
                            }
                        }
                        #endregion KeyFrameInterval

                        // Bit-rate control is the one setting that is checked only when both sides
                        // define it. The profile's mode id must then be one of the flavor's
                        // allowed values; presence alone is never a conflict.
                        if (prof_config.BitRateControl != null && flavor.CompressionDefinitions[compressionModeId].BitRateControlMode != null)
                        {
                            int profileBitRateControlModeId = prof_config.BitRateControl.Id;
                            if (!flavor.CompressionDefinitions[compressionModeId].BitRateControlMode.Values.Contains(profileBitRateControlModeId))
                            {
                                return VideoSettingTypes.BitRateControlMode;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged. The caller sees CameraProfile as the
                    // conflicting setting type.
                    m_logger.Error("Error Validating Camera Profile.  Exception: " + ex.Message);
                    return VideoSettingTypes.CameraProfile;
                }
            }

            return VideoSettingTypes.All;
        }

        #endregion Public Methods

        #region Accessors

        /// <summary>
        /// These accessors read through to the singleton on every call, so catalog data is never
        /// copied into this class.
        /// </summary>
        private static VideoSettingsConstants Constants
        {
            get
            {
                return m_videoQualityManager.Constants;
            }
        }

        private static Dictionary<int, ModelInfo> Models
        {
            get
            {
                return m_videoQualityManager.Models;
            }
        }

        private static Dictionary<int, CameraCoverage> BaseCoverages
        {
            get
            {
                return m_videoQualityManager.Coverages;
            }
        }

        #endregion Accessors

        #region public class CameraVideoInfo

        /// <summary>
        /// Extension to the CameraVideoInfo class that offers access to related camera information such as Manufacturer, or Model
        /// </summary>
        public static string Manufacturer(this CameraVideoInfo cam)
        {
            // Manufacturer and Model read the catalog entry for the camera's model id and throw
            // when that id is not in the catalog.
            return Models[cam.Model].Manufacturer;
        }

        public static string Model(this CameraVideoInfo cam)
        {
            return Models[cam.Model].ModelName;
        }

        /// <summary>
        /// Edge storage, analytics and simultaneous motion-plus-analytics are capabilities of the
        /// camera's model and flavor, not of its current settings.
        /// </summary>
        public static bool IsEdgeStoragePossible(this CameraVideoInfo cam)
        {
            return Models[cam.Model].Flavors[cam.Flavor].AllowsEdgeStorage;
        }

        public static bool IsEdgeStorageEnabled(this CameraVideoInfo cam)
        {
            // Edge storage counts as enabled exactly when an EdgeStorageInfo object exists.
            return cam.EdgeStorageInfo != null;
        }

        /// <summary>
        /// Passing true always creates a new EdgeStorageInfo, even if edge storage was already on.
        /// GapFill, Pre and Post therefore go back to a new instance's values.
        /// </summary>
        public static void SetEdgeStorageEnabled(this CameraVideoInfo cam, bool val)
        {
            if (val)
            {
                cam.EdgeStorageInfo = new EdgeStorageInfo();
            }
            else
            {
                cam.EdgeStorageInfo = null;
            }
        }

        public static bool IsGapFillEnabled(this CameraVideoInfo cam)
        {
            return cam.EdgeStorageInfo != null && cam.EdgeStorageInfo.GapFill;
        }

        public static void SetGapFillEnabled(this CameraVideoInfo cam, bool val)
        {
            // The gap-fill, pre and post setters do nothing while edge storage is off, so enable
            // edge storage first.
            if (cam.EdgeStorageInfo != null)
            {
                cam.EdgeStorageInfo.GapFill = val;
            }
        }

        public static bool IsEdgeStoragePreEnabled(this CameraVideoInfo cam)
        {
            return cam.EdgeStorageInfo != null && cam.EdgeStorageInfo.Pre;
        }

        public static void SetEdgeStoragePreEnabled(this CameraVideoInfo cam, bool val)
        {
            if (cam.EdgeStorageInfo != null)
            {
                cam.EdgeStorageInfo.Pre = val;
            }
        }

        public static bool IsEdgeStoragePostEnabled(this CameraVideoInfo cam)
        {
            return cam.EdgeStorageInfo != null && cam.EdgeStorageInfo.Post;
        }

        public static void SetEdgeStoragePostEnabled(this CameraVideoInfo cam, bool val)
        {
            if (cam.EdgeStorageInfo != null)
            {
                cam.EdgeStorageInfo.Post = val;
            }
        }

        public static bool IsAnalyticsSupported(this CameraVideoInfo cam)
        {
            return Models[cam.Model].Flavors[cam.Flavor].AllowsAnalytics;
        }

        public static bool AreMotionAndAnalyticsSupportedSimultaneously(this CameraVideoInfo cam)
        {
            return Models[cam.Model].Flavors[cam.Flavor].AllowsMotionAndAnalytics;
        }


        #region VideoProfile


        /// <summary>
        /// Returns null when the addressed stream does not exist, for example a live stream while
        /// live follows recording.
        /// </summary>
        public static VideoProfile GetVideoProfile(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo stream = cam.FindStream(isLive, isContinuous, scheduleId);
            if (stream != null)
            {
                return stream.VideoProfile;
            }
            return null;
        }

        /// <summary>
        /// The profile is attached without any compatibility check. When the stream does not exist,
        /// the call is silently ignored.
        /// </summary>
        public static void SetVideoProfile(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId, VideoProfile videoProfile)
        {
            StreamInfo stream = cam.FindStream(isLive, isContinuous, scheduleId);
            if (stream != null)
            {
                stream.VideoProfile = videoProfile;
            }
        }

        /// <summary>
        /// Checks a video profile against one stream of the camera and returns the first
        /// conflicting setting, or All. Unlike the camera-profile check, it uses the camera's
        /// current capture mode and the stream's current encoder and values. With no stream to
        /// check against, it returns LiveSameAs.
        /// </summary>
        public static VideoSettingTypes IsVideoProfileCompatible(this CameraVideoInfo cam, VideoProfile videoProfile, bool isLive)
        {
            //Since Video Profiles don't have edge storage, they have to be compatible on both live and recording streams
            StreamInfo stream;
            if (isLive)
            {
                stream = cam.LiveStreamInfo;
            }
            else
            {
                // For recording, only the first recorded stream stands in for all of them.
                stream = cam.FindFirstRecordedStream();
            }

            if (stream != null)
            {
                ModelInfo modelInfo = Models[cam.Model];
                FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoderInfo = captureMode.Encoders[stream.Encoder.Index];

                int compressionId;
                // The compression checked is the profile's if it sets one, otherwise the stream's
                // current compression.
                if (videoProfile.StreamConfiguration.CompressionMode != null)
                {
                    compressionId = videoProfile.StreamConfiguration.CompressionMode.Id;
                    // When the stream's own encoder lacks the profile's compression, another
                    // encoder may carry it. That encoder must differ from this stream's and from
                    // the counterpart stream's; liveStream holds the first recorded stream when
                    // checking live, and the live stream when checking recording.
                    if (!captureMode.Encoders[stream.Encoder.Index].Compressions.ContainsKey(compressionId))
                    {
                        // Check if could work on another encoder
                        StreamInfo liveStream;
                        if (isLive)
                        {
                            liveStream = cam.FindFirstRecordedStream();
                        }
                        else
                        {
                            liveStream = cam.LiveStreamInfo;
                        }

                        bool found = false;
                        foreach (EncoderInfo eInfo in captureMode.Encoders.Values)
                        {
                            if (eInfo.Number != stream.Encoder.Index)
                            {
                                if (liveStream == null || (liveStream != null && eInfo.Number != liveStream.Encoder.Index))
                                {
                                    if (eInfo.Compressions.ContainsKey(videoProfile.StreamConfiguration.CompressionMode.Id))
                                    {
                                        found = true;
                                        encoderInfo = eInfo;
                                        break;
                                    }
                                }
                            }
                        }

                        // No free encoder supports the compression, so the profile cannot be
                        // applied.
                        if (!found)
                        {
                            return VideoSettingTypes.CompressionMode;
                        }
                    }
                }
                else
                {
                    compressionId = stream.ConfiguredValues.CompressionMode.Id;
                }

                // Resolution must be available for the selected compression
                if (videoProfile.StreamConfiguration.Resolution != null &&
                    !encoderInfo.Compressions[compressionId].ResolutionFrameRates.ContainsKey(videoProfile.StreamConfiguration.Resolution.Id))
                {   // Video Profile's Resolution must be available for the existing compression
                    // The resolution and frame-rate lists come from encoderInfo, which is either
                    // the stream's encoder or the alternative found above.
                    return VideoSettingTypes.Resolution;
                }
                else
                {
                    // Frame rate must be defined for the resolution
                    if (videoProfile.StreamConfiguration.FrameRate != null)
                    {
                        // Frame rate is checked against the list for the profile's resolution when
                        // it sets one, otherwise against the list for the stream's current
                        // resolution.
                        List<float> fps;

                        if (videoProfile.StreamConfiguration.Resolution != null)
                        {
                            fps = encoderInfo.Compressions[compressionId].ResolutionFrameRates[videoProfile.StreamConfiguration.Resolution.Id];
                        }
                        else
                        {
                            fps = encoderInfo.Compressions[compressionId].ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id];
                        }
                        
                        bool fpsfound = false;
                        foreach (float frame in fps)
                        {
                            float fr = (float)frame;
                            // An exact float comparison is used, so for example 29.97 and 30 are
                            // different frame rates.
                            if (fr == videoProfile.StreamConfiguration.FrameRate.Value)
                            {
                                fpsfound = true;
                                break;
                            }
                        }

                        if (!fpsfound)
                        {
                            return VideoSettingTypes.FrameRate;
                        }
                    }

                    // Advanced Compression Settings

                    // CompressionQuantizerMin
                    if (videoProfile.StreamConfiguration.CompressionQuantizerMin != null &&
                        flavorInfo.CompressionDefinitions[compressionId].CompressionQuality != null &&
                        flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuantizerMin != null)
                    {
                        // Range checks run only when both the profile value and the flavor range
                        // exist. A missing range is handled by the block further down, not here.
                        if (videoProfile.StreamConfiguration.CompressionQuantizerMin.Value <
                            flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuantizerMin.Min ||
                            videoProfile.StreamConfiguration.CompressionQuantizerMin.Value >
                            flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuantizerMin.Max)
                        {

                            return VideoSettingTypes.CompressionQuantizerMin;
                        }
                    }

                    // CompressionQuantizerMax
                    if (videoProfile.StreamConfiguration.CompressionQuantizerMax != null &&
                        flavorInfo.CompressionDefinitions[compressionId].CompressionQuality != null &&
                        flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuantizerMax != null)
                    {
                        if (videoProfile.StreamConfiguration.CompressionQuantizerMax.Value <
                            flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuantizerMax.Min ||
                            videoProfile.StreamConfiguration.CompressionQuantizerMax.Value >
                            flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuantizerMax.Max)
                        {

                            return VideoSettingTypes.CompressionQuantizerMax;
                        }
                    }

                    // CompressionQuality
                    if (videoProfile.StreamConfiguration.CompressionQuality != null &&
                        flavorInfo.CompressionDefinitions[compressionId].CompressionQuality != null &&
                        flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuality != null)
                    {
                        var rangeType = flavorInfo.CompressionDefinitions[compressionId].CompressionQuality.CompressionQuality;
                        // The bounds are ordered first, as in the camera-profile validator.
                        // Example: a range stored as 100..0 accepts 0 to 100.
                        double minQuality = Math.Min(rangeType.Min, rangeType.Max);
                        double maxQuality = Math.Max(rangeType.Min, rangeType.Max);
                        if (videoProfile.StreamConfiguration.CompressionQuality.Value < minQuality ||
                            videoProfile.StreamConfiguration.CompressionQuality.Value > maxQuality)
                        {

                            return VideoSettingTypes.CompressionQuality;
                        }
                    }

                    // No quality settings are supported for this compression
                    if (flavorInfo.CompressionDefinitions[compressionId].CompressionQuality == null)
                    {
                        // Only a completely missing CompressionQuality definition rejects quality
                        // settings here. When the block exists but one sub-range is null, that
                        // profile value passes unchecked.
                        if (videoProfile.StreamConfiguration.CompressionQuantizerMin != null)
                        {
                            return VideoSettingTypes.CompressionQuantizerMin;
                        }
                        if (videoProfile.StreamConfiguration.CompressionQuantizerMax != null)
                        {
                            return VideoSettingTypes.CompressionQuantizerMax;
                        }
                        if (videoProfile.StreamConfiguration.CompressionQuality != null)
                        {
                            return VideoSettingTypes.CompressionQuality;
                        }
                    }

                    // KeyFrameInterval
                    if (videoProfile.StreamConfiguration.KeyFrameInterval != null &&
                        flavorInfo.CompressionDefinitions[compressionId].KeyFrameInterval != null)
                    {
                        // A key frame interval is rejected only when it falls outside a defined
                        // range. A profile value for a compression without a key-frame range
                        // passes.
                        if (videoProfile.StreamConfiguration.KeyFrameInterval.Value <
                            flavorInfo.CompressionDefinitions[compressionId].KeyFrameInterval.Min ||
                            videoProfile.StreamConfiguration.KeyFrameInterval.Value >
                            flavorInfo.CompressionDefinitions[compressionId].KeyFrameInterval.Max)
                        {
                            return VideoSettingTypes.KeyFrameInterval;
                        }
                    }

                    // BitRateControlMode
                    if (videoProfile.StreamConfiguration.BitRateControl != null &&
                        flavorInfo.CompressionDefinitions[compressionId].BitRateControlMode != null)
                    {
                        // The profile's mode id must be among the flavor's allowed bit-rate
                        // control values for this compression.
                        int? bitRateControlId = videoProfile.StreamConfiguration.BitRateControl.Id;
                        if (!flavorInfo.CompressionDefinitions[compressionId].BitRateControlMode.Values.Contains(bitRateControlId.Value))
                        {
                            return VideoSettingTypes.BitRateControlMode;
                        }
                    }
                }

            }
            else
            {
                // There is no live stream, or no recorded stream, to compare against. This is
                // reported as LiveSameAs.
                return VideoSettingTypes.LiveSameAs;
            }

            return VideoSettingTypes.All;
        }

        #endregion VideoProfile


        /// <summary>
        /// Returns true when any live or recorded stream carries a video profile, whatever the
        /// value of isLive. Otherwise it reports whether the camera's profile defines a live stream
        /// (isLive) or at least one recording schedule (!isLive).
        /// </summary>
        public static bool HasProfiledValues(this CameraVideoInfo cam, bool isLive)
        {
            List<StreamInfo> streamsToCheck = cam.FindStreams(false);
            streamsToCheck.AddRange(cam.FindStreams(true));
            foreach (StreamInfo stream in streamsToCheck)
            {
                if (stream.VideoProfile != null)
                {
                    return true;
                }
            }

            if (cam.CameraProfile != null)
            {
                if (isLive)
                {
                    if (cam.CameraProfile.LiveStreamInfo != null)
                    {
                        return true;
                    }
                }
                else
                {
                    if (cam.CameraProfile.RecordingInfo != null &&
                        cam.CameraProfile.RecordingInfo.Count > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #region FindStream methods

        /// <summary>
        /// Returns the live stream or the recorded stream of the given schedule
        /// </summary>
        /// <param name="cam"></param>
        /// <param name="isLive"></param>
        /// <param name="isContinuous"></param>
        /// <param name="scheduleId"></param>
        /// <returns></returns>
        private static StreamInfo FindStream(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            // This is the single place where the (isLive, isContinuous, scheduleId) triple is
            // resolved. For live, isContinuous and scheduleId are ignored.
            StreamInfo stream;
            if (isLive)
            {
                stream = cam.LiveStreamInfo;
            }
            else
            {
                stream = cam.FindRecordedStream(isContinuous, scheduleId);
            }
            return stream;
        }

        /// <summary>
        /// Returns all streams
        /// </summary>
        /// <param name="cam"></param>
        /// <param name="isLive"></param>
        /// <returns></returns>
        private static List<StreamInfo> FindStreams(this CameraVideoInfo cam, bool isLive)
        {
            // Never returns null. For live it returns an empty list, or one holding the live
            // stream, and for recording it returns every recorded stream.
            List<StreamInfo> streams = new List<StreamInfo>();
            if (isLive)
            {
                if (cam.LiveStreamInfo != null)
                {
                    streams = new List<StreamInfo>();
                    streams.Add(cam.LiveStreamInfo);
                }
            }
            else
            {
                streams = cam.FindRecordedStreams();
            }
            return streams;
        }

        /// <summary>
        /// Returns the recorded stream of the given schedule
        /// </summary>
        /// <param name="cam"></param>
        /// <param name="isContinuous"></param>
        /// <param name="scheduleId"></param>
        /// <returns></returns>
        private static StreamInfo FindRecordedStream(this CameraVideoInfo cam, bool isContinuous, int scheduleId)
        {
            // Returns null when the schedule is missing or when that schedule has no stream of the
            // requested kind. It never substitutes the other kind.
            if (cam.RecordingInfo.ContainsKey(scheduleId))
            {
                if (isContinuous)
                {
                    if (cam.RecordingInfo[scheduleId].ContinuousVideoSettings != null)
                    {
                        return cam.RecordingInfo[scheduleId].ContinuousVideoSettings;
                    }
                }
                else
                {
                    if (cam.RecordingInfo[scheduleId].EventVideoSettings != null)
                    {
                        return cam.RecordingInfo[scheduleId].EventVideoSettings;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Returns all recorded streams
        /// </summary>
        /// <param name="cam"></param>
        /// <returns></returns>
        private static List<StreamInfo> FindRecordedStreams(this CameraVideoInfo cam)
        {
            // The order follows the dictionary's enumeration: for each schedule, its continuous
            // stream comes before its event stream. Missing streams are skipped.
            List<StreamInfo> streams = new List<StreamInfo>();
            foreach (RecordingInfo recordingInfo in cam.RecordingInfo.Values)
            {
                if (recordingInfo.ContinuousVideoSettings != null)
                {
                    streams.Add(recordingInfo.ContinuousVideoSettings);
                }
                if (recordingInfo.EventVideoSettings != null)
                {
                    streams.Add(recordingInfo.EventVideoSettings);
                }
            }

            return streams;
        }

        /// <summary>
        /// Returns first recorded stream
        /// </summary>
        /// <param name="cam"></param>
        /// <returns></returns>
        private static StreamInfo FindFirstRecordedStream(this CameraVideoInfo cam)
        {
            // Only the first schedule in enumeration order is examined. Its continuous stream is
            // returned, else its event stream, which may be null even when later schedules have
            // streams.
            if (cam.RecordingInfo.Count > 0)
            {
                foreach (RecordingInfo recordingInfo in cam.RecordingInfo.Values)
                {
                    if (recordingInfo.ContinuousVideoSettings != null)
                    {
                        return recordingInfo.ContinuousVideoSettings;
                    }
                    return recordingInfo.EventVideoSettings;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns first recorded stream for any schedule other than scheduleId
        /// </summary>
        /// <param name="cam"></param>
        /// <param name="isContinuous"></param>
        /// <param name="scheduleId"></param>
        /// <returns></returns>
        private static StreamInfo FindFirstOtherRecordedStream(this CameraVideoInfo cam, bool isContinuous, int scheduleId)
        {
            // Finds a recorded stream other than the one addressed. At the first schedule with a
            // different id, it returns that schedule's continuous stream, else its event stream.
            // At the addressed schedule itself, it returns the sibling stream of the other kind if
            // one exists. Example: with schedule 1 holding both streams, (continuous, 1) returns
            // schedule 1's event stream.
            if (cam.RecordingInfo.Count > 0)
            {
                foreach (RecordingInfo recordingInfo in cam.RecordingInfo.Values)
                {
                    if (recordingInfo.Schedule.Id != scheduleId)
                    {
                        if (recordingInfo.ContinuousVideoSettings != null)
                        {
                            return recordingInfo.ContinuousVideoSettings;
                        }
                        return recordingInfo.EventVideoSettings;
                    }
                    else if (isContinuous &&
                        recordingInfo.EventVideoSettings != null)
                    {
                        return recordingInfo.EventVideoSettings;
                    }
                    else if (!isContinuous &&
                        recordingInfo.ContinuousVideoSettings != null)
                    {
                        return recordingInfo.ContinuousVideoSettings;
                    }
                }
            }
            return null;
        }

        #endregion FindStream methods

        public static bool AllowsDynamicResolutionChange(this CameraVideoInfo cam)
        {
            // The catalog flag for the camera's flavor decides whether resolution may change
            // dynamically; current settings play no part.
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            return flavorInfo.AllowsDynamicResolutionChange;
        }

        /// <summary>
        /// Returns number of available encoders for the current capture mode
        /// </summary>
        /// <param name="cam"></param>
        /// <returns></returns>
        public static int NumberOfEncoders(this CameraVideoInfo cam)
        {
            // Counts the encoders of the camera's current capture mode. This throws if
            // VideoInputValues or its capture mode is not set.
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
            return captureMode.Encoders.Count;
        }

        /// <summary>
        /// Puts the live stream on the capture mode's preferred live encoder unless the first
        /// recorded stream already uses it. In that case it takes the first other encoder key not
        /// used by recording. It returns true when the preferred encoder is used or already set,
        /// and false for the fallback or when nothing changed. The live stream must exist. Example:
        /// preferred 1, recording on 1, encoders {0,1} puts live on 0 and returns false.
        /// </summary>
        public static bool ChooseDefaultLiveEncoder(this CameraVideoInfo cam)
        {
            StreamInfo liveStream = cam.LiveStreamInfo;
            StreamInfo recordingStream = cam.FindFirstRecordedStream();
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
            int defaultLiveEncoder = captureMode.PreferredLiveEncoder;
            if (liveStream.Encoder == null || liveStream.Encoder.Id != defaultLiveEncoder)
            {
                if (recordingStream == null || (recordingStream != null && recordingStream.Encoder.Index != defaultLiveEncoder))
                {
                    liveStream.Encoder = new EncoderInformation(defaultLiveEncoder);
                    return true;
                }
                else
                {
                    // The fallback walks the encoder keys in dictionary order and takes the first
                    // one that differs from the recorded stream's encoder index.
                    foreach (int key in captureMode.Encoders.Keys)
                    {
                        if (recordingStream != null && key != recordingStream.Encoder.Index)
                        {
                            if (liveStream.Encoder == null || liveStream.Encoder.Id != key)
                            {
                                liveStream.Encoder = new EncoderInformation(key);
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of ChooseDefaultLiveEncoder for one recorded stream: it prefers the preferred
        /// recorded encoder unless the live stream is on it, and otherwise takes the first encoder
        /// the live stream does not use. It returns false when the recorded stream does not exist.
        /// </summary>
        public static bool ChooseDefaultRecordedEncoder(this CameraVideoInfo cam, bool isContinuous, int scheduleId)
        {
            StreamInfo thisRecordingStream = cam.FindRecordedStream(isContinuous, scheduleId);
            if (thisRecordingStream != null)
            {
                StreamInfo liveStream = cam.LiveStreamInfo;
                ModelInfo modelInfo = Models[cam.Model];
                FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                int defaultRecordedEncoder = captureMode.PreferredRecordedEncoder;
                if (thisRecordingStream.Encoder == null || thisRecordingStream.Encoder.Id != defaultRecordedEncoder)
                {
                    if (liveStream == null || (liveStream != null && liveStream.Encoder.Index != defaultRecordedEncoder))
                    {
                        thisRecordingStream.Encoder = new EncoderInformation(defaultRecordedEncoder);
                        return true;
                    }
                    else
                    {
                        // Every encoder key other than the live stream's is a candidate, and the
                        // first one in dictionary order wins.
                        foreach (int key in captureMode.Encoders.Keys)
                        {
                            if (liveStream != null && key != liveStream.Encoder.Index)
                            {
                                if (thisRecordingStream.Encoder == null || thisRecordingStream.Encoder.Id != key)
                                {
                                    thisRecordingStream.Encoder = new EncoderInformation(key);
                                    return false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps recorded streams on one encoder by copying the encoder index of another recorded
        /// stream onto this one, and returns that stream's compression id so the caller can reuse
        /// it. With no other recorded stream, it picks the default recorded encoder and returns
        /// null. The addressed stream must already exist in cam.RecordingInfo[scheduleId].
        /// </summary>
        public static int? CopyEncoderFromOtherRecordedStream(this CameraVideoInfo cam, bool isContinuous, int scheduleId)
        {
            StreamInfo otherRecordingStream = cam.FindFirstOtherRecordedStream(isContinuous, scheduleId);
            if (otherRecordingStream != null)
            {
                if (isContinuous)
                {
                    cam.RecordingInfo[scheduleId].ContinuousVideoSettings.Encoder = new EncoderInformation(otherRecordingStream.Encoder.Index);
                }
                else
                {
                    cam.RecordingInfo[scheduleId].EventVideoSettings.Encoder = new EncoderInformation(otherRecordingStream.Encoder.Index);
                }
                return otherRecordingStream.ConfiguredValues.CompressionMode.Id;
            }
            else
            {
                cam.ChooseDefaultRecordedEncoder(isContinuous, scheduleId);
            }
            return null;
        }

        /// <summary>
        /// Sets the live stream's configured values to default values for the camera's chosen 
        /// capture mode.
        /// </summary>
        /// <param name="cam"></param>
        public static void SetDefaultLiveStreamValues(this CameraVideoInfo cam)
        {
            // The scheduleId 0 here is ignored, because the live branch never reads it.
            cam.SetDefaultStreamValues(true, false, 0, null);
        }

        /// <summary>
        /// Sets a recording stream's configured values to default values for the camera's chosen 
        /// capture mode.
        /// </summary>
        /// <param name="isContinous"></param>
        /// <param name="scheduleId"></param>
        /// <param name="otherCompressionModeId"></param>
        public static void SetDefaultStreamValues(this CameraVideoInfo cam, bool isContinous, int scheduleId, int? otherCompressionModeId)
        {
            // Forwards with isLive false; this overload always addresses a recorded stream.
            cam.SetDefaultStreamValues(false, isContinous, scheduleId, otherCompressionModeId);
        }


        /// <summary>
        /// Sets all streams' configured values to default values for the camera's chosen 
        /// capture mode.
        /// </summary>
        private static void SetDefaultAllStreamValues(this CameraVideoInfo cam)
        {
            // Live
            cam.SetDefaultStreamValues(true, false, 0, null);

            // Recording
            foreach (int scheduleId in cam.RecordingInfo.Keys)
            {
                // The live stream is reset first; the call does nothing when live follows
                // recording, because the private overload returns on a null stream. Each existing
                // continuous and event stream of every schedule is reset afterwards.
                // SetCaptureMode depends on this.
                RecordingInfo recordingInfo = cam.RecordingInfo[scheduleId];
                if (recordingInfo.ContinuousVideoSettings != null)
                {
                    cam.SetDefaultStreamValues(false, true, scheduleId, null);
                }
                if (recordingInfo.EventVideoSettings != null)
                {
                    cam.SetDefaultStreamValues(false, false, scheduleId, null);
                }
            }
        }

        /// <summary>
        /// Sets a stream's configured values to default values for the camera's chosen 
        /// capture mode.
        /// </summary>
        /// <param name="isLive"></param>
        /// <param name="isContinuous"></param>
        /// <param name="scheduleId"></param>
        /// <param name="otherCompressionModeId"></param>
        public static void SetDefaultStreamValues(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId, int? otherCompressionModeId)
        {
            // Resets the addressed stream to its encoder's defaults. For recording, it may first
            // pick an encoder, and it may collapse a separate live stream. Nothing happens for
            // recording when the camera has no schedules.
            if (isLive)
            {
                StreamInfo lStream = cam.LiveStreamInfo;
                SetDefaultStreamValues(cam, lStream, otherCompressionModeId);
            }
            else
            {
                if (cam.RecordingInfo.Count > 0)
                {
                    // If a live stream doesn't exist for a camera, but there are now enough encoders,
                    // then live will be on a different encoder than recording.
                    if (!cam.LiveSameAs && cam.NumberOfEncoders() == 1)
                    {
                        cam.LiveStreamInfo = null;
                        cam.LiveSameAs = true;
                    }

                    foreach (RecordingInfo rInfo in cam.RecordingInfo.Values)
                    {
                        // Schedules are matched by Schedule.Id, not by dictionary key. The loop
                        // stops at the first match even if the requested stream kind is missing
                        // there.
                        if (rInfo.Schedule.Id == scheduleId)
                        {
                            if (isContinuous &&
                                rInfo.ContinuousVideoSettings != null)
                            {
                                // An encoder is chosen only when the stream has none. An existing
                                // encoder is kept, and if the capture mode lacks it, the private
                                // overload below returns without changing the stream.
                                if (rInfo.ContinuousVideoSettings.Encoder == null)
                                {
                                    cam.ChooseDefaultRecordedEncoder(true, scheduleId);
                                }
                                cam.SetDefaultStreamValues(rInfo.ContinuousVideoSettings, otherCompressionModeId);
                            }
                            else if (!isContinuous &&
                                rInfo.EventVideoSettings != null)
                            {
                                if (rInfo.EventVideoSettings.Encoder == null)
                                {
                                    cam.ChooseDefaultRecordedEncoder(false, scheduleId);
                                }
                                cam.SetDefaultStreamValues(rInfo.EventVideoSettings, otherCompressionModeId);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills one stream with defaults: compression, quality values, resolution, frame rate,
        /// bit-rate control and key frame interval. It then clears BitRate and VideoProfile. Values
        /// come from the stream's encoder in the current capture mode.
        /// </summary>
        private static void SetDefaultStreamValues(this CameraVideoInfo cam, StreamInfo thisStream, int? otherCompressionModeId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];

            // A null stream, or an encoder index the capture mode does not have, leaves the stream
            // untouched. The stream's Encoder itself must be set, because its Index is read.
            if (thisStream == null ||
                !captureMode.Encoders.ContainsKey(thisStream.Encoder.Index))
            {
                return;
            }

            if (thisStream.ConfiguredValues == null)
            {
                thisStream.ConfiguredValues = new StreamConfiguration();
            }

            // The compression is the encoder's default, unless the caller passes one to match
            // another stream. In both cases the id must exist in Constants.AllCompressionModes,
            // whose name is copied.
            if (!otherCompressionModeId.HasValue)
            {
                thisStream.ConfiguredValues.CompressionMode = new CompressionModeInformation(captureMode.Encoders[thisStream.Encoder.Index].DefaultCompression, Constants.AllCompressionModes[captureMode.Encoders[thisStream.Encoder.Index].DefaultCompression].Name);
            }
            else
            {
                thisStream.ConfiguredValues.CompressionMode = new CompressionModeInformation(otherCompressionModeId.Value, Constants.AllCompressionModes[otherCompressionModeId.Value].Name);
            }

            // Quality defaults are written only for the sub-ranges the flavor defines for this
            // compression. Values with no definition keep whatever they held before.
            if (flavorInfo.CompressionDefinitions.ContainsKey(thisStream.ConfiguredValues.CompressionMode.Id) &&
                flavorInfo.CompressionDefinitions[thisStream.ConfiguredValues.CompressionMode.Id].CompressionQuality != null)
            {
                if (flavorInfo.CompressionDefinitions[thisStream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin != null)
                {
                    thisStream.ConfiguredValues.CompressionQuantizerMin = captureMode.Encoders[thisStream.Encoder.Index].DefaultCompressionQuantizerMin;
                }
                if (flavorInfo.CompressionDefinitions[thisStream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax != null)
                {
                    thisStream.ConfiguredValues.CompressionQuantizerMax = captureMode.Encoders[thisStream.Encoder.Index].DefaultCompressionQuantizerMax;
                }
                if (flavorInfo.CompressionDefinitions[thisStream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality != null)
                {
                    thisStream.ConfiguredValues.CompressionQuality = captureMode.Encoders[thisStream.Encoder.Index].DefaultCompressionQuality;
                }
            }

            // The resolution is the encoder's default when the compression lists it, otherwise the
            // first key of the compression's resolution map in enumeration order.
            if (captureMode.Encoders[thisStream.Encoder.Index].Compressions[thisStream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates.ContainsKey(captureMode.Encoders[thisStream.Encoder.Index].DefaultResolution))
            {
                thisStream.ConfiguredValues.Resolution = new ResolutionInformation(captureMode.Encoders[thisStream.Encoder.Index].DefaultResolution,
                    Constants.AllResolutions[captureMode.Encoders[thisStream.Encoder.Index].DefaultResolution].Code,
                    Constants.AllResolutions[captureMode.Encoders[thisStream.Encoder.Index].DefaultResolution].Width,
                    Constants.AllResolutions[captureMode.Encoders[thisStream.Encoder.Index].DefaultResolution].Height);
            }
            else
            {
                int resolutionId = captureMode.Encoders[thisStream.Encoder.Index].Compressions[thisStream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates.First().Key;
                thisStream.ConfiguredValues.Resolution = new ResolutionInformation(resolutionId,
                    Constants.AllResolutions[resolutionId].Code,
                    Constants.AllResolutions[resolutionId].Width,
                    Constants.AllResolutions[resolutionId].Height);
            }


            // The frame rate is the encoder's default when the chosen resolution lists it,
            // otherwise the first entry of that resolution's list.
            if (captureMode.Encoders[thisStream.Encoder.Index].Compressions[thisStream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[thisStream.ConfiguredValues.Resolution.Id].Contains(captureMode.Encoders[thisStream.Encoder.Index].DefaultFrameRate))
            {
                thisStream.ConfiguredValues.FrameRate = captureMode.Encoders[thisStream.Encoder.Index].DefaultFrameRate;
            }
            else
            {
                thisStream.ConfiguredValues.FrameRate = captureMode.Encoders[thisStream.Encoder.Index].Compressions[thisStream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[thisStream.ConfiguredValues.Resolution.Id][0];
            }

            // -1 means the encoder has no default bit-rate control. The stream then keeps its
            // previous bit-rate control value.
            if (captureMode.Encoders[thisStream.Encoder.Index].DefaultBitRateControlMode != (-1))
            {
                thisStream.ConfiguredValues.BitRateControl = new BitRateControlModeInformation(captureMode.Encoders[thisStream.Encoder.Index].DefaultBitRateControlMode,
                    Constants.BitRateControls[captureMode.Encoders[thisStream.Encoder.Index].DefaultBitRateControlMode].Name);
            }

            // The encoder's default is copied even when it is -1, which SetCompression treats the
            // same as an unset interval.
            thisStream.ConfiguredValues.KeyFrameInterval = captureMode.Encoders[thisStream.Encoder.Index].DefaultKeyFrameInterval;
            // Null BitRate means automatic, so BitRate() reports the calculated value. The video
            // profile is dropped because the stream no longer holds the profile's values.
            thisStream.ConfiguredValues.BitRate = null;
            thisStream.VideoProfile = null;

        }

        #region VideoInput

        /// <summary>
        /// Creates VideoInputValues when missing and sets its capture mode: the first mode listed
        /// for the camera's input, or else the flavor default if the flavor defines it. If neither
        /// applies, the capture mode is left as it was.
        /// </summary>
        public static void SetDefaultVideoInputValues(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            InputConfiguration input = cam.VideoInputValues;
            if (input == null)
            {
                input = new InputConfiguration();
                cam.VideoInputValues = input;
            }

            if (flavorInfo.CapturesModesPerInput.ContainsKey(cam.VideoInputIndex) &&
                flavorInfo.CapturesModesPerInput[cam.VideoInputIndex] != null &&
                flavorInfo.CapturesModesPerInput[cam.VideoInputIndex].Count > 0)
            {
                int captureModeId = flavorInfo.CapturesModesPerInput[cam.VideoInputIndex][0];
                CaptureModeInfo cm = flavorInfo.CaptureModes[captureModeId];
                input.CaptureMode = new CaptureModeInformation(cm.Id, cm.Name);
            }
            else if (flavorInfo.CaptureModes != null && flavorInfo.CaptureModes.ContainsKey(flavorInfo.DefaultCaptureMode))
            {
                CaptureModeInfo defaultCaptureMode = flavorInfo.CaptureModes[flavorInfo.DefaultCaptureMode];
                input.CaptureMode = new CaptureModeInformation(defaultCaptureMode.Id, defaultCaptureMode.Name);
            }

            // Each picture value is set to the flavor default truncated to int. Example: a default
            // of 49.8 becomes 49. A value the flavor has no range for keeps its old setting.
            if (flavorInfo.Brightness != null)
            {
                input.Brightness = (int)flavorInfo.Brightness.Default;
            }
            if (flavorInfo.Contrast != null)
            {
                input.Contrast = (int)flavorInfo.Contrast.Default;
            }
            if (flavorInfo.Hue != null)
            {
                input.Hue = (int)flavorInfo.Hue.Default;
            }
            if (flavorInfo.Saturation != null)
            {
                input.Saturation = (int)flavorInfo.Saturation.Default;
            }
        }

        #endregion VideoInput

        #region Coverage

        /// <summary>
        /// Builds a new collection on every call, with one entry per base coverage. A coverage is
        /// filled from the camera's recording schedule whose key equals the coverage Id; coverages
        /// without a matching schedule keep only their base fields.
        /// </summary>
        public static ObservableCollection<CameraCoverage> Coverages(this CameraVideoInfo cam)
        {
            ObservableCollection<CameraCoverage> coverages = new ObservableCollection<CameraCoverage>();
            foreach (CameraCoverage baseCoverage in BaseCoverages.Values)
            {
                CameraCoverage coverage = new CameraCoverage()
                {
                    Id = baseCoverage.Id,
                    Coverage = baseCoverage.Coverage,

                    // FYI, Data is shared across all instances of coverages. I.e. Live Coverage object and Regular Coverage object.
                    Data = cam.RecordingInfo,
                    SimultaneousMotionAndAnalyticsSupport = cam.AreMotionAndAnalyticsSupportedSimultaneously()
                };

                if (cam.RecordingInfo.ContainsKey(baseCoverage.Id))
                {
                    // The schedule's values are read from a clone, so nothing in this block writes
                    // back into cam.RecordingInfo. Behaviour and ESM are looked up by key in the
                    // base coverage's maps, which throws when a value has no entry there.
                    RecordingInfo info = cam.RecordingInfo[baseCoverage.Id].Clone();
                    coverage.Behaviour = (baseCoverage.Behaviours[info.Behaviour]);
                    coverage.Pre = (info.Pre);
                    coverage.Post = (info.Post);
                    coverage.MotionDetection = (info.FlagEvent);
                    coverage.Analytics = (info.FlagAnalytics);
                    coverage.Audio = (info.IsAudio);
                    coverage.ESMArchivingBehaviour = (baseCoverage.ESMBehaviours[info.ESM]);
                    // UseAlternateQualityForMotion is carried only for the Motion behaviour. For
                    // every other behaviour it is set to null.
                    if (coverage.Behaviour.Id == RecordingBehaviour.Motion)
                    {
                        coverage.UseAlternateQualityForMotion = (info.UseAlternateQualityForMotion);
                    }
                    else
                    {
                        coverage.UseAlternateQualityForMotion = null;
                    }
                }
                coverages.Add(coverage);
            }
            return coverages;
        }

        #endregion Coverage

        #region Compression

        // Since CameraProperties objects are cleared when one of its children is changed
        // (ex: Model, Brightness, StreamInfo, ...), we bypass the intended collections
        // storage. For one, for most streams, we could just use the current collections.
        // This is inefficient. Also, live and recording may have different lists.
        private static ObservableCollection<CompressionModeInfo> m_LiveCompressions = new ObservableCollection<CompressionModeInfo>();

        /// <summary>
        /// The cache for recorded streams. Like its live counterpart above it is static, so one
        /// list serves every camera until a caller forces a refresh.
        /// </summary>
        private static ObservableCollection<CompressionModeInfo> m_RecordedCompressions = new ObservableCollection<CompressionModeInfo>();

        /// <summary>
        /// Returns the cached list, rebuilding it when it is null or empty or when forceRefresh is
        /// true. Because the cache is shared across cameras, callers pass forceRefresh after
        /// switching camera or changing encoder or capture mode.
        /// </summary>
        public static ObservableCollection<CompressionModeInfo> PossibleCompressions(this CameraVideoInfo cam, bool isLive, bool forceRefresh)
        {
            if (isLive)
            {
                if (m_LiveCompressions == null ||
                    m_LiveCompressions.Count == 0 ||
                    forceRefresh)
                {
                    m_LiveCompressions = RefreshPossibleCompressions(cam, isLive);
                }
                return m_LiveCompressions;
            }
            else
            {
                if (m_RecordedCompressions == null ||
                    m_RecordedCompressions.Count == 0 ||
                    forceRefresh)
                {
                    m_RecordedCompressions = RefreshPossibleCompressions(cam, isLive);
        
                }
                return m_RecordedCompressions;
            }
        }

        /// <summary>
        /// Lists the compressions offered by the capture mode's encoders, leaving out the encoder
        /// used by the counterpart stream. When live follows recording nothing is excluded.
        /// Duplicates across encoders are listed once, and IsDefault marks the default compression
        /// of the preferred encoder for this side.
        /// </summary>
        private static ObservableCollection<CompressionModeInfo> RefreshPossibleCompressions(CameraVideoInfo cam, bool isLive)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];

            // For recording with a separate live stream, the counterpart is the live stream. In
            // every other case it is the first recorded stream.
            StreamInfo otherStream = !isLive && !cam.LiveSameAs ? cam.LiveStreamInfo : cam.FindFirstRecordedStream();

            // Example: encoder 0 offers {A, B}, encoder 1 offers {A}, and live is separate on
            // encoder 1. The recorded list then excludes encoder 1 and gives {A, B}.
            int otherEncoder = (cam.LiveSameAs) ? -1 : (otherStream == null) ? -1 : otherStream.Encoder.Index;

            CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];

            int defaultEncoder = isLive && !cam.LiveSameAs ? captureMode.PreferredLiveEncoder : captureMode.PreferredRecordedEncoder;

            ObservableCollection<CompressionModeInfo> returnedCompressions = new ObservableCollection<CompressionModeInfo>();
            foreach (EncoderInfo ei in captureMode.Encoders.Values)
            {
                if (ei.Number != otherEncoder)
                {
                    foreach (int cid in ei.Compressions.Keys)
                    {
                        // The default compression has to be available for the default encoder!
                        if (Constants.AllCompressionModes.ContainsKey(cid))
                        {
                            // FindCompression keeps the first occurrence, so the entry comes from
                            // the first encoder, in enumeration order, that offers the id.
                            if (FindCompression(returnedCompressions, cid) == null)
                            {
                                CompressionModeInfo cminfo = Constants.AllCompressionModes[cid];
                                CompressionModeInfo newComp = new CompressionModeInfo()
                                {
                                    Id = cminfo.Id,
                                    Name = cminfo.Name,
                                    IsDefault = captureMode.Encoders[defaultEncoder].DefaultCompression == cid
                                };

                                returnedCompressions.Add(newComp);
                            }
                        }
                    }
                }
            }

            return returnedCompressions;
        }

        /// <summary>
        /// Returns a CompressionInfo object which represents the camera's Compression for the logical namespace being evalutated (live, recording continuous, recording event.)
        /// </summary>
        /// <param name="cam">The Camera in question</param>
        /// <param name="isLive">Indicates whether the Live property should be consider or not</param>
        /// <returns></returns>
        /// NOTE: This function is here to reduce logic replication.  If you are working with profile items, you should call a function that gets the Compression on a VideoProfile object (if that ever exists)

        public static CompressionModeInfo Compression(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            // Looks up the stream's compression in the cached list without refreshing it. The
            // result is null when the stream is missing or when its compression is not in that
            // cached list.
            var availableCompressions = cam.PossibleCompressions(isLive, false);
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);
            return stream == null
                ? null
                : availableCompressions.FindCompression(stream.ConfiguredValues.CompressionMode.Id);
        }



        /// <summary>
        /// Returns the catalog name of the stream's compression, or an empty string when there is
        /// no stream or the id is unknown.
        /// </summary>
        public static String CompressionName(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo streamToReturn = cam.FindStream(isLive, isContinuous, scheduleId);
            if (streamToReturn != null)
            {
                if (Constants.AllCompressionModes.ContainsKey(streamToReturn.ConfiguredValues.CompressionMode.Id))
                {
                    return Constants.AllCompressionModes[streamToReturn.ConfiguredValues.CompressionMode.Id].Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares against the default compression of the side's preferred encoder, not of the
        /// encoder the stream actually uses.
        /// </summary>
        public static bool IsDefaultCompression(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);
            var captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
            var defaultEncoder = isLive && !cam.LiveSameAs
                                ? captureMode.Encoders[captureMode.PreferredLiveEncoder]
                                : captureMode.Encoders[captureMode.PreferredRecordedEncoder];
            return stream != null 
                && (stream.ConfiguredValues.CompressionMode.Id == defaultEncoder.DefaultCompression);
        }

        /// <summary>
        /// A linear search by id that returns null when the id is absent; the option-list lookups
        /// rely on it.
        /// </summary>
        private static CompressionModeInfo FindCompression(this ObservableCollection<CompressionModeInfo> list, int compressionModeId)
        {
            foreach (CompressionModeInfo compression in list)
            {
                if (compression.Id == compressionModeId)
                {
                    return compression;
                }
            }
            return null;
        }



        /// <summary>
        /// This function changes the Compression on a Camera (only a Camera object).If there are any dependent settings that don't allow the instruction as given, the function will find the compatible ones, and modify the camera object accordingly, while maintaining the same meaning as the instruction.  If the change is not possible, as indicated in the return value, the camera will not be changed.
        /// </summary>
        /// <param name="cam">The Camera in question</param>
        /// <param name="newCompMode">New Compression Object for the camera</param>
        /// <returns></returns>

        public static bool SetCompression(this CameraVideoInfo cam, CompressionModeInfo newCompMode, bool isLive, bool isContinuous, int scheduleId)
        {
            // Changes the compression of every live stream, or of every recorded stream of the
            // camera, not only the one addressed. Where an encoder lacks the compression, the
            // stream moves to another encoder, and dependent values are then reset to fit.
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            // For recording this is every schedule's continuous and event stream, so one call
            // keeps all recorded streams on the same compression.
            List<StreamInfo> streams = cam.FindStreams(isLive);

            CaptureModeInfo captureMode;
            int defaultCompressionId;

            
            #region Resolve newCompressionModeId 
            // New "sanity" solution: if there is no object, ignore call and use default settings
            if (newCompMode == null) //Just verifying whether it needs to be set to default, or wait for the value to be set in another call
            {
                // A null compression means "use the default": the default compression of the
                // addressed stream's encoder is applied. No early return happens in this case.
                captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                defaultCompressionId = captureMode.Encoders[cam.FindStream(isLive, isContinuous, scheduleId).Encoder.Index].DefaultCompression;
                newCompMode = new CompressionModeInfo();
                newCompMode.Id = defaultCompressionId;
            }
            else
            {
                // When the addressed stream already uses the requested compression, nothing is
                // changed and false is returned. The addressed stream must exist, since its
                // configured values are read directly.
                if (isLive && cam.LiveStreamInfo.ConfiguredValues.CompressionMode.Id == newCompMode.Id)
                {
                    return false;
                }
                else if (!isLive)
                {
                    if (isContinuous && cam.RecordingInfo[scheduleId].ContinuousVideoSettings.ConfiguredValues.CompressionMode.Id == newCompMode.Id)
                    {
                        return false;
                    }
                    else if (!isContinuous && cam.RecordingInfo[scheduleId].EventVideoSettings.ConfiguredValues.CompressionMode.Id == newCompMode.Id)
                    {
                        return false;
                    }
                }
            }
            #endregion Resolve newCompressionModeId

            #region Resolve the encoder for all streams
            foreach (StreamInfo stream in streams)
            {
                captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoder = captureMode.Encoders[stream.Encoder.Index];
                // The preferred encoder for this side: the preferred live encoder for a separate
                // live stream, and the preferred recorded encoder otherwise.
                int defaultRecordedEncoder = isLive && !cam.LiveSameAs ? captureMode.PreferredLiveEncoder : captureMode.PreferredRecordedEncoder;

                //Determine whether resolution and frame rate should be reset to default
                bool configFrameRateSetToDefault = stream.ConfiguredValues.Resolution.Id == captureMode.Encoders[stream.Encoder.Index].DefaultResolution;
                // Both flags are taken before the encoder may change. configFrameRateSetToDefault
                // is true when the resolution equals the encoder's default resolution, and
                // configFrameRateSetToNonDefault when the frame rate equals its default frame
                // rate. Either flag makes that value follow the new defaults below.
                bool configFrameRateSetToNonDefault = stream.ConfiguredValues.FrameRate == captureMode.Encoders[stream.Encoder.Index].DefaultFrameRate;
                
                // When the current encoder supports the compression, only the compression id
                // changes and the name is left null.
                if (encoder.Compressions.ContainsKey(newCompMode.Id))
                {
                    stream.ConfiguredValues.CompressionMode = new CompressionModeInformation(newCompMode.Id, null);
                }
                else
                {
                    // The counterpart stream's encoder must stay free. For live that is the first
                    // recorded stream; for recording it is the live stream, unless live follows
                    // recording.
                    StreamInfo otherStream = null;
                    if (isLive)
                    {
                        otherStream = cam.FindFirstRecordedStream();
                    }
                    else if (!cam.LiveSameAs)
                    {
                        otherStream = cam.LiveStreamInfo;
                    }


                    // Set the encoder for live, recorded to be the device's preferred encoder first (like with the LIVE coded first.)
                    if (encoder.Number != defaultRecordedEncoder && (otherStream == null || (otherStream != null && defaultRecordedEncoder != otherStream.Encoder.Index)) && captureMode.Encoders[defaultRecordedEncoder].Compressions.ContainsKey(newCompMode.Id))
                    {
                        // The stream moves to the preferred encoder when all of these hold: it is
                        // not already there, the counterpart stream does not use it, and it
                        // supports the compression.
                        EncoderInfo preferredEncoder = captureMode.Encoders[defaultRecordedEncoder];
                        encoder = preferredEncoder;
                        stream.Encoder = new EncoderInformation(-1, preferredEncoder.Number);
                        stream.ConfiguredValues.CompressionMode = new CompressionModeInformation(newCompMode.Id, null);
                    }
                    else
                    {

                        // Otherwise the first encoder, in dictionary order, that the counterpart
                        // does not use and that supports the compression is taken. If none
                        // qualifies, the stream keeps its encoder and old compression, and the
                        // steps below still run against them.
                        foreach (EncoderInfo ei in captureMode.Encoders.Values)
                        {
                            if (otherStream == null || ei.Number != otherStream.Encoder.Index)
                            {
                                if (ei.Compressions.ContainsKey(newCompMode.Id))
                                {
                                    encoder = ei;
                                    stream.Encoder = new EncoderInformation(-1, ei.Number);
                                    stream.ConfiguredValues.CompressionMode = new CompressionModeInformation(newCompMode.Id, null);
                                    break;
                                }
                            }
                        }
                    }
                }

                //Reset all other dependent values (Resolution, Framerate, CompressionQuantizerMin, CompressionQuantizerMax, KeyFrameInterval)
                if (!encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates.ContainsKey(stream.ConfiguredValues.Resolution.Id) ||
                    configFrameRateSetToDefault)
                {
                    // The resolution is reset when the compression does not offer it or when it
                    // was still at the default. It becomes the encoder default when offered, else
                    // the first resolution key. Only the id is filled; code and size are left
                    // empty.
                    if (encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates.ContainsKey(encoder.DefaultResolution))
                    {
                        stream.ConfiguredValues.Resolution = new ResolutionInformation(encoder.DefaultResolution, null, 0, 0);
                    }
                    else
                    {
                        stream.ConfiguredValues.Resolution = new ResolutionInformation(encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates.Keys.First(), null, 0, 0);
                    }
                }

                // Example: the stream is at 25 fps, the new list is {15, 30} and the encoder
                // default is 30, so the frame rate becomes 30. With a default of 20 instead, it
                // becomes 15, the first entry.
                List<float> fps = encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id];
                if (!fps.Contains(stream.ConfiguredValues.FrameRate.Value) || configFrameRateSetToNonDefault)
                {
                    if (encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id].Contains(encoder.DefaultFrameRate))
                    {
                        stream.ConfiguredValues.FrameRate = encoder.DefaultFrameRate;
                    }
                    else
                    {
                        stream.ConfiguredValues.FrameRate = encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id][0];

                    }
                }

                // Quality values come from the flavor definition's Default, whereas
                // SetDefaultStreamValues uses the encoder's defaults. A missing sub-range sets
                // that value to null, and a missing CompressionQuality block clears all three.
                if (flavorInfo.CompressionDefinitions.ContainsKey(stream.ConfiguredValues.CompressionMode.Id))
                {
                    if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].CompressionQuality != null)
                    {
                        if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin != null)
                        {
                            stream.ConfiguredValues.CompressionQuantizerMin = flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin.Default;
                        }
                        else
                        {
                            stream.ConfiguredValues.CompressionQuantizerMin = null;
                        }
                        if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax != null)
                        {
                            stream.ConfiguredValues.CompressionQuantizerMax = flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax.Default;
                        }
                        else
                        {
                            stream.ConfiguredValues.CompressionQuantizerMax = null;
                        }
                        if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality != null)
                        {
                            // The quality default is truncated to int. Example: 72.6 becomes 72.
                            stream.ConfiguredValues.CompressionQuality = (int)flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality.Default;
                        }
                        else
                        {
                            stream.ConfiguredValues.CompressionQuality = null;
                        }
                    }
                    else
                    {
                        stream.ConfiguredValues.CompressionQuantizerMin = null;
                        stream.ConfiguredValues.CompressionQuantizerMax = null;
                        stream.ConfiguredValues.CompressionQuality = null;
                    }
                    
                    // Net effect of this chain: whenever the flavor defines a key-frame range, the
                    // interval is reset, to the encoder default when that is not -1 and lies in
                    // Min..Max, otherwise to the range Default. Without a range, a set interval
                    // becomes null, and an unset one (null or -1) is left alone. Example: range
                    // 1..300 and encoder default 500 give the range Default.
                    if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval != null &&
                        (stream.ConfiguredValues.KeyFrameInterval == null ||
                        stream.ConfiguredValues.KeyFrameInterval == -1))
                    {
                        if (encoder.DefaultKeyFrameInterval != -1 &&
                            flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval.Min <= encoder.DefaultKeyFrameInterval &&
                            flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval.Max >= encoder.DefaultKeyFrameInterval)
                        {
                            stream.ConfiguredValues.KeyFrameInterval = encoder.DefaultKeyFrameInterval;
                        }
                        else
                        {
                            stream.ConfiguredValues.KeyFrameInterval = (Convert.ToInt32(flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval.Default));
                        }
                    }
                    else if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval == null &&
                        (stream.ConfiguredValues.KeyFrameInterval != null &&
                        stream.ConfiguredValues.KeyFrameInterval != -1))
                    {
                        stream.ConfiguredValues.KeyFrameInterval = null;

                    }
                    else if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval == null &&
                        (stream.ConfiguredValues.KeyFrameInterval == null ||
                        stream.ConfiguredValues.KeyFrameInterval == -1))
                    {
                        // Nothing to reset
                    }
                    else if (encoder.DefaultKeyFrameInterval != -1 &&
                        flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval.Min <= encoder.DefaultKeyFrameInterval &&
                        flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval.Max >= encoder.DefaultKeyFrameInterval)
                    {
                        stream.ConfiguredValues.KeyFrameInterval = encoder.DefaultKeyFrameInterval;

                    }
                    else
                    {
                        stream.ConfiguredValues.KeyFrameInterval = (Convert.ToInt32(flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].KeyFrameInterval.Default));
                    }

                    // Same pattern for bit-rate control. With a flavor definition, the mode is
                    // reset to the encoder default when that is allowed, otherwise to the
                    // definition's Default. Without a definition, a set mode becomes null.
                    if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode != null &&
                        (stream.ConfiguredValues.BitRateControl == null ||
                        stream.ConfiguredValues.BitRateControl.Id == (-1)))
                    {
                        if (encoder.DefaultBitRateControlMode != (-1) &&
                             flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode.Values.Contains(encoder.DefaultBitRateControlMode))
                        {
                            stream.ConfiguredValues.BitRateControl = new BitRateControlModeInformation(encoder.DefaultBitRateControlMode, null);
                        }
                        else
                        {
                            stream.ConfiguredValues.BitRateControl = new BitRateControlModeInformation(Convert.ToInt32(flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode.Default), null);
                        }
                    }
                    else if (flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode == null &&
                        (stream.ConfiguredValues.BitRateControl != null &&
                        stream.ConfiguredValues.BitRateControl.Id != (-1)))
                    {
                        stream.ConfiguredValues.BitRateControl = null;

                    }
                    else if ((flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode != null ||
                        (stream.ConfiguredValues.BitRateControl != null &&
                        stream.ConfiguredValues.BitRateControl.Id != (-1))))
                    {
                        if (encoder.DefaultBitRateControlMode != (-1) &&
                            flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode.Values.Contains(encoder.DefaultBitRateControlMode))
                        {
                            stream.ConfiguredValues.BitRateControl = new BitRateControlModeInformation(encoder.DefaultBitRateControlMode, null);
                        }
                        else
                        {
                            stream.ConfiguredValues.BitRateControl = new BitRateControlModeInformation(Convert.ToInt32(flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode.Default), null);

                        }
                    }
                }
            }
            // True is returned whenever the method gets past the early returns, including when no
            // stream could take the new compression.
            return true;

            #endregion Resolve the encoder for all streams
        }

        #endregion Compression

        #region CompressionQuantizerMin
        /// <summary>
        /// Returns a RangeTypeExtender that ties the flavor's quantizer-minimum range to the
        /// stream's configured values. The result is null when there is no stream or the
        /// compression has no CompressionQuality block. When only the minimum sub-range is missing,
        /// the extender is built over a null range.
        /// </summary>
        public static RangeTypeExtender CompressionQuantizerMin(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);

            if (streamInfo != null)
            {
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoder = captureMode.Encoders[streamInfo.Encoder.Index];

                //Reset to default if default is not set yet
                if (flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id) &&
                    flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality != null &&
                    flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin != null)
                {
                    // A negative Default is overwritten, in the flavor catalog itself, with the
                    // encoder's default. The change stays for every camera of that flavor and
                    // every later call.
                    if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin.Default < 0)
                    {
                        flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin.Default = encoder.DefaultCompressionQuantizerMin;
                    }
                }

                if (flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id) &&
                    flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality != null)
                {
                    RangeTypeExtender range = new RangeTypeExtender(flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin,
                       cam.VideoInputValues, streamInfo.ConfiguredValues, VideoSettingTypes.CompressionQuantizerMin);
                    return range;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when the flavor defines a quantizer-minimum range for the stream's current
        /// compression. A missing stream, compression definition or CompressionQuality block gives
        /// false.
        /// </summary>
        public static bool HasCompressionQuantizerMin(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);
            if (streamInfo != null &&
                flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id))
            {
                if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality == null)
                {
                    return false;
                }

                return flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMin == null ? false : true;
            }
            return false;
        }
        #endregion CompressionQuantizerMin

        #region CompressionQuantizerMax
        /// <summary>
        /// Mirror of CompressionQuantizerMin for the maximum range, including the in-place write of
        /// a negative Default into the shared catalog.
        /// </summary>
        public static RangeTypeExtender CompressionQuantizerMax(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);

            if (streamInfo != null)
            {
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoder = captureMode.Encoders[streamInfo.Encoder.Index];

                if (flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id) &&
                    flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality != null)
                {
                    //Reset to default if default is not set yet
                    if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax != null)
                    {
                        if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax.Default < 0)
                        {
                            flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax.Default = encoder.DefaultCompressionQuantizerMax;
                        }
                    }

                    RangeTypeExtender range = new RangeTypeExtender(flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax,
                       cam.VideoInputValues, streamInfo.ConfiguredValues, VideoSettingTypes.CompressionQuantizerMax);
                    return range;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when the flavor defines a quantizer-maximum range for the stream's current
        /// compression.
        /// </summary>
        public static bool HasCompressionQuantizerMax(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);
            if (streamInfo != null &&
                flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id))
            {
                if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality == null)
                {
                    return false;
                }

                return flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuantizerMax == null ? false : true;
            }
            return false;
        }
        #endregion CompressionQuantizerMax

        #region CompressionQuality

        /// <summary>
        /// Mirror of the quantizer getters for the quality range. A negative flavor Default is
        /// replaced in the catalog with the encoder's default quality.
        /// </summary>
        public static RangeTypeExtender CompressionQuality(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);
            if (streamInfo != null)
            {
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoder = captureMode.Encoders[streamInfo.Encoder.Index];

                // Reset to default if default is not set yet
                if (flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id) &&
                    flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality != null)
                {
                    if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality != null)
                    {
                        if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality.Default < 0)
                        {
                            flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality.Default = encoder.DefaultCompressionQuality;
                        }
                    }

                    RangeTypeExtender range = new RangeTypeExtender(flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality,
                       cam.VideoInputValues, streamInfo.ConfiguredValues, VideoSettingTypes.CompressionQuality);
                    return range;
                }
            }
            return null;

        }
        /// <summary>
        /// True only when the flavor defines a quality range for the stream's current compression.
        /// </summary>
        public static bool HasCompressionQuality(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);
            if (streamInfo != null &&
                flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id))
            {
                if (flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality == null)
                {
                    return false;
                }

                return flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].CompressionQuality.CompressionQuality == null ? false : true;
            }
            return false;
        }
        #endregion CompressionQuality

        #region Resolution

        // Since CameraProperties objects are cleared when one of it children is changed
        // (ex: Model, Brightness, StreamInfo, ...), we bypass the intended collections
        // storage. For one, for most streams, we could just use the current collections.
        // This is inefficient. Also, live and recording may have different lists.
        private static ObservableCollection<ResolutionInfo> m_LiveResolutions = new ObservableCollection<ResolutionInfo>();

        /// <summary>
        /// The resolution cache for recorded streams. It is shared by all cameras and all
        /// schedules, as are the compression caches.
        /// </summary>
        private static ObservableCollection<ResolutionInfo> m_RecordedResolutions = new ObservableCollection<ResolutionInfo>();

        /// <summary>
        /// Gets the possible resolutions.
        /// </summary>
        /// <param name="cam">The cam.</param>
        /// <returns></returns>
        public static ObservableCollection<ResolutionInfo> PossibleResolutions(this CameraVideoInfo cam, bool isLive, bool forceRefresh)
        {
            if (isLive)
            {
                if (m_LiveResolutions == null ||
                    m_LiveResolutions.Count == 0 ||
                    forceRefresh)
                {
                    m_LiveResolutions = RefreshPossibleResolutions(cam, isLive);
                }

                return m_LiveResolutions;
            }
            else
            {
                if (m_RecordedResolutions == null ||
                    m_RecordedResolutions.Count == 0 ||
                    forceRefresh)
                {
                    m_RecordedResolutions = RefreshPossibleResolutions(cam, isLive);
                }

                return m_RecordedResolutions;
            }

        }

        /// <summary>
        /// Built from a single stream only: the live stream, or the first recorded stream. The list
        /// holds the resolutions its encoder offers for its current compression. IsDefault marks
        /// that encoder's default resolution.
        /// </summary>
        private static ObservableCollection<ResolutionInfo> RefreshPossibleResolutions(this CameraVideoInfo cam, bool isLive)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            var stream = isLive ? cam.LiveStreamInfo : cam.FindFirstRecordedStream();

            if (stream != null)
            {
                var captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                var encoders = captureMode.Encoders[stream.Encoder.Index];

                var returned = new ObservableCollection<ResolutionInfo>();
                var compression = encoders.Compressions[stream.ConfiguredValues.CompressionMode.Id];
                foreach (int availableResolutionId in compression.ResolutionFrameRates.Keys)
                {
                    // Ids unknown to Constants.AllResolutions are skipped, and each id is listed
                    // once.
                    if (Constants.AllResolutions.ContainsKey(availableResolutionId) &&
                        FindResolution(returned, availableResolutionId) == null)
                    {
                        ResolutionInfo resInfo = Constants.AllResolutions[availableResolutionId];
                        var resolutionInfo = new ResolutionInfo()
                        {
                            Id = resInfo.Id,
                            Code = resInfo.Code,
                            IsDefault = (encoders.DefaultResolution == availableResolutionId),
                            DisplayOrder = resInfo.DisplayOrder,
                            Height = resInfo.Height,
                            Width = resInfo.Width
                        };

                        returned.Add(resolutionInfo);
                    }
                }

                return returned;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a ResolutionInfo object which represents the camera's Resolution for the logical namespace being evalutated (live, recording continuous, recording event.)
        /// </summary>
        /// <param name="cam">The Camera in question</param>
        /// <param name="isLive">Indicates whether the Live property should be consider or not</param>
        /// <returns></returns>
        /// NOTE: This function is here to reduce logic replication.  If you are working with profile items, you should call a function that gets the Resolution on a VideoProfile object

        public static ResolutionInfo Resolution(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            // Uses the cached resolution list without refreshing it. The result is null when the
            // stream is missing or its resolution is not in the cache.
            var availableCompressions = cam.PossibleResolutions(isLive, false);
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);
            return stream == null
                ? null
                : FindResolution(availableCompressions, stream.ConfiguredValues.Resolution.Id);
        }

        /// <summary>
        /// Returns the catalog name of the stream's resolution, or an empty string when there is no
        /// stream or the id is unknown.
        /// </summary>
        public static String ResolutionName(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo streamToReturn = cam.FindStream(isLive, isContinuous, scheduleId);

            if (streamToReturn != null && Constants.AllResolutions.ContainsKey(streamToReturn.ConfiguredValues.Resolution.Id))
            {
                return Constants.AllResolutions[streamToReturn.ConfiguredValues.Resolution.Id].Name;
            }

            return string.Empty;
        }

        public static String ResolutionCodeOrSize(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo streamToReturn = cam.FindStream(isLive, isContinuous, scheduleId);

            if (streamToReturn != null && Constants.AllResolutions.ContainsKey(streamToReturn.ConfiguredValues.Resolution.Id))
            {
                // A resolution whose code is "Custom" is shown as its size, for example 1280x720.
                // Any other code is shown as it is.
                return Constants.AllResolutions[streamToReturn.ConfiguredValues.Resolution.Id].Code != "Custom" ? 
                    Constants.AllResolutions[streamToReturn.ConfiguredValues.Resolution.Id].Code : 
                    Constants.AllResolutions[streamToReturn.ConfiguredValues.Resolution.Id].Width + "x" + Constants.AllResolutions[streamToReturn.ConfiguredValues.Resolution.Id].Height;
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares the stream's resolution with the default of the encoder the stream actually
        /// uses.
        /// </summary>
        public static bool IsDefaultResolution(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);
            if (streamInfo != null)
            {
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoder = captureMode.Encoders[streamInfo.Encoder.Index];
                return streamInfo.ConfiguredValues.Resolution.Id == encoder.DefaultResolution;
            }
            return false;
        }

        /// <summary>
        /// A linear search by id, returning null when the id is absent.
        /// </summary>
        private static ResolutionInfo FindResolution(this ObservableCollection<ResolutionInfo> list, int resolutionId)
        {
            foreach (ResolutionInfo resolution in list)
            {
                if (resolution.Id == resolutionId)
                {
                    return resolution;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the resolution of one stream and returns true. Nothing changes, and false is
        /// returned, when there is no stream or the id is unchanged. The new id must be a key of
        /// the current encoder and compression's resolution map, because its frame-rate list is
        /// read immediately.
        /// </summary>
        public static bool SetResolution(this CameraVideoInfo cam, ResolutionInfo newRes, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo stream = cam.FindStream(isLive, isContinuous, scheduleId);
            CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
            if (stream != null)
            {
                EncoderInfo encoder = captureMode.Encoders[stream.Encoder.Index];

                //Determine whether frame rate should be reset to default
                var configFrameRateSetToDefault = stream.ConfiguredValues.FrameRate == captureMode.Encoders[stream.Encoder.Index].DefaultFrameRate;

                if (stream.ConfiguredValues.Resolution.Id != newRes.Id)
                {
                    stream.ConfiguredValues.Resolution = new ResolutionInformation(newRes.Id, null, 0, 0);

                    List<float> fps = encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id];
                    // NOTE: If the new resolution doesn't support the previous framerate, or if it's already the default framerate, set the default
                    if (!fps.Contains(stream.ConfiguredValues.FrameRate.Value) || configFrameRateSetToDefault)
                    {
                        if (encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id].Contains(encoder.DefaultFrameRate))
                        {
                            stream.ConfiguredValues.FrameRate = encoder.DefaultFrameRate;
                        }
                        else
                        {
                            stream.ConfiguredValues.FrameRate = encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id][0];
                        }
                    }
                    return true;
                }                 

            }
            return false;
        }

        #endregion Resolution

        /// <summary>
        /// Gets the KeyFrameInterval setting of the Camera object, if such a Key Frame Interval has been defined on the Flavor 
        /// </summary>
        /// <seealso cref="Syravex.Video.Data.DataAccessInterfaces.RangeType" />
        public static RangeTypeExtender KeyFrameInterval(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            // Returns a range extender over the flavor's key-frame range for the stream's
            // compression. It is null when there is no stream, no definition for the compression,
            // or no range.
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo streamInfo = cam.FindStream(isLive, isContinuous, scheduleId);

            if (streamInfo != null &&
                flavorInfo.CompressionDefinitions.ContainsKey(streamInfo.ConfiguredValues.CompressionMode.Id))
            {
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoderInfo = captureMode.Encoders[streamInfo.Encoder.Index];

                RangeType origRange = flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].KeyFrameInterval;
                if (origRange != null)
                {
                    RangeTypeExtender range = new RangeTypeExtender(flavorInfo.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id].KeyFrameInterval,
                       cam.VideoInputValues, streamInfo.ConfiguredValues, VideoSettingTypes.KeyFrameInterval);
                    return range;
                }
            }
            return null;
        }

        #region Frame Rate

        // Since CameraProperties objects are cleared when one of its children is changed
        // (ex: Model, Brightness, StreamInfo, ...), we bypass the intended collections
        // storage. For one, for most streams, we could just use the current collections.
        // This is inefficient. Also, live and recording may have different lists.
        private static ObservableCollection<FrameRateInfo> m_LiveFrameRates = new ObservableCollection<FrameRateInfo>();

        /// <summary>
        /// The frame-rate cache for recorded streams is one list for all schedules and stream
        /// kinds, although the refresh reads one specific stream.
        /// </summary>
        private static ObservableCollection<FrameRateInfo> m_RecordedFrameRates = new ObservableCollection<FrameRateInfo>();

        /// <summary>
        /// Gets the possible framerates.
        /// </summary>
        /// <param name="cam">The cam.</param>
        /// <returns></returns>
        public static ObservableCollection<FrameRateInfo> PossibleFrameRates(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId, bool forceRefresh)
        {
            if (isLive)
            {
                if (m_LiveFrameRates == null ||
                    m_LiveFrameRates.Count == 0 ||
                    forceRefresh)
                {
                    m_LiveFrameRates = RefreshPossibleFrameRates(cam, isLive, isContinuous, scheduleId);
                }
                return m_LiveFrameRates;
            }
            else
            {
                if (m_RecordedFrameRates == null ||
                    m_RecordedFrameRates.Count == 0 ||
                    forceRefresh)
                {
                    m_RecordedFrameRates = RefreshPossibleFrameRates(cam, isLive, isContinuous, scheduleId);
                }
                return m_RecordedFrameRates;
            }
        }

        /// <summary>
        /// Returns the frame rates offered for the stream's current compression and resolution,
        /// marking the encoder's default. The stream is the live stream, the addressed recorded
        /// stream, or the first recorded stream when scheduleId is -1. Any exception yields null.
        /// </summary>
        private static ObservableCollection<FrameRateInfo> RefreshPossibleFrameRates(CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            try
            {
                ModelInfo modelInfo = Models[cam.Model];
                FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
                StreamInfo stream = null;
                if (isLive)
                {
                    stream = cam.LiveStreamInfo;
                }
                else
                {
                    if (scheduleId != -1)
                    {
                        stream = cam.FindRecordedStream(isContinuous, scheduleId);
                    }
                    else
                    {
                        stream = cam.FindFirstRecordedStream();
                    }
                }

                if (stream != null)
                {
                    CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                    EncoderInfo encoder = captureMode.Encoders[stream.Encoder.Index];

                    ObservableCollection<FrameRateInfo> returned = new ObservableCollection<FrameRateInfo>();
                    CompressionInfo compression = encoder.Compressions[stream.ConfiguredValues.CompressionMode.Id];
                    // When the resolution is not offered by the compression, an empty list is
                    // returned rather than null.
                    if (compression.ResolutionFrameRates.ContainsKey(stream.ConfiguredValues.Resolution.Id))
                    {
                        List<float> framerates = compression.ResolutionFrameRates[stream.ConfiguredValues.Resolution.Id];
                        foreach (var availableFrameRateId in framerates)
                        {
                            float availableFrameRate = (float)availableFrameRateId;
                            if (FindFrameRate(returned, availableFrameRate) == null)
                            {
                                var frameRateInfo = new FrameRateInfo()
                                {
                                    FrameRate = availableFrameRate,
                                    IsDefault = encoder.DefaultFrameRate == availableFrameRate
                                };

                                returned.Add(frameRateInfo);
                            }
                        }
                    }

                    return returned;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a FrameRateInfo object which represents the camera's FrameRate for the logical namespace being evalutated (live, recording continuous, recording event.)
        /// </summary>
        /// <param name="cam">The Camera in question</param>
        /// <param name="isLive">Indicates whether the Live property should be consider or not</param>
        /// <returns></returns>
        /// NOTE: This function is here to reduce logic replication.  If you are working with profile items, you should call a function that gets the FrameRate on a VideoProfile object
        /// 
        public static FrameRateInfo FrameRate(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            // This getter always forces a refresh, so the list matches the addressed stream before
            // the current rate is looked up.
            var availableCompressions = cam.PossibleFrameRates(isLive, isContinuous, scheduleId, true);
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);
            return stream == null
                ? null
                : availableCompressions.FindFrameRate(stream.ConfiguredValues.FrameRate.Value);
        }

        public static String FrameRateName(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo streamToReturn = cam.FindStream(isLive, isContinuous, scheduleId);
            if (streamToReturn != null)
            {
                // Example: a frame rate of 15 gives "15fps".
                return streamToReturn.ConfiguredValues.FrameRate + "fps";
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares the stream's frame rate with the default of the encoder the stream uses.
        /// </summary>
        public static bool IsDefaultFrameRate(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];

            StreamInfo stream = cam.FindStream(isLive, isContinuous, scheduleId);

            CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];

            if (stream != null)
            {
                EncoderInfo encoder = captureMode.Encoders[stream.Encoder.Index];
                return stream.ConfiguredValues.FrameRate == encoder.DefaultFrameRate;
            }
            return false;
        }

        /// <summary>
        /// Exact float equality; a rate missing from the list gives null.
        /// </summary>
        private static FrameRateInfo FindFrameRate(this ObservableCollection<FrameRateInfo> list, float frameRate)
        {
            foreach (var frate in list)
            {
                if (frate.FrameRate == frameRate)
                {
                    return frate;
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the frame rate without checking it against the offered list. It returns false
        /// when there is no stream or the value is unchanged.
        /// </summary>
        public static bool SetFrameRate(this CameraVideoInfo cam, FrameRateInfo newFrameRate, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo stream = cam.FindStream(isLive, isContinuous, scheduleId);
            if (stream != null &&
                stream.ConfiguredValues.FrameRate != newFrameRate.FrameRate)
            {
                stream.ConfiguredValues.FrameRate = newFrameRate.FrameRate;
                return true;
            }
            return false;
        }

        #endregion Frame Rate

        #region Bit Rate Control Mode

        // Since CameraProperties objects are cleared when one of its children is changed
        // (ex: Model, Brightness, StreamInfo, ...), we bypass the intended collections
        // storage. For one, for most streams, we could just use the current collections.
        // This is inefficient. Also, live and recording may have different lists.
        private static ObservableCollection<BitRateControlInfo> m_LiveBitRateControlModes = new ObservableCollection<BitRateControlInfo>();

        /// <summary>
        /// The bit-rate-control cache for recorded streams. Like the other option caches it is
        /// static and shared by every camera.
        /// </summary>
        private static ObservableCollection<BitRateControlInfo> m_RecordedBitRateControlModes = new ObservableCollection<BitRateControlInfo>();

        /// <summary>
        /// Gets the possible bitrate control modes.
        /// </summary>
        /// <param name="cam">The cam.</param>
        /// <returns></returns>
        public static ObservableCollection<BitRateControlInfo> PossibleBitRateControlModes(this CameraVideoInfo cam, bool isLive, bool forceRefresh)
        {
            if (isLive)
            {
                if (m_LiveBitRateControlModes == null ||
                    m_LiveBitRateControlModes.Count == 0 ||
                    forceRefresh)
                {
                    m_LiveBitRateControlModes = RefreshPossibleBitRateControlModes(cam, isLive);
                }
                return m_LiveBitRateControlModes;
            }
            else
            {
                if (m_RecordedBitRateControlModes == null ||
                    m_RecordedBitRateControlModes.Count == 0 ||
                    forceRefresh)
                {
                    m_RecordedBitRateControlModes = RefreshPossibleBitRateControlModes(cam, isLive);
                }
                return m_RecordedBitRateControlModes;
            }
        }

        /// <summary>
        /// Lists the bit-rate control modes the flavor allows for the stream's current compression,
        /// keeping only ids known to Constants.BitRateControls. IsDefault marks the encoder's
        /// default mode. The list is empty when the compression has no definition, and null when
        /// there is no stream.
        /// </summary>
        private static ObservableCollection<BitRateControlInfo> RefreshPossibleBitRateControlModes(CameraVideoInfo cam, bool isLive)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            StreamInfo stream = isLive ? cam.LiveStreamInfo : cam.FindFirstRecordedStream();

            if (stream != null)
            {

                CaptureModeInfo captureMode = flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
                EncoderInfo encoder = captureMode.Encoders[stream.Encoder.Index];

                ObservableCollection<BitRateControlInfo> returned = new ObservableCollection<BitRateControlInfo>();

                if (flavorInfo.CompressionDefinitions.ContainsKey(stream.ConfiguredValues.CompressionMode.Id))
                {
                    EnumType<int> availableBitRateControlModes = flavorInfo.CompressionDefinitions[stream.ConfiguredValues.CompressionMode.Id].BitRateControlMode;
                    if (availableBitRateControlModes != null)
                    {
                        foreach (int availableBitRateControlModeId in availableBitRateControlModes.Values)
                        {
                            if (Constants.BitRateControls.ContainsKey(availableBitRateControlModeId))
                            {
                                if (FindBitRateControlMode(returned, availableBitRateControlModeId) == null)
                                {
                                    BitRateControlInfo brmInfo = Constants.BitRateControls[availableBitRateControlModeId];
                                    var brcInfo = new BitRateControlInfo()
                                    {
                                        Id = brmInfo.Id,
                                        Name = brmInfo.Name,
                                        IsDefault = encoder.DefaultBitRateControlMode == availableBitRateControlModeId
                                    };

                                    returned.Add(brcInfo);
                                }
                            }
                        }
                    }
                }
                return returned;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a BitRateControlModeInfo object which represents the camera's BitRateControlMode for the logical namespace being evalutated (live, recording continuous, recording event.)
        /// </summary>
        /// <param name="cam">The Camera in question</param>
        /// <param name="isLive">Indicates whether the Live property should be consider or not</param>
        /// <returns></returns>
        /// NOTE: This function is here to reduce logic replication.  If you are working with profile items, you should call a function that gets the BitRateControlMode on a VideoProfile object

        public static BitRateControlInfo BitRateControlMode(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            // Uses the cached list without refreshing it. The result is null when there is no
            // stream or the stream has no bit-rate control.
            var availableCompressions = cam.PossibleBitRateControlModes(isLive, false);
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);
            return stream == null || stream.ConfiguredValues.BitRateControl == null
                ? null
                : availableCompressions.FindBitRateControlMode(stream.ConfiguredValues.BitRateControl.Id);
        }

        /// <summary>
        /// A linear search by id, returning null when the id is absent.
        /// </summary>
        private static BitRateControlInfo FindBitRateControlMode(this ObservableCollection<BitRateControlInfo> list, int bitRateControlModeId)
        {
            foreach (BitRateControlInfo bitRateControlMode in list)
            {
                if (bitRateControlMode.Id == bitRateControlModeId)
                {
                    return bitRateControlMode;
                }
            }
            return null;
        }

        public static bool SetBitRateControlMode(this CameraVideoInfo cam, BitRateControlInfo newBitRateControl, bool isLive, bool isContinuous, int scheduleId)
        {
            StreamInfo stream = cam.FindStream(isLive, isContinuous, scheduleId);
            // The stream's current BitRateControl must already be set, because its Id is compared.
            // The new mode is stored with its name, and false is returned when it is unchanged.
            if (stream != null && stream.ConfiguredValues.BitRateControl.Id != newBitRateControl.Id)
            {
                stream.ConfiguredValues.BitRateControl = new BitRateControlModeInformation(newBitRateControl.Id, newBitRateControl.Name);
                return true;
            }
            return false;
        }

        #endregion Bit Rate Control Mode

        #region BitRate

        /// <summary>
        /// These ids are compared with BitRateControl.Id by IsConstantFrameRate, IsConstantBitRate
        /// and IsVariableBitRate.
        /// </summary>
        private const int ConstantFrameRateControlModeId = 1;
        private const int ConstantBitRateControlModeId = 2;
        private const int VariableBitRateControlModeId = 3;

        /// <summary>
        /// Returns 0 when there is no stream. A stream with no configured bit rate reports the
        /// calculated value; otherwise the configured one is returned.
        /// </summary>
        public static long BitRate(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);

            return stream == null
                ? 0
                : stream.ConfiguredValues.BitRate == null
                    ? stream.GetCalculatedBitRate()
                    : stream.ConfiguredValues.BitRate.Value;
        }

        /// <summary>
        /// The value is stored even when unchanged; the return value only says whether it differed.
        /// Passing null switches the stream to the calculated bit rate.
        /// </summary>
        public static bool SetBitRate(this CameraVideoInfo cam, long? value, bool isLive, bool isContinuous, int scheduleId)
        {
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);

            var returnValue = false;
            if (stream != null && stream.ConfiguredValues != null)
            {
                var current = stream.ConfiguredValues.BitRate;
                if (current != value || current.HasValue != value.HasValue)
                {
                    returnValue = true;
                }
                stream.ConfiguredValues.BitRate = value;
            }

            return returnValue;
        }

        /// <summary>
        /// A missing stream counts as default. Otherwise default means no explicit bit rate is
        /// configured.
        /// </summary>
        public static bool IsDefaultBitRate(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);

            return stream == null
                       ? true
                       : (stream.ConfiguredValues.BitRate == null);
        }


        /// <summary>
        /// Returns true if camera is not in default and it is below  minimum recommended bit rate
        /// </summary>
        /// <param name="cam"></param>
        /// <param name="isLive"></param>
        /// <param name="isContinuous"></param>
        /// <returns></returns>
        public static bool IsDefaultBitRateLower(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            // True only for an explicit bit rate below the calculated one. Example: calculated
            // 4000000 and configured 2000000 give true. A null configured value gives false.
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);
            return stream != null && stream.ConfiguredValues.BitRate != null && stream.ConfiguredValues.BitRate < stream.GetCalculatedBitRate();
        }

        /// <summary>
        /// Each of these three checks is false when there is no stream or no bit-rate control, and
        /// otherwise compares the control id with one of the constants above.
        /// </summary>
        public static bool IsConstantBitRate(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);

            return stream == null || stream.ConfiguredValues.BitRateControl == null
                ? false
                : stream.ConfiguredValues.BitRateControl.Id == ConstantBitRateControlModeId;
        }

        public static bool IsVariableBitRate(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);

            return stream == null || stream.ConfiguredValues.BitRateControl == null
                ? false
                : stream.ConfiguredValues.BitRateControl.Id == VariableBitRateControlModeId;
        }

        public static bool IsConstantFrameRate(this CameraVideoInfo cam, bool isLive, bool isContinuous, int scheduleId)
        {
            var stream = cam.FindStream(isLive, isContinuous, scheduleId);

            return stream == null || stream.ConfiguredValues.BitRateControl == null
                ? false
                : stream.ConfiguredValues.BitRateControl.Id == ConstantFrameRateControlModeId;
        }


        /// <summary>
        /// The calculation uses the compression id, the resolution's width and height from
        /// Constants.AllResolutions, and the frame rate, and delegates to BitRateCalculator. The
        /// frame rate must be set, because its Value is read.
        /// </summary>
        private static long GetCalculatedBitRate(this StreamInfo streamToReturn)
        {
            int cid = streamToReturn.ConfiguredValues.CompressionMode.Id;
            int w = Constants.AllResolutions[streamToReturn.ConfiguredValues.Resolution.Id].Width;

            int h = Constants.AllResolutions[streamToReturn.ConfiguredValues.Resolution.Id].Height;

            float fr = streamToReturn.ConfiguredValues.FrameRate.Value;
            return BitRateCalculator.Calculate(cid, w, h, fr);
        }

        #endregion BitRate

        #region Capture Mode

        /// <summary>
        /// Lists the flavor's capture modes allowed on the camera's input, or all of them when the
        /// input has no entry. IsDefault is set on the catalog entry for the flavor's default mode.
        /// </summary>
        public static ObservableCollection<CaptureModeInfo> CaptureModes(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            ObservableCollection<CaptureModeInfo> returned = new ObservableCollection<CaptureModeInfo>();
            foreach (var key in flavorInfo.CaptureModes.Keys)
            {
                CaptureModeInfo captureMode = flavorInfo.CaptureModes[key];
                if (!flavorInfo.CapturesModesPerInput.ContainsKey(cam.VideoInputIndex) ||
                    flavorInfo.CapturesModesPerInput[cam.VideoInputIndex].Contains(key))
                {
                    if (key == flavorInfo.DefaultCaptureMode)
                    {
                        captureMode.IsDefault = true;
                    }
                    returned.Add(captureMode);
                }
            }
            return returned;
        }

        /// <summary>
        /// Counts with the same input filter as CaptureModes, so it matches that list's length.
        /// </summary>
        public static int CaptureModesCount(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            int counter = 0;
            foreach (var key in flavorInfo.CaptureModes.Keys)
            {
                if (!flavorInfo.CapturesModesPerInput.ContainsKey(cam.VideoInputIndex) ||
                    flavorInfo.CapturesModesPerInput[cam.VideoInputIndex].Contains(key))
                {
                    ++counter;
                }
            }
            return counter;
        }

        /// <summary>
        /// Returns the catalog entry for the camera's current capture mode and throws when the id
        /// is not in the flavor.
        /// </summary>
        public static CaptureModeInfo CaptureMode(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];
            return flavorInfo.CaptureModes[cam.VideoInputValues.CaptureMode.Id];
        }

        /// <summary>
        /// Changing the capture mode resets every stream to the new mode's defaults, so stream
        /// settings must be applied after this call.
        /// </summary>
        public static void SetCaptureMode(this CameraVideoInfo cam, CaptureModeInfo newCaptureMode)
        {
            cam.VideoInputValues.CaptureMode = new CaptureModeInformation(newCaptureMode.Id, newCaptureMode.Name);
            cam.SetDefaultAllStreamValues();
        }

        #endregion Capture Mode

        #region Brightness

        /// <summary>
        /// Each picture-setting getter builds a new extender over the flavor's range and the
        /// camera's input values, with no stream configuration. The flavor range passed in may be
        /// null.
        /// </summary>
        public static RangeTypeExtender Brigthness(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];

            return new RangeTypeExtender(flavorInfo.Brightness, cam.VideoInputValues, null, VideoSettingTypes.Brightness);
        }

        #endregion Brightness

        #region Contrast

        public static RangeTypeExtender Contrast(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];

            return new RangeTypeExtender(flavorInfo.Contrast, cam.VideoInputValues, null, VideoSettingTypes.Contrast);
        }

        #endregion Contrast

        #region Hue

        public static RangeTypeExtender Hue(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];

            return new RangeTypeExtender(flavorInfo.Hue, cam.VideoInputValues, null, VideoSettingTypes.Hue);
        }

        #endregion Hue

        #region Saturation

        public static RangeTypeExtender Saturation(this CameraVideoInfo cam)
        {
            ModelInfo modelInfo = Models[cam.Model];
            FlavorInfo flavorInfo = modelInfo.Flavors[cam.Flavor];

            return new RangeTypeExtender(flavorInfo.Saturation, cam.VideoInputValues, null, VideoSettingTypes.Saturation);
        }

        #endregion Saturation

        #endregion public class CameraVideoInfo

        #region Log Helpers
        /// <summary>
        /// One logger shared by every method of the class; ValidateCameraProfileStream also reports
        /// its errors through it.
        /// </summary>
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetLogger("Syravex.VideoSolutions.ControlCenter.Workspaces.SystemComponents.VideoQuality");

        /// <summary>
        /// Writes the camera's profile, input settings, each recording schedule with its streams,
        /// and the live settings to the info log.
        /// </summary>
        public static void LogAllSettings(this CameraVideoInfo value)
        {
            if (value.CameraProfile != null)
            {
                m_logger.Info("   Camera Profile : " + value.CameraProfile.Name + "(" + value.CameraProfile.Id + ")");
            }
            m_logger.Info("   Input Settings : " +
                "Capture Mode(" + value.CaptureMode().Name + ") " +
                ((value.Brigthness() == null) ? "" : "Brightness(" + value.Brigthness().Value) + ") " +
                ((value.Saturation() == null) ? "" : "Saturation(" + value.Saturation().Value) + ") " +
                ((value.Contrast() == null) ? "" : "Contrast(" + value.Contrast().Value) + ") " +
                ((value.Hue() == null) ? "" : "Hue(" + value.Hue().Value) + ")");

            if (value.RecordingInfo != null)
            {
                m_logger.Info("   Recording Settings :");
                foreach (int id in value.RecordingInfo.Keys)
                {
                    RecordingInfo info = value.RecordingInfo[id];

                    // The motion flag and alternate quality appear only for the Motion behaviour.
                    // Audio and ESM appear only when the camera has them.
                    m_logger.Info("      Schedule(" + info.Schedule.Name + ")" +
                        " Behaviour(" + info.Behaviour.ToString() + ") " +
                        (info.Behaviour == RecordingBehaviour.Motion ?
                        "Flag(" + info.FlagEvent + ") " +
                        "UseAlternateQuality(" + info.UseAlternateQualityForMotion + ") " : "") +
                        "Pre(" + info.Pre + ") " + "Post(" + info.Post + ") " +
                        (value.AudioExists ? "Audio(" + info.IsAudio + ") " : "") +
                        (value.ESMExists ? "ESM(" + info.ESM + ") " : ""));

                    if (info.ContinuousVideoSettings != null)
                    {
                        m_logger.Info("      Continuous Stream Settings :");
                        LogStreamSettings(value, info.ContinuousVideoSettings);
                    }
                    if (info.EventVideoSettings != null)
                    {
                        m_logger.Info("      Event Stream Settings :");
                        LogStreamSettings(value, info.EventVideoSettings);
                    }
                }
            }
            m_logger.Info("   Live Same as: " + (value.LiveSameAs ? "true" : "false"));
            if (value.LiveStreamInfo != null)
            {
                m_logger.Info("      Live Stream Settings :");
                LogStreamSettings(value, value.LiveStreamInfo);
            }
        }

        /// <summary>
        /// Any exception, such as an id missing from the catalog, is swallowed, so that stream's
        /// line is simply not logged.
        /// </summary>
        public static void LogStreamSettings(this CameraVideoInfo value, StreamInfo streamSettings)
        {
            try
            {
                if (streamSettings == null)
                {
                    return;
                }
                m_logger.Info("         EncoderIndex(" + streamSettings.Encoder.Index +
                            ") Compression(" + Constants.AllCompressionModes[streamSettings.ConfiguredValues.CompressionMode.Id].Name +
                            ") Resolution(" + Constants.AllResolutions[streamSettings.ConfiguredValues.Resolution.Id].Code +
                        " (" + Constants.AllResolutions[streamSettings.ConfiguredValues.Resolution.Id].Width +
                        "x" + Constants.AllResolutions[streamSettings.ConfiguredValues.Resolution.Id].Height +
                        ")) FrameRate(" + streamSettings.ConfiguredValues.FrameRate.Value +
                        ") " +
                        (streamSettings.ConfiguredValues.CompressionQuality.HasValue ? ("CompressionQuality(" + streamSettings.ConfiguredValues.CompressionQuality + ") ") : "") +
                        (streamSettings.ConfiguredValues.CompressionQuantizerMin.HasValue ? ("CompressionQuantizerMin(" + streamSettings.ConfiguredValues.CompressionQuantizerMin + ") ") : "") +
                        (streamSettings.ConfiguredValues.CompressionQuantizerMax.HasValue ? ("CompressionQuantizerMax(" + streamSettings.ConfiguredValues.CompressionQuantizerMax + ") ") : "") +
                        (streamSettings.ConfiguredValues.KeyFrameInterval.HasValue ? ("KeyFrameInterval(" + streamSettings.ConfiguredValues.KeyFrameInterval + ") ") : "") +
                        (streamSettings.ConfiguredValues.BitRateControl != null ? ("BitRateControlMode(" + Constants.BitRateControls[streamSettings.ConfiguredValues.BitRateControl.Id].Name + ") ") : "") +
                        (streamSettings.ConfiguredValues.BitRate.HasValue ? ("BitRate(" + streamSettings.ConfiguredValues.BitRate + ") ") : "") +
                        ((streamSettings.VideoProfile != null) ? "Video Profile(" + streamSettings.VideoProfile.Name + " ID(" + streamSettings.VideoProfile.Id + "))" : "")
                    );
            }
            catch (Exception)
            {
            }
        }
        #endregion Log Helpers

        #region Local Variables

        /// <summary>
        /// The singleton is fetched once, when the class is first initialized, and every catalog
        /// accessor reads through it.
        /// </summary>
        private static VideoQualityManager m_videoQualityManager = VideoQualityManager.GetInstance();

        #endregion Local Variables
    }
}
