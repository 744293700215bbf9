// Stand-in for ServiceModelEx's SubscriptionManager<T>, written from 014's
// ReviewSubscriptionService, which derives from it and forwards its subscribe and unsubscribe
// operations to it. A subscriber names one operation of the callback contract T (an empty name
// means every operation). A transient subscriber is the duplex callback channel of the calling
// session; a persistent subscriber is an address that events are sent to over a new channel each
// time. PublishService<T> reads both lists when it fires an event.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;

namespace ServiceModelEx
{
    /// <summary>
    /// Keeps the subscribers of each operation of the callback contract <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">The callback contract.</typeparam>
    public abstract class SubscriptionManager<T> where T : class
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<string, List<T>> s_Transient = new Dictionary<string, List<T>>();
        private static readonly Dictionary<string, List<string>> s_Persistent = new Dictionary<string, List<string>>();

        /// <summary>
        /// Subscribes the calling session's callback channel to an operation.
        /// </summary>
        /// <param name="eventOperation">Operation name of the callback contract; null or empty for all.</param>
        public void Subscribe(string eventOperation)
        {
            T callback = OperationContext.Current.GetCallbackChannel<T>();
            lock (s_Lock)
            {
                foreach (string operation in Operations(eventOperation))
                {
                    List<T> list = Get(s_Transient, operation);
                    if (!list.Contains(callback))
                    {
                        list.Add(callback);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the calling session's callback channel from an operation.
        /// </summary>
        /// <param name="eventOperation">Operation name of the callback contract; null or empty for all.</param>
        public void Unsubscribe(string eventOperation)
        {
            T callback = OperationContext.Current.GetCallbackChannel<T>();
            lock (s_Lock)
            {
                foreach (string operation in Operations(eventOperation))
                {
                    Get(s_Transient, operation).Remove(callback);
                }
            }
        }

        /// <summary>
        /// Subscribes an address to an operation; events are sent there until it is unsubscribed.
        /// </summary>
        /// <param name="address">Endpoint address of the subscriber.</param>
        /// <param name="eventOperation">Operation name of the callback contract; null or empty for all.</param>
        public void Subscribe(string address, string eventOperation)
        {
            // Fails here, rather than at publish time, on an address that is not a URI.
            new Uri(address);
            lock (s_Lock)
            {
                foreach (string operation in Operations(eventOperation))
                {
                    List<string> list = Get(s_Persistent, operation);
                    if (!list.Contains(address))
                    {
                        list.Add(address);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an address from an operation.
        /// </summary>
        /// <param name="address">Endpoint address of the subscriber.</param>
        /// <param name="eventOperation">Operation name of the callback contract; null or empty for all.</param>
        public void Unsubscribe(string address, string eventOperation)
        {
            lock (s_Lock)
            {
                foreach (string operation in Operations(eventOperation))
                {
                    Get(s_Persistent, operation).Remove(address);
                }
            }
        }

        /// <summary>
        /// Returns the callback channels subscribed to an operation.
        /// </summary>
        internal static T[] GetTransientList(string eventOperation)
        {
            lock (s_Lock)
            {
                return Get(s_Transient, eventOperation).ToArray();
            }
        }

        /// <summary>
        /// Returns the addresses subscribed to an operation.
        /// </summary>
        internal static string[] GetPersistentList(string eventOperation)
        {
            lock (s_Lock)
            {
                return Get(s_Persistent, eventOperation).ToArray();
            }
        }

        /// <summary>
        /// Drops a callback channel from every operation (used once its session has gone).
        /// </summary>
        internal static void RemoveTransient(T callback)
        {
            lock (s_Lock)
            {
                foreach (List<T> list in s_Transient.Values)
                {
                    list.Remove(callback);
                }
            }
        }

        /// <summary>
        /// Returns the operation itself, or every method of the contract for a null or empty name.
        /// </summary>
        private static IEnumerable<string> Operations(string eventOperation)
        {
            if (!string.IsNullOrEmpty(eventOperation))
            {
                return new string[] { eventOperation };
            }
            List<string> names = new List<string>();
            foreach (MethodInfo method in typeof(T).GetMethods())
            {
                names.Add(method.Name);
            }
            return names;
        }

        private static List<TItem> Get<TItem>(Dictionary<string, List<TItem>> store, string operation)
        {
            List<TItem> list;
            if (!store.TryGetValue(operation, out list))
            {
                list = new List<TItem>();
                store.Add(operation, list);
            }
            return list;
        }
    }
}
