/*
 * Unit tests for RegisteredDevices, which maps device ids to adaptor ids and, in
 * ValidateDevicesList, asks a discovery agent to update or unregister devices. Each test runs in a
 * fixed order: MyTestInitialize zeroes the two call counters, PrepareMockObjects builds four
 * profiles, fakes the profile manager, the static ServiceFactory and the discovery agent, and
 * stores a fresh RegisteredDevices in the static field, then the test registers devices with Add
 * and acts. The fake agent callbacks increment the counters, so the tests can assert how many
 * times each agent method ran as well as verifying individual calls through Isolate.Verify.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using TypeMock.ArrangeActAssert;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common.Helpers;
using Syravex.VideoSolutions.Services;
using Syravex.VideoSolutions.Services.AutoDiscovery;

namespace Syravex.Vms.DeviceManagement.AutoDiscovery.UnitTests
{
    /// <summary>
    /// This is a test class for RegisteredDevices and is intended
    /// to contain all RegisteredDevices Unit Tests
    /// </summary>
    [TestClass]
    public class RegisteredDevicesUnitTests
    {
        #region Private members

        /// <summary>
        /// Each device id is paired with the adaptor id below it, and the tests always pass them
        /// together to Add(deviceId, adaptorId), so GetAdaptorGuid(deviceId) is expected to return
        /// the paired value.
        /// </summary>
        private readonly Guid m_guid1 = Guid.Parse("00000000-0000-0000-0000-000000000001");
        private readonly Guid m_adaptorGeneratorGuid1 = new Guid("3d21248d-6177-4b86-a5a5-fe34e52cd298");

        private readonly Guid m_guid2 = Guid.Parse("00000000-0000-0000-0000-000000000002");
        private readonly Guid m_adaptorGeneratorGuid2 = new Guid("d3381285-63c6-4d49-bb3e-fbc521825150");

        private readonly Guid m_guid3 = Guid.Parse("00000000-0000-0000-0000-000000000003");
        private readonly Guid m_adaptorGeneratorGuid3 = new Guid("f5367515-cf73-4a8b-ab9a-7988fb246463");

        private readonly Guid m_guid4 = Guid.Parse("00000000-0000-0000-0000-000000000004");
        private readonly Guid m_adaptorGeneratorGuid4 = new Guid("04bfd2b4-d9d7-4778-aa60-626d89a0137e");

        //Guid = 00000000-0000-0000-0000-000000000001
        //VideoAdaptor = 3d21248d-6177-4b86-a5a5-fe34e52cd298
        //Guid = 00000000-0000-0000-0000-000000000002
        //VideoAdaptor = d3381285-63c6-4d49-bb3e-fbc521825150
        //Guid = 00000000-0000-0000-0000-000000000003
        //VideoAdaptor = f5367515-cf73-4a8b-ab9a-7988fb246463
        //Guid = 00000000-0000-0000-0000-000000000004
        //VideoAdaptor = 04bfd2b4-d9d7-4778-aa60-626d89a0137e

        private IAutoDiscoveryAgent m_fakeDiscoveryAgent;
        /// <summary>
        /// Profiles in index order 0..3 for devices 1..4; PrepareMockObjects indexes into this
        /// list, so the order of the Add calls there matters. MSTest creates a new class instance
        /// per test, so the list starts empty each time.
        /// </summary>
        private readonly List<IReadOnlyProfile> m_profiles = new List<IReadOnlyProfile>();
        /// <summary>
        /// Static, so it is rebuilt by PrepareMockObjects at the start of every test; a test that
        /// skipped that call would see the previous test's instance.
        /// </summary>
        private static RegisteredDevices s_registeredDevices;
        private const string AdaptorName1 = "AdaptorName1";
        private const string AdaptorName2 = "AdaptorName2";
        private const string AdaptorName3 = "AdaptorName3";
        private const string AdaptorName4 = "AdaptorName4";

        /// <summary>
        /// Incremented by the fake UnregisterDeviceFromRecorder callback; counts every call
        /// whatever its arguments.
        /// </summary>
        private int m_unregisterDeviceFromRecorderCallCount;
        /// <summary>
        /// Incremented by the fake UpdateDeviceMetaDataInGlobalADList callback, again for any
        /// arguments.
        /// </summary>
        private int m_updateDeviceMetaDataInGlobalADList;
        
        #endregion

        #region MyTestInitialize

        /// <summary>
        /// Use TestInitialize to run code before running each test
        /// </summary>
        [TestInitialize()]
        public void MyTestInitialize()
        {
           // Counters are instance fields but are reset here too, so each test's count assertions
           // only see calls made during that test.
           m_unregisterDeviceFromRecorderCallCount=0;
            m_updateDeviceMetaDataInGlobalADList = 0;
        }
        #endregion
        #region MyClassInitialize

        /// <summary>
        /// Use ClassInitialize to run code before running the first test in the class
        /// </summary>
        /// <param name="testContext">Test context</param>
        [ClassInitialize()]
        public static void MyClassInitialize(TestContext testContext)
        {
        }
        #endregion
        #region Add

        /// <summary>
        /// Add new device
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void Add_NormalOperation_OneDeviceRegistered()
        {
            // Arrange.
            PrepareMockObjects(0);

            // Act.
            s_registeredDevices.Add(m_guid1, m_adaptorGeneratorGuid1);

            // Assert.
            Assert.AreEqual(1, s_registeredDevices.Count);
            // GetAdaptorGuid looks up by device id and returns the adaptor id given to Add.
            Assert.AreEqual(m_adaptorGeneratorGuid1, s_registeredDevices.GetAdaptorGuid(m_guid1));
        }

        /// <summary>
        /// Add two different devices
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void Add_NormalOperation_TwoDevicesRegistered()
        {
            // Arrange.
            PrepareMockObjects(0);

            // Act.
            s_registeredDevices.Add(m_guid1, m_adaptorGeneratorGuid1);
            // Assert.
            Assert.AreEqual(1, s_registeredDevices.Count);
            // Checked once after the first Add so a later failure can be told apart from a failing
            // first registration.
            Assert.AreEqual(m_adaptorGeneratorGuid1, s_registeredDevices.GetAdaptorGuid(m_guid1));

            // Act.
            s_registeredDevices.Add(m_guid2, m_adaptorGeneratorGuid2);
            // Assert.
            Assert.AreEqual(2, s_registeredDevices.Count);
            // Both lookups are checked after the second Add to show that adding a new id leaves
            // the earlier mapping intact.
            Assert.AreEqual(m_adaptorGeneratorGuid1, s_registeredDevices.GetAdaptorGuid(m_guid1));
            Assert.AreEqual(m_adaptorGeneratorGuid2, s_registeredDevices.GetAdaptorGuid(m_guid2));
        }

        /// <summary>
        /// Add the same device twice
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void Add_SameDeviceTwice_OneDeviceRegistered()
        {
            // Arrange.
            PrepareMockObjects(0);

            // Act.
            s_registeredDevices.Add(m_guid1, m_adaptorGeneratorGuid1);
            // Assert.
            Assert.AreEqual(1, s_registeredDevices.Count);
            // Device 1 is registered first so the final count of 2 proves the duplicate below adds
            // nothing beyond one entry.
            Assert.AreEqual(m_adaptorGeneratorGuid1, s_registeredDevices.GetAdaptorGuid(m_guid1));

            // Act.
            s_registeredDevices.Add(m_guid2, m_adaptorGeneratorGuid2);
            // Same id and adaptor again; the count assertion below expects 2, not 3, so a repeated
            // Add must not create a second entry.
            s_registeredDevices.Add(m_guid2, m_adaptorGeneratorGuid2);
            // Assert.
            Assert.AreEqual(2, s_registeredDevices.Count);
            Assert.AreEqual(m_adaptorGeneratorGuid1, s_registeredDevices.GetAdaptorGuid(m_guid1));
            Assert.AreEqual(m_adaptorGeneratorGuid2, s_registeredDevices.GetAdaptorGuid(m_guid2));
        }

        #endregion

        #region Remove

        /// <summary>
        /// Two devices was added, one was deleted.
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void Remove_TwoDevicesWasRegistered_OneDeviceRemoved()
        {
            // Arrange.
            PrepareMockObjects(0);

            // Act.
            s_registeredDevices.Add(m_guid1, m_adaptorGeneratorGuid1);

            // Assert.
            Assert.AreEqual(1, s_registeredDevices.Count);
            // Baseline before the add-then-remove sequence on device 2.
            Assert.AreEqual(m_adaptorGeneratorGuid1, s_registeredDevices.GetAdaptorGuid(m_guid1));

            // Act.
            s_registeredDevices.Add(m_guid2, m_adaptorGeneratorGuid2);
            // Removes device 2 right after it was added, leaving only device 1.
            s_registeredDevices.Remove(m_guid2);

            // Assert.
            Assert.AreEqual(1, s_registeredDevices.Count);
            // Removing one id must not disturb the mapping of another.
            Assert.AreEqual(m_adaptorGeneratorGuid1, s_registeredDevices.GetAdaptorGuid(m_guid1));
            // A removed id is expected to yield default(Guid), the all-zero value, rather than an
            // exception.
            Assert.AreEqual(default(Guid), s_registeredDevices.GetAdaptorGuid(m_guid2));
        }

        #endregion

        #region ValidateDevicesList

        /// <summary>
        /// Device 1 was removed while the network was down, should unregister the device
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void ValidateDevicesList_DeviceId1RemovedWhileNetworkWasDown_ShouldUnregisterDeviceId1()
        {
            // Arrange.
            PrepareMockObjects(0);
            // Only device 1 is registered, and it is then validated with false and an empty list.
            s_registeredDevices.Add(m_guid1, m_adaptorGeneratorGuid1);

            // Act.
            s_registeredDevices.ValidateDevicesList(false, new List<Guid>());

            // Assert.
            Isolate.Verify.WasCalledWithAnyArguments(() => m_fakeDiscoveryAgent.UnregisterDeviceFromRecorder(m_adaptorGeneratorGuid1, "Unknown", m_guid1));
        }

        /// <summary>
        /// No user action while the network was down, should keep device 2
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void ValidateDevicesList_NoOperationsByUserWhileNetworkDown_ShouldKeepDevice2()
        {
            // Arrange.
            PrepareMockObjects(0);
            // Only device 2 is registered; the fake ServiceFactory hands back
            // FakeAutoDiscoveryRepresentative for it.
            s_registeredDevices.Add(m_guid2, m_adaptorGeneratorGuid2);


            // Act.
            s_registeredDevices.ValidateDevicesList(true, new List<Guid>());


            // Assert.
            Isolate.Verify.WasNotCalled(() => m_fakeDiscoveryAgent.UnregisterDeviceFromRecorder(m_adaptorGeneratorGuid2, "Unknown", m_guid2));
            // Built only to fill the parameter of the verified call; WasCalledWithAnyArguments
            // ignores its field values, so they need not match the fake service's
            // DeviceDiscoveryInfo.
            DiscoveryInfo anyDiscoveryInfo = new DiscoveryInfo(m_adaptorGeneratorGuid2,"172.25.66.23", m_guid2, "username", "password", 6321, false);
            // Passes as long as the agent's metadata update ran at least once, with any arguments.
            Isolate.Verify.WasCalledWithAnyArguments(() => m_fakeDiscoveryAgent.UpdateDeviceMetaDataInGlobalADList(m_guid2, anyDiscoveryInfo));
        }

        /// <summary>
        /// Device 1 was removed while the network was down with a main application we can't move from, should unregister only device 1
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void ValidateDevicesList_Device1RemovedWhileNetworkWasDown_ShouldUnregisterGuid1AndKeepGuid2AndGuid3()
        {
            // Arrange.
            PrepareMockObjects(0);

            // Act.
            s_registeredDevices.Add(m_guid1, m_adaptorGeneratorGuid1);
            // Three devices are registered so one ValidateDevicesList call has to treat device 1
            // differently from devices 2 and 3.
            s_registeredDevices.Add(m_guid2, m_adaptorGeneratorGuid2);
            s_registeredDevices.Add(m_guid3, m_adaptorGeneratorGuid3);

            // Act.
            s_registeredDevices.ValidateDevicesList(true, new List<Guid>());

            // Assert.
            DiscoveryInfo anyDiscoveryInfo = new DiscoveryInfo(m_adaptorGeneratorGuid2,"172.25.66.23", m_guid2, "username", "password", 6321, false);
            // Three devices give two metadata updates plus one unregister, so every registered
            // device is handled exactly once.
            Assert.AreEqual(2, m_updateDeviceMetaDataInGlobalADList);
            Assert.AreEqual(1, m_unregisterDeviceFromRecorderCallCount);
            // Unlike the other checks this one matches arguments exactly, so the unregister must
            // carry device 1's adaptor id, the text "Unknown" and device 1's id.
            Isolate.Verify.WasCalledWithExactArguments(() => m_fakeDiscoveryAgent.UnregisterDeviceFromRecorder(m_adaptorGeneratorGuid1, "Unknown", m_guid1));
            // At least one metadata update, with any arguments, on top of the counted total above.
            Isolate.Verify.WasCalledWithAnyArguments(() => m_fakeDiscoveryAgent.UpdateDeviceMetaDataInGlobalADList(m_guid2, anyDiscoveryInfo));
        }

        /// <summary>
        /// Device 1 was removed while the network was down with a not movable service, should remove this service we can't move..
        /// </summary>
        [TestMethod]
        [Isolated]
        [Owner("owner.two@company.example")]
        public void ValidateDevicesList_Device1RemovedWhileNetworkWasDown_ShouldRemoveNotMovableService()
        {
            // Arrange.
            PrepareMockObjects(3); // Deliver not movable service
            // Here PrepareMockObjects(3) makes GetReadOnlyProfile return profile4, the only one
            // without the category and outside the query result, and devices 3, 2 and 4 are
            // registered.
            s_registeredDevices.Add(m_guid3, m_adaptorGeneratorGuid3);
            s_registeredDevices.Add(m_guid2, m_adaptorGeneratorGuid2);
            s_registeredDevices.Add(m_guid4, m_adaptorGeneratorGuid4);

            // Act.
            s_registeredDevices.ValidateDevicesList(true, new List<Guid>());

            // Assert.
            DiscoveryInfo anyDiscoveryInfo = new DiscoveryInfo(m_adaptorGeneratorGuid2, "172.25.66.23", m_guid2, "username", "password", 6321, false);
            // The expected outcome for this set: two metadata updates, no unregister at all, and
            // one of the three entries dropped, leaving a count of 2.
            Assert.AreEqual(2, m_updateDeviceMetaDataInGlobalADList);
            Assert.AreEqual(0, m_unregisterDeviceFromRecorderCallCount);
            // With no unregister call counted, the reduced count shows an entry was removed from
            // the list without going through the agent.
            Assert.AreEqual(2, s_registeredDevices.Count);
            Isolate.Verify.WasCalledWithAnyArguments(() => m_fakeDiscoveryAgent.UpdateDeviceMetaDataInGlobalADList(m_guid2, anyDiscoveryInfo));
            // Device 1 was never registered in this test, so no unregister for it is expected.
            Isolate.Verify.WasNotCalled(() => m_fakeDiscoveryAgent.UnregisterDeviceFromRecorder(m_adaptorGeneratorGuid1, "Unknown", m_guid1));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// deviceIdx picks which profile the fake GetReadOnlyProfile returns: 0 for most tests, 3
        /// to supply profile4. It must be called before any Add, since it creates
        /// s_registeredDevices.
        /// </summary>
        private void PrepareMockObjects(int deviceIdx)
        {
            // First agent (last router is no assigned
            Profile profile1 = new Profile {UniqueId = m_guid1.ToUpperInvariant()};
            // profile1 is the only profile whose mobilityAgent value differs from the other three.
            profile1.Mobility.mobilityAgent = "m-681";
            // Profiles 1 to 3 get the category; profile4 does not.
            AddMobileCategory(profile1);
            // Appended in order so m_profiles[0] is profile1; GetRange and deviceIdx below depend
            // on this order.
            m_profiles.Add(profile1);

            // Second agent
            Profile profile2 = new Profile { UniqueId = m_guid2.ToUpperInvariant() };
            // Same mobilityAgent value as profiles 3 and 4.
            profile2.Mobility.mobilityAgent = "m-680";
            AddMobileCategory(profile2);
            m_profiles.Add(profile2);

            // Third agent (not the local router)
            Profile profile3 = new Profile { UniqueId = m_guid3.ToUpperInvariant() };
            // Same settings as profile2, so devices 2 and 3 are expected to be treated alike.
            profile3.Mobility.mobilityAgent = "m-680";
            AddMobileCategory(profile3);
            m_profiles.Add(profile3);

            // Fourth agent (not the local router)
            Profile profile4 = new Profile { UniqueId = m_guid4.ToUpperInvariant() };
            // Matches the value of profiles 2 and 3 but, unlike them, gets no category.
            profile4.Mobility.mobilityAgent = "m-680";
            // Last in the list, index 3, and left out of the query result below.
            m_profiles.Add(profile4);

            // DataObject's
            IProfileManager fakeProfileManager = Isolate.Fake.Instance<IProfileManager>();
            // Typemock ignores the arguments of faked calls unless told otherwise, so this returns
            // profiles 1 to 3 for any query text, not only the formatted category query.
            Isolate.WhenCalled(() => fakeProfileManager.QueryReadOnlyProfiles(string.Format(ProfileQuery.QueryAgentCategory, "AF49A386-8F1B-485e-B98E-55B12476C0D8"))).WillReturn(m_profiles.GetRange(0, 3));
            // Returns the same profile for every id, since the empty-string argument is not
            // matched either.
            Isolate.WhenCalled(() => fakeProfileManager.GetReadOnlyProfile("")).WillReturn(m_profiles[deviceIdx]);

            // Delivers mock service
            FakeAutoDiscoveryRepresentative fakeService = new FakeAutoDiscoveryRepresentative();
            // Fakes all static methods of ServiceFactory so no real service lookup runs during the
            // test.
            Isolate.Fake.StaticMethods(typeof(ServiceFactory));
            // Any id returns the same fakeService, so every registered device resolves to
            // FakeAutoDiscoveryRepresentative.
            Isolate.WhenCalled(() => ServiceFactory.GetServiceInCurrentProcess(m_guid2.ToUpperInvariant())).WillReturn(fakeService);

            // Delivers a mock agent
            m_fakeDiscoveryAgent = Isolate.Fake.Instance<IAutoDiscoveryAgent>();

            // Checks if called the agent...
            Isolate.WhenCalled(() => m_fakeDiscoveryAgent.UnregisterDeviceFromRecorder(new Guid(), "ipAddress", new Guid())).DoInstead(context =>
            {
                // Counts calls instead of running the real method; arguments in the WhenCalled
                // expression are not matched, so every unregister call lands here.
                m_unregisterDeviceFromRecorderCallCount++;
                // Reports success to RegisteredDevices for every unregister.
                return true;
            });

            // Only a placeholder argument for the WhenCalled expression; its values are not
            // matched.
            DiscoveryInfo discoveryInfo = new DiscoveryInfo(Guid.NewGuid(), "ip", new Guid(), "userName", "pass", 6321, false);
            // Counts every metadata update and reports success, like the unregister callback.
            Isolate.WhenCalled(() => m_fakeDiscoveryAgent.UpdateDeviceMetaDataInGlobalADList(new Guid(), discoveryInfo)).DoInstead(context => {
                m_updateDeviceMetaDataInGlobalADList++; return true; });

            // Built last, after all fakes are in place, and stored in the static field that every
            // test reads.
            s_registeredDevices = new RegisteredDevices(fakeProfileManager, m_fakeDiscoveryAgent, null, 680);
        }

        /// <summary>
        /// Replaces any existing Categories with a new single-entry array, so calling it twice on
        /// one profile leaves one category.
        /// </summary>
        private static void AddMobileCategory(Profile profile)
        {
            profile.Categories = new Categories();
            // A one-element array; its slot is null until filled below.
            profile.Categories.Category = new Category[1];

            profile.Categories.Category[0] = new Category();
            // All three categorised profiles get the same category name.
            profile.Categories.Category[0].name = "E6C20D3C-FE66-4ABF-938B-1DE7BC0D2702";
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// Service returned by the faked ServiceFactory. Only IsAlive and DeviceDiscoveryInfo
        /// return values; every other member throws NotImplementedException, so the tests pass only
        /// while RegisteredDevices touches just those two.
        /// </summary>
        class FakeAutoDiscoveryRepresentative : IAutoDiscoveryRepresentative
        {
            /// <summary>
            /// Throws if reached.
            /// </summary>
            public object Invoke(string methodName, params object[] parameters)
            {
                throw new NotImplementedException();
            }

            public StringList GetSupportedProperties()
            {
                throw new NotImplementedException();
            }

            public PropertyBag GetProperties(StringList propertyNames)
            {
                throw new NotImplementedException();
            }

            public bool SetProperties(PropertyBag properties, out StringList errorList)
            {
                throw new NotImplementedException();
            }

            public void ReleaseServices()
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Explicit interface implementation, so it is reachable only through an IService
            /// reference; it reports the service as always alive.
            /// </summary>
            bool IService.IsAlive()
            {
                return true;
            }

            public bool Online
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public Profile Profile
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public IReadOnlyProfile ReadOnlyProfile
            {
                get { throw new NotImplementedException(); }
            }

            public object State
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public bool Configured
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public bool Initialized
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public bool SetCredentials(DiscoveryInfo info)
            {
                throw new NotImplementedException();
            }

            public bool SetCommunicationInfo(DiscoveryInfo info)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// The only data the fake supplies about a device.
            /// </summary>
            public DiscoveryInfo DeviceDiscoveryInfo
            {
                get
                {
                    // Builds a new object with a new random first Guid on every read, so two reads
                    // never compare equal on that field.
                    return new DiscoveryInfo(Guid.NewGuid(), "172.25.66.23", new Guid(), "UserName", "pwd", 23, true);
                }
            }
            
            /// <summary>
            /// Throws on get or set like the other unused members.
            /// </summary>
            public bool ChildServicesInitialized
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }
        }

        #endregion
    }
}
