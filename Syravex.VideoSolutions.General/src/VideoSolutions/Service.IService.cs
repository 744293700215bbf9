using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// The <see cref="IService"/> side of a service: its registration, its in-service flag, its
    /// saved state and its properties, for the services that publish themselves as an IService.
    /// </summary>
    public abstract partial class Service
    {
        private readonly PropertyBag m_properties = new PropertyBag();
        private bool m_online = true;

        /// <summary>The service's registration, to read.</summary>
        public IReadOnlyProfile ReadOnlyProfile
        {
            get { return Profile; }
        }

        /// <summary>True while the service is in service (the default).</summary>
        public bool Online
        {
            get { return m_online; }
            set { m_online = value; }
        }

        /// <summary>The service's saved state; services that keep none override it.</summary>
        public virtual object State { get; set; }

        /// <summary>The values of the named properties that the service has (all of them for null).</summary>
        public virtual PropertyBag GetProperties(StringList propertyNames)
        {
            PropertyBag bag = new PropertyBag();
            lock (m_properties)
            {
                if (propertyNames == null)
                {
                    foreach (System.Collections.DictionaryEntry property in m_properties)
                        bag[property.Key] = property.Value;
                }
                else
                {
                    foreach (string name in propertyNames)
                        if (m_properties.ContainsKey(name)) bag[name] = m_properties[name];
                }
            }
            return bag;
        }

        /// <summary>Sets the given properties; a service refuses none (<paramref name="errorList"/> stays empty).</summary>
        public virtual bool SetProperties(PropertyBag properties, out StringList errorList)
        {
            errorList = new StringList();
            if (properties == null) return true;
            lock (m_properties)
            {
                foreach (System.Collections.DictionaryEntry property in properties)
                    m_properties[property.Key] = property.Value;
            }
            return true;
        }
    }
}
