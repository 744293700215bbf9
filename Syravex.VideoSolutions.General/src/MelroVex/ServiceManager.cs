using System;
using System.Reflection;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// ServiceManager is a singleton for accessing the Service Manager.
    /// </summary>
    /// <remarks>
    /// ServiceManager is a singleton for accessing the service Manager.
    /// </remarks>
    public sealed class ServiceManager
    {
        /// <summary>
        /// Static method that returns the singleton
        /// </summary>
        public static IServiceManager Instance
        {
            // this method retrieves the service manager
            get
            {
                // test to see if we made an instance
                if (m_manager == null)
                {
                    // this has to be a global lock, or at least...we
                    // have to create this type before either of these
                    // methods gets a chance to run. Otherwise it could
                    // be constructed multiple times. If though we make the
                    // ServiceController run from the SystemAppDomain, all ok
                    lock (m_locker)
                    {
                        // if we don't actually have an instance
                        if (m_manager == null)
                        {
                            // get the service controller type
                            Type svcType =
                                Type.GetType("Syravex.MelroVex.Services.Common.ServiceManager, Syravex.MelroVex.Services.Common");

                            // get access to the instance field
                            FieldInfo fi = svcType.GetField("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField);

                            // get the manager
                            m_manager = (IServiceManager) (fi.GetValue(null));
                        }
                    }           // lock
                }           // instance is null

                // return the instance
                return m_manager;
            }           // Instance
        }           // Instance


        /// <summary>
        /// Default Constructor.		
        /// </summary>
        /// <remarks>
        /// We prevent the creation of this class outside of this one
        /// in order to force the singleton (Instance getter) to be used
        /// to access the service controller.  Once we have multiple appdomains
        /// we would also prevent client version in the client appdomain.
        /// </remarks>
        public ServiceManager()
        {
        }           // Constructor

        // this holds our instance
        private static IServiceManager m_manager = null;

        /// <summary>
        /// Guards lazy resolution of the implementation, which lives in a separate assembly and is
        /// found by name so this assembly needs no reference to it.
        /// </summary>
        private static readonly object m_locker = new object();
    }           // ServiceManagerSingleton
}
