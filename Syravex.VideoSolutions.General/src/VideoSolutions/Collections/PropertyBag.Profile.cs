using System;
using System.Collections;
using Syravex.VideoSolutions.Property;

namespace Syravex.VideoSolutions.Collections
{
    public partial class PropertyBag
    {
        private Profile m_profile;
        private Hashtable m_propertyDefs;

        /// <summary>The profile of the service the bag belongs to, if any.</summary>
        public Profile Profile
        {
            get { return m_profile; }
            set { m_profile = value; }
        }

        /// <summary>Associates a definition with the property of its name.</summary>
        public void SetPropertyDef(PropertyDef propertyDef)
        {
            if (propertyDef == null) throw new ArgumentNullException("propertyDef");
            if (m_propertyDefs == null) m_propertyDefs = new Hashtable();
            m_propertyDefs[propertyDef.Name] = propertyDef;
        }

        /// <summary>Adds the property with the definition of how it is shown (see <see cref="PropertyDef"/>).</summary>
        public void Add(string key, object value, string displayName, string description, bool readOnly,
            string defaultValue, bool browsable, string category)
        {
            Add(key, value);
            Type type = value != null ? value.GetType() : typeof(object);
            SetPropertyDef(new PropertyDef(type.FullName, key, displayName, type, description, readOnly, defaultValue, browsable, category));
        }

        /// <summary>The definition associated with that property, or null.</summary>
        public PropertyDef GetPropertyDef(string name)
        {
            return m_propertyDefs == null || name == null ? null : (PropertyDef)m_propertyDefs[name];
        }

        /// <summary>Drops every associated definition.</summary>
        protected void ClearAssociatePropertyDef()
        {
            m_propertyDefs = null;
        }
    }
}
