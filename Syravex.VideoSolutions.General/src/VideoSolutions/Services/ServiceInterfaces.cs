using System;
using System.Collections;
using System.Collections.Generic;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions
{
    /// <summary>What every service of the site answers, locally or through a proxy.</summary>
    public interface IService
    {
        /// <summary>True while the service works.</summary>
        bool IsAlive();

        /// <summary>True while the service is in service (not put out of service).</summary>
        bool Online { get; set; }

        /// <summary>The service's registration.</summary>
        Profile Profile { get; set; }

        /// <summary>The service's registration, to read.</summary>
        IReadOnlyProfile ReadOnlyProfile { get; }

        /// <summary>The service's saved state (a <see cref="ServiceState"/>).</summary>
        object State { get; set; }

        /// <summary>The values of those properties (all of them for null).</summary>
        PropertyBag GetProperties(StringList propertyNames);

        /// <summary>Sets the properties; <paramref name="errorList"/> names the ones refused.</summary>
        bool SetProperties(PropertyBag properties, out StringList errorList);
    }

    /// <summary>The agent's registry of the services it hosts.</summary>
    public interface IServiceManager
    {
        /// <summary>The service of that unique id hosted in this process, or null.</summary>
        object GetServiceFromCache(string uniqueId);

        /// <summary>Registers a service hosted in this process under its profile.</summary>
        void RegisterService(Profile profile, object service, bool publish, Site site);

        /// <summary>Removes a service's registration, with its children's and its state as asked.</summary>
        void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState);

        /// <summary>Removes a service's registration, and its profile when asked.</summary>
        void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState, bool removeProfile);

        /// <summary>Removes the registration of a service held here for a while (a moved mobile service).</summary>
        void UnregisterTemporaryService(Profile profile, bool unregisterChild, bool unregisterState, bool removeProfile);
    }

    /// <summary>The site's directory of service profiles, published as "DirectoryService".</summary>
    public interface IDirectoryService : IService
    {
        /// <summary>The profile of that service, or null.</summary>
        Profile GetServiceProfile(string serviceId);

        /// <summary>
        /// The profile of that service. <paramref name="clientAdler"/> is the checksum of the
        /// caller's copy (-1 for none): when it is current, <paramref name="isClientProfileInSync"/>
        /// is set and null may be returned. <paramref name="available"/> is false when the
        /// service is unknown.
        /// </summary>
        Profile GetServiceProfile(string serviceId, long clientAdler, out bool isClientProfileInSync, out bool available);

        /// <summary>The profiles matching a query (see <see cref="ProfileQuery"/>).</summary>
        LinkedList Query(string query);
    }

    /// <summary>A machine's agent: hosts services and answers for their profiles.</summary>
    public interface IAgentService : IService
    {
        /// <summary>The profile of that service, or null.</summary>
        Profile GetServiceProfile(string serviceId);

        /// <summary>The profiles matching a query (see <see cref="ProfileQuery"/>).</summary>
        LinkedList Query(string query);

        /// <summary>
        /// Hosts the service <paramref name="profile"/> names (a generator's service) and publishes
        /// its profile; false when it cannot be hosted.
        /// </summary>
        bool RegisterService(Profile profile);

        /// <summary>
        /// Stops a service registered with <see cref="RegisterService"/> and takes back its profile,
        /// with its children's and its state as asked.
        /// </summary>
        void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState);
    }

    /// <summary>An agent's cache of the site's profiles.</summary>
    public interface IProfileManager
    {
        /// <summary>The cached profile of that unique id, or null.</summary>
        Profile this[string uniqueId] { get; }

        /// <summary>Brings the cache up to date with the directory service.</summary>
        void SynchronizeCache();

        /// <summary>The profiles matching a query.</summary>
        LinkedList Query(string query);

        /// <summary>The profiles matching a query.</summary>
        ICollection GetProfiles(string query);

        /// <summary>The profiles matching a query, to read.</summary>
        IList<IReadOnlyProfile> QueryReadOnlyProfiles(string query);

        /// <summary>The profile of that unique id, or null.</summary>
        Profile GetProfile(string uniqueId);

        /// <summary>The profile of that unique id, asked of the directory service when <paramref name="synchronize"/> is set.</summary>
        Profile GetProfile(string uniqueId, bool synchronize);

        /// <summary>The profile of that unique id to read, or null.</summary>
        IReadOnlyProfile GetReadOnlyProfile(string uniqueId);

        /// <summary>The profile of that unique id to read, asked of the directory service when <paramref name="synchronize"/> is set.</summary>
        IReadOnlyProfile GetReadOnlyProfile(string uniqueId, bool synchronize);

        /// <summary>The profile of the agent hosting that service, or null.</summary>
        Profile GetHostingAgentProfile(string uniqueId);
    }

    /// <summary>Whether a service proxy may replace its profile when the service cannot be reached.</summary>
    public enum EProfileRefreshConstraint
    {
        /// <summary>A newer profile is fetched and used.</summary>
        None,
        /// <summary>The proxy keeps the profile it was given.</summary>
        UseOnlyProvidedProfile,
    }

    /// <summary>Where the calling code runs, relative to the site it asks.</summary>
    public enum NextivaExecutionContext
    {
        /// <summary>In the agent that hosts the site's directory service.</summary>
        MasterAgent,
        /// <summary>In another agent of the site.</summary>
        Agent,
        /// <summary>In another process on a machine of the site, beside its agent.</summary>
        Local,
        /// <summary>On a machine outside the site.</summary>
        RemoteClient,
    }
}

namespace Syravex.VideoSolutions
{
    /// <summary>The directory's management of its site among the system's sites (served under the directory's ID).</summary>
    public interface ISiteManagement
    {
    }
}
