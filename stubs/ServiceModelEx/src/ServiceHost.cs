// Stand-in for ServiceModelEx's ServiceHost<T>, written from 014's Module, which hosts the
// module's own singleton service objects and opens and closes them. It is WCF's own ServiceHost
// typed to the service class; endpoints come from the application's configuration as usual.
using System;
using System.ServiceModel;

namespace ServiceModelEx
{
    /// <summary>
    /// A WCF service host typed to its service class.
    /// </summary>
    /// <typeparam name="T">The service class.</typeparam>
    public class ServiceHost<T> : ServiceHost
    {
        /// <summary>
        /// Hosts an existing instance of the service, which serves every call (the service must be
        /// a single-instance service).
        /// </summary>
        /// <param name="singletonInstance">The instance that serves the calls.</param>
        public ServiceHost(T singletonInstance)
            : base(singletonInstance)
        {
        }
    }
}
