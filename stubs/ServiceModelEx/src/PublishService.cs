// Stand-in for ServiceModelEx's PublishService<T>, written from 014's ReviewPublisherService,
// which derives from it, implements the callback contract T itself and, in each contract method,
// calls FireEvent with that method's arguments. FireEvent sends the call, under the same operation
// name, to every subscriber that SubscriptionManager<T> holds for it: the duplex callback
// channels of subscribed sessions, and a new channel to each subscribed address. Events are sent
// in the order they are fired, on a background thread, so a slow subscriber never holds up the
// publisher; an exception goes to s_ExceptionHelper, and a session whose channel has failed is
// dropped from the lists.
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace ServiceModelEx
{
    /// <summary>
    /// Fires the operations of the callback contract <typeparamref name="T"/> at its subscribers.
    /// </summary>
    /// <typeparam name="T">The callback contract.</typeparam>
    public abstract class PublishService<T> where T : class
    {
        private static readonly object s_Lock = new object();
        private static Task s_Last = Task.FromResult(0);
        private static Type s_ClientContract;

        /// <summary>
        /// Receives the exceptions raised while sending events; when null they go to the trace.
        /// </summary>
        protected static ExceptionPublisherHelper s_ExceptionHelper;

        /// <summary>
        /// Fires a one-argument operation; the operation is the calling method's name.
        /// </summary>
        protected static void FireEvent(object arg, [CallerMemberName] string eventOperation = null)
        {
            Publish(eventOperation, new object[] { arg });
        }

        /// <summary>
        /// Fires a two-argument operation; the operation is the calling method's name.
        /// </summary>
        protected static void FireEvent(object arg1, object arg2, [CallerMemberName] string eventOperation = null)
        {
            Publish(eventOperation, new object[] { arg1, arg2 });
        }

        private static void Publish(string eventOperation, object[] args)
        {
            T[] callbacks = SubscriptionManager<T>.GetTransientList(eventOperation);
            string[] addresses = SubscriptionManager<T>.GetPersistentList(eventOperation);
            if (callbacks.Length == 0 && addresses.Length == 0)
            {
                return;
            }
            MethodInfo operation = typeof(T).GetMethod(eventOperation);
            lock (s_Lock)
            {
                s_Last = s_Last.ContinueWith(delegate { Deliver(operation, args, callbacks, addresses); }, TaskScheduler.Default);
            }
        }

        private static void Deliver(MethodInfo operation, object[] args, T[] callbacks, string[] addresses)
        {
            foreach (T callback in callbacks)
            {
                try
                {
                    operation.Invoke(callback, args);
                }
                catch (Exception ex)
                {
                    ICommunicationObject channel = callback as ICommunicationObject;
                    if (channel != null && channel.State != CommunicationState.Opened)
                    {
                        SubscriptionManager<T>.RemoveTransient(callback);
                    }
                    Report(ex);
                }
            }
            foreach (string address in addresses)
            {
                try
                {
                    SendTo(address, operation.Name, args);
                }
                catch (Exception ex)
                {
                    Report(ex);
                }
            }
        }

        /// <summary>
        /// Sends one operation to a subscribed address over a channel made for this call.
        /// </summary>
        private static void SendTo(string address, string operationName, object[] args)
        {
            Type contract = ClientContract();
            Type factoryType = typeof(ChannelFactory<>).MakeGenericType(contract);
            ChannelFactory factory = (ChannelFactory)Activator.CreateInstance(factoryType, BindingFor(new Uri(address)), new EndpointAddress(address));
            try
            {
                object channel = factoryType.GetMethod("CreateChannel", Type.EmptyTypes).Invoke(factory, null);
                contract.GetMethod(operationName).Invoke(channel, args);
                ((ICommunicationObject)channel).Close();
                factory.Close();
            }
            catch
            {
                factory.Abort();
                throw;
            }
        }

        private static Binding BindingFor(Uri address)
        {
            switch (address.Scheme)
            {
                case "net.tcp":
                    return new NetTcpBinding();
                case "net.pipe":
                    return new NetNamedPipeBinding();
                case "https":
                    return new BasicHttpBinding(BasicHttpSecurityMode.Transport);
                default:
                    return new BasicHttpBinding();
            }
        }

        /// <summary>
        /// Returns T when it is a service contract; otherwise (a duplex callback contract carries no
        /// [ServiceContract] of its own) a copy of T made into one, with T's operation and known-type
        /// attributes, so that a client channel can be built for an address.
        /// </summary>
        private static Type ClientContract()
        {
            lock (s_Lock)
            {
                if (s_ClientContract != null)
                {
                    return s_ClientContract;
                }
                if (typeof(T).IsDefined(typeof(ServiceContractAttribute), false))
                {
                    return s_ClientContract = typeof(T);
                }
                AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ServiceModelEx.Contracts." + typeof(T).Name), AssemblyBuilderAccess.Run);
                TypeBuilder type = assembly.DefineDynamicModule("Contracts").DefineType(typeof(T).Name, TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
                type.SetCustomAttribute(new CustomAttributeBuilder(typeof(ServiceContractAttribute).GetConstructor(Type.EmptyTypes), new object[0]));
                foreach (CustomAttributeData data in typeof(T).GetCustomAttributesData())
                {
                    type.SetCustomAttribute(Copy(data));
                }
                foreach (MethodInfo method in typeof(T).GetMethods())
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    Type[] types = Array.ConvertAll(parameters, p => p.ParameterType);
                    MethodBuilder builder = type.DefineMethod(method.Name, MethodAttributes.Public | MethodAttributes.Abstract | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, method.ReturnType, types);
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        builder.DefineParameter(i + 1, ParameterAttributes.None, parameters[i].Name);
                    }
                    foreach (CustomAttributeData data in method.GetCustomAttributesData())
                    {
                        builder.SetCustomAttribute(Copy(data));
                    }
                }
                return s_ClientContract = type.CreateType();
            }
        }

        private static CustomAttributeBuilder Copy(CustomAttributeData data)
        {
            object[] arguments = new object[data.ConstructorArguments.Count];
            for (int i = 0; i < arguments.Length; i++)
            {
                arguments[i] = data.ConstructorArguments[i].Value;
            }
            System.Collections.Generic.List<PropertyInfo> properties = new System.Collections.Generic.List<PropertyInfo>();
            System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
            foreach (CustomAttributeNamedArgument named in data.NamedArguments)
            {
                if (!named.IsField)
                {
                    properties.Add((PropertyInfo)named.MemberInfo);
                    values.Add(named.TypedValue.Value);
                }
            }
            return new CustomAttributeBuilder(data.Constructor, arguments, properties.ToArray(), values.ToArray());
        }

        private static void Report(Exception ex)
        {
            if (ex is TargetInvocationException && ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            (s_ExceptionHelper ?? new ExceptionPublisherHelper()).PublishException(ex);
        }
    }
}
