using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.Remoting
{
    /// <summary>
    /// Asked by a <see cref="SyravexProxy"/> whose service cannot be reached: replaces
    /// <paramref name="profile"/> with a newer one and returns true, or returns false.
    /// </summary>
    public delegate bool ProfileRefreshCallback(ref Profile profile, Site site);

    /// <summary>
    /// The proxy <see cref="ServiceFactory"/> hands out for a service of the site. Calls go over
    /// remoting to the object published under the profile's unique id at its private endpoint,
    /// carrying the site's identity and the caller's call context elements. When the service
    /// cannot be reached, the proxy asks for a newer profile (unless told to keep its own) and,
    /// given one, makes the call once more at the new address.
    /// </summary>
    public class SyravexProxy : RealProxy, IRemotingTypeInfo
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(SyravexProxy));

        private readonly Type m_type;
        private readonly Site m_site;
        private readonly IDictionary<string, object> m_lccElements;
        private readonly ProfileRefreshCallback m_refreshCallback;
        private readonly EProfileRefreshConstraint m_refreshConstraint;
        private readonly object m_lock = new object();
        private Profile m_profile;
        private MarshalByRefObject m_target;

        /// <summary>A proxy of <paramref name="type"/> to the service of <paramref name="profile"/>.</summary>
        public SyravexProxy(Type type, Profile profile, Site site, IDictionary<string, object> lccElements,
            ProfileRefreshCallback refreshCallback, EProfileRefreshConstraint refreshConstraint)
            : base(type)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            if (site == null) throw new ArgumentNullException("site");
            m_type = type;
            m_profile = profile;
            m_site = site;
            m_lccElements = lccElements;
            m_refreshCallback = refreshCallback;
            m_refreshConstraint = refreshConstraint;
        }

        /// <summary>The profile the proxy calls by now.</summary>
        public Profile Profile
        {
            get { return m_profile; }
        }

        /// <summary>Connects to the service; false when its profile gives no private endpoint.</summary>
        public bool Initialize()
        {
            MarshalByRefObject target = Connect(m_profile);
            lock (m_lock) m_target = target;
            return target != null;
        }

        /// <summary>The remoting address of the service of <paramref name="profile"/>, or null.</summary>
        public static string GetServiceUrl(Profile profile)
        {
            Endpoint endpoint = profile.Endpoints == null ? null : profile.Endpoints.GetPrivateEndpoint();
            if (endpoint == null || string.IsNullOrEmpty(endpoint.destination)) return null;
            UriBuilder builder = new UriBuilder(endpoint.destination);
            builder.Path = profile.UniqueId;
            return builder.Uri.ToString();
        }

        private MarshalByRefObject Connect(Profile profile)
        {
            string url = GetServiceUrl(profile);
            if (url == null)
            {
                s_logger.SystemLogger.Info(string.Format("SyravexProxy: profile {0} has no private endpoint", profile.UniqueId));
                return null;
            }
            return SyravexActivator.GetObject(m_type, url, m_site.Identity) as MarshalByRefObject;
        }

        /// <summary>Makes the call on the service.</summary>
        /// <summary>The name of the type the proxy stands for.</summary>
        public string TypeName
        {
            get { return m_type.AssemblyQualifiedName; }
            set { }
        }

        /// <summary>
        /// The proxy casts to the service's other interfaces too (a service is asked for by one
        /// interface and used through the others its object implements).
        /// </summary>
        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInterface || fromType.IsAssignableFrom(m_type);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            if (m_lccElements != null)
                foreach (KeyValuePair<string, object> element in m_lccElements)
                    call.LogicalCallContext.SetData(element.Key, element.Value);

            MarshalByRefObject target;
            lock (m_lock) target = m_target;
            IMethodReturnMessage result = RemotingServices.ExecuteMessage(target, call);
            if (result.Exception == null || !IsUnreachable(result.Exception)
                || m_refreshConstraint == EProfileRefreshConstraint.UseOnlyProvidedProfile || m_refreshCallback == null)
                return result;

            Profile profile = m_profile;
            if (!m_refreshCallback(ref profile, m_site)) return result;

            s_logger.SystemLogger.Info(string.Format("SyravexProxy: service {0} unreachable, calling again with its refreshed profile", profile.UniqueId));
            MarshalByRefObject refreshed = Connect(profile);
            if (refreshed == null) return result;
            lock (m_lock)
            {
                m_profile = profile;
                m_target = refreshed;
            }
            return RemotingServices.ExecuteMessage(refreshed, call);
        }

        private static bool IsUnreachable(Exception exception)
        {
            for (Exception e = exception; e != null; e = e.InnerException)
                if (e is SocketException || e is RemotingException) return true;
            return false;
        }
    }
}
