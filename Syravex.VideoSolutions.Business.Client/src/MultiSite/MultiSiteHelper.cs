/*
 * Keeps an ordered list of sites, each under an ID built from a counter, and hands out execution
 * dispatchers that bundle one manager object per selected site. Initialize registers the login
 * site and gives it "Site1" only when no site was added before it. AddSite, RemoveSite and the
 * lookups all go through one lock around the list. To build a dispatcher, the helper resolves the
 * manager's GUID from the object provider and asks each chosen site for that manager. It skips
 * sites that are unknown or, when the mode asks, not connected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.Managers;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// The sites a program works with: the login site and the sites added to it, each known by an
    /// ID ("Site1" for the login site, then "Site2", ...). It creates the dispatchers that run a
    /// manager method against several of them.
    /// </summary>
    public class MultiSiteHelper : IMultiSiteHelper
    {
        private const string SiteIDPrefix = "Site";

        /// <summary>
        /// Guards m_Sites and m_LastSiteNumber; Add relies on its callers already holding it.
        /// </summary>
        private readonly object m_Lock = new object();
        /// <summary>
        /// Kept in the order sites were added, which GetAllSiteIDs and Dispose follow; lookups scan
        /// it linearly.
        /// </summary>
        private readonly List<KeyValuePair<string, NextivaSite>> m_Sites = new List<KeyValuePair<string, NextivaSite>>();
        /// <summary>
        /// Only ever grows: after Site1, Site2 and Site3 are added and Site2 is removed, the next
        /// site gets Site4, so IDs are never reused.
        /// </summary>
        private int m_LastSiteNumber;
        private string m_LoginSiteID;
        /// <summary>
        /// Decides whether RemoveSite and Dispose log out of the login site.
        /// </summary>
        private bool m_OwnsLoginSite;

        /// <inheritdoc/>
        public event AuthenticationFailedEventHandler OnAuthenticationFailed;

        /// <inheritdoc/>
        public void Initialize(INextivaSite _loginSite, bool _takeLoginSiteOwnership)
        {
            // Only the concrete NextivaSite is accepted, since the helper sets its SiteID and
            // calls its login and logout methods.
            NextivaSite site = _loginSite as NextivaSite;
            if (site == null)
            {
                throw new ArgumentException("The login site must be a NextivaSite.", "_loginSite");
            }
            lock (m_Lock)
            {
                m_LoginSiteID = Add(site);
                m_OwnsLoginSite = _takeLoginSiteOwnership;
            }
        }

        /// <inheritdoc/>
        public string LoginSiteID
        {
            get { return m_LoginSiteID; }
        }

        /// <inheritdoc/>
        public int SiteCount
        {
            get { lock (m_Lock) { return m_Sites.Count; } }
        }

        /// <inheritdoc/>
        public bool ConnectToEarlierServerVersion { get; set; }

        /// <inheritdoc/>
        public INextivaSite GetNextivaSite(string _siteID)
        {
            return Find(_siteID);
        }

        /// <inheritdoc/>
        public ISiteEndPoints GetSiteEndPoints(string _siteID)
        {
            NextivaSite site = Find(_siteID);
            // A new SiteEndPoints is built from the site's endpoint address on every call; an
            // unknown ID gives null.
            return site == null ? null : new SiteEndPoints(site.EndpointAddress);
        }

        /// <inheritdoc/>
        public string GetSiteID(INextivaSite _nextivaSite)
        {
            lock (m_Lock)
            {
                foreach (KeyValuePair<string, NextivaSite> entry in m_Sites)
                {
                    // Matches by reference: a different site object with the same endpoint is not
                    // found, and null is returned.
                    if (ReferenceEquals(entry.Value, _nextivaSite))
                    {
                        return entry.Key;
                    }
                }
            }
            return null;
        }

        /// <inheritdoc/>
        public string[] GetAllSiteIDs()
        {
            lock (m_Lock)
            {
                // Copied into an array under the lock, so callers may add or remove sites while
                // iterating the result, as Dispose does.
                return m_Sites.Select(e => e.Key).ToArray();
            }
        }

        /// <inheritdoc/>
        public bool ContainsSite(string _siteID)
        {
            return Find(_siteID) != null;
        }

        /// <inheritdoc/>
        public string AddSite(string _siteEndpoint, string _userName, string _password)
        {
            NextivaSite site = new NextivaSite(_siteEndpoint);
            site.SetCredentials(_userName, _password);
            lock (m_Lock)
            {
                return Add(site);
            }
        }

        /// <inheritdoc/>
        public void RemoveSite(string _siteID)
        {
            NextivaSite site;
            lock (m_Lock)
            {
                site = Find(_siteID);
                if (site == null)
                {
                    // An unknown ID is ignored, so a second removal of the same site does nothing.
                    return;
                }
                m_Sites.RemoveAll(e => e.Key == _siteID);
            }
            // Logout runs after the lock is released, so a slow logout does not hold up other
            // callers; the login site is logged out only when this helper owns it, while any other
            // removed site is logged out.
            if (_siteID != m_LoginSiteID || m_OwnsLoginSite)
            {
                site.Logout();
            }
        }

        /// <summary>
        /// Logs in to the site with the credentials it was added with. A refused login is passed
        /// to OnAuthenticationFailed, whose handlers may log the site in with other credentials;
        /// with no handler it is thrown.
        /// </summary>
        public void PerformLogin(string _siteID)
        {
            NextivaSite site = Find(_siteID);
            if (site == null)
            {
                throw new ArgumentException("Unknown site " + _siteID, "_siteID");
            }
            try
            {
                site.Relogin();
            }
            catch (ClientSDKException ex)
            {
                // Copied to a local so a handler unsubscribing between the null check and the call
                // cannot cause a NullReferenceException.
                AuthenticationFailedEventHandler handler = OnAuthenticationFailed;
                if (handler == null)
                {
                    // With no handler the original exception is rethrown with its stack trace.
                    throw;
                }
                // The failure is not rethrown after the handlers return, so the caller sees no
                // exception whether or not a handler managed to log in.
                handler(this, new AuthenticationFailedEventArgs(_siteID, site, ex));
            }
        }

        /// <inheritdoc/>
        public void PerformLogout(string _siteID)
        {
            NextivaSite site = Find(_siteID);
            if (site != null)
            {
                site.Logout();
            }
        }

        /// <summary>
        /// A dispatcher that runs a <typeparamref name="T"/> manager method against the sites
        /// <paramref name="_siteIDs"/> (unknown IDs are left out).
        /// </summary>
        public ExecutionDispatcher<T> CreateExecutionDispatcher<T>(string[] _siteIDs, MultiSiteExecutionMode _executionMode) where T : class
        {
            // The manager's GUID is found from T by ManagerIDOf, then each chosen site is asked
            // for that manager.
            return new ExecutionDispatcher<T>(GetManagers(ManagerIDOf(typeof(T)), _siteIDs, _executionMode), _executionMode);
        }

        /// <summary>
        /// A dispatcher that runs a <typeparamref name="T"/> manager method against every site.
        /// </summary>
        public ExecutionDispatcher<T> CreateExecutionDispatcher<T>(MultiSiteExecutionMode _executionMode) where T : class
        {
            return CreateExecutionDispatcher<T>(GetAllSiteIDs(), _executionMode);
        }

        /// <inheritdoc/>
        public IExecutionDispatcher CreateExecutionDispatcher(string _managerID, MultiSiteExecutionMode _executionMode)
        {
            return CreateExecutionDispatcher(_managerID, GetAllSiteIDs(), _executionMode);
        }

        /// <inheritdoc/>
        public IExecutionDispatcher CreateExecutionDispatcher(string _managerID, string[] _siteIDs, MultiSiteExecutionMode _executionMode)
        {
            // The manager ID must be a GUID string; any other string throws FormatException here.
            Guid id = new Guid(_managerID);
            Type managerType = ObjectProvider.GetProvider().GetObjects()[id] as Type;
            if (managerType == null)
            {
                throw new Syravex.VideoSolutions.Business.Common.Exceptions.ObjectDoesNotExistException(null, _managerID);
            }
            // The dispatcher is typed by the first interface of the manager class, other than
            // IManager, declared in IManager's assembly; First throws InvalidOperationException
            // when there is none.
            Type managerInterface = managerType.GetInterfaces().First(i => i != typeof(IManager) && typeof(IManager).Assembly == i.Assembly);
            Type dispatcherType = typeof(ExecutionDispatcher<>).MakeGenericType(managerInterface);
            // Reflection is used because the interface is only known at run time; the flags search
            // non-public instance constructors taking the managers and the mode.
            return (IExecutionDispatcher)Activator.CreateInstance(dispatcherType,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
                new object[] { GetManagers(id, _siteIDs, _executionMode), _executionMode }, null);
        }

        /// <summary>
        /// Logs out of the added sites, and of the login site when this helper owns it.
        /// </summary>
        public void Dispose()
        {
            foreach (string siteID in GetAllSiteIDs())
            {
                RemoveSite(siteID);
            }
        }

        private string Add(NextivaSite _site)
        {
            string siteID = SiteIDPrefix + (++m_LastSiteNumber);
            _site.SiteID = siteID;
            m_Sites.Add(new KeyValuePair<string, NextivaSite>(siteID, _site));
            return siteID;
        }

        private NextivaSite Find(string _siteID)
        {
            lock (m_Lock)
            {
                foreach (KeyValuePair<string, NextivaSite> entry in m_Sites)
                {
                    if (entry.Key == _siteID)
                    {
                        return entry.Value;
                    }
                }
            }
            return null;
        }

        private List<ManagerSkeleton> GetManagers(Guid _managerID, string[] _siteIDs, MultiSiteExecutionMode _executionMode)
        {
            List<ManagerSkeleton> managers = new List<ManagerSkeleton>();
            // A null ID array yields no managers rather than an exception.
            foreach (string siteID in _siteIDs ?? new string[0])
            {
                NextivaSite site = Find(siteID);
                if (site == null)
                {
                    continue;
                }
                // The mode is a set of flags; with SkipNotLoggedIn, a site whose status is
                // anything but Connected is left out instead of being asked for a manager.
                if ((_executionMode & MultiSiteExecutionMode.SkipNotLoggedIn) != 0 && site.NextivaSiteStatus != NextivaStatus.Connected)
                {
                    continue;
                }
                // Guid.ToString gives the hyphenated form, which is the key GetObject is asked
                // with; the result must be a ManagerSkeleton or the cast throws.
                managers.Add((ManagerSkeleton)site.GetObject(_managerID.ToString()));
            }
            return managers;
        }

        private static Guid ManagerIDOf(Type _managerInterface)
        {
            // Returns the key of the first registered type that implements the interface; when
            // several match, which one wins depends on the provider's enumeration order.
            foreach (DictionaryEntry entry in ObjectProvider.GetProvider().GetObjects())
            {
                if (_managerInterface.IsAssignableFrom((Type)entry.Value))
                {
                    return (Guid)entry.Key;
                }
            }
            throw new Syravex.VideoSolutions.Business.Common.Exceptions.ObjectDoesNotExistException(null, _managerInterface.Name);
        }
    }
}
