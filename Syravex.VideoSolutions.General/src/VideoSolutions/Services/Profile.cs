using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// The registration of one service of the site: who it is, where it is reached, what it offers
    /// (interfaces, categories) and how it starts. Profiles travel between the services as objects
    /// and are stored and queried as XML (the queries in <see cref="ProfileQuery"/> are paths over
    /// that XML).
    /// </summary>
    [Serializable]
    [XmlRoot("Profile")]
    public class Profile : IReadOnlyProfile
    {
        private Endpoints m_endpoints = new Endpoints();
        private Categories m_categories = new Categories();
        private Interfaces m_interfaces = new Interfaces();
        private Initialization m_initialization = new Initialization();
        private Mobility m_mobility = new Mobility();

        /// <summary>The id the service is registered and reached under.</summary>
        public string UniqueId { get; set; }

        /// <summary>The kind of service.</summary>
        public string Name { get; set; }

        /// <summary>The name shown to users.</summary>
        public string FriendlyName { get; set; }

        /// <summary>The type (assembly-qualified) the hosting agent creates.</summary>
        public string ReferenceType { get; set; }

        /// <summary>The unique id of the parent service (the device of an input, ...), if any.</summary>
        public string Parent { get; set; }

        /// <summary>The unique id of the service that created this one, if any.</summary>
        public string Creator { get; set; }

        /// <summary>Raised at each change of the registration.</summary>
        public int Version { get; set; }

        /// <summary>When the service was first registered.</summary>
        public DateTime CreationTime { get; set; }

        /// <summary>True when the registration is removed as the service shuts down.</summary>
        public bool UnregisterOnShutdown { get; set; }

        /// <summary>Where the service is reached.</summary>
        public Endpoints Endpoints
        {
            get { return m_endpoints; }
            set { m_endpoints = value; }
        }

        /// <summary>The categories the service belongs to.</summary>
        public Categories Categories
        {
            get { return m_categories; }
            set { m_categories = value; }
        }

        /// <summary>The interfaces the service implements.</summary>
        public Interfaces Interfaces
        {
            get { return m_interfaces; }
            set { m_interfaces = value; }
        }

        /// <summary>The parameters the service is started with.</summary>
        public Initialization Initialization
        {
            get { return m_initialization; }
            set { m_initialization = value; }
        }

        /// <summary>Whether the service may move between agents, and the agent it is on.</summary>
        public Mobility Mobility
        {
            get { return m_mobility; }
            set { m_mobility = value; }
        }

        /// <summary>
        /// True when one of the service's categories has that name (category names are GUIDs, so
        /// case is ignored).
        /// </summary>
        public bool IsCategorySupported(string category)
        {
            if (category == null || m_categories == null || m_categories.Category == null) return false;
            foreach (Category c in m_categories.Category)
                if (c != null && string.Equals(c.name, category, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>The profile as XML text.</summary>
        public string ToXml()
        {
            using (StringWriter writer = new StringWriter())
            {
                s_serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>A profile read from XML text.</summary>
        public static Profile Parse(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return (Profile)s_serializer.Deserialize(reader);
        }

        /// <summary>Replaces every value of this profile with the one read from the XML file.</summary>
        public void FromXml(string fileName)
        {
            Profile read;
            using (StreamReader reader = new StreamReader(fileName))
                read = (Profile)s_serializer.Deserialize(reader);

            UniqueId = read.UniqueId;
            Name = read.Name;
            FriendlyName = read.FriendlyName;
            ReferenceType = read.ReferenceType;
            Parent = read.Parent;
            Creator = read.Creator;
            Version = read.Version;
            CreationTime = read.CreationTime;
            UnregisterOnShutdown = read.UnregisterOnShutdown;
            Endpoints = read.Endpoints;
            Categories = read.Categories;
            Interfaces = read.Interfaces;
            Initialization = read.Initialization;
            Mobility = read.Mobility;
        }

        /// <summary>
        /// The Adler-32 checksum of the profile's XML in <paramref name="encoding"/> (UTF-8 when
        /// null). Two copies of the same registration give the same value, so a holder of a copy
        /// can ask whether it is still current by sending the value alone.
        /// </summary>
        public long GetAdler32Value(Encoding encoding)
        {
            byte[] data = (encoding ?? Encoding.UTF8).GetBytes(ToXml());
            const uint Mod = 65521;
            uint a = 1, b = 0;
            foreach (byte value in data)
            {
                a = (a + value) % Mod;
                b = (b + a) % Mod;
            }
            return (long)((b << 16) | a);
        }

        /// <summary>
        /// True when both profiles hold the same registration. The version is compared only when
        /// <paramref name="compareVersion"/> is set, since copies kept by different services may
        /// have counted their changes differently.
        /// </summary>
        public bool IsEquivalentTo(Profile other, bool compareVersion)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (compareVersion) return ToXml() == other.ToXml();

            int version = other.Version;
            int ownVersion = Version;
            try
            {
                other.Version = 0;
                Version = 0;
                return ToXml() == other.ToXml();
            }
            finally
            {
                other.Version = version;
                Version = ownVersion;
            }
        }

        /// <summary>The unique id.</summary>
        public override string ToString()
        {
            return UniqueId ?? string.Empty;
        }

        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(Profile));
    }

    /// <summary>The values of a profile that the holder of a shared copy may read.</summary>
    public interface IReadOnlyProfile
    {
        /// <summary>The id the service is registered under.</summary>
        string UniqueId { get; }

        /// <summary>The kind of service.</summary>
        string Name { get; }

        /// <summary>The name shown to users.</summary>
        string FriendlyName { get; }

        /// <summary>The unique id of the parent service, if any.</summary>
        string Parent { get; }

        /// <summary>Where the service is reached.</summary>
        Endpoints Endpoints { get; }

        /// <summary>Whether the service may move between agents, and the agent it is on.</summary>
        Mobility Mobility { get; }

        /// <summary>True when one of the service's categories has that name.</summary>
        bool IsCategorySupported(string category);
    }

    /// <summary>The addresses a service is reached at.</summary>
    [Serializable]
    public class Endpoints
    {
        /// <summary>The addresses.</summary>
        [XmlElement("Endpoint")]
        public Endpoint[] Endpoint = new Endpoint[0];

        /// <summary>The host the service runs on.</summary>
        [XmlAttribute]
        public string hostname;

        /// <summary>The first private endpoint (the one services of the site use), or null.</summary>
        public Endpoint GetPrivateEndpoint()
        {
            if (Endpoint == null) return null;
            foreach (Endpoint endpoint in Endpoint)
                if (endpoint != null && endpoint.Type == EndpointType.Private)
                    return endpoint;
            return null;
        }
    }

    /// <summary>One address of a service.</summary>
    [Serializable]
    public class Endpoint
    {
        /// <summary>The address ("tcp://host:port/").</summary>
        [XmlAttribute]
        public string destination;

        /// <summary>Who the address is for.</summary>
        [XmlAttribute("type")]
        public EndpointType Type;

        /// <summary>The address.</summary>
        public override string ToString()
        {
            return destination;
        }
    }

    /// <summary>Who an endpoint is for.</summary>
    [Serializable]
    public enum EndpointType
    {
        /// <summary>The services of the site.</summary>
        Private,
        /// <summary>Clients from outside.</summary>
        Public,
    }

    /// <summary>The categories of a service.</summary>
    [Serializable]
    public class Categories
    {
        /// <summary>The categories.</summary>
        [XmlElement("Category")]
        public Category[] Category;
    }

    /// <summary>One category (a GUID naming a kind of service).</summary>
    [Serializable]
    public class Category
    {
        /// <summary>The category's GUID.</summary>
        [XmlAttribute]
        public string name;
    }

    /// <summary>The interfaces of a service.</summary>
    [Serializable]
    public class Interfaces
    {
        /// <summary>The interfaces.</summary>
        [XmlElement("Interface")]
        public Interface[] Interface;
    }

    /// <summary>One interface a service implements.</summary>
    [Serializable]
    public class Interface
    {
        /// <summary>The interface's short name.</summary>
        [XmlAttribute]
        public string name;

        /// <summary>The interface's full type name.</summary>
        [XmlAttribute]
        public string type;
    }

    /// <summary>The parameters a service starts with.</summary>
    [Serializable]
    public class Initialization
    {
        /// <summary>The parameters.</summary>
        [XmlElement("param")]
        public Helpers.Param[] Param;

        /// <summary>The parameter of that name, or null.</summary>
        public Helpers.Param GetParam(string name)
        {
            if (Param == null) return null;
            foreach (Helpers.Param param in Param)
                if (param != null && param.name == name)
                    return param;
            return null;
        }
    }

    /// <summary>Whether a service may move between agents.</summary>
    [Serializable]
    public enum eMobility
    {
        /// <summary>The service stays on the agent that created it.</summary>
        STATIC,
        /// <summary>The service may be moved to another agent.</summary>
        MOBILE,
    }

    /// <summary>The mobility of a service.</summary>
    [Serializable]
    public class Mobility
    {
        /// <summary>Whether the service may move.</summary>
        [XmlAttribute]
        public eMobility type;

        /// <summary>The unique id of the mobility agent that holds the service now.</summary>
        [XmlAttribute]
        public string mobilityAgent;
    }

    /// <summary>
    /// The profile queries the services share: paths over the profiles' XML, with the values as
    /// format arguments.
    /// </summary>
    public static class ProfileQuery
    {
        /// <summary>Profiles in a category ({0}: the category GUID).</summary>
        public const string QueryAgentCategory = "Categories/Category[@name=\"{0}\"]";

        /// <summary>Profiles implementing an interface ({0}: the interface's short name).</summary>
        public const string QueryAgentInterface = "Interfaces/Interface[@name=\"{0}\"]";

        /// <summary>Profiles in a category ({0}) reached at an endpoint ({1}).</summary>
        public const string QueryAgentCategoryEndpoint = "Categories/Category[@name=\"{0}\"] and Endpoints/Endpoint[@destination=\"{1}\"]";

        /// <summary>Children of a service ({0}: its unique id) in a category ({1}).</summary>
        public const string QueryParentCategory = "Parent=\"{0}\" and Categories/Category[@name=\"{1}\"]";
    }
}
