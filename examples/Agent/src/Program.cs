// Example agent: does the host's part for the services and generators of the server parts. It
// reads a vvs.config, creates each service and generator it names from its profile, starts them
// with the profile's parameters, and stops them when Enter is pressed (or the input ends).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Xml;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Services;

namespace Agent
{
    internal static class Program
    {
        /// <summary>
        /// Runs the agent of the vvs.config given (argument 1, else the one beside the program).
        /// Exit code 0 after a clean stop, 1 when a service or generator could not be started.
        /// </summary>
        private static int Main(string[] args)
        {
            string vvsConfig = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vvs.config"));
            using (AgentHost agent = new AgentHost(vvsConfig, Syravex.VideoSolutions.ConfigurationSettings.AgentEndpoint))
            {
                if (!agent.Start())
                {
                    return 1;
                }
                Console.WriteLine("Agent {0} running {1} service(s) and {2} generator(s); press Enter to stop.",
                    agent.Profile.UniqueId, agent.ServiceCount, agent.GeneratorCount);
                Console.ReadLine();
            }
            Console.WriteLine("Agent stopped.");
            return 0;
        }
    }

    /// <summary>
    /// The agent, master of its site: its profile manager holds the profiles of what it hosts, and
    /// it answers for them as the site's directory service at its endpoint; a service with
    /// settings of its own ("&lt;unique id&gt;.config" beside the agent) runs in a domain of its
    /// own with them.
    /// </summary>
    public sealed class AgentHost : MarshalByRefObject, IAgentService, IDirectoryService, IDisposable
    {
        private const string DirectoryServiceId = "DirectoryService";

        private readonly string m_vvsConfig;
        private readonly string m_endpoint;
        private TcpChannel m_channel;
        private readonly ProfileManager m_profiles = ProfileManager.GetInstance();
        private readonly List<KeyValuePair<Service, AppDomain>> m_services = new List<KeyValuePair<Service, AppDomain>>();
        private readonly List<ServiceGenerator> m_generators = new List<ServiceGenerator>();

        /// <summary>
        /// An agent configured by the vvs.config at <paramref name="vvsConfig"/>, reached at
        /// <paramref name="endpoint"/> ("tcp://host:port/").
        /// </summary>
        public AgentHost(string vvsConfig, string endpoint)
        {
            m_vvsConfig = vvsConfig;
            m_endpoint = endpoint;
            Online = true;
        }

        /// <summary>The number of services running.</summary>
        public int ServiceCount
        {
            get { return m_services.Count; }
        }

        /// <summary>The number of generators running.</summary>
        public int GeneratorCount
        {
            get { return m_generators.Count; }
        }

