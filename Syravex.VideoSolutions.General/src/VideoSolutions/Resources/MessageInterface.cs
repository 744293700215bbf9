/*
 * Creates objects for message interfaces through a remoting RealProxy. Every member call on the
 * returned object goes to MessageProxy.Invoke, which looks up the matching property and returns a
 * new MessageString built from that property's DefaultMessageAttribute text.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Resources;

namespace Syravex.VideoSolutions.Resources
{
    /// <summary>
    /// Implements a message interface: each <see cref="MessageString"/> property gives the text of
    /// its <see cref="DefaultMessageAttribute"/>.
    /// </summary>
    public static class MessageInterface
    {
        /// <summary>An object that implements the message interface <typeparamref name="T"/>.</summary>
        public static T Implement<T>() where T : class
        {
            // The transparent proxy is created for typeof(T) and cast to T, so every member of T
            // that is called on it ends up in Invoke.
            return (T)new MessageProxy(typeof(T)).GetTransparentProxy();
        }

        private sealed class MessageProxy : RealProxy
        {
            public MessageProxy(Type interfaceType) : base(interfaceType)
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                MethodBase method = call.MethodBase;
                // Every call is treated as a property getter: the first four characters ("get_")
                // are cut from the method name, so get_Greeting is matched to the property
                // Greeting.
                PropertyInfo property = method.DeclaringType.GetProperty(method.Name.Substring("get_".Length));
                var text = (DefaultMessageAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultMessageAttribute));
                if (text == null)
                    return new ReturnMessage(new MissingManifestResourceException(property.Name), call);
                // A new MessageString is built on every call, and no out arguments are returned.
                return new ReturnMessage(new MessageString(text.Message), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
