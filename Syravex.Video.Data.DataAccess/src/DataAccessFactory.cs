using System;
using System.Collections.Generic;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.Video.Data
{
    /// <summary>
    /// Creates the data access class behind one of the data access interfaces for a site.
    /// </summary>
    public static class DataAccessFactory
    {
        private static readonly Dictionary<Type, Type> s_implementations = new Dictionary<Type, Type>();

        /// <summary>
        /// The data access class of this assembly that implements <typeparamref name="T"/>,
        /// working on the site's database under the services' own identity (the database setting
        /// of this machine, which serves the site this process belongs to).
        /// </summary>
        /// <exception cref="ArgumentNullException">No site is given.</exception>
        /// <exception cref="NotSupportedException">No data access class implements <typeparamref name="T"/>.</exception>
        public static T CreateInstance<T>(Site site) where T : class
        {
            if (site == null)
                throw new ArgumentNullException("site");

            Type implementation;
            lock (s_implementations)
            {
                if (!s_implementations.TryGetValue(typeof(T), out implementation))
                {
                    foreach (Type type in typeof(DataAccessFactory).Assembly.GetTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type))
                        {
                            implementation = type;
                            break;
                        }
                    }
                    if (implementation == null)
                        throw new NotSupportedException("No data access class implements " + typeof(T).FullName + ".");
                    s_implementations[typeof(T)] = implementation;
                }
            }
            return (T)Activator.CreateInstance(implementation, Security.GetAuthenticationToken());
        }
    }
}
