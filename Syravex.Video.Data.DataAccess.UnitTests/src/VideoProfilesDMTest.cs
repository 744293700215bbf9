/*
 * An MSTest test that runs video profile and camera video settings calls inside one transaction
 * context. It creates two profiles, a recorder and a camera, then saves the camera's settings and
 * re-saves them with a profile attached. At the end it marks the context not completed. The test
 * has no Assert calls, so it passes whenever every call returns without throwing.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.TypedDataSet;
using Syravex.Video.Data.DataAccessInterfaces;


namespace Syravex.Video.Data.DataAccess.UnitTests
{
    /// <summary>
    ///This is a test class for VideoProfilesDMTest and is intended
    ///to contain all VideoProfilesDMTest Unit Tests
    ///</summary>
    [TestClass()]
    public class VideoProfilesDMTest : TestBase
    {
        /// <summary>
        /// Backing field for TestContext, which MSTest assigns before each test runs.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }



        /// <summary>
        /// Runs before each test and only hands off to the TestBase setup.
        /// </summary>
        [TestInitialize()]
        public override void MyTestInitialize()
        {
            base.MyTestInitialize();
        }

        /// <summary>
        /// Runs after each test and only hands off to the TestBase cleanup.
        /// </summary>
        [TestCleanup()]
        public override void MyTestCleanup()
        {
            base.MyTestCleanup();
        }

        [TestMethod(), Owner( "ClientSDK Team" )]
        public void SetVideoProfiles()
        {
            // Both data managers are built with the same SecurityToken, but only videoProfilesDM
            // opens the transaction context below.
            VideoProfilesDM videoProfilesDM = new VideoProfilesDM( SecurityToken );
            VideoSettingsDM videoSettingsDM = new VideoSettingsDM( SecurityToken );

            // Every write in the test happens inside this using block, so the context's Completed
            // flag is set before the context is disposed.
            using( TransactionContext transactionContext = videoProfilesDM.BeginTransactionContext() )
            {
                // The result is discarded; this call only checks that reading the profile list
                // before any insert does not throw.
                videoProfilesDM.GetVideoProfiles();

                DataAccessInterfaces.VideoProfile profile = new DataAccessInterfaces.VideoProfile();
                profile.Name = "my profile";
                profile.StreamConfiguration = new DataAccessInterfaces.StreamConfiguration();
                profile.StreamConfiguration.BitRate = 50000;

                // Only Name and BitRate are set here, so the remaining StreamConfiguration members
                // keep their defaults for this first save.
                videoProfilesDM.SetVideoProfile( profile );
                // The Id is read after SetVideoProfile because the save fills it in. The read
                // after the second save replaces this value, so the later lookups target the
                // second profile.
                int videoProfileId = profile.Id;
                videoProfilesDM.GetVideoProfiles();

                // The second profile also sets bit-rate control mode 3, compression mode 2 and
                // quality 400, which the first profile left at their defaults.
                profile = new DataAccessInterfaces.VideoProfile();
                profile.Name = "my profile2";
                profile.StreamConfiguration = new DataAccessInterfaces.StreamConfiguration();
                profile.StreamConfiguration.BitRate = 50000;
                profile.StreamConfiguration.BitRateControl = new DataAccessInterfaces.BitRateControlModeInformation( 3, null );
                profile.StreamConfiguration.CompressionMode = new DataAccessInterfaces.CompressionModeInformation( 2, null );
                profile.StreamConfiguration.CompressionQuality = 400;

                videoProfilesDM.SetVideoProfile( profile );
                videoProfileId = profile.Id;

                // Reads the second profile back by Id. The three usage queries that follow run
                // against it, and their results are discarded.
                var videoProf = videoProfilesDM.GetVideoProfile( videoProfileId );
                videoProfilesDM.GetCameraIDsUsingVideoProfile( videoProf.Id );
                videoProfilesDM.GetCamerasCountUsingVideoProfile( videoProf.Id );
                videoProfilesDM.GetFlavourIDsUsingVideoProfile( videoProf.Id );

                // The camera is attached to a newly created recorder, and its cameraID is used for
                // every settings write and read below.
                int recorderID = DH.CreateAndAddRecorder();
                int cameraID = DeviceFactoryTest.AddNewCamera( SecurityToken, recorderID );

                //Set values...
                int captureMode = 0;
                // Finds a capture mode Id for the camera's input settings. For each flavour that
                // has capture modes, only the first mode is taken, and the loops stop once a
                // non-zero Id is found. For example, if the first flavour has null CaptureModes
                // and the second has modes 5 and 7, captureMode becomes 5. If no flavour has any
                // mode, it stays 0.
                foreach( var item in videoSettingsDM.GetAllModels() )
                {
                    foreach( var itemFlavor in item.Value.Flavors )
                    {
                        if( itemFlavor.Value.CaptureModes != null )
                        {
                            foreach( var captureModeItem in itemFlavor.Value.CaptureModes )
                            {
                                captureMode = captureModeItem.Value.Id;
                                break;
                            }
                            // If the first mode's Id was 0, the search moves on to the next
                            // flavour instead of stopping.
                            if( captureMode != 0 )
                                break;
                        }
                    }
                    if( captureMode != 0 )
                        break;
                }

                List<int> cameraIDs = new List<int>();
                cameraIDs.Add( cameraID );

                // The capture mode comes from the search above, while the flavour and model Ids
                // are fixed values written directly onto this record.
                DataAccessInterfaces.CameraVideoInfo itemVideo = new DataAccessInterfaces.CameraVideoInfo();
                itemVideo.ID = cameraID;
                itemVideo.Flavor = 93;
                itemVideo.LiveSameAs = false;
                // The live stream is configured with the test value 29 in every numeric field and
                // no video profile. Its VideoProfile is filled in further down.
                itemVideo.LiveStreamInfo = new DataAccessInterfaces.StreamInfo()
                {
                    ConfiguredValues = new DataAccessInterfaces.StreamConfiguration()
                    {
                        BitRate = 8001,
                        CompressionMode = new DataAccessInterfaces.CompressionModeInformation( 1, null ),
                        CompressionQuality = 29,
                        CompressionQuantizerMax = 29,
                        CompressionQuantizerMin = 29,
                        FrameRate = 29,
                        KeyFrameInterval = 29,
                        Resolution = new DataAccessInterfaces.ResolutionInformation( 8, null, 0, 0 ),
                        BitRateControl = new DataAccessInterfaces.BitRateControlModeInformation( 1, null )
                    },
                    Encoder = new EncoderInformation( -1, 1, Guid.Empty ),
                    VideoProfile = null
                };
                itemVideo.Model = 90;
                itemVideo.VideoInputValues = new DataAccessInterfaces.InputConfiguration()
                {
                    Brightness = 29,
                    CaptureMode = new DataAccessInterfaces.CaptureModeInformation( captureMode, null ),
                    Contrast = 29,
                    Hue = 29,
                    Saturation = 29
                };
                // Recording entries are keyed 0 and 1. Entry 0 uses Event behaviour and supplies
                // both event and continuous settings, with values 44 and 333.
                itemVideo.RecordingInfo = new Dictionary<int, DataAccessInterfaces.RecordingInfo>();
                itemVideo.RecordingInfo[ 0 ] = new RecordingInfo()
                {
                    Behaviour = RecordingBehaviour.Event,
                    IsAudio = true,
                    Post = 44,
                    Pre = 44,
                    EventVideoSettings = new DataAccessInterfaces.StreamInfo()
                {
                    Encoder = new EncoderInformation( -1, 1, Guid.Empty ),
                    ConfiguredValues = new DataAccessInterfaces.StreamConfiguration()
                    {
                        BitRate = 9001,
                        CompressionMode = new DataAccessInterfaces.CompressionModeInformation( 1, null ),
                        CompressionQuality = 44,
                        CompressionQuantizerMax = 44,
                        CompressionQuantizerMin = 44,
                        FrameRate = 44,
                        KeyFrameInterval = 44,
                        Resolution = new DataAccessInterfaces.ResolutionInformation( 8, null, 0, 0 ),
                        BitRateControl = new DataAccessInterfaces.BitRateControlModeInformation( 1, null )
                    }
                },
                    ContinuousVideoSettings = new DataAccessInterfaces.StreamInfo()
                {
                    Encoder = new EncoderInformation( -1, 1, Guid.Empty ),
                    ConfiguredValues = new DataAccessInterfaces.StreamConfiguration()
                    {
                        BitRate = 333,
                        CompressionMode = new DataAccessInterfaces.CompressionModeInformation( 1, null ),
                        CompressionQuality = 33,
                        CompressionQuantizerMax = 33,
                        CompressionQuantizerMin = 33,
                        FrameRate = 33,
                        KeyFrameInterval = 33,
                        Resolution = new DataAccessInterfaces.ResolutionInformation( 8, null, 0, 0 ),
                        BitRateControl = new DataAccessInterfaces.BitRateControlModeInformation( 1, null )
                    }
                },
                    Schedule = new Schedule( 0, null )
                };
                // Entry 1 uses Both behaviour but supplies only ContinuousVideoSettings, with
                // values 55 and 555, and leaves EventVideoSettings unset.
                itemVideo.RecordingInfo[ 1 ] = new DataAccessInterfaces.RecordingInfo()
                {
                    Behaviour = RecordingBehaviour.Both,
                    IsAudio = true,
                    Post = 55,
                    Pre = 55,
                    ContinuousVideoSettings = new DataAccessInterfaces.StreamInfo()
                {
                    Encoder = new EncoderInformation( -1, 1, Guid.Empty ),
                    ConfiguredValues = new DataAccessInterfaces.StreamConfiguration()
                    {
                        BitRate = 555,
                        CompressionMode = new DataAccessInterfaces.CompressionModeInformation( 1, null ),
                        CompressionQuality = 55,
                        CompressionQuantizerMax = 55,
                        CompressionQuantizerMin = 55,
                        FrameRate = 55,
                        KeyFrameInterval = 55,
                        Resolution = new DataAccessInterfaces.ResolutionInformation( 8, null, 0, 0 ),
                        BitRateControl = new DataAccessInterfaces.BitRateControlModeInformation( 1, null )
                    }
                },
                    Schedule = new Schedule( 1, null )
                };

                // The profile-linked saves only run when this first save, with no profile
                // attached, returns true.
                if( videoSettingsDM.SetCamerasVideoSettings( itemVideo ) )
                {
                    // Saves again with the second video profile attached to the live stream, then
                    // reads the camera's settings back.
                    itemVideo.LiveStreamInfo.VideoProfile = videoProf;
                    videoSettingsDM.SetCamerasVideoSettings( itemVideo );
                    videoSettingsDM.GetCameraVideoSettings( cameraID );
                    // Saves a third time after changing the attached profile's Id to -1, then
                    // reads the settings back again.
                    itemVideo.LiveStreamInfo.VideoProfile.Id = -1;
                    videoSettingsDM.SetCamerasVideoSettings( itemVideo );
                    videoSettingsDM.GetCameraVideoSettings( cameraID );
                }

                // This delete runs whether or not the branch above ran.
                videoProfilesDM.DeleteVideoProfile( videoProf.Id );

                // Leaves the context marked not completed when the using block disposes it.
                transactionContext.Completed = false;
            }
        }
    }
}
