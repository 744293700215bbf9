using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Syravex.VideoSolutions.Security;

namespace Syravex.VideoSolutions.Remoting
{
    /// <summary>
    /// Proxies to the services published over remoting. With an identity, every call made through
    /// the proxy carries it in the call context (under <see cref="IdentityKey"/>) so the service
    /// knows who calls.
    /// </summary>
    public static class SyravexActivator
    {
        /// <summary>The call context name the caller's identity travels under.</summary>
        public const string IdentityKey = "Syravex.Identity";

        /// <summary>A proxy of <paramref name="type"/> to the object published at <paramref name="url"/>.</summary>
        public static object GetObject(Type type, string url)
        {
            return GetObject(type, url, null);
        }

        /// <summary>
        /// A proxy of <paramref name="type"/> to the object published at <paramref name="url"/>,
        /// calling as <paramref name="identity"/> (none when null). Nothing is sent until the
        /// first call.
        /// </summary>
        public static object GetObject(Type type, string url, SyravexIdentity identity)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (url == null) throw new ArgumentNullException("url");
            RemotingHelper.CreateVvsChannel();
            object remote = Activator.GetObject(type, url);
            if (remote == null || identity == null) return remote;
            return new IdentityProxy(type, (MarshalByRefObject)remote, identity).GetTransparentProxy();
        }

        private sealed class IdentityProxy : RealProxy, IRemotingTypeInfo
        {
            private readonly MarshalByRefObject m_target;
            private readonly SyravexIdentity m_identity;

            public IdentityProxy(Type type, MarshalByRefObject target, SyravexIdentity identity) : base(type)
            {
                m_type = type;
                m_target = target;
                m_identity = identity;
            }

            private readonly Type m_type;

            public string TypeName
            {
                get { return m_type.AssemblyQualifiedName; }
                set { }
            }

            /// <summary>Casts to the remote object's other interfaces too, as the remoting proxy it wraps does.</summary>
            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.IsInterface || fromType.IsAssignableFrom(m_type);
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                call.LogicalCallContext.SetData(IdentityKey, m_identity);
                return RemotingServices.ExecuteMessage(m_target, call);
            }
        }
    }
}
