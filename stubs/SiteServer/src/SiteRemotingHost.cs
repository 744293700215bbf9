// Stand-in for the site's server: the services the control center reaches by .NET remoting, on a
// tcp channel of 127.0.0.1: the site's directory ("DirectoryService", over the Profile elements of
// the site data's Directory element), the business logic service ("BusinessLogicService") and the
// session manager ("AppSessionManager") and the event service ("EventService").
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Xml.Linq;
using System.Xml.XPath;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// Publishes the site's directory and business logic service at tcp://127.0.0.1:port/. Every
    /// profile of the directory is reached at that address.
    /// </summary>
    public sealed class SiteRemotingHost : IDisposable
    {
        /// <summary>The directory's and the business logic service's IDs.</summary>
        public const string DirectoryServiceId = "DirectoryService", BusinessLogicServiceId = "BusinessLogicService", AppSessionManagerId = "AppSessionManager",
            EventServiceId = "EventService";

        private readonly TcpChannel m_channel;
        private readonly SiteDirectory m_directory;
        private readonly RemoteFacade m_businessLogic;
        private readonly AppSessionService m_sessions;
        private readonly SiteEventService m_events = new SiteEventService();

        /// <summary>Serves <paramref name="_data"/> at tcp://127.0.0.1:<paramref name="_port"/>/.</summary>
        public SiteRemotingHost(int _port, SiteData _data)
        {
            string endpoint = "tcp://127.0.0.1:" + _port + "/";
            BusinessLogic = new BusinessLogicService(_data) { Events = m_events };
            m_directory = new SiteDirectory(_data, endpoint);
            m_businessLogic = RemoteFacade.Create(BusinessLogic, typeof(IService), typeof(ICamera), typeof(IMonitor), typeof(IEquipment),
                typeof(ISystemGlobalSettings), typeof(IAuditor), typeof(IBusinessLogic), typeof(IMultisiteManagement),
                typeof(IBusinessLogicDal), typeof(IAdaptorService), typeof(IEventManager), typeof(IVirtualMatrixConnectorManager),
                typeof(IScreen));

            Hashtable properties = new Hashtable { { "name", "site-stand-in-" + _port }, { "port", _port }, { "bindTo", "127.0.0.1" } };
            m_channel = new TcpChannel(properties, null, new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(m_channel, false);
            RemotingServices.Marshal(m_directory, DirectoryServiceId);
            RemotingServices.Marshal(m_businessLogic, BusinessLogicServiceId);
            m_sessions = new AppSessionService(_data, m_events);
            RemotingServices.Marshal(m_sessions, AppSessionManagerId);
            RemotingServices.Marshal(m_events, EventServiceId);
        }

        /// <summary>The business logic service's answers (what it keeps).</summary>
        public BusinessLogicService BusinessLogic { get; private set; }

        /// <summary>Stops serving.</summary>
        public void Dispose()
        {
            RemotingServices.Disconnect(m_directory);
            RemotingServices.Disconnect(m_businessLogic);
            RemotingServices.Disconnect(m_sessions);
            RemotingServices.Disconnect(m_events);
            ChannelServices.UnregisterChannel(m_channel);
        }
    }

    /// <summary>
    /// The site's directory: the profiles of its services, found by ID or by a query (a
    /// condition on the profile's XML, as <see cref="ProfileQuery"/> writes them).
    /// </summary>
    public sealed class SiteDirectory : MarshalByRefObject, IDirectoryService
    {
        private readonly List<Profile> m_profiles = new List<Profile>();

        /// <summary>The profiles of the site data's Directory element, and the directory's and business logic's own, reached at <paramref name="_endpoint"/>.</summary>
        public SiteDirectory(SiteData _data, string _endpoint)
        {
            m_profiles.Add(new Profile { UniqueId = SiteRemotingHost.DirectoryServiceId, Name = SiteRemotingHost.DirectoryServiceId, CreationTime = DateTime.Now });
            m_profiles.Add(Profile.Parse("<Profile><UniqueId>" + SiteRemotingHost.BusinessLogicServiceId + "</UniqueId><Name>" + SiteRemotingHost.BusinessLogicServiceId
                + "</Name><Interfaces><Interface name=\"" + typeof(ISystemGlobalSettings).Name + "\" /></Interfaces></Profile>"));
            m_profiles.Add(Profile.Parse("<Profile><UniqueId>" + SiteRemotingHost.AppSessionManagerId + "</UniqueId><Name>" + SiteRemotingHost.AppSessionManagerId
                + "</Name><Interfaces><Interface name=\"" + typeof(IAppSessionManager).Name + "\" /></Interfaces></Profile>"));
            m_profiles.Add(new Profile { UniqueId = SiteRemotingHost.EventServiceId, Name = SiteRemotingHost.EventServiceId, CreationTime = DateTime.Now });
            XElement directory = _data.Root.Element("Directory");
            if (directory != null)
            {
                m_profiles.AddRange(directory.Elements("Profile").Select(p => Profile.Parse(p.ToString())));
            }
            foreach (Profile profile in m_profiles)
            {
                profile.Endpoints.Endpoint = new[] { new Endpoint { destination = _endpoint, Type = EndpointType.Private } };
            }
        }

        /// <summary>The directory answers for as long as it is published.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>The profile of the service, or null.</summary>
        public Profile GetServiceProfile(string serviceId)
        {
            return m_profiles.FirstOrDefault(p => string.Equals(p.UniqueId, serviceId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The profile of the service when the caller's copy (its checksum) is not current.</summary>
        public Profile GetServiceProfile(string serviceId, long clientAdler, out bool isClientProfileInSync, out bool available)
        {
            Profile profile = GetServiceProfile(serviceId);
            available = profile != null;
            isClientProfileInSync = profile != null && profile.GetAdler32Value(null) == clientAdler;
            return isClientProfileInSync ? null : profile;
        }

        /// <summary>The profiles whose XML meets the condition.</summary>
        public LinkedList Query(string query)
        {
            LinkedList found = new LinkedList();
            foreach (Profile profile in m_profiles)
            {
                XPathNavigator navigator = new XPathDocument(new StringReader(profile.ToXml())).CreateNavigator();
                if ((bool)navigator.Evaluate("boolean(/Profile[" + query + "])"))
                {
                    found.Add(profile);
                }
            }
            return found;
        }

        /// <summary>The directory is up.</summary>
        public bool IsAlive()
        {
            return true;
        }

        /// <summary>The directory is online.</summary>
        public bool Online
        {
            get { return true; }
            set { }
        }

        /// <summary>The directory's own profile.</summary>
        public Profile Profile
        {
            get { return GetServiceProfile(SiteRemotingHost.DirectoryServiceId); }
            set { }
        }

        /// <summary>The directory's own profile.</summary>
        public IReadOnlyProfile ReadOnlyProfile
        {
            get { return Profile; }
        }

        /// <summary>The directory keeps no state for its callers.</summary>
        public object State
        {
            get { return null; }
            set { }
        }

        /// <summary>The directory has no settings.</summary>
        public PropertyBag GetProperties(StringList propertyNames)
        {
            return new PropertyBag();
        }

        /// <summary>The directory has no settings to change.</summary>
        public bool SetProperties(PropertyBag properties, out StringList errorList)
        {
            errorList = new StringList();
            return false;
        }
    }
}