        /// <summary>
        /// Creates and starts the well-known services (&lt;wellknown profileFilename&gt;) and then the
        /// adaptors' generators (&lt;adaptor&gt;&lt;generator name&gt;: the profile "name.xml"); the
        /// profile files are read beside vvs.config. False (the failure written out) when one of
        /// them cannot be started.
        /// </summary>
        public bool Start()
        {
            XmlDocument vvs = new XmlDocument();
            vvs.Load(m_vvsConfig);
            string folder = Path.GetDirectoryName(m_vvsConfig);
            XmlElement agent = (XmlElement)vvs.SelectSingleNode("agent");
            Profile = new Profile { UniqueId = agent.GetAttribute("unique.id"), Name = "Agent", FriendlyName = Environment.MachineName };
            m_profiles.AgentProfile = Profile;
            m_profiles.SetProfile(new Profile
            {
                UniqueId = DirectoryServiceId,
                Name = DirectoryServiceId,
                Endpoints = new Endpoints { Endpoint = new[] { new Endpoint { destination = m_endpoint, Type = EndpointType.Private } } }
            });
            AppDomain.CurrentDomain.SetData("profile.manager", m_profiles);
            AppDomain.CurrentDomain.SetData("site.settings", CreateSite(m_endpoint));
            PublishDirectory();

            try
            {
                foreach (XmlElement wellKnown in vvs.SelectNodes("agent/services/wellknown"))
                {
                    StartService(Path.Combine(folder, wellKnown.GetAttribute("profileFilename")));
                }
                foreach (XmlElement generator in vvs.SelectNodes("agent/services/adaptors/adaptor/generator"))
                {
                    StartGenerator(Path.Combine(folder, generator.GetAttribute("name") + ".xml"));
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The agent could not start: {0}", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stops the generators, then the services, in the reverse order of their start, stops
        /// answering as the directory service and takes back the profile manager and site it gave
        /// the process.
        /// </summary>
        public void Dispose()
        {
            if (m_channel != null)
            {
                RemotingServices.Disconnect(this);
                ChannelServices.UnregisterChannel(m_channel);
                m_channel = null;
            }
            for (int i = m_generators.Count - 1; i >= 0; i--)
            {
                m_generators[i].Stop();
                m_profiles.RemoveProfile(m_generators[i].Profile.UniqueId);
            }
            m_generators.Clear();
            for (int i = m_services.Count - 1; i >= 0; i--)
            {
                ServiceManager.Instance.UnregisterService(m_services[i].Key.Profile, true, false, true);
                m_services[i].Key.Dispose();
                if (m_services[i].Value != null)
                {
                    AppDomain.Unload(m_services[i].Value);
                }
            }
            m_services.Clear();
            AppDomain.CurrentDomain.SetData("profile.manager", null);
            AppDomain.CurrentDomain.SetData("site.settings", null);
        }

        private void StartService(string profileFile)
        {
            HostService(ReadProfile(profileFile));
        }

        /// <summary>
        /// Creates the service <paramref name="profile"/> names, registers it and starts it with
        /// the profile's parameters.
        /// </summary>
        private void HostService(Profile profile)
        {
            string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, profile.UniqueId + ".config");
            AppDomain domain = null;
            Service service;
            if (File.Exists(settings))
            {
                domain = AppDomain.CreateDomain(profile.UniqueId, null,
                    new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = settings });
                domain.SetData("profile.manager", m_profiles);
                domain.SetData("site.settings", AppDomain.CurrentDomain.GetData("site.settings"));
                string[] type = profile.ReferenceType.Split(new[] { ',' }, 2);
                service = (Service)domain.CreateInstanceAndUnwrap(type[1].Trim(), type[0].Trim());
                service.Profile = profile;
                // A service in a domain of its own is reached at that domain's own channel.
                domain.SetData("hosted.service", service);
                domain.DoCallBack(PublishInOwnDomain);
                profile.Endpoints.Endpoint = new[] { new Endpoint { destination = (string)domain.GetData("hosted.endpoint"), Type = EndpointType.Private } };
            }
            else
            {
                service = (Service)Activator.CreateInstance(Type.GetType(profile.ReferenceType, true));
            }
            m_services.Add(new KeyValuePair<Service, AppDomain>(service, domain));
            service.Profile = profile;
            ServiceManager.Instance.RegisterService(profile, service, true, (Site)AppDomain.CurrentDomain.GetData("site.settings"));
            service.Initialize(Parameters(profile));
            Console.WriteLine("Service {0} ({1}) started.", profile.UniqueId, profile.ReferenceType);
        }

        /// <summary>
        /// Runs in a service's own domain: the service ("hosted.service" in the domain's data) is
        /// reached under its unique ID at the domain's own remoting channel, whose address it
        /// leaves in the domain's data ("hosted.endpoint").
        /// </summary>
        private static void PublishInOwnDomain()
        {
            Service service = (Service)AppDomain.CurrentDomain.GetData("hosted.service");
            Syravex.VideoSolutions.Remoting.RemotingHelper.CreateVvsChannel();
            TcpChannel channel = (TcpChannel)ChannelServices.GetChannel(Syravex.VideoSolutions.Remoting.RemotingHelper.VvsChannelName);
            RemotingServices.Marshal(service, service.Profile.UniqueId);
            AppDomain.CurrentDomain.SetData("hosted.endpoint", new Uri(((ChannelDataStore)channel.ChannelData).ChannelUris[0]).GetLeftPart(UriPartial.Authority) + "/");
        }

        private void StartGenerator(string profileFile)
        {
            Profile profile = ReadProfile(profileFile);
            ServiceGenerator generator = (ServiceGenerator)Activator.CreateInstance(Type.GetType(profile.ReferenceType, true));
            generator.Profile = profile;
            m_profiles.SetProfile(profile);
            generator.Initialize(Parameters(profile));
            if (!generator.Start(this))
            {
                throw new InvalidOperationException("The generator " + profile.UniqueId + " did not start.");
            }
            m_generators.Add(generator);
            Console.WriteLine("Generator {0} ({1}) started.", profile.UniqueId, profile.ReferenceType);
        }

        private static Profile ReadProfile(string profileFile)
        {
            Profile profile = new Profile();
            profile.FromXml(profileFile);
            return profile;
        }

        /// <summary>
        /// The profile's initialization parameters, each converted to the type it names (a string
        /// when it names none).
        /// </summary>
        private static Hashtable Parameters(Profile profile)
        {
            Hashtable parameters = new Hashtable();
            if (profile.Initialization != null && profile.Initialization.Param != null)
            {
                foreach (Param param in profile.Initialization.Param)
                {
                    parameters[param.name] = string.IsNullOrEmpty(param.type)
                        ? param.Text
                        : Convert.ChangeType(param.Text, Type.GetType(param.type, true), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return parameters;
        }

        /// <summary>
        /// The site the agent is master of: its directory service is the agent itself; its ID is
        /// the settings' "SiteID".
        /// </summary>
        private static Site CreateSite(string endpoint)
        {
            Site site = Site.Create(new[] { new Uri(endpoint) });
            site.SiteID = ConfigurationManager.AppSettings["SiteID"];
            // The agent works on its own site with the system's token to the site's database.
            site.Identity = new Syravex.VideoSolutions.Security.SyravexIdentity(Environment.UserName, Guid.NewGuid(), Security.GetAuthenticationToken(), true);
            return site;
        }

        /// <summary>
        /// Answers as the site's directory service ("DirectoryService" at the agent's endpoint,
        /// over the services' binary TCP remoting), and as its master agent there; the services it
        /// hosts are reached at the same endpoint under their unique IDs.
        /// </summary>
        private void PublishDirectory()
        {
            IDictionary properties = new Hashtable();
            properties["name"] = "agent";
            properties["port"] = new Uri(m_endpoint).Port;
            properties["bindTo"] = new Uri(m_endpoint).Host;
            BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            m_channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), server);
            ChannelServices.RegisterChannel(m_channel, false);
            RemotingServices.Marshal(this, DirectoryServiceId);
        }

        #region IAgentService

        /// <inheritdoc/>
        public bool IsAlive()
        {
            return m_services.TrueForAll(s => s.Key.IsAlive());
        }

        /// <inheritdoc/>
        public bool Online { get; set; }

        /// <inheritdoc/>
        public Profile Profile { get; set; }

        /// <inheritdoc/>
        public IReadOnlyProfile ReadOnlyProfile
        {
            get { return Profile; }
        }

        /// <inheritdoc/>
        public object State { get; set; }

        /// <summary>The agent's properties asked for (all for null): its unique ID and what it runs.</summary>
        public Syravex.VideoSolutions.Collections.PropertyBag GetProperties(Syravex.VideoSolutions.Collections.StringList propertyNames)
        {
            Syravex.VideoSolutions.Collections.PropertyBag bag = new Syravex.VideoSolutions.Collections.PropertyBag();
            bag["UniqueId"] = Profile.UniqueId;
            bag["Services"] = m_services.Count;
            bag["Generators"] = m_generators.Count;
            if (propertyNames != null)
            {
                foreach (object name in new ArrayList(bag.Keys))
                {
                    if (!propertyNames.Contains((string)name))
                    {
                        bag.Remove(name);
                    }
                }
            }
            return bag;
        }

        /// <summary>The agent's properties are read only: every one given is refused.</summary>
        public bool SetProperties(Syravex.VideoSolutions.Collections.PropertyBag properties, out Syravex.VideoSolutions.Collections.StringList errorList)
        {
            errorList = new Syravex.VideoSolutions.Collections.StringList();
            foreach (object name in properties.Keys)
            {
                errorList.Add(name.ToString());
            }
            return errorList.Count == 0;
        }

        /// <summary>
        /// Hosts the service a generator registers (see <see cref="HostService"/>); a service
        /// hosted at an address of its own (another process's) is only published. False, the
        /// failure written out, when the profile names no service that can be started.
        /// </summary>
        public bool RegisterService(Profile profile)
        {
            if (profile == null || string.IsNullOrEmpty(profile.UniqueId) || string.IsNullOrEmpty(profile.ReferenceType))
            {
                Console.Error.WriteLine("A generator registered a profile that names no service.");
                return false;
            }
            Endpoint endpoint = profile.Endpoints.GetPrivateEndpoint();
            if (endpoint != null && !string.IsNullOrEmpty(endpoint.destination) && endpoint.destination != m_endpoint)
            {
                m_profiles.SetProfile(profile);
                return true;
            }
            try
            {
                HostService(profile);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The service {0} could not be started: {1}", profile.UniqueId, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stops the service <paramref name="profile"/> names, if hosted here, and removes its
        /// registration (with its children's when asked); this agent keeps no service state.
        /// </summary>
        public void UnregisterService(Profile profile, bool unregisterChild, bool unregisterState)
        {
            int index = m_services.FindIndex(s => s.Key.Profile.UniqueId == profile.UniqueId);
            ServiceManager.Instance.UnregisterService(profile, unregisterChild, unregisterState, true);
            if (index >= 0)
            {
                m_services[index].Key.Dispose();
                if (m_services[index].Value != null)
                {
                    AppDomain.Unload(m_services[index].Value);
                }
                m_services.RemoveAt(index);
            }
        }

        /// <inheritdoc/>
        public Profile GetServiceProfile(string serviceId)
        {
            return m_profiles.GetProfile(serviceId);
        }

        /// <inheritdoc/>
        public Syravex.VideoSolutions.Collections.LinkedList Query(string query)
        {
            return m_profiles.Query(query);
        }

        /// <summary>
        /// The profile of that service as the directory holds it: null when the caller's copy
        /// (checksum <paramref name="clientAdler"/>) is current, or when the service is unknown
        /// (<paramref name="available"/> false).
        /// </summary>
        public Profile GetServiceProfile(string serviceId, long clientAdler, out bool isClientProfileInSync, out bool available)
        {
            Profile profile = m_profiles.GetProfile(serviceId);
            available = profile != null;
            isClientProfileInSync = available && profile.GetAdler32Value(null) == clientAdler;
            return isClientProfileInSync ? null : profile;
        }

        #endregion

        /// <summary>Keeps the agent reachable from the services' domains while it runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
