/*
 * Provides one shared instance that stands between the screens and a camera business service for
 * video quality settings. It fetches encoding constants, camera models, schedules, video profiles
 * and camera profiles on first read and keeps them until RefreshConfiguration or ClearData drops
 * them, so the next read fetches them again. Cameras loaded by group or by camera profile are
 * wrapped in SingleCameraViewModel objects and held in two concurrent caches keyed by camera ID;
 * each load clears its own cache first. ValidateCamData checks a camera's input, recording and
 * live settings against its model's flavor, rewrites invalid values to defaults, detaches profiles
 * whose values it changed and reports whether anything changed. Saving a profile updates the
 * cached lists, pushes camera profile changes into every camera using it, and raises events so
 * listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

using System.Collections.Concurrent;
using Syravex.VideoSolutions.Business.Services.Common;

using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;

using Syravex.VideoSolutions.ControlCenter.Workspaces;

using Syravex.VideoSolutions.Diagnostics.Logging;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Obtained only through GetInstance, because the constructor is private. Apart from instance
    /// creation, none of the cached fields below are guarded by a lock; only the two camera caches
    /// are concurrent collections.
    /// </summary>
    public class VideoQualityManager : Subject
    {
        /// <summary>
        /// Every info dump and error message of this class goes to this named logger. The large
        /// info dumps are guarded by IsInfoEnabled, so they cost nothing when info logging is off.
        /// </summary>
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetLogger( "Syravex.VideoSolutions.ControlCenter.Workspaces.SystemComponents.VideoQuality" );

        /// <summary>
        /// Created lazily by GetInstance and then returned for the life of the process.
        /// </summary>
        private static VideoQualityManager m_instance = null;
        /// <summary>
        /// Lock object held by GetInstance, so two threads calling it together for the first time
        /// still create only one instance.
        /// </summary>
        private static Object m_instanceLock = new Object();

        /// <summary>
        /// Set once, by FindCameraService in the constructor. The "as" cast yields null when the
        /// returned service is not an ICamera2, and it also stays null when the lookup throws; in
        /// either case every member below that calls it throws a NullReferenceException.
        /// </summary>
        private ICamera2 m_cameraService = null;

        /// <summary>
        /// Null means not fetched yet; Constants fills it on first read, and RefreshConfiguration
        /// and ClearData set it back to null.
        /// </summary>
        private VideoSettingsConstants m_videoSettingsConstants = null;

        /// <summary>
        /// Keyed by model ID. Validation and logging index it with a camera's Model and then index
        /// that model's Flavors with the camera's Flavor, so an unknown ID throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, ModelInfo> m_allModels = null;

        /// <summary>
        /// Filled by the private Schedules property. ClearData resets it, while
        /// RefreshConfiguration leaves it in place.
        /// </summary>
        private ScheduleListDS m_schedules = null;

        /// <summary>
        /// Cached profile list. New profiles are appended, updated ones are replaced by ID, and
        /// after a delete the whole list is fetched again.
        /// </summary>
        private List<VideoProfile> m_videoProfiles = null;

        /// <summary>
        /// Cached camera profiles keyed by profile ID, filled by CameraProfiles on first read.
        /// </summary>
        private Dictionary<int, CameraProfile> m_cameraProfiles = null;

        /// <summary>
        /// Filled by GetCamerasFromGroup, which clears it first. GetCamerasFromCameraProfile reuses
        /// its view models, and SaveCameraProfile looks up a sample camera in it for a new profile.
        /// </summary>
        private ConcurrentDictionary<int, SingleCameraViewModel> m_camerasForGroupsCache = new ConcurrentDictionary<int, SingleCameraViewModel>();

        /// <summary>
        /// Filled by GetCamerasFromCameraProfile, which clears it first. GetCamerasFromGroup
        /// replaces entries here for cameras it loads, so both caches point at the same view model
        /// for a camera.
        /// </summary>
        private ConcurrentDictionary<int, SingleCameraViewModel> m_camerasForProfilesCache = new ConcurrentDictionary<int, SingleCameraViewModel>();

        #region events

        /// <summary>
        /// Carries the camera that was just saved, or that a caller passed to
        /// RaiseOnCameraVideoInfoChanged.
        /// </summary>
        public class CameraVideoInfoChangedEventArgs : EventArgs
        {
            public CameraVideoInfo UpdatedCameraVideoInfo;
            public CameraVideoInfoChangedEventArgs(CameraVideoInfo cvi) { this.UpdatedCameraVideoInfo = cvi; }
        }

        /// <summary>
        /// Carries the list returned by VideoProfiles when the event is raised, which is the same
        /// list object the manager caches until RefreshVideoProfiles replaces it.
        /// </summary>
        public class VideoProfilesChangedEventArgs : EventArgs
        {
            public List<VideoProfile> UpdatedVideoProfiles;
            public VideoProfilesChangedEventArgs(List<VideoProfile> vpList) { this.UpdatedVideoProfiles = vpList; }
        }

        public delegate void WizardHasFinishedEventHandler();
        /// <summary>
        /// Raised only by RefreshConfiguration, after the cached configuration has been dropped.
        /// </summary>
        public event WizardHasFinishedEventHandler WizardHasFinished;

        public delegate void CameraVideoInfoChangedEventHandler(Object sender, CameraVideoInfoChangedEventArgs e);
        /// <summary>
        /// Raised by SaveCameraVideoInfo after the camera has been sent to the service, and by
        /// RaiseOnCameraVideoInfoChanged.
        /// </summary>
        public event CameraVideoInfoChangedEventHandler CameraVideoInfoChangedEvent;

        public delegate void VideoProfilesChangedEventHandler(Object sender, VideoProfilesChangedEventArgs e);
        /// <summary>
        /// Raised after a video profile is saved or deleted, with the current list.
        /// </summary>
        public event VideoProfilesChangedEventHandler VideoProfilesChangedEvent;

        public delegate void CamerasHaveBeenUpdatedByCameraProfileEventHandler( CameraVideoInfo cvi );
        /// <summary>
        /// Raised by SaveCameraProfile for each camera after the profile has been applied to it and
        /// before that camera is saved; it is not raised for a camera whose apply step threw.
        /// </summary>
        public event CamerasHaveBeenUpdatedByCameraProfileEventHandler CamerasHaveBeenUpdatedByCameraProfile;

        public delegate void CameraProfilesChangedEventHandler(Object sender);
        /// <summary>
        /// Raised after a camera profile is added, updated or removed in the local cache.
        /// </summary>
        public event CameraProfilesChangedEventHandler CameraProfilesChangedEvent;

        #endregion events

        /// <summary>
        /// Resolves the camera service once. If that lookup fails, the failure is published and the
        /// instance is still created, with no service.
        /// </summary>
        private VideoQualityManager()
            : base()
        {
            FindCameraService();
        }

        /// <summary>
        /// Returns the single instance, creating it under the lock on the first call. Its
        /// constructor calls FindCameraService, so the first call also contacts the service
        /// factory.
        /// </summary>
        public static VideoQualityManager GetInstance()
        {
            lock( m_instanceLock )
            {
                if( m_instance == null )
                {
                    m_instance = new VideoQualityManager();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Asks ServiceFactory for the IBusinessLogic service named BusinessLogicService at
        /// NextivaSDKConnector.NextivaSite and keeps it as an ICamera2. An exception is published
        /// through UIExceptionManager instead of being thrown, so the constructor always completes.
        /// </summary>
        private void FindCameraService()
        {
            try
            {
                m_cameraService = ServiceFactory.GetService(typeof(IBusinessLogic), "BusinessLogicService", NextivaSDKConnector.NextivaSite) as ICamera2;
            }
            catch( Exception e )
            {
                UIExceptionManager.PublishNow( this, e, "Cannot get Camera service for Video Quality Manager" );
            }
        }

        /// <summary>
        /// Drops the constants, models and both profile collections so that their next reads fetch
        /// them from the service again, then raises WizardHasFinished. Schedules and the two camera
        /// caches are kept. Clearing before raising matters: a listener that reads Models or
        /// VideoProfiles in its handler gets freshly fetched data, not the old cache.
        /// </summary>
        public void RefreshConfiguration()
        {
            //-- Request VideoSettingsConstants is re-fetched on next usage
            m_videoSettingsConstants = null;

            //-- Request AllModels to be re-fetched on next usage
            m_allModels = null;

            //-- Request Camera & Video Profiles to be re-fetched on next usage
            m_cameraProfiles = null;
            m_videoProfiles = null;
            
            // Null when nobody has subscribed, in which case no event is raised.
            if( WizardHasFinished != null )
            {
                WizardHasFinished();
            }
        }

        /// <summary>
        /// Drops the same cached configuration as RefreshConfiguration plus the schedules, and
        /// empties both camera caches so later profile operations start with no cached view models.
        /// Unlike RefreshConfiguration it raises no event.
        /// </summary>
        public void ClearData()
        {
            //-- Request VideoSettingsConstants is re-fetched on next usage
            m_videoSettingsConstants = null;

            //-- Request AllModels to be re-fetched on next usage
            m_allModels = null;

            //-- Request Camera & Video Profiles to be re-fetched on next usage
            m_cameraProfiles = null;
            m_videoProfiles = null;
            m_schedules = null;

            //-- Clear camera cache
            m_camerasForGroupsCache.Clear();
            m_camerasForProfilesCache.Clear();

        }

        public VideoSettingsConstants Constants
        {
            get
            {
                // The assignment inside ?? stores the fetched constants, so only the first read
                // calls the service. If the service returns null, every read calls it again.
                return m_videoSettingsConstants ?? ( m_videoSettingsConstants = m_cameraService.GetVideoSettingsConstants() );
            }
        }

        /// <summary>
        /// Fetches all models on first read and, when info logging is on, writes the whole model,
        /// flavor, compression, capture mode and encoder tree to the log. The dump looks names up
        /// through Constants, so it can also trigger the constants fetch. The dictionary is stored
        /// before the dump starts, so if the dump throws, the next read returns the cached models
        /// without logging them again.
        /// </summary>
        public Dictionary<int, ModelInfo> Models
        {
            get
            {
                if( m_allModels == null )
                {
                    m_allModels = m_cameraService.GetAllModels();

                    //-- Display information if enabled
                    if( m_logger.IsInfoEnabled )
                    {
                        m_logger.Info( "++ Fetched " + m_allModels.Count + " Models +++++++++++++++++++++++++++++++++++++++" );
                        foreach( int modelId in m_allModels.Keys )
                        {
                            m_logger.Info( "   + Model(" + m_allModels[modelId].ModelName + ") ID(" + modelId + ") Manufacturer(" + m_allModels[modelId].Manufacturer + ")" );
                            // Flavors are keyed by flavor ID; a camera's Flavor value indexes this
                            // dictionary.
                            foreach( int flavorId in m_allModels[modelId].Flavors.Keys )
                            {
                                FlavorInfo flavor = m_allModels[modelId].Flavors[flavorId];
                                // Indexes CaptureModes with the flavor's DefaultCaptureMode to
                                // print its name, which throws if the default is not among the
                                // flavor's capture modes.
                                m_logger.Info( "      + Flavor(" + flavor.Name + ") ID(" + flavorId + ") Number of Inputs(" + flavor.NumberOfInputs
                                    + ") Default Capture Mode(" + flavor.CaptureModes[flavor.DefaultCaptureMode].Name + ") Allows Dynamic Res Change(" + flavor.AllowsDynamicResolutionChange + ")" );
                                // Compression definitions are keyed by compression ID, and that ID
                                // also indexes Constants.AllCompressionModes for the printed name.
                                foreach( int compressionId in flavor.CompressionDefinitions.Keys )
                                {
                                    CompressionDef compDef = flavor.CompressionDefinitions[compressionId];
                                    m_logger.Info( "         + Compression Definition for Compression " + Constants.AllCompressionModes[compressionId].Name + " ID (" + compressionId + ")" );
                                    // Each quality range is optional and only printed when
                                    // present; a definition may have none, some or all of them.
                                    if( compDef.CompressionQuality != null )
                                    {
                                        if( compDef.CompressionQuality.CompressionQuality != null )
                                        {
                                            m_logger.Info( "            Compression Quality Min(" + compDef.CompressionQuality.CompressionQuality.Min + ") Max(" + compDef.CompressionQuality.CompressionQuality.Max + ") Default(" + compDef.CompressionQuality.CompressionQuality.Default + ")" );
                                        }
                                        if( compDef.CompressionQuality.CompressionQuantizerMin != null )
                                        {
                                            m_logger.Info( "            Min Compression Quantizer Min(" + compDef.CompressionQuality.CompressionQuantizerMin.Min + ") Max(" + compDef.CompressionQuality.CompressionQuantizerMin.Max + ") Default(" + compDef.CompressionQuality.CompressionQuantizerMin.Default + ")" );
                                        }
                                        if( compDef.CompressionQuality.CompressionQuantizerMax != null )
                                        {
                                            m_logger.Info( "            Max Compression Quantizer Min(" + compDef.CompressionQuality.CompressionQuantizerMax.Min + ") Max(" + compDef.CompressionQuality.CompressionQuantizerMax.Max + ") Default(" + compDef.CompressionQuality.CompressionQuantizerMax.Default + ")" );
                                        }
                                    }
                                    if( compDef.KeyFrameInterval != null )
                                    {
                                        m_logger.Info( "            Key Frame Interval Min(" + compDef.KeyFrameInterval.Min + ") Max(" + compDef.KeyFrameInterval.Max + ") Default(" + compDef.KeyFrameInterval.Default + ")" );
                                    }
                                    // BitRateControlMode.Values holds IDs that index
                                    // Constants.BitRateControls.
                                    if( compDef.BitRateControlMode != null )
                                    {
                                        m_logger.Info( "            + Supported Bit Rate Control Modes :" );
                                        foreach( int val in compDef.BitRateControlMode.Values )
                                        {
                                            m_logger.Info( "               " + Constants.BitRateControls[val].Name + " ID(" + val + ")" );
                                        }
                                    }
                                }
                                // Each capture mode owns its encoders; validation later picks
                                // encoders from the camera's current capture mode in this same
                                // structure.
                                foreach( CaptureModeInfo capMode in flavor.CaptureModes.Values )
                                {
                                    m_logger.Info( "         + Capture Mode : " + capMode.Name + " DisplayName(" + capMode.DisplayName + ") ID(" + capMode.Id + ") Preferred Live Encoder(" + capMode.PreferredLiveEncoder + ") Preferred Recorded Encoder(" + capMode.PreferredRecordedEncoder + ")" );
                                    foreach( EncoderInfo enc in capMode.Encoders.Values )
                                    {
                                        // A default of -1 means the encoder has no default for
                                        // that setting, and its segment is left out. Each present
                                        // segment starts with ") " to close the previous
                                        // parenthesis. For example, frame rate 15 and quality 50
                                        // with the rest at -1 gives "Frame Rate(15) Compression
                                        // Quality(50)".
                                        m_logger.Info( "          + Encoder Index : " + enc.Number + " DEFAULT-> Compression(" + Constants.AllCompressionModes[enc.DefaultCompression].Name + ") Resolution(" + Constants.AllResolutions[enc.DefaultResolution].Code + " (" + Constants.AllResolutions[enc.DefaultResolution].Width + "x" + Constants.AllResolutions[enc.DefaultResolution].Height + ")) Frame Rate(" + enc.DefaultFrameRate
                                            + ( enc.DefaultCompressionQuality != -1 ? ") Compression Quality(" + enc.DefaultCompressionQuality : "" )
                                            + ( enc.DefaultCompressionQuantizerMin != -1 ? ") Min Quantizer(" + enc.DefaultCompressionQuantizerMin : "" )
                                            + ( enc.DefaultCompressionQuantizerMax != -1 ? ") Max Quantizer(" + enc.DefaultCompressionQuantizerMax : "" )
                                            + ( enc.DefaultKeyFrameInterval != -1 ? ") Key Frame Interval(" + enc.DefaultKeyFrameInterval : "" )
                                            + ( enc.DefaultBitRateControlMode != -1 ? ") Bit Rate Control Mode(" + Constants.BitRateControls[enc.DefaultBitRateControlMode].Name : "" ) + ")" );
                                        // For each compression the encoder supports, the valid
                                        // frame rates are listed per resolution ID.
                                        foreach( int compression in enc.Compressions.Keys )
                                        {
                                            CompressionInfo comp = enc.Compressions[compression];
                                            m_logger.Info( "             + Supported Resolutions/Frame Rates for " + Constants.AllCompressionModes[compression].Name );
                                            foreach( int res in comp.ResolutionFrameRates.Keys )
                                            {
                                                // Rates are joined with a trailing space, so a list
                                                // of 15 and 30 prints as "15 30 ".
                                                string rates = string.Empty;
                                                foreach( float fr in comp.ResolutionFrameRates[res] )
                                                {
                                                    rates += fr + " ";
                                                }
                                                m_logger.Info( "                " + Constants.AllResolutions[res].Code + " (" + Constants.AllResolutions[res].Width + "x" + Constants.AllResolutions[res].Height + ") : " + rates );
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        m_logger.Info( "+++++++++++++++++++++++++++++++++++++++++" );
                    }
                }

                return m_allModels;
            }
        }

        /// <summary>
        /// Read once from the global ScheduleManager and kept until ClearData, so schedule changes
        /// made after the first read are not seen by Coverages until then.
        /// </summary>
        private ScheduleListDS Schedules
        {
            get
            {
                if( m_schedules == null )
                {
                    GlobalSettingsManager globalSettinsManager = GlobalSettingsManager.GetInstance();
                    ScheduleManager scheduleManager = globalSettinsManager.ScheduleManager;
                    m_schedules = scheduleManager.ScheduleList;
                }
                return m_schedules;
            }
        }

        /// <summary>
        /// Builds a new dictionary on every read, with one entry per schedule description row keyed
        /// by schedid. Dictionary.Add throws ArgumentException if two rows share a schedid.
        /// </summary>
        public Dictionary<int, CameraCoverage> Coverages
        {
            get
            {
                Dictionary<int, CameraCoverage> retVal = new Dictionary<int, CameraCoverage>();
                CameraCoverage coverage = null;
                foreach( ScheduleListDS.scheddescsRow row in Schedules.scheddescs.Rows )
                {
                    coverage = new CameraCoverage();
                    coverage.Id = row.schedid;
                    coverage.Coverage = row.scheddesc;
                    retVal.Add( row.schedid, coverage );
                }

                return retVal;
            }
        }

        /// <summary>
        /// Passes straight through to the service's GetAllCameraGroups2.
        /// </summary>
        public CameraGroup GetAllCameraGroups()
        {
            return m_cameraService.GetAllCameraGroups2();
        }

        /// <summary>
        /// Loads the cameras of one group into fresh view models and rebuilds the group cache. Each
        /// camera is validated first, and if ValidateCamData corrected anything the corrected
        /// camera is saved back. A camera whose processing throws is still returned, flagged
        /// IsCorrupted, but is not cached, so later lookups in the group cache will not find it.
        /// </summary>
        public ObservableCollection<SingleCameraViewModel> GetCamerasFromGroup( int groupId )
        {
            //-- Clear camera cache
            m_camerasForGroupsCache.Clear();

            List<CameraVideoInfo> camerasList = m_cameraService.GetCamerasFromGroup( groupId );

            ObservableCollection<SingleCameraViewModel> modifiedCamerasList = new ObservableCollection<SingleCameraViewModel>();

            if( m_logger.IsInfoEnabled )
            {
                // Reads Count, so a null camera list from the service throws before the loop.
                m_logger.Info( "++ UI Interaction : fetching all cams for Camera Group "+ groupId + " | " + camerasList.Count + " Cameras fetched ++++++++++++++++++++" );
            }

            foreach( CameraVideoInfo camera in camerasList )
            {
                try
                {
                    //-- Make sure there aren't any issues with this camera
                    if( ValidateCamData( camera ) )
                    {
                        m_logger.Error( "**     Saving camera " + camera.Name + " (" + camera.ID + ") with corrections because an error was detected." );
                        //-- save camera bcak to DB
                        if( !m_cameraService.SaveCameraVideoInfo( camera ) )
                        {
                            m_logger.Error( "**     Error Saving camera " + camera.Name + " (" + camera.ID + ") with corrections" );
                        }
                    }

                    //--add to cam cache if still not added
                    if( m_camerasForProfilesCache.ContainsKey( camera.ID ) )
                    {
                        //-- replace the instance in the cache just in case it was used as an example to validate
                        SingleCameraViewModel camVM = new SingleCameraViewModel( camera );
                        modifiedCamerasList.Add( camVM );
                        m_camerasForProfilesCache[camera.ID] = camVM;

                        //-- add it in group cache
                        m_camerasForGroupsCache.TryAdd( camera.ID, m_camerasForProfilesCache[camera.ID] );
                    }
                    else
                    {
                        SingleCameraViewModel camVM = new SingleCameraViewModel( camera );
                        modifiedCamerasList.Add( camVM );

                        //-- add it in group cache
                        m_camerasForGroupsCache.TryAdd( camera.ID, camVM );
                    }
                    // Runs after the camera has been added to the list and cache; the Models
                    // lookups here throw for an unknown model or flavor, which sends control to
                    // the catch below.
                    if( m_logger.IsInfoEnabled )
                    {
                        m_logger.Info( "   ID(" + camera.ID + ") Name(" + camera.Name + ") Manufacturer(" + camera.Manufacturer() + ") Model(" + Models[camera.Model].ModelName + ") Flavor(" + Models[camera.Model].Flavors[camera.Flavor].Name + ")" );
                    }
                }
                catch( Exception e )
                {
                    // Catches any exception from validation, saving, caching or logging for this
                    // camera, so one bad camera does not stop the rest from loading.
                    m_logger.Error( e );
                    SingleCameraViewModel camVM = new SingleCameraViewModel( camera );
                    camVM.IsCorrupted = true;
                    modifiedCamerasList.Add( camVM );
                }
            }


            return modifiedCamerasList;
        }

        /// <summary>
        /// Checks a camera against its flavor in three ordered stages: input values, then every
        /// recorded stream, then the live stream. The capture mode fixed in the first stage selects
        /// the encoders used in the later ones. Corrections are written into the camera object
        /// itself. Returns true if anything was corrected; an unknown model or flavor throws
        /// KeyNotFoundException before any check runs.
        /// </summary>
        private bool ValidateCamData( CameraVideoInfo cam )
        {
            bool hasError = false;

            ModelInfo model = Models[cam.Model];
            FlavorInfo flavor = model.Flavors[cam.Flavor];

            if( cam.VideoInputValues != null )
            {
                hasError = ValidateInputValues( cam, flavor );
            }
            else
            {
                // With no input values, a new configuration is built on the flavor's default
                // capture mode, and ValidateInputValues then fills every supported picture setting
                // with its default. The change counts as an error whatever that call returns.
                LogErrorOnCameraVideoInfo( cam, "no input values were provided which should be IMPOSSIBLE.  Creating input values with default values." );
                cam.VideoInputValues = new InputConfiguration();
                cam.VideoInputValues.CaptureMode = new CaptureModeInformation( flavor.CaptureModes[flavor.DefaultCaptureMode].Id, flavor.CaptureModes[flavor.DefaultCaptureMode].Name );
                ValidateInputValues( cam, flavor );
                hasError = true;
            }

            // -1 means no recorded stream has been seen yet. The first recorded stream sets both
            // values and later streams are forced to match, so that all schedules record with one
            // encoder and one compression. For example, a continuous stream on encoder 1 in one
            // schedule and an event stream on encoder 2 in another leaves both on encoder 1.
            int encoderIndex = -1;
            int compModeIndex = -1;
            // A camera with no recording info skips this stage, leaving encoderIndex at -1 for the
            // live checks.
            if( cam.RecordingInfo != null )
            {
                foreach( RecordingInfo recInfo in cam.RecordingInfo.Values )
                {
                    //-- Check Continuous Recording Stream
                    if( recInfo.ContinuousVideoSettings != null )
                    {
                        //-- Validate encoder index for all reocrding streams is same
                        if( encoderIndex != -1 )
                        {
                            // Later streams are only compared with the first one's index; they are
                            // not looked up in the capture mode's encoders again, since the first
                            // index was already checked there.
                            if( encoderIndex != recInfo.ContinuousVideoSettings.Encoder.Index )
                            {
                                LogErrorOnCameraVideoInfo( cam, "encoder index for continuous stream for schedule " + recInfo.Schedule.Name + " is " + recInfo.ContinuousVideoSettings.Encoder.Index + " but other recorded streams are using index " + encoderIndex + ". Changing it to " + encoderIndex + "." );
                                recInfo.ContinuousVideoSettings.Encoder = new EncoderInformation( encoderIndex );
                                hasError = true;
                            }
                        }
                        else
                        {
                            // The first recorded stream's encoder must exist in the current
                            // capture mode; if it does not, it is replaced by that mode's
                            // preferred recorded encoder, and that becomes the index every later
                            // stream must use.
                            encoderIndex = recInfo.ContinuousVideoSettings.Encoder.Index;
                            if( !flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].Encoders.ContainsKey( encoderIndex ) )
                            {
                                LogErrorOnCameraVideoInfo( cam, "the continuous stream encoder index for schedule " + recInfo.Schedule.Name + " is " + encoderIndex + " and it is not valid. Setting it to the preferred recorded encoder which is " + flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredRecordedEncoder + "." );
                                encoderIndex = flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredRecordedEncoder;
                                recInfo.ContinuousVideoSettings.Encoder = new EncoderInformation( encoderIndex );
                                hasError = true;
                            }
                        }

                        // Looks up the encoder with the already corrected index, so
                        // ValidateStreamData always receives an encoder of the current capture
                        // mode.
                        if( ValidateStreamData( cam, recInfo.ContinuousVideoSettings, flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].Encoders[recInfo.ContinuousVideoSettings.Encoder.Index], flavor ) )
                        {
                            hasError = true;
                            // Records that the recording settings were changed by validation.
                            cam.ModifiedFields.Add( CameraVideoInfoModifiableFields.RecordingSettings );

                            // A camera profile that sets recording settings no longer matches this
                            // camera once a recorded stream was altered, so the camera is taken
                            // out of it.
                            if( cam.CameraProfile != null && cam.CameraProfile.ProfileRecordingSettings )
                            {
                                LogErrorOnCameraVideoInfo( cam, "the recorded continuous stream was modified and camera profile " + cam.CameraProfile.Name + " is setting those values for this camera.  Removing camera from camera profile." );
                                cam.CameraProfile = null;
                            }
                        }

                        //-- Validate compresion mode for all reocrding streams is same
                        if( compModeIndex != -1 )
                        {
                            // Compared after ValidateStreamData, so this is the stream's corrected
                            // compression ID. A mismatch is overwritten with the first stream's
                            // ID, with the name taken from Constants.
                            if( compModeIndex != recInfo.ContinuousVideoSettings.ConfiguredValues.CompressionMode.Id )
                            {
                                LogErrorOnCameraVideoInfo( cam, "compression mode id for continuous stream for schedule " + recInfo.Schedule.Name + " is " + recInfo.ContinuousVideoSettings.ConfiguredValues.CompressionMode.Id + " but other recorded streams are using compression mode id " + compModeIndex + ". Changing it to " + compModeIndex + "." );
                                recInfo.ContinuousVideoSettings.ConfiguredValues.CompressionMode = new CompressionModeInformation( compModeIndex, Constants.AllCompressionModes[compModeIndex].Name );
                                hasError = true;
                            }
                        }
                        else
                        {
                            // The first recorded stream's compression, after its own validation,
                            // becomes the reference for all others.
                            compModeIndex = recInfo.ContinuousVideoSettings.ConfiguredValues.CompressionMode.Id;
                        }
                    }

                    //-- Check Event Recording Stream
                    if( recInfo.EventVideoSettings != null )
                    {
                        //-- Validate encoder index for all reocrding streams is same
                        if( encoderIndex != -1 )
                        {
                            if( encoderIndex != recInfo.EventVideoSettings.Encoder.Index )
                            {
                                LogErrorOnCameraVideoInfo( cam, "encoder index for event stream for schedule " + recInfo.Schedule.Name + " is " + recInfo.EventVideoSettings.Encoder.Index + " but other recorded streams are using index " + encoderIndex + ". Changing it to " + encoderIndex + "." );
                                recInfo.EventVideoSettings.Encoder = new EncoderInformation( encoderIndex );
                                hasError = true;
                            }
                        }
                        else
                        {
                            encoderIndex = recInfo.EventVideoSettings.Encoder.Index;
                            // Only reached when no earlier stream set the index, that is when this
                            // event stream is the first recorded stream seen.
                            if( !flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].Encoders.ContainsKey( encoderIndex ) )
                            {
                                LogErrorOnCameraVideoInfo( cam, "the event stream encoder index for schedule " + recInfo.Schedule.Name + " is " + encoderIndex + " and it is not valid. Setting it to the preferred recorded encoder which is " + flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredRecordedEncoder + "." );
                                encoderIndex = flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredRecordedEncoder;
                                recInfo.EventVideoSettings.Encoder = new EncoderInformation( encoderIndex );
                                hasError = true;
                            }
                        }

                        // Uses the corrected encoder index, as for the continuous stream.
                        if( ValidateStreamData( cam, recInfo.EventVideoSettings, flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].Encoders[recInfo.EventVideoSettings.Encoder.Index], flavor ) )
                        {
                            hasError = true;
                            cam.ModifiedFields.Add( CameraVideoInfoModifiableFields.RecordingSettings );

                            // Detaches the camera profile for the same reason as with the
                            // continuous stream: a profile that sets recording settings no longer
                            // matches.
                            if( cam.CameraProfile != null && cam.CameraProfile.ProfileRecordingSettings )
                            {
                                LogErrorOnCameraVideoInfo( cam, "the recorded event stream was modified and camera profile " + cam.CameraProfile.Name + " is setting those values for this camera.  Removing camera from camera profile." );
                                cam.CameraProfile = null;
                            }
                        }

                        //-- Validate compresion mode for all reocrding streams is same
                        if( compModeIndex != -1 )
                        {
                            if( compModeIndex != recInfo.EventVideoSettings.ConfiguredValues.CompressionMode.Id )
                            {
                                LogErrorOnCameraVideoInfo( cam, "compression mode id for event stream for schedule " + recInfo.Schedule.Name + " is " + recInfo.EventVideoSettings.ConfiguredValues.CompressionMode.Id + " but other recorded streams are using compression mode id " + compModeIndex + ". Changing it to " + compModeIndex + "." );
                                recInfo.EventVideoSettings.ConfiguredValues.CompressionMode = new CompressionModeInformation( compModeIndex, Constants.AllCompressionModes[compModeIndex].Name );
                                hasError = true;
                            }
                        }
                        else
                        {
                            compModeIndex = recInfo.EventVideoSettings.ConfiguredValues.CompressionMode.Id;
                        }
                    }
                }
            }

            // The live stream must use a valid encoder that differs from the recorded encoder.
            // Example: recorded on 1, live on 1, preferred live 2 gives live on 2; recorded on 2,
            // live on 2, preferred live 2 removes the live stream settings, leaving live the same
            // as recorded.
            int liveEncoderIndex = -1;
            if( cam.LiveStreamInfo != null )
            {
                // Assumes Encoder is set whenever LiveStreamInfo is present; a null Encoder throws
                // here.
                liveEncoderIndex = cam.LiveStreamInfo.Encoder.Index;
                if( !flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].Encoders.ContainsKey( liveEncoderIndex ) )
                {
                    LogErrorOnCameraVideoInfo( cam, "the live stream encoder index is " + liveEncoderIndex + " and it is not valid. Setting it to the preferred recorded encoder which is " + flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredLiveEncoder + "." );
                    // An invalid live index is replaced by the capture mode's preferred live
                    // encoder before the clash check below runs.
                    liveEncoderIndex = flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredLiveEncoder;
                    cam.LiveStreamInfo.Encoder = new EncoderInformation( liveEncoderIndex );
                    hasError = true;
                }

                // encoderIndex is -1 when the camera has no recorded stream.
                if( liveEncoderIndex == encoderIndex )
                {
                    if( liveEncoderIndex != flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredLiveEncoder )
                    {
                        LogErrorOnCameraVideoInfo( cam, "live is set to different than but the live stream is using the same encoder index as the recorded stream which is prohibited. Setting the live encoder index to the preferred live which is " + flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredLiveEncoder + "." );
                        liveEncoderIndex = flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].PreferredLiveEncoder;
                        cam.LiveStreamInfo.Encoder = new EncoderInformation( liveEncoderIndex );
                        hasError = true;
                    }
                    else
                    {
                        LogErrorOnCameraVideoInfo( cam, "live is set to different than but the live stream is using the same encoder index as the recorded stream which is prohibited and the preferred live encoder index is used.  Deleting the live stream settings and setting to Live Same As." );
                        // After this the stream is no longer validated, because the check below
                        // skips a null LiveStreamInfo.
                        cam.LiveStreamInfo = null;
                    }
                }

                // Runs only when live settings survived the encoder checks above.
                if( cam.LiveStreamInfo != null )
                {
                    if( ValidateStreamData( cam, cam.LiveStreamInfo, flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].Encoders[cam.LiveStreamInfo.Encoder.Index], flavor ) )
                    {
                        hasError = true;
                        // Records that the live settings were changed by validation.
                        cam.ModifiedFields.Add( CameraVideoInfoModifiableFields.LiveSettings );

                        // A camera profile that sets live settings is detached once validation
                        // changed the live stream, as with recorded streams.
                        if( cam.CameraProfile != null && cam.CameraProfile.ProfileLiveSettings )
                        {
                            LogErrorOnCameraVideoInfo( cam, "the live stream was modified and camera profile " + cam.CameraProfile.Name + " is setting those values for this camera.  Removing camera from camera profile." );
                            cam.CameraProfile = null;
                        }
                    }
                }
            }

            return hasError;
        }

        /// <summary>
        /// Corrects the capture mode and the four picture settings against the flavor. Each picture
        /// setting follows three rules: set but unsupported becomes null, set and outside the
        /// flavor's inclusive Min to Max becomes the default, unset but supported becomes the
        /// default. Example: brightness 120 with range 0 to 100 and default 50 becomes 50. Returns
        /// true if anything changed, and then also detaches a camera profile that sets input
        /// settings.
        /// </summary>
        private bool ValidateInputValues( CameraVideoInfo cam, FlavorInfo flavor )
        {
            bool hasError = false;

            //-- Validate Capture Mode
            if( !flavor.CaptureModes.ContainsKey( cam.VideoInputValues.CaptureMode.Id ) )
            {
                LogErrorOnCameraVideoInfo( cam, "specified capture mode for camera is " + cam.VideoInputValues.CaptureMode.Name + "(" + cam.VideoInputValues.CaptureMode.Id + ") and it is not valid for this camera model. Resetting it to the default value which is " + flavor.CaptureModes[flavor.DefaultCaptureMode].Name + "(" + flavor.CaptureModes[flavor.DefaultCaptureMode].Id + ")." );

                //-- use the first capture mode available for the camera's video input
                int captureModeId = flavor.CapturesModesPerInput[cam.VideoInputIndex][0];
                // The ID read from CapturesModesPerInput must itself be a key of CaptureModes, and
                // VideoInputIndex must be a key or index of CapturesModesPerInput, or this step
                // throws.
                cam.VideoInputValues.CaptureMode = new CaptureModeInformation( flavor.CaptureModes[captureModeId].Id, flavor.CaptureModes[captureModeId].Name );


                hasError = true;
            }
            else
            {
                // A valid capture mode is rebuilt with the flavor's name for it, so a missing or
                // different stored name is replaced without counting as an error.
                cam.VideoInputValues.CaptureMode = new CaptureModeInformation( cam.VideoInputValues.CaptureMode.Id, flavor.CaptureModes[cam.VideoInputValues.CaptureMode.Id].Name );
            }

            //-- Validate Brightness
            if( cam.VideoInputValues.Brightness != null )
            {
                // The flavor's Default is cast to int because the camera stores brightness as a
                // nullable int.
                if( flavor.Brightness == null )
                {
                    LogErrorOnCameraVideoInfo( cam, "brightness is specified by configuration but camera does not support it. Setting it to null." );
                    cam.VideoInputValues.Brightness = null;
                    hasError = true;
                }
                else if( cam.VideoInputValues.Brightness < flavor.Brightness.Min || cam.VideoInputValues.Brightness > flavor.Brightness.Max )
                {
                    LogErrorOnCameraVideoInfo( cam, "brightness specified by configuration is " + cam.VideoInputValues.Brightness + " which falls out of range so resetting it to the default value which is " + flavor.Brightness.Default + "." );
                    cam.VideoInputValues.Brightness = (int)flavor.Brightness.Default;
                    hasError = true;
                }
            }
            else if( flavor.Brightness != null )
            {
                LogErrorOnCameraVideoInfo( cam, "brightness is not specified by configuration but camera supports it. Setting it to the default value which is " + flavor.Brightness.Default + "." );
                cam.VideoInputValues.Brightness = (int)flavor.Brightness.Default;
                hasError = true;
            }

            //-- Validate Contrast
            if( cam.VideoInputValues.Contrast != null )
            {
                // Contrast follows the same three rules as brightness.
                if( flavor.Contrast == null )
                {
                    LogErrorOnCameraVideoInfo( cam, "contrast is specified by configuration but camera does not support it. Setting it to null." );
                    cam.VideoInputValues.Contrast = null;
                    hasError = true;
                }
                else if( cam.VideoInputValues.Contrast < flavor.Contrast.Min || cam.VideoInputValues.Contrast > flavor.Contrast.Max )
                {
                    LogErrorOnCameraVideoInfo( cam, "contrast specified by configuration is " + cam.VideoInputValues.Contrast + " which falls out of range so resetting it to the default value which is " + flavor.Contrast.Default + "." );
                    cam.VideoInputValues.Contrast = (int)flavor.Contrast.Default;
                    hasError = true;
                }
            }
            else if( flavor.Contrast != null )
            {
                LogErrorOnCameraVideoInfo( cam, "contrast is not specified by configuration but camera supports it. Setting it to the default value which is " + flavor.Contrast.Default + "." );
                cam.VideoInputValues.Contrast = (int)flavor.Contrast.Default;
                hasError = true;
            }

            //-- Validate Hue
            if( cam.VideoInputValues.Hue != null )
            {
                // Hue follows the same three rules as brightness.
                if( flavor.Hue == null )
                {
                    LogErrorOnCameraVideoInfo( cam, "hue is specified by configuration but camera does not support it. Setting it to null." );
                    cam.VideoInputValues.Hue = null;
                    hasError = true;
                }
                else if( cam.VideoInputValues.Hue < flavor.Hue.Min || cam.VideoInputValues.Hue > flavor.Hue.Max )
                {
                    LogErrorOnCameraVideoInfo( cam, "hue specified by configuration is " + cam.VideoInputValues.Hue + " which falls out of range so resetting it to the default value which is " + flavor.Hue.Default + "." );
                    cam.VideoInputValues.Hue = (int)flavor.Hue.Default;
                    hasError = true;
                }
            }
            else if( flavor.Hue != null )
            {
                LogErrorOnCameraVideoInfo( cam, "hue is not specified by configuration but camera supports it. Setting it to the default value which is " + flavor.Hue.Default + "." );
                cam.VideoInputValues.Hue = (int)flavor.Hue.Default;
                hasError = true;
            }

            //-- Validate Saturation
            if( cam.VideoInputValues.Saturation != null )
            {
                // Saturation follows the same three rules as brightness.
                if( flavor.Saturation == null )
                {
                    LogErrorOnCameraVideoInfo( cam, "saturation is specified by configuration but camera does not support it. Setting it to null." );
                    cam.VideoInputValues.Saturation = null;
                    hasError = true;
                }
                else if( cam.VideoInputValues.Saturation < flavor.Saturation.Min || cam.VideoInputValues.Saturation > flavor.Saturation.Max )
                {
                    LogErrorOnCameraVideoInfo( cam, "saturation specified by configuration is " + cam.VideoInputValues.Saturation + " which falls out of range so resetting it to the default value which is " + flavor.Saturation.Default + "." );
                    cam.VideoInputValues.Saturation = (int)flavor.Saturation.Default;
                    hasError = true;
                }
            }
            else if( flavor.Saturation != null )
            {
                LogErrorOnCameraVideoInfo( cam, "saturation is not specified by configuration but camera supports it. Setting it to the default value which is " + flavor.Saturation.Default + "." );
                cam.VideoInputValues.Saturation = (int)flavor.Saturation.Default;
                hasError = true;
            }

            //-- Validate camera profile
            if( hasError )
            {
                // Only a profile whose InputSettings is non-null is detached; a profile that
                // leaves input settings alone keeps the camera.
                if( cam.CameraProfile != null && cam.CameraProfile.InputSettings != null )
                {
                    LogErrorOnCameraVideoInfo( cam, "camera was being profiled by " + cam.CameraProfile.Name + "(" + cam.CameraProfile.Id + ") which is profiling the input settings. Since the input settings have been corrected because of errors, camera will be removed from camera profile." );
                    cam.CameraProfile = null;
                }
            }

            return hasError;
        }

        /// <summary>
        /// Both ends are inclusive: with Min 1 and Max 10, the values 1 and 10 pass and 0 and 11
        /// fail. If Min is greater than Max nothing passes, which is why callers also try
        /// ReverseRange.
        /// </summary>
        private bool IsValueInRange( RangeType range, double val )
        {
            return val <= range.Max && val >= range.Min;
        }

        /// <summary>
        /// Returns a RangeType built with ObjectExtender.Clone whose Min and Max are swapped.
        /// Example: a range stored as Min 51, Max 0 rejects 30 directly, since 30 is not at most 0,
        /// but its reversed form Min 0, Max 51 accepts it.
        /// </summary>
        private RangeType ReverseRange( RangeType range )
        {
            RangeType reversedRange = ObjectExtender.Clone<RangeType>( range );
            reversedRange.Max = range.Min;
            reversedRange.Min = range.Max;
            return reversedRange;
        }

        /// <summary>
        /// Corrects one stream against its encoder and the flavor's compression definitions, in
        /// dependency order: compression, then resolution for that compression, then frame rate for
        /// both, then bit rate, then bit rate control, key frame interval, quality and quantizers
        /// from the final compression's definition. Each flag records which field was corrected,
        /// and the last step uses them to detach a video profile that set any of those fields.
        /// Returns true if anything was corrected; filling in a missing display name does not
        /// count.
        /// </summary>
        private bool ValidateStreamData( CameraVideoInfo cam, StreamInfo streamInfo, EncoderInfo encoder, FlavorInfo flavor )
        {
            bool hasError = false;

            //-- Validte fields that have effect on other fields
            bool shouldResetBitRate = false;
            bool shouldResetCompressionMode = false;
            bool shouldResetResolution = false;
            bool shouldResetFrameRate = false;
            bool shouldResetBitRateControl = false;
            bool shouldResetKeyFrameInterval = false;
            bool shouldResetCompQualArgs = false;
            bool shouldResetCompQuantArgsMin = false;
            bool shouldResetCompQuantArgsMax = false;

            //-- Validate Compression Mode
            if( !encoder.Compressions.ContainsKey( streamInfo.ConfiguredValues.CompressionMode.Id ) )
            {
                LogErrorOnCameraVideoInfo( cam, "configured compression of " + streamInfo.ConfiguredValues.CompressionMode.Name + " is not supported by camera. Setting to default compression of " + Constants.AllCompressionModes[encoder.DefaultCompression].Name + "." );
                streamInfo.ConfiguredValues.CompressionMode = new CompressionModeInformation( encoder.DefaultCompression, Constants.AllCompressionModes[encoder.DefaultCompression].Name );
                hasError = true;
                shouldResetBitRate = true;
                shouldResetCompressionMode = true;
            }
            // Fills in only a missing name from Constants, keeping the ID; this is not reported as
            // an error.
            if( string.IsNullOrEmpty( streamInfo.ConfiguredValues.CompressionMode.Name ) )
            {
                streamInfo.ConfiguredValues.CompressionMode = new CompressionModeInformation( streamInfo.ConfiguredValues.CompressionMode.Id, Constants.AllCompressionModes[streamInfo.ConfiguredValues.CompressionMode.Id].Name );
            }
            //-- Validate Resolution
            if( !encoder.Compressions[streamInfo.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates.ContainsKey( streamInfo.ConfiguredValues.Resolution.Id ) )
            {
                LogErrorOnCameraVideoInfo( cam, "configured resolution of " + streamInfo.ConfiguredValues.Resolution.Code + " is not supported by camera. Setting to default resolution of " + Constants.AllResolutions[encoder.DefaultResolution].Code + "." );
                streamInfo.ConfiguredValues.Resolution = new ResolutionInformation( encoder.DefaultResolution, Constants.AllResolutions[encoder.DefaultResolution].Code, Constants.AllResolutions[encoder.DefaultResolution].Width, Constants.AllResolutions[encoder.DefaultResolution].Height );
                hasError = true;
                shouldResetBitRate = true;
                shouldResetResolution = true;
            }
            // As with compression, only a missing code is filled in, with the width and height
            // from Constants, and nothing is reported.
            if( string.IsNullOrEmpty( streamInfo.ConfiguredValues.Resolution.Code ) )
            {
                streamInfo.ConfiguredValues.Resolution = new ResolutionInformation( streamInfo.ConfiguredValues.Resolution.Id, Constants.AllResolutions[streamInfo.ConfiguredValues.Resolution.Id].Code, Constants.AllResolutions[streamInfo.ConfiguredValues.Resolution.Id].Width, Constants.AllResolutions[streamInfo.ConfiguredValues.Resolution.Id].Height );
            }
            //-- Validate Frame Rate
            List<float> validFrameRatesForCompMode = encoder.Compressions[streamInfo.ConfiguredValues.CompressionMode.Id].ResolutionFrameRates[streamInfo.ConfiguredValues.Resolution.Id];
            if( !validFrameRatesForCompMode.Contains( (float)streamInfo.ConfiguredValues.FrameRate ) )
            {
                LogErrorOnCameraVideoInfo( cam, "configured frame rate of " + streamInfo.ConfiguredValues.FrameRate + " is not supported by camera. Setting to default frame rate of " + encoder.DefaultFrameRate + "." );
                streamInfo.ConfiguredValues.FrameRate = encoder.DefaultFrameRate;
                hasError = true;
                shouldResetBitRate = true;
                shouldResetFrameRate = true;
            }
            //-- Validate bit rate - optional - will automatically reset if any of the modified parameters effect the bit rate
            if( shouldResetBitRate )
            {
                LogErrorOnCameraVideoInfo( cam, "since at least one of compression/resolution/frame rate was corrected, the bit rate is reset to the default calculated value." );
                streamInfo.ConfiguredValues.BitRate = null;
            }

            // Keyed by the final compression ID; a flavor with no definition for it throws
            // KeyNotFoundException here.
            CompressionDef compDef = flavor.CompressionDefinitions[streamInfo.ConfiguredValues.CompressionMode.Id];

            //-- Validate control mode
            if( streamInfo.ConfiguredValues.BitRateControl != null )
            {
                if( compDef.BitRateControlMode != null && compDef.BitRateControlMode.Values.Count > 0 )
                {
                    if( !compDef.BitRateControlMode.Values.Contains( streamInfo.ConfiguredValues.BitRateControl.Id ) )
                    {
                        LogErrorOnCameraVideoInfo( cam, "configured bit rate control of " + streamInfo.ConfiguredValues.BitRateControl.Code + " is not supported by camera. Setting to default bit rate control of " + Constants.BitRateControls[encoder.DefaultBitRateControlMode].Name + "." );
                        streamInfo.ConfiguredValues.BitRateControl = new BitRateControlModeInformation( encoder.DefaultBitRateControlMode, Constants.BitRateControls[encoder.DefaultBitRateControlMode].Name );
                        hasError = true;
                        shouldResetBitRateControl = true;
                    }
                }
                else
                {
                    LogErrorOnCameraVideoInfo( cam, "configured bit rate control is " + streamInfo.ConfiguredValues.BitRateControl.Code + " but the bit rate control cannot be configured on this camera. Removing this setting. " );
                    streamInfo.ConfiguredValues.BitRateControl = null;
                    hasError = true;
                    shouldResetBitRateControl = true;
                }
            }
            else
            {
                if( compDef.BitRateControlMode != null && compDef.BitRateControlMode.Values.Count > 0 )
                {
                    LogErrorOnCameraVideoInfo( cam, "configured bit rate control is not specified yet the camera supports changing this value. Setting to the default value which is " + Constants.BitRateControls[encoder.DefaultBitRateControlMode].Name );
                    streamInfo.ConfiguredValues.BitRateControl = new BitRateControlModeInformation( encoder.DefaultBitRateControlMode, Constants.BitRateControls[encoder.DefaultBitRateControlMode].Name );
                    hasError = true;
                    shouldResetBitRateControl = true;
                }
            }
            // Fills in a missing code from Constants.BitRateControls without reporting an error.
            if( streamInfo.ConfiguredValues.BitRateControl != null && string.IsNullOrEmpty( streamInfo.ConfiguredValues.BitRateControl.Code ) )
            {
                streamInfo.ConfiguredValues.BitRateControl = new BitRateControlModeInformation( streamInfo.ConfiguredValues.BitRateControl.Id, Constants.BitRateControls[streamInfo.ConfiguredValues.BitRateControl.Id].Name );
            }
            //-- Validate keyframe interval
            if( streamInfo.ConfiguredValues.KeyFrameInterval != null )
            {
                if( compDef.KeyFrameInterval != null )
                {
                    if( !IsValueInRange( compDef.KeyFrameInterval, (double)streamInfo.ConfiguredValues.KeyFrameInterval ) )
                    {
                        LogErrorOnCameraVideoInfo( cam, "configured key frame interval is of " + streamInfo.ConfiguredValues.KeyFrameInterval + " is out of range. Setting to default value which is " + encoder.DefaultKeyFrameInterval + "." );
                        streamInfo.ConfiguredValues.KeyFrameInterval = encoder.DefaultKeyFrameInterval;
                        hasError = true;
                        shouldResetKeyFrameInterval = true;
                    }
                }
                else
                {
                    LogErrorOnCameraVideoInfo( cam, "configured key frame interval is " + streamInfo.ConfiguredValues.KeyFrameInterval + " but the key frame interval cannot be configured on this camera. Removing this setting." );
                    streamInfo.ConfiguredValues.KeyFrameInterval = null;
                    hasError = true;
                    shouldResetKeyFrameInterval = true;
                }
            }
            else
            {
                if( compDef.KeyFrameInterval != null )
                {
                    LogErrorOnCameraVideoInfo( cam, "configured key frame interval is not specified yet the camera supports changing this value. Setting to the default value which is " + encoder.DefaultKeyFrameInterval );
                    streamInfo.ConfiguredValues.KeyFrameInterval = encoder.DefaultKeyFrameInterval;
                    hasError = true;
                    shouldResetKeyFrameInterval = true;
                }
            }
            //-- Validate compression quality
            CompressionQualityInfo compQuality = compDef.CompressionQuality;
            if( streamInfo.ConfiguredValues.CompressionQuality != null )
            {
                //-- quality is of type int
                int quality = (int)streamInfo.ConfiguredValues.CompressionQuality;

                if( compQuality != null && compQuality.CompressionQuality != null )
                {
                    if( !IsValueInRange( compQuality.CompressionQuality, quality )
                        && !IsValueInRange( ReverseRange( compQuality.CompressionQuality ), quality ) )
                    {
                        LogErrorOnCameraVideoInfo( cam, "configured compression quality is of " + quality + " is out of range. Setting to default value which is " + encoder.DefaultCompressionQuality + "." );
                        // The encoder's default is -1 when it has none, and that value is written
                        // here as is.
                        streamInfo.ConfiguredValues.CompressionQuality = encoder.DefaultCompressionQuality;
                        hasError = true;
                        shouldResetCompQualArgs = true;
                    }
                }
                else
                {
                    LogErrorOnCameraVideoInfo( cam, "configured compression quality is " + quality + " but the compression quality cannot be configured on this camera. Removing this setting." );
                    streamInfo.ConfiguredValues.CompressionQuality = null;
                    hasError = true;
                    shouldResetCompQualArgs = true;
                }
            }
            else
            {
                if( compQuality != null && compQuality.CompressionQuality != null )
                {
                    LogErrorOnCameraVideoInfo( cam, "configured compression quality is not specified yet the camera supports changing this value. Setting to the default value which is " + encoder.DefaultCompressionQuality );
                    streamInfo.ConfiguredValues.CompressionQuality = encoder.DefaultCompressionQuality;
                    hasError = true;
                    shouldResetCompQualArgs = true;
                }
            }
            //-- Validate compression quality min
            if( streamInfo.ConfiguredValues.CompressionQuantizerMin != null )
            {
                //-- quant is of type double
                double quant = (double)streamInfo.ConfiguredValues.CompressionQuantizerMin;

                if( compQuality != null && compQuality.CompressionQuantizerMin != null )
                {
                    if( !IsValueInRange( compQuality.CompressionQuantizerMin, quant )
                        && !IsValueInRange( ReverseRange( compQuality.CompressionQuantizerMin ), quant ) )
                    {
                        LogErrorOnCameraVideoInfo( cam, "configured compression quantizer min is of " + quant + " is out of range. Setting to default value which is " + encoder.DefaultCompressionQuantizerMin + "." );
                        // The encoder's integer default is converted to double to match the stored
                        // type.
                        streamInfo.ConfiguredValues.CompressionQuantizerMin = (double)encoder.DefaultCompressionQuantizerMin;
                        hasError = true;
                        shouldResetCompQuantArgsMin = true;
                    }
                }
                else
                {
                    LogErrorOnCameraVideoInfo( cam, "configured compression quantizer min is " + streamInfo.ConfiguredValues.CompressionQuantizerMin + " but the compression quantizer min cannot be configured on this camera. Removing this setting." );
                    streamInfo.ConfiguredValues.CompressionQuantizerMin = null;
                    hasError = true;
                    shouldResetCompQuantArgsMin = true;
                }
            }
            else
            {
                if( compQuality != null && compQuality.CompressionQuantizerMin != null )
                {
                    LogErrorOnCameraVideoInfo( cam, "configured compression quantizer min is not specified yet the camera supports changing this value. Setting to the default value which is " + encoder.DefaultCompressionQuantizerMin );
                    streamInfo.ConfiguredValues.CompressionQuantizerMin = (double)encoder.DefaultCompressionQuantizerMin;
                    hasError = true;
                    shouldResetCompQuantArgsMin = true;
                }
            }
            //-- Validate compression quality max
            if( streamInfo.ConfiguredValues.CompressionQuantizerMax != null )
            {
                //-- quant is of type double
                double quant = (double)streamInfo.ConfiguredValues.CompressionQuantizerMax;

                if( compQuality != null && compQuality.CompressionQuantizerMax != null )
                {
                    if( !IsValueInRange( compQuality.CompressionQuantizerMax, quant )
                        && !IsValueInRange( ReverseRange( compQuality.CompressionQuantizerMax ), quant ) )
                    {
                        LogErrorOnCameraVideoInfo( cam, "configured compression quantizer max is of " + quant + " is out of range. Setting to default value which is " + encoder.DefaultCompressionQuantizerMax + "." );
                        streamInfo.ConfiguredValues.CompressionQuantizerMax = (double)encoder.DefaultCompressionQuantizerMax;
                        hasError = true;
                        shouldResetCompQuantArgsMax = true;
                    }
                }
                else
                {
                    LogErrorOnCameraVideoInfo( cam, "configured compression quantizer max is " + streamInfo.ConfiguredValues.CompressionQuantizerMax + " but the compression quantizer max cannot be configured on this camera. Removing this setting." );
                    streamInfo.ConfiguredValues.CompressionQuantizerMax = null;
                    hasError = true;
                    shouldResetCompQuantArgsMax = true;
                }
            }
            else
            {
                if( compQuality != null && compQuality.CompressionQuantizerMax != null )
                {
                    LogErrorOnCameraVideoInfo( cam, "configured compression quantizer max is not specified yet the camera supports changing this value. Setting to the default value which is " + encoder.DefaultCompressionQuantizerMax );
                    streamInfo.ConfiguredValues.CompressionQuantizerMax = (double)encoder.DefaultCompressionQuantizerMax;
                    hasError = true;
                    shouldResetCompQuantArgsMax = true;
                }
            }

            //-- Validate control video profile
            if( streamInfo.VideoProfile != null && streamInfo.VideoProfile.StreamConfiguration != null )
            {
                if( ( !shouldResetCompressionMode || streamInfo.VideoProfile.StreamConfiguration.CompressionMode == null )
                    && ( !shouldResetResolution || streamInfo.VideoProfile.StreamConfiguration.Resolution == null )
                    && ( !shouldResetFrameRate || streamInfo.VideoProfile.StreamConfiguration.FrameRate == null )
                    && ( !shouldResetBitRate || streamInfo.VideoProfile.StreamConfiguration.BitRate == null )
                    && ( !shouldResetBitRateControl || streamInfo.VideoProfile.StreamConfiguration.BitRateControl == null )
                    && ( !shouldResetKeyFrameInterval || streamInfo.VideoProfile.StreamConfiguration.KeyFrameInterval == null )
                    && ( !shouldResetCompQualArgs || streamInfo.VideoProfile.StreamConfiguration.CompressionQuality == null )
                    && ( !shouldResetCompQuantArgsMin || streamInfo.VideoProfile.StreamConfiguration.CompressionQuantizerMin == null )
                    && ( !shouldResetCompQuantArgsMax || streamInfo.VideoProfile.StreamConfiguration.CompressionQuantizerMax == null ) )
                {
                    //-- ok
                }
                else
                {
                    LogErrorOnCameraVideoInfo( cam, "at least one stream setting was modified which was being set by video profile " + streamInfo.VideoProfile.Name + " removing stream from profile." );
                    streamInfo.VideoProfile = null;
                }
            }

            return hasError;
        }

        /// <summary>
        /// Prefixes each validation message with the camera's name and ID so corrections can be
        /// traced to a camera in the log.
        /// </summary>
        private void LogErrorOnCameraVideoInfo( CameraVideoInfo cam, string message )
        {
            m_logger.Error( "** Error detected on " + cam.Name + " (" + cam.ID + ") : " + message );
        }

        /// <summary>
        /// Passes straight through to the service; the result is neither validated nor cached.
        /// </summary>
        public CameraVideoInfo GetCameraFromId( int cameraId )
        {
            return m_cameraService.GetCameraFromId( cameraId );
        }

        /// <summary>
        /// A null camera is ignored. Otherwise it detaches a camera profile the cache no longer
        /// knows, logs the incoming settings, validates, saves and raises
        /// CameraVideoInfoChangedEvent. The validation result is not used, so the camera is saved
        /// whether or not it was corrected, and the save result is not checked before the event is
        /// raised.
        /// </summary>
        public void SaveCameraVideoInfo( CameraVideoInfo cameraInfo )
        {
            if( cameraInfo == null )
                return;

            //-- Remove camera profile if it's an invalid ID
            if( cameraInfo.CameraProfile != null )
            {
                // Reading CameraProfiles may fetch the profiles from the service if they are not
                // cached yet.
                if( !CameraProfiles.ContainsKey( cameraInfo.CameraProfile.Id ) )
                {
                    cameraInfo.CameraProfile = null;
                }
            }

            //-- Display information if enabled
            if( m_logger.IsInfoEnabled )
            {
                m_logger.Info( "++ UI Interaction : Saving Info for " + cameraInfo.Name + " ID(" + cameraInfo.ID + ") ++++++++++++++++++++" );
                // Logged before validation, so the log shows the settings as they arrived rather
                // than as saved.
                cameraInfo.LogAllSettings();
            }

            //-- Validate date to save
            ValidateCamData( cameraInfo );

            m_cameraService.SaveCameraVideoInfo( cameraInfo );

            RaiseOnCameraVideoInfoChanged( cameraInfo );
        }

        public List<ActivitySchedule> GetCameraActiveSchedules( int cameraId )
        {
            return m_cameraService.GetCameraActiveSchedules( cameraId );
        }


        /// <summary>
        /// Lets other classes raise the camera change event, for a change made outside
        /// SaveCameraVideoInfo.
        /// </summary>
        public void RaiseOnCameraVideoInfoChanged( CameraVideoInfo cvi )
        {
            OnCameraVideoInfoChanged( new CameraVideoInfoChangedEventArgs( cvi ) );
        }

        protected virtual void OnCameraVideoInfoChanged( CameraVideoInfoChangedEventArgs e )
        {
            // Null when nobody has subscribed; the event is then skipped.
            if( CameraVideoInfoChangedEvent != null )
            {
                CameraVideoInfoChangedEvent( this, e );
            }
        }

        /// <summary>
        /// An Id of zero or less means a new profile. For a new one, the ID the service assigned is
        /// copied onto the caller's object and that object, not the returned one, is added to the
        /// cached list; an existing one replaces the cached entry with the same ID. The change
        /// event is raised in both cases and the service's result is returned.
        /// </summary>
        public VideoProfile SaveVideoProfile( VideoProfile videoProfile )
        {
            bool isNew = ( videoProfile.Id <= 0 );

            VideoProfile result = m_cameraService.SaveVideoProfile( videoProfile );

            if( isNew )
            {
                //-- add to list of already fetched video profiles
                videoProfile.Id = result.Id;
                // Reading VideoProfiles fetches the list from the service first if it is not
                // cached yet.
                VideoProfiles.Add( videoProfile );
            }
            else
            {
                //-- replace entry in list of already fetched video profiles
                UpdateVideoProfile( videoProfile );
            }

            RaiseOnVideoProfilesChanged();

            return result;
        }

        /// <summary>
        /// Deletes on the service, then clears the profile from cached cameras, refetches the
        /// profile list so the cache matches the service, and raises the change event with the new
        /// list.
        /// </summary>
        public void DeleteVideoProfile( int videoProfileId )
        {
            m_cameraService.DeleteVideoProfile( videoProfileId );


            //-- Clean up cached data
            CleanupVideoProfileInCameraCache( videoProfileId );
            RefreshVideoProfiles();


            RaiseOnVideoProfilesChanged();
        }

        /// <summary>
        /// Both caches are cleaned, since a camera loaded only by group or only by profile may
        /// appear in just one of them.
        /// </summary>
        private void CleanupVideoProfileInCameraCache( int videoProfileId )
        {
            CleanupVideoProfileInCameraCacheWork( m_camerasForGroupsCache, videoProfileId );
            CleanupVideoProfileInCameraCacheWork( m_camerasForProfilesCache, videoProfileId );
        }

        /// <summary>
        /// Clears the deleted profile from the live, continuous and event streams of each cached
        /// camera where its ID matches. Only cameras already in the cache are touched; the stored
        /// configuration of other cameras is not changed here.
        /// </summary>
        private void CleanupVideoProfileInCameraCacheWork( ConcurrentDictionary<int, SingleCameraViewModel> cameraCache, int videoProfileId )
        {
            if( cameraCache != null )
            {
                CameraVideoInfo cam = null;
                foreach( SingleCameraViewModel scvm in cameraCache.Values )
                {
                    cam = scvm.Data;
                    if( cam != null )
                    {
                        //-- Set Video Profile NULL for Live Stream Info if needed.
                        if( cam.LiveStreamInfo != null )
                        {
                            if( cam.LiveStreamInfo.VideoProfile != null )
                            {
                                if( cam.LiveStreamInfo.VideoProfile.Id == videoProfileId )
                                {
                                    cam.LiveStreamInfo.VideoProfile = null;
                                }
                            }
                        }

                        //-- Set Video Profile NULL for Recording Stream Info if needed.
                        foreach( RecordingInfo recInfo in cam.RecordingInfo.Values )
                        {
                            if( recInfo.ContinuousVideoSettings != null )
                            {
                                if( recInfo.ContinuousVideoSettings.VideoProfile != null )
                                {
                                    if( recInfo.ContinuousVideoSettings.VideoProfile.Id == videoProfileId )
                                    {
                                        recInfo.ContinuousVideoSettings.VideoProfile = null;
                                    }
                                }
                            }

                            if( recInfo.EventVideoSettings != null )
                            {
                                if( recInfo.EventVideoSettings.VideoProfile != null )
                                {
                                    if( recInfo.EventVideoSettings.VideoProfile.Id == videoProfileId )
                                    {
                                        recInfo.EventVideoSettings.VideoProfile = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Passes straight through to the service.
        /// </summary>
        public List<VideoProfileFlavor> GetVideoProfileFlavors( int videoProfileID )
        {
            return m_cameraService.GetVideoProfileFlavors( videoProfileID );
        }

        /// <summary>
        /// Replaces the cached profile with the same ID at its position, keeping the list order. An
        /// ID not in the list changes nothing, and no event is raised here.
        /// </summary>
        public void UpdateVideoProfile( VideoProfile videoProfile )
        {
            VideoProfile oldProfile = VideoProfiles.FirstOrDefault( v => v.Id == videoProfile.Id );
            if( oldProfile != null )
            {
                int index = VideoProfiles.IndexOf( oldProfile );
                if( index >= 0 )
                {
                    VideoProfiles[index] = videoProfile;
                }
            }
        }

        public List<VideoProfile> VideoProfiles
        {
            get
            {
                // First read fetches and stores the list; SaveVideoProfile and UpdateVideoProfile
                // change this same list object.
                return m_videoProfiles ?? ( m_videoProfiles = m_cameraService.GetVideoProfiles() );
            }
        }

        /// <summary>
        /// Always calls the service and replaces the list object, so listeners holding a list from
        /// an earlier event keep the old one.
        /// </summary>
        public void RefreshVideoProfiles()
        {
            m_videoProfiles = m_cameraService.GetVideoProfiles();
        }

        public void RaiseOnVideoProfilesChanged()
        {
            // Reads VideoProfiles, which fetches the list if it is not cached.
            OnVideoProfilesChanged( new VideoProfilesChangedEventArgs( VideoProfiles ) );
        }

        protected virtual void OnVideoProfilesChanged( VideoProfilesChangedEventArgs e )
        {
            if( VideoProfilesChangedEvent != null )
            {
                VideoProfilesChangedEvent( this, e );
            }
        }

        /// <summary>
        /// Finds the lowest unused name of the form "New Codec Profile NNNN". The D4 format pads
        /// the number to four digits, and each match increments it and rescans the whole list.
        /// Example: with 0001 and 0002 taken, it returns "New Codec Profile 0003". Names are
        /// compared exactly, case included.
        /// </summary>
        public string FindNextVideoProfileName()
        {
            bool foundExistingProfileWithName;

            int startingProfileNumber = 1;
            string myTestProfileName = "New Codec Profile " + startingProfileNumber.ToString( "D4" );

            do
            {
                foundExistingProfileWithName = false;
                foreach( VideoProfile vp in VideoProfiles )
                {
                    if( vp.Name == myTestProfileName )
                    {
                        foundExistingProfileWithName = true;
                        startingProfileNumber++;
                        myTestProfileName = "New Codec Profile " + startingProfileNumber.ToString( "D4" );
                        break;
                    }
                }
            } while( foundExistingProfileWithName );
            return myTestProfileName;
        }

        /// <summary>
        /// Passes straight through to the service.
        /// </summary>
        public List<int> GetFlavourIDsOfCamerasUsingVideoProfile( int videoProfileID )
        {
            return m_cameraService.GetFlavourIDsOfCamerasUsingVideoProfile( videoProfileID );
        }

        /// <summary>
        /// Numbering starts at 1, so CBR is 2 and VBR is 3, and 0 is not a member.
        /// </summary>
        public enum BitRateControlModes
        {
            CFR = 1,
            CBR,
            VBR
        }

        public Dictionary<int, CameraProfile> CameraProfiles
        {
            get
            {
                // First read fetches and stores the dictionary; the save, update and delete
                // methods below edit it in place.
                return m_cameraProfiles ?? ( m_cameraProfiles = m_cameraService.GetCameraProfiles() );
            }
        }

        /// <summary>
        /// Same search as FindNextVideoProfileName, over the camera profile names, using the prefix
        /// "New Camera Profile".
        /// </summary>
        public string FindNextCameraProfileName()
        {
            bool foundExistingProfileWithName;

            int startingProfileNumber = 1;
            string myTestProfileName = "New Camera Profile " + startingProfileNumber.ToString( "D4" );

            do
            {
                foundExistingProfileWithName = false;
                foreach( CameraProfile cp in CameraProfiles.Values )
                {
                    if( cp.Name == myTestProfileName )
                    {
                        foundExistingProfileWithName = true;
                        startingProfileNumber++;
                        myTestProfileName = "New Camera Profile " + startingProfileNumber.ToString( "D4" );
                        break;
                    }
                }
            } while( foundExistingProfileWithName );
            return myTestProfileName;
        }

        public CameraProfile SaveCameraProfile( CameraProfile cameraProfile )
        {
            // A new profile saved through this overload finds no group cache entry with ID -1, so
            // its sample model and flavor are left as they are.
            return SaveCameraProfile( cameraProfile, -1 );
        }

        /// <summary>
        /// Only saves through the service: it does not touch the cached profiles, raise events or
        /// update cameras using the profile.
        /// </summary>
        public CameraProfile SaveCameraProfile( CameraProfile cameraProfile, bool updateUI )
        {
            return m_cameraService.SaveCameraProfile( cameraProfile );
        }

        /// <summary>
        /// Saves a camera profile, updates the cached profiles, then reapplies the profile to every
        /// camera in it and saves each of those cameras. For an existing profile that sets
        /// recording settings but has neither recording info nor live info, the user is asked to
        /// confirm first; answering No returns null and nothing is saved.
        /// </summary>
        public CameraProfile SaveCameraProfile( CameraProfile cameraProfile, int cameraIdToExclude )
        {
            bool checkIfScheduleIsAvailable = false;
            // An Id of zero or less means a new profile, as with video profiles.
            bool isNew = ( cameraProfile.Id <= 0 );
            if( !isNew && cameraProfile.ProfileRecordingSettings )
            {
                if( cameraProfile.RecordingInfo == null || cameraProfile.RecordingInfo.Count == 0 )
                {
                    if( cameraProfile.LiveStreamInfo == null )
                    {
                        checkIfScheduleIsAvailable = true;
                        // Shows a modal dialog, so this must be called on the UI thread. Choosing
                        // Yes sets checkIfScheduleIsAvailable, which gives the affected cameras
                        // their own live streams below.
                        if( MessageBox.Show( AssemblyStrings.UserInterface.CamProfileNoRecordingCoverage.InterpretEscCharacters(), AssemblyStrings.UserInterface.CameraProfileHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.No )
                            return null;
                    }
                }
            }

            // Saved before any camera is touched, so the profile is stored even if updating the
            // cameras fails later.
            CameraProfile cameraProfileResult = m_cameraService.SaveCameraProfile( cameraProfile );

            if( isNew )
            {
                // For a new profile, the sample model and flavor come from the group cache entry
                // for cameraIdToExclude. If that camera is not in the group cache, they are left
                // as they are.
                cameraProfile.Id = cameraProfileResult.Id;
                //-- add to list of already fetched cameras profiles
                SingleCameraViewModel sampleCamera;
                if( m_camerasForGroupsCache.TryGetValue( cameraIdToExclude, out sampleCamera ) )
                {
                    cameraProfile.SampleFlavorInfoID = sampleCamera.Data.Flavor;
                    cameraProfile.SampleModelInfoID = sampleCamera.Data.Model;
                }
                // Keyed by the ID the service assigned. Dictionary.Add throws if that ID is
                // already a key, and the exception leaves the method before any camera is updated.
                CameraProfiles.Add( cameraProfileResult.Id, cameraProfile );
                RaiseOnCameraProfilesChanged();
            }
            else
            {
                //-- replace entry in list of already fetched cameras profiles
                UpdateCameraProfile( cameraProfile );
            }

            //-- update the profile in any existing cameras
            //-- Load all cameras that have current Camera Profile
            //-- For all camera that were previously using the camera profile, save the Camera Profile and update the UI if needed.
            try
            {

                // Also clears and refills the profile cache, reusing view models from the group
                // cache so that any open group list sees the updated cameras.
                ObservableCollection<SingleCameraViewModel> scvms = GetCamerasFromCameraProfile( cameraProfile.Id );

                CameraVideoInfo cameraInfo = null;
                CameraVideoInfo cameraInfoClone = null;
                foreach( SingleCameraViewModel scvm in scvms )
                {
                    //-- clone the information and apply the changes then update the server
                    cameraInfo = scvm.Data;
                    // The backup is the camera's state before these edits; SetModifiedFields
                    // compares against it below to record what changed.
                    cameraInfoClone = scvm.Backup;

                    // Assigned before ApplyCameraProfile, so the camera references the profile
                    // even when applying it throws and is still saved.
                    cameraInfo.CameraProfile = cameraProfile;

                    try
                    {
                        cameraInfo.ApplyCameraProfile( cameraProfile );

                        if( checkIfScheduleIsAvailable )
                        {
                            // Only after the user accepted a profile with no recording coverage:
                            // the camera gets its own default live stream if the profile sets live
                            // settings but has none, or if the profile leaves live alone and the
                            // camera is live-same-as.
                            if( ( cameraProfile.ProfileLiveSettings && cameraProfile.LiveStreamInfo == null )
                                || ( !cameraProfile.ProfileLiveSettings && scvm.Data.LiveSameAs ) )
                            {
                                scvm.Data.LiveStreamInfo = new StreamInfo();
                                scvm.Data.ChooseDefaultLiveEncoder();
                                scvm.Data.SetDefaultLiveStreamValues();
                                scvm.Data.LiveSameAs = false;
                            }
                        }

                        RaiseCamerasHaveBeenUpdatedByCameraProfile( cameraInfo );
                    }
                    catch( Exception ea )
                    {
                        // A failure applying the profile to one camera is logged, and that camera
                        // is still compared and saved below.
                        m_logger.Error( ea );
                    }

                    //-- Compare to apply changes then make the changes on the server
                    cameraInfo.SetModifiedFields( cameraInfoClone );
                    //-- Save the camera
                    SaveCameraVideoInfo( cameraInfo );
                    // Makes the saved state the new backup, so the next comparison starts from it.
                    scvm.ResetBackup();
                }
            }
            catch( Exception e )
            {
                // Failures while loading or saving the cameras are only logged; the saved profile
                // is still returned.
                m_logger.Error( e );
            }
            return cameraProfileResult;
        }

        /// <summary>
        /// Raises the event with the camera whose settings the profile just changed; with no
        /// subscribers nothing happens.
        /// </summary>
        public void RaiseCamerasHaveBeenUpdatedByCameraProfile( CameraVideoInfo cvi )
        {
            if( CamerasHaveBeenUpdatedByCameraProfile != null )
                CamerasHaveBeenUpdatedByCameraProfile( cvi );
        }

        /// <summary>
        /// Replaces the cached entry only if the ID is already present; otherwise the cache is
        /// unchanged. CameraProfilesChangedEvent is raised either way.
        /// </summary>
        public void UpdateCameraProfile( CameraProfile cameraProfile )
        {
            if( CameraProfiles.ContainsKey( cameraProfile.Id ) )
            {
                CameraProfiles[cameraProfile.Id] = cameraProfile;
            }

            RaiseOnCameraProfilesChanged();
        }

        /// <summary>
        /// Removes the profile from the cache and raises the change event before calling the
        /// service, and returns the service's result. When that result is false, the profile stays
        /// removed from the cache.
        /// </summary>
        public bool DeleteCameraProfile( int cameraProfileId )
        {
            if( CameraProfiles.ContainsKey( cameraProfileId ) )
            {
                CameraProfiles.Remove( cameraProfileId );
            }

            RaiseOnCameraProfilesChanged();
            return m_cameraService.DeleteCameraProfile( cameraProfileId );
        }

        /// <summary>
        /// Loads the cameras of one camera profile and rebuilds the profile cache. Unlike
        /// GetCamerasFromGroup it does not validate or save them. A camera already in the group
        /// cache reuses that view model, so both lists share one instance. If the service lists an
        /// ID twice and it is not in the group cache, the second occurrence is left out of the
        /// returned list.
        /// </summary>
        public ObservableCollection<SingleCameraViewModel> GetCamerasFromCameraProfile( int cameraProfileId )
        {
            //-- Clear camera cache
            m_camerasForProfilesCache.Clear();

            List<CameraVideoInfo> cameras = m_cameraService.GetCamerasFromCameraProfile( cameraProfileId );
            ObservableCollection<SingleCameraViewModel> modifiedCamerasList = new ObservableCollection<SingleCameraViewModel>();

            foreach( CameraVideoInfo camera in cameras )
            {
                try
                {
                    //-- Display information if enabled
                    if( m_logger.IsInfoEnabled )
                    {
                        // Logging happens before caching, so an unknown model or flavor throws
                        // here and the camera is returned flagged IsCorrupted and not cached.
                        m_logger.Info( "   ID(" + camera.ID + ") Name(" + camera.Name + ") Manufacturer(" + camera.Manufacturer() + ") Model(" + Models[camera.Model].ModelName + ") Flavor(" + Models[camera.Model].Flavors[camera.Flavor].Name + ")" );
                    }

                    //--add to cam profile cache if we have it in groupcache and still not added to profile cache
                    if( m_camerasForGroupsCache.ContainsKey( camera.ID ) )
                    {
                        // The group cache's view model is returned even when the profile cache
                        // already holds one for this ID.
                        modifiedCamerasList.Add( m_camerasForGroupsCache[camera.ID] );
                        if( !m_camerasForProfilesCache.ContainsKey( camera.ID ) )
                        {
                            m_camerasForProfilesCache.TryAdd( camera.ID, m_camerasForGroupsCache[camera.ID] );
                        }
                    }
                    else if( !m_camerasForProfilesCache.ContainsKey( camera.ID ) )
                    {
                        SingleCameraViewModel camVM = new SingleCameraViewModel( camera );
                        modifiedCamerasList.Add( camVM );

                        if( !m_camerasForProfilesCache.ContainsKey( camera.ID ) )
                        {
                            m_camerasForProfilesCache.TryAdd( camera.ID, camVM );
                        }
                    }        
                }
                catch( Exception e )
                {
                    // As in GetCamerasFromGroup, a failing camera is still returned, flagged
                    // IsCorrupted, but is not added to either cache.
                    m_logger.Error( e );
                    SingleCameraViewModel camVM = new SingleCameraViewModel( camera );
                    camVM.IsCorrupted = true;
                    modifiedCamerasList.Add( camVM );
                }
            }

            return modifiedCamerasList;
        }

        /// <summary>
        /// Lets other classes raise the camera profile change event.
        /// </summary>
        public void RaiseOnCameraProfilesChanged()
        {
            OnCameraProfilesChanged();
        }

        protected virtual void OnCameraProfilesChanged()
        {
            // Null when nobody has subscribed; no event is raised then.
            if( CameraProfilesChangedEvent != null )
            {
                CameraProfilesChangedEvent( this );
            }
        }

        /// <summary>
        /// Passes straight through to the service.
        /// </summary>
        public List<VideoProfileFlavor> GetCameraProfileFlavors( int cameraProfileID )
        {
            return m_cameraService.GetCameraProfileFlavors( cameraProfileID );
        }
    }
}
