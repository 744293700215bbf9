/*
 * Checks how RegisteredDevices prunes its map from device to adaptor when it validates, using two
 * fakes for the profile store and the auto-discovery agent. The test adds four devices and
 * validates twice. The first pass runs with the agent refusing every unregistration, the second
 * with it accepting. After each pass the test reads the map and the agent's call log. Only the
 * profile query and the unregister call work on the fakes; any other member throws
 * NotSupportedException, so the test fails if validation reaches for one of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Services.AutoDiscovery;
using Xunit;

namespace Syravex.Tests.AutoDiscovery
{
    /// <summary>
    /// The registered devices checked against the site's mobile services (076 tests the rest, but
    /// its tests fake ServiceFactory's static members, which needs TypeMock's profiler).
    /// </summary>
    public class RegisteredDevicesTests
    {
        /// <summary>
        /// Returns the same list for every query, whatever its text, and keeps the query so the
        /// test can check what was asked for.
        /// </summary>
        private sealed class Profiles : IProfileManager
        {
            public readonly List<IReadOnlyProfile> MobileServices = new List<IReadOnlyProfile>();
            public string LastQuery;

            public IList<IReadOnlyProfile> QueryReadOnlyProfiles(string query)
            {
                LastQuery = query;
                return MobileServices;
            }

            public Profile this[string uniqueId] { get { throw new NotSupportedException(); } }
            public void SynchronizeCache() { throw new NotSupportedException(); }
            public Syravex.VideoSolutions.Collections.LinkedList Query(string query) { throw new NotSupportedException(); }
            public ICollection GetProfiles(string query) { throw new NotSupportedException(); }
            public Profile GetProfile(string uniqueId) { throw new NotSupportedException(); }
            public Profile GetProfile(string uniqueId, bool synchronize) { throw new NotSupportedException(); }
            public IReadOnlyProfile GetReadOnlyProfile(string uniqueId) { throw new NotSupportedException(); }
            public IReadOnlyProfile GetReadOnlyProfile(string uniqueId, bool synchronize) { throw new NotSupportedException(); }
            public Profile GetHostingAgentProfile(string uniqueId) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Logs each unregistration as (adaptor, IP address, device) and answers with Accepts, so
        /// one flag decides whether the registry may drop a moved or removed device.
        /// </summary>
        private sealed class Agent : IAutoDiscoveryAgent
        {
            public readonly List<Tuple<Guid, string, Guid>> Unregistered = new List<Tuple<Guid, string, Guid>>();
            public bool Accepts = true;

            public bool UnregisterDeviceFromRecorder(Guid adaptorGuid, string ipAddress, Guid deviceGuid)
            {
                Unregistered.Add(Tuple.Create(adaptorGuid, ipAddress, deviceGuid));
                return Accepts;
            }

            public bool UpdateDeviceMetaDataInGlobalADList(Guid deviceGuid, DiscoveryInfo discoveryInfo)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Adds a mobile-service profile for a new device and returns that device's Guid; the
        /// profile's UniqueId is the Guid's hyphenated 36-character form in upper case, and its
        /// mobilityAgent is the text given.
        /// </summary>
        private static Guid MobileService(Profiles profiles, string mobilityAgent)
        {
            Guid id = Guid.NewGuid();
            var profile = new Profile { UniqueId = id.ToString().ToUpperInvariant() };
            profile.Mobility.mobilityAgent = mobilityAgent;
            profiles.MobileServices.Add(profile);
            return id;
        }

        [Fact]
        public void MovedRemovedAndStaticDevicesLeaveTheRegistry()
        {
            var profiles = new Profiles();
            var agent = new Agent();
            var devices = new RegisteredDevices(profiles, agent, null, 680);
            // Per the assertions below, with the registry built for 680 the device whose agent is
            // "m-681" counts as moved, while "removed" shares "m-680" with "here" and leaves only
            // because it is in the list passed to validation.
            Guid here = MobileService(profiles, "m-680"), moved = MobileService(profiles, "m-681"), removed = MobileService(profiles, "m-680");
            Guid notMobile = Guid.NewGuid();
            Guid hereAdaptor = Guid.NewGuid(), movedAdaptor = Guid.NewGuid(), removedAdaptor = Guid.NewGuid();
            devices.Add(here, hereAdaptor);
            devices.Add(moved, movedAdaptor);
            devices.Add(removed, removedAdaptor);
            // notMobile gets no profile at all.
            devices.Add(notMobile, Guid.NewGuid());
            agent.Accepts = false;

            devices.ValidateDevicesList(false, new List<Guid> { removed });

            // A refused unregistration keeps the device for the next validation.
            Assert.Equal(3, devices.Count);
            // The device with no mobile-service profile is gone although the agent refused, so its
            // removal does not wait on the agent's answer.
            Assert.Equal(Guid.Empty, devices.GetAdaptorGuid(notMobile));
            Assert.Contains("E6C20D3C-FE66-4ABF-938B-1DE7BC0D2702", profiles.LastQuery);

            agent.Accepts = true;
            agent.Unregistered.Clear();
            devices.ValidateDevicesList(false, new List<Guid> { removed });

            Assert.Equal(1, devices.Count);
            Assert.Equal(hereAdaptor, devices.GetAdaptorGuid(here));
            // Both unregistrations carry "Unknown" as the IP address; ordering by device puts
            // moved first so the comparison does not depend on the registry's enumeration order.
            Assert.Equal(new[] { Tuple.Create(movedAdaptor, "Unknown", moved), Tuple.Create(removedAdaptor, "Unknown", removed) },
                         agent.Unregistered.OrderBy(u => u.Item3 == moved ? 0 : 1));
        }
    }
}
