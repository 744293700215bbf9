/*
 * Unit tests for MediaSourceProvider that use TypeMock Isolator to replace the ServiceFactory
 * lookup of IStreamingSource, the data managers CamerasDM and RecordableObjectMulticastSettingsDM,
 * the MediaSourceSet and the object store before each provider is built. Most tests get their
 * provider from CreateMediaSourceProvider, which installs the fakes, constructs the provider,
 * subscribes the ContentChanged helper and resets LastContentChangedValue to null. A test then
 * calls Discover, TryGetValue, Contains, SetStreamingConfiguration, ReloadMulticastSettings or
 * RemoveAll and checks both the returned values and whether a change notification was recorded.
 * Each Swap.NextInstance call affects only the next instance of that type created after it, so
 * every swap has to be queued before the provider constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.Streaming.Management;
using Syravex.Vms.Monitoring.Common;
using Syravex.Vms.Streaming.Management.Common;
using Syravex.VideoSolutions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TypeMock.ArrangeActAssert;
using Syravex.CommonFoundation.MediaCommon;
using Syravex.Video.Data.DataAccess;
using Syravex.Vms.DeviceManagement.Common;
using Syravex.Vms.DeviceManagement;


namespace Syravex.Vms.Streaming.Management.UT
{
    /// <summary>
    /// Summary description for MediaSourceProviderTests
    /// </summary>
    [TestClass]
    public class MediaSourceProviderTests
    {
        #region Test Methods

        /// <summary>
        /// Discovers a source through a faked IStreamingSource and then checks that TryGetValue
        /// finds it under the same id and holds the config that GetConfig returned.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.a@company.example")]
        public void TryGetValue_MediaSource_Exists()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            Guid encoderId;
            var streamingConfig = CreateStreamingConfig(out encoderId);

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            // The discovered MediaSource is expected to carry this exact StreamingConfig object,
            // which the later AreEqual checks.
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            var serviceType = typeof(IStreamingSource);
            var serviceName = encoderId.ToString().ToUpper();
            // WithExactArguments limits this stubbed return to calls with this type and the
            // upper-case GUID string as the service name, which is the form these tests expect
            // Discover to use.
            Isolate.WhenCalled(() => ServiceFactory.GetService(serviceType, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            var mediaSource = target.Discover(mediaSourceId);

            Assert.IsNotNull(mediaSource);
            // The out argument overwrites mediaSource, so the assertions after this line check the
            // value that TryGetValue returned, not the one that Discover returned.
            Assert.IsTrue(target.TryGetValue(mediaSourceId, out mediaSource));
            Assert.AreEqual(mediaSource.StreamingConfig, streamingConfig);
            Assert.IsNotNull(mediaSource);
        }

        /// <summary>
        /// A service is available for the id, but Discover is never called, so TryGetValue must
        /// report false, leave the out value null and raise no notification; a lookup on its own
        /// does not discover a source.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.a@company.example")]
        public void TryGetValue_MediaSourceDoesNotExists_ReturnsNull()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            Guid encoderId;
            var streamingConfig = CreateStreamingConfig(out encoderId);

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            var serviceType = typeof(IStreamingSource);
            var serviceName = encoderId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(serviceType, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            MediaSource mediaSource;
            Assert.IsFalse(target.TryGetValue(mediaSourceId, out mediaSource));
            Assert.IsNull(mediaSource);
            // CreateMediaSourceProvider sets this property to null after it subscribes, so null
            // here means no notification was raised after construction.
            Assert.IsNull(LastContentChangedValue);
        }

        /// <summary>
        /// ServiceFactory is stubbed and then verified as never called, which shows that a
        /// TryGetValue miss does not try to fetch and create the source.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void TryGetValue_NoMediaSource_DoesntCreateOne()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            var encoderId = Guid.NewGuid();

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString();
            
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(null);

            MediaSource mediaSource;
            Assert.IsFalse(target.TryGetValue(new MediaSourceId(encoderId), out mediaSource));
            Assert.IsNull(mediaSource);
            Assert.IsNull(LastContentChangedValue);
            // WasNotCalled checks the whole test run, so any GetService call with these arguments
            // from TryGetValue would fail the test.
            Isolate.Verify.WasNotCalled(() => ServiceFactory.GetService(type, serviceName));
        }


        /// <summary>
        /// A successful Discover returns a source that holds the fake's config and raises exactly
        /// one notification, whose single item is keyed by the id, holds the new source and is
        /// marked Added.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.a@company.example")]
        public void Discover()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            Guid cameraId;
            var streamingConfig = CreateStreamingConfig(out cameraId);

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            Type type = typeof(IStreamingSource);
            string serviceName = cameraId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(cameraId);
            var mediaSource = target.Discover(mediaSourceId);

            Assert.IsNotNull(mediaSource);
            Assert.AreEqual(mediaSource.StreamingConfig, streamingConfig);

            Assert.IsNotNull(LastContentChangedValue);
            // Items holds one entry per changed source, so discovering a single source gives a
            // count of 1.
            Assert.AreEqual(1, LastContentChangedValue.Items.Count());

            var items = LastContentChangedValue.Items.ToList();

            Assert.AreEqual(mediaSourceId, items[0].Key);
            Assert.AreEqual(mediaSource, items[0].Value);
            Assert.AreEqual(eOperation.Added,  items[0].Operation);
        }


        /// <summary>
        /// When ServiceFactory returns null for the id, Discover must throw ServiceException; the
        /// ExpectedException attribute passes the test only if that type leaves the method.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.a@company.example")]
        [ExpectedException(typeof(ServiceException))]
        public void Discover_IStreamingSource_NotFound_Throws()
        {
            var target = CreateMediaSourceProvider();
            var cameraId = Guid.NewGuid();
           
            Type type = typeof(IStreamingSource);
            string serviceName = cameraId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(null);

            var mediaSourceId = new MediaSourceId(cameraId);
            target.Discover(mediaSourceId);
            Assert.IsNull(LastContentChangedValue);
        }

        /// <summary>
        /// GetConfig on the fake throws RemotingException, and the test passes only if that
        /// exception leaves Discover, so a failing remote call reaches the caller.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.a@company.example")]
        [ExpectedException(typeof(System.Runtime.Remoting.RemotingException))]
        public void Discover_IStreamingSource_GetConfigThrows_Throws()
        {
            var target = CreateMediaSourceProvider();
            var encoderId = Guid.NewGuid();

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillThrow(new System.Runtime.Remoting.RemotingException());

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            Assert.IsNotNull(target.Discover(mediaSourceId));
            Assert.IsNull(LastContentChangedValue);
        }

        /// <summary>
        /// With live differing from recording and a device address in the IPv4 multicast range (224
        /// to 239), a Multicast request is expected to come back with Unicast as its forced
        /// transmission mode.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.c@company.example")]
        public void Discover_MediaSource_ForceUnicast()
        {
            var target = CreateMediaSourceProvider(true, "239.239.239.239");
            Guid encoderId;
            var streamingConfig = CreateStreamingConfig(out encoderId);
            // Only the DeviceIp getter of the real config is replaced; every other value still
            // comes from the constructor arguments in CreateStreamingConfig.
            Isolate.WhenCalled(() => streamingConfig.DeviceIp).WillReturn(IPAddress.Parse("239.239.239.239"));

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            // Discover is called with the requested mode here, and ForcedTransmissionMode on its
            // result is the value under test.
            var forcedTransmissionMode = target.Discover(mediaSourceId, ETransmissionMode.Multicast).ForcedTransmissionMode;
            Assert.IsTrue(forcedTransmissionMode == ETransmissionMode.Unicast, "Expected unicast forced transmission mode.");
        }

        /// <summary>
        /// Here the device config itself reports a forced Unicast mode while the default fakes are
        /// used (live equals recording), and the discovered source must keep Unicast even though
        /// Multicast is requested.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void Discover_MediaSource_DeviceForceUnicast()
        {
            var target = CreateMediaSourceProvider();
            Guid encoderId;
            var streamingConfig = CreateStreamingConfig(out encoderId);
            Isolate.WhenCalled(() => streamingConfig.ForcedTransmissionMode).WillReturn(ETransmissionMode.Unicast);

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            var forcedTransmissionMode = target.Discover(mediaSourceId, ETransmissionMode.Multicast).ForcedTransmissionMode;
            Assert.IsTrue(forcedTransmissionMode == ETransmissionMode.Unicast, "Expected unicast forced transmission mode.");
        }

        /// <summary>
        /// With live differing from recording and an ordinary unicast device address, a Unicast
        /// request produces no forced mode, so ForcedTransmissionMode is expected to be null.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.c@company.example")]
        public void Discover_MediaSource_ForceMulticast()
        {
            var target = CreateMediaSourceProvider(true, "123.123.123.123");
            Guid encoderId;
            var streamingConfig = CreateStreamingConfig(out encoderId);
            Isolate.WhenCalled(() => streamingConfig.DeviceIp).WillReturn(IPAddress.Parse("123.123.123.123"));

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            var forcedTransmissionMode = target.Discover(mediaSourceId, ETransmissionMode.Unicast).ForcedTransmissionMode;
            Assert.IsNull(forcedTransmissionMode, "Expected no forced transmission mode.");
        }

        
        /// <summary>
        /// After Discover, the id is visible through both TryGetValue and Contains.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void Contains_MediaSourceExists()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            Guid encoderId;
            var streamingConfig = CreateStreamingConfig(out encoderId);

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            var mediaSource = target.Discover(mediaSourceId);

            Assert.IsNotNull(mediaSource);
            Assert.IsTrue(target.TryGetValue(mediaSourceId, out mediaSource));
            Assert.IsNotNull(mediaSource);
            Assert.IsTrue(target.Contains(mediaSourceId));
        }

        /// <summary>
        /// Without Discover, Contains is false and no notification is raised, so Contains also does
        /// not discover a source.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void Contains_NoMediaSource()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            Guid encoderId;
            var streamingConfig = CreateStreamingConfig(out encoderId);

            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfig);

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            Assert.IsFalse(target.Contains(mediaSourceId));
            Assert.IsNull(LastContentChangedValue);
        }

        /// <summary>
        /// Four sources are split two per device GUID, and asking for the first device must return
        /// exactly media1 and media2.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void GetMediaSourceIdsForDevice()
        {
           var newGuid = Guid.NewGuid();
           var newGuid2 = Guid.NewGuid();

           var media1 = new MediaSourceId(Guid.NewGuid());
           var media2 = new MediaSourceId(Guid.NewGuid());
           var media3 = new MediaSourceId(Guid.NewGuid());
           var media4 = new MediaSourceId(Guid.NewGuid());

           var list = new Dictionary<MediaSourceId, MediaSource>();
           // CreateMediaSource makes the config's EncoderGuid equal to the id value and sets
           // DeviceGuid to the given device, which is the value being filtered on.
           list.Add(media1, CreateMediaSource(media1.Value, newGuid));
           list.Add(media2, CreateMediaSource(media2.Value, newGuid));
           list.Add(media3, CreateMediaSource(media3.Value, newGuid2));
           list.Add(media4, CreateMediaSource(media4.Value, newGuid2));

           var fakeMediaSourceSet = Isolate.Fake.Instance<MediaSourceSet>();
           // WillReturnCollectionValuesOf makes enumerating the fake set yield the dictionary's
           // entries, so the provider sees these four sources.
           Isolate.WhenCalled(() => fakeMediaSourceSet).WillReturnCollectionValuesOf(list);

           // The swap applies only to the next MediaSourceSet created after this line, so it must
           // come before CreateMediaSourceProvider; queued later, it would leave any set made
           // during construction real.
           Isolate.Swap.NextInstance<MediaSourceSet>().With(fakeMediaSourceSet);
           MediaSourceProvider testObject = CreateMediaSourceProvider();
           IEnumerable<MediaSourceId> ids = testObject.GetMediaSourceIdsForDevice(newGuid);
           
           Assert.AreEqual(2, ids.Count(), "Should have found 2 encoders."); 

           Assert.IsTrue(ids.Contains(media1), "device1Encoder1 is not in the list.");
           Assert.IsTrue(ids.Contains(media2), "device1Encoder2 is not in the list.");
        }

        /// <summary>
        /// Replaces the config of a discovered source and checks that the stored source now returns
        /// the new config and that exactly one Modified notification names it.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void SetStreamingConfig_MediaSourceExists()
        {
            //Initialize
            MediaSourceProvider target = CreateMediaSourceProvider();
            Guid encoderId;
            var streamingConfigRef = CreateStreamingConfig(out encoderId);

            //Mock
            var fakeIStreamingSource = Isolate.Fake.Instance<IStreamingSource>();
            Isolate.WhenCalled(() => fakeIStreamingSource.GetConfig()).WillReturn(streamingConfigRef);

            Type type = typeof(IStreamingSource);
            string serviceName = encoderId.ToString().ToUpper();
            Isolate.WhenCalled(() => ServiceFactory.GetService(type, serviceName)).WithExactArguments().WillReturn(fakeIStreamingSource);

            var mediaSourceId = new MediaSourceId(encoderId);
            target.Discover(mediaSourceId);
           
            //SetStreamingConfiguration
            var streamingConfig = new StreamingConfig("MyNewModelName", streamingConfigRef.DeviceGuid, streamingConfigRef.EncoderGuid,null,
                                                      99, 234, "newUserName", "newPassword", 987, (ECompression)((int)ECompression.BitRate2048Kbps + 2), 
                                                      !streamingConfigRef.MulticastStreamsManagedByTheDevice, !streamingConfigRef.NeedStreamingInitialization ,null, null, 
                                                      null, null, false);

            // The new config keeps the old DeviceGuid and EncoderGuid but changes every other
            // argument: both boolean flags are flipped and compression is two enum steps past
            // BitRate2048Kbps.
            target.SetStreamingConfiguration(mediaSourceId, streamingConfig);

            //Validate the mediaSource have been updated in the provider 
            MediaSource updatedMediaSource;
            Assert.IsTrue(target.TryGetValue(mediaSourceId, out updatedMediaSource));
            Assert.AreEqual(streamingConfig, updatedMediaSource.StreamingConfig);
            
            //Validate the event received
            Assert.IsNotNull(LastContentChangedValue);
            Assert.AreEqual(1, LastContentChangedValue.Items.Count());

            var items = LastContentChangedValue.Items.ToList();

            Assert.AreEqual(mediaSourceId, items[0].Key);
            Assert.AreEqual(updatedMediaSource, items[0].Value);
            Assert.AreEqual(eOperation.Modified, items[0].Operation);
        }

        /// <summary>
        /// SetStreamingConfiguration on an id that was never discovered adds nothing and raises no
        /// notification.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void SetStreamingConfig_MediaSourceDoesntExist()
        {
            //Initialize
            MediaSourceProvider target = CreateMediaSourceProvider();
            Guid encoderId;
            var newStreamingConfig = CreateStreamingConfig(out encoderId);
            var mediaSourceId = new MediaSourceId(encoderId);

            //SetStreamingConfiguration
            target.SetStreamingConfiguration(mediaSourceId, newStreamingConfig);
            
            //Validate that no media source has been added
            MediaSource updatedMediaSource;
            Assert.IsFalse(target.TryGetValue(mediaSourceId, out updatedMediaSource));
            
            //Validate the event received
            Assert.IsNull(LastContentChangedValue);
        }

        /// <summary>
        /// A null id must raise ArgumentNullException even when a config is given.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        [ExpectedException(typeof(ArgumentNullException))]
        public void SetStreamingConfig_MediaSourceIdNull()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            var newStreamingConfig = Isolate.Fake.Instance<StreamingConfig>();
            target.SetStreamingConfiguration(null, newStreamingConfig);
        }

        /// <summary>
        /// A null config must raise ArgumentNullException even when the id is valid.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        [ExpectedException(typeof(ArgumentNullException))]
        public void SetStreamingConfig_StreamingConfigNull()
        {
            MediaSourceProvider target = CreateMediaSourceProvider();
            var mediaSourceId = new MediaSourceId(Guid.NewGuid());
            target.SetStreamingConfiguration(mediaSourceId, null);
        }

        /// <summary>
        /// An exception from GetAllMulticastSettings must leave ReloadMulticastSettings with its
        /// message unchanged.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.b@company.example")]
        public void ReloadMulticastSettings_DAL_Throw()
        {
            //Mock
            Isolate.WhenCalled(() => Helpers.Security.GetAuthenticationToken()).WillReturn(null);

            var fakeRecordableObjectMulticastSettingsDM = Isolate.Fake.Instance<RecordableObjectMulticastSettingsDM>();
            Isolate.WhenCalled(() => fakeRecordableObjectMulticastSettingsDM.GetAllMulticastSettings()).WillThrow(new Exception("fake exception"));
            // The swap is queued before CreateMediaSourceProvider, so the provider built inside it
            // receives this throwing fake. FakeCamerasDM queues its own
            // RecordableObjectMulticastSettingsDM swap after this one.
            Isolate.Swap.NextInstance<RecordableObjectMulticastSettingsDM>().With(fakeRecordableObjectMulticastSettingsDM);

            //Initialize
            MediaSourceProvider target = CreateMediaSourceProvider();

            // Assert.Fail inside the try throws an assertion exception that the catch also
            // receives; its message differs from "fake exception", so a missing exception still
            // fails the test through the AreEqual.
            try
            {
                target.ReloadMulticastSettings(2);
                Assert.Fail("An exception was expected.");
            }
            catch (Exception e)
            {
                Assert.AreEqual("fake exception", e.Message);
            }
        }

       /// <summary>
       /// Four sources each get one multicast setting; after the reload every source must hold its
       /// own address and port, and exactly two notifications must have been counted.
       /// </summary>
       [TestMethod, Isolated]
       [Owner("dev.b@company.example")]
       public void ReloadMulticastSettings()
       {
          var newGuid = Guid.NewGuid();
          var newGuid2 = Guid.NewGuid();

          var media1 = new MediaSourceId(Guid.NewGuid());
          var media2 = new MediaSourceId(Guid.NewGuid());
          var media3 = new MediaSourceId(Guid.NewGuid());
          var media4 = new MediaSourceId(Guid.NewGuid());

          var list = new Dictionary<MediaSourceId, MediaSource>();
          list.Add(media1, CreateMediaSource(media1.Value, newGuid));
          list.Add(media2, CreateMediaSource(media2.Value, newGuid));
          list.Add(media3, CreateMediaSource(media3.Value, newGuid2));
          list.Add(media4, CreateMediaSource(media4.Value, newGuid2));

          var fakeMediaSourceSet = Isolate.Fake.Instance<MediaSourceSet>();
          Isolate.WhenCalled(() => fakeMediaSourceSet).WillReturnCollectionValuesOf(list);

          Isolate.Swap.NextInstance<MediaSourceSet>().With(fakeMediaSourceSet);

           //Mock
            Isolate.WhenCalled(() => Helpers.Security.GetAuthenticationToken()).WillReturn(null);

            var fakeRecordableObjectMulticastSettingsDM = Isolate.Fake.Instance<RecordableObjectMulticastSettingsDM>();
             var lst = new List<MediaSourceMulticastSettingsDTO>();
            for (int i = 0; i < list.Count; i++)
            {
                var camera = Isolate.Fake.Instance<MediaSourceMulticastSettingsDTO>();
                // Each DTO's encoder GUID text is faked to match the string form of the i-th key;
                // camera is declared inside the loop, so each lambda refers to its own fake.
                Isolate.WhenCalled(() => (camera.LiveEncoderGUID ?? camera.RecordingEncoderGUID).ToString()).WillReturn(list.Keys.ElementAt(i).ToString());
                Isolate.WhenCalled(() => camera.MulticastAddress).WillReturn(Helpers.IPAddressEx.Parse(string.Format("90.90.90.1{0}",i)));
                Isolate.WhenCalled(() => camera.MulticastPort).WillReturn(40000+i);
                lst.Add(camera);
            }
             Isolate.WhenCalled(() => fakeRecordableObjectMulticastSettingsDM.GetAllMulticastSettings()).WillReturn(lst);
            Isolate.Swap.NextInstance<RecordableObjectMulticastSettingsDM>().With(fakeRecordableObjectMulticastSettingsDM);
            // The provider is constructed directly below rather than through
            // CreateMediaSourceProvider, so these swaps replace the CamerasDM and ObjectStore
            // fakes that the helper would have queued.
            Isolate.Swap.NextInstance<CamerasDM>().WithRecursiveFake();
            Isolate.Swap.NextInstance<Syravex.VideoSolutions.Collections.ObjectStore.ObjectStore<MediaSourceId, MediaSource>>().WithRecursiveFake(); 


            //Initialize
            var target = new MediaSourceProvider("df", new TimeSpan(0, 0, 0, 0, 1));
            
            // Subscribing to the content changed notification
            int modificationNotificationCount = 0;
            // The handler counts raised notifications, not items, and because it is attached after
            // construction only the notifications from the reload are counted.
            target.ContentChanged += delegate(DictionaryContentChangedArgs<MediaSourceId, MediaSource> contentChanged)
            {
                modificationNotificationCount++;
            };

            //RefreshData
            target.ReloadMulticastSettings(2);

            Assert.AreEqual(2, modificationNotificationCount, "Expect two notifications after the initial content");
            for (int i = 0; i < list.Count; i++)
            {
                MediaSource mediaSource;
                Assert.IsTrue(target.TryGetValue(list.Keys.ElementAt(i), out mediaSource), "Didn't find a mediaSource");
                // The faked address must print back as the same dotted text that was parsed for
                // the matching DTO.
                Assert.AreEqual(string.Format("90.90.90.1{0}",i), mediaSource.MulticastAddress.ToString(), "Invalid multicast address");
                // MulticastPort is compared as ushort; 40000 to 40003 fit within its range of 0 to
                // 65535.
                Assert.AreEqual((ushort)(40000+i), mediaSource.MulticastPort, "Invalid multicast port");
            }
       }

        /// <summary>
        /// Four sources come from the faked set, and RemoveAll must report all four as Removed.
        /// </summary>
        [TestMethod, Isolated]
        [Owner("dev.c@company.example")]
        public void RemoveAll()
        {
            var newGuid = Guid.NewGuid();
            var newGuid2 = Guid.NewGuid();

            var encoder1 = new MediaSourceId(Guid.NewGuid());
            var encoder2 = new MediaSourceId(Guid.NewGuid());
            var encoder3 = new MediaSourceId(Guid.NewGuid());
            var encoder4 = new MediaSourceId(Guid.NewGuid());

            var list = new Dictionary<MediaSourceId, MediaSource>();
            list.Add(encoder1, CreateMediaSource(encoder1.Value, newGuid));
            list.Add(encoder2, CreateMediaSource(encoder2.Value, newGuid));
            list.Add(encoder3, CreateMediaSource(encoder3.Value, newGuid2));
            list.Add(encoder4, CreateMediaSource(encoder4.Value, newGuid2));

            var fakeMediaSourceSet = Isolate.Fake.Instance<MediaSourceSet>();
            Isolate.WhenCalled(() => fakeMediaSourceSet).WillReturnCollectionValuesOf(list);
            Isolate.Swap.NextInstance<MediaSourceSet>().With(fakeMediaSourceSet);

            var target = CreateMediaSourceProvider();

            int removedItems = 0;
            // The handler overwrites the count instead of adding to it, so the assertion holds
            // only if the last notification alone carries all four Removed items.
            target.ContentChanged += (c) => { removedItems = c.Items.Count((item) => item.Operation == eOperation.Removed); };
            
            target.RemoveAll();

            Assert.AreEqual(4, removedItems, "Expected to remove 4 media sources.");
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Holds the arguments of the most recent ContentChanged notification, or null if none has
        /// arrived since CreateMediaSourceProvider reset it. MSTest creates a new class instance
        /// for each test, so values do not carry over between tests.
        /// </summary>
        private DictionaryContentChangedArgs<MediaSourceId, MediaSource> LastContentChangedValue { get; set; }

        /// <summary>
        /// Subscribed by CreateMediaSourceProvider; it only records the arguments and does not
        /// inspect them.
        /// </summary>
        private void ContentChanged(DictionaryContentChangedArgs<MediaSourceId, MediaSource> content)
        {
            this.LastContentChangedValue = content;
        }

        /// <summary>
        /// Builds a real StreamingConfig with fixed values and device IP IPAddress.Any, and returns
        /// a fresh encoder GUID through the out parameter; tests use that GUID for both the
        /// MediaSourceId and the service name.
        /// </summary>
        private static StreamingConfig CreateStreamingConfig(Guid deviceGuid, out Guid encoderId)
        {
            encoderId = Guid.NewGuid();
            return new StreamingConfig("", deviceGuid, encoderId, IPAddress.Any, 1, 2, "", "", 4, ECompression.BitRate2048Kbps, true, true, null, null, null, null, false);
        }

        private static StreamingConfig CreateStreamingConfig(out Guid encoderId)
        {
            // Uses a new random device GUID, so each config from this overload belongs to its own
            // device.
            return CreateStreamingConfig(Guid.NewGuid(), out encoderId);
        }

        /// <summary>
        /// Queues the data-manager fakes, then the ObjectStore swap, then constructs the provider;
        /// this order matters because every swap targets the next instance created.
        /// </summary>
        private MediaSourceProvider CreateMediaSourceProvider(bool liveDifferentThanRecording = false, string ipAddress = "0.0.0.0")
        {
           FakeCamerasDM(liveDifferentThanRecording, ipAddress);
           
           // The recursive fake makes the object store's members return further fakes, so the
           // provider constructed next does not use a real store.
           Isolate.Swap.NextInstance<VideoSolutions.Collections.ObjectStore.ObjectStore<MediaSourceId, MediaSource>>().WithRecursiveFake(); 
            // new TimeSpan(0, 0, 0, 0, 1) is one millisecond.
            var target = new MediaSourceProvider("dfd", new TimeSpan(0, 0, 0, 0, 1));
            
            // Subscribing to the content changed notification
            target.ContentChanged += ContentChanged;
            // Reset after subscribing, so tests see only notifications raised by the calls they
            // make after this helper returns.
            LastContentChangedValue = null;
            
            return target;
        }

        /// <summary>
        /// Makes the authentication token null, queues a multicast-settings data manager whose
        /// per-encoder lookup returns a recursive fake, and queues a CamerasDM that reports the
        /// given live-versus-recording flag.
        /// </summary>
        private static void FakeCamerasDM(bool liveDifferentThanRecording = false, string ipAddress = "0.0.0.0")
        {
           //Mock
            Isolate.WhenCalled(() => Helpers.Security.GetAuthenticationToken()).WillReturn(null);

            var fakeRecordableObjectMulticastSettingsDM = Isolate.Fake.Instance<RecordableObjectMulticastSettingsDM>();
            // Isolator ignores call arguments unless WithExactArguments is used, so Guid.Empty
            // here stubs the lookup for every encoder GUID.
            Isolate.WhenCalled(() => fakeRecordableObjectMulticastSettingsDM.GetMulticastSettingsFromEncoderGUID(Guid.Empty)).ReturnRecursiveFake();
            Isolate.Swap.NextInstance<RecordableObjectMulticastSettingsDM>().With(fakeRecordableObjectMulticastSettingsDM);

            var fakeCamerasDM = Isolate.Fake.Instance<CamerasDM>();
            // The flag is returned for any encoder GUID; the forced-transmission tests pass true
            // here to change how Discover picks the mode.
            Isolate.WhenCalled(() => fakeCamerasDM.IsLiveDifferentThanRecordingForRecordingEncoder(Guid.Empty)).WillReturn(liveDifferentThanRecording);
            Isolate.Swap.NextInstance<CamerasDM>().With(fakeCamerasDM);
        }

        /// <summary>
        /// Returns a MediaSource over a fake StreamingConfig whose EncoderGuid and DeviceGuid are
        /// the only faked values, so grouping by device in the set-based tests depends on those two
        /// GUIDs.
        /// </summary>
        private static MediaSource CreateMediaSource(Guid mediaSourceId, Guid deviceGuid)
        {
            var streamingConfig = Isolate.Fake.Instance<StreamingConfig>();
            Isolate.WhenCalled(() => streamingConfig.EncoderGuid).WillReturn(mediaSourceId);
            Isolate.WhenCalled(() => streamingConfig.DeviceGuid).WillReturn(deviceGuid);
            return new MediaSource(EMediaSourceUsage.LiveAndIntelligence, streamingConfig, null, null, null, 2);
        }

        #endregion
    }

}
