using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IPropertyService"/> the shell registers in the root WorkItem: the user's
    /// preferences the modules add under their headers, each found by its key. A changed value is
    /// published on the item's event topic (or its header's) with a <see cref="PropertyItemEventArgs"/>.
    /// </summary>
    public class PropertyService : IPropertyService
    {
        private class Header
        {
            public string Description;
            public string EventName;
        }

        private class Entry
        {
            public string HeaderName;
            public string KeyName;
            public List<string> Values;
            public string Value;
            public string Description;
            public string EventName;
            public bool Enabled = true;
        }

        private readonly WorkItem m_WorkItem;
        private readonly Dictionary<string, Header> m_Headers = new Dictionary<string, Header>();
        private readonly Dictionary<string, Entry> m_Items = new Dictionary<string, Entry>();

        /// <summary>
        /// The preferences of the application whose root WorkItem is <paramref name="workItem"/>
        /// (its event topics carry the changes).
        /// </summary>
        public PropertyService(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        /// <summary>
        /// Adds the item <paramref name="key"/> under <paramref name="headerName"/>, choosing from
        /// <paramref name="values"/> (read-only when null), set to <paramref name="selectedValue"/>.
        /// </summary>
        public void AddItem(string headerName, string keyName, string key, List<string> values, string selectedValue, string description, string eventName)
        {
            Entry item = new Entry();
            item.HeaderName = headerName;
            item.KeyName = keyName;
            item.Values = values;
            item.Value = selectedValue;
            item.Description = description;
            item.EventName = eventName;
            m_Items[key] = item;
        }

        /// <summary>Adds the header <paramref name="key"/>, whose items' changes go to <paramref name="eventName"/>.</summary>
        public void AddHeaderItem(string key, string description, string eventName)
        {
            Header header = new Header();
            header.Description = description;
            header.EventName = eventName;
            m_Headers[key] = header;
        }

        /// <summary>Enables or disables the item <paramref name="itemName"/>.</summary>
        public void ChangeItemState(string itemName, bool enabled)
        {
            Entry item;
            if (m_Items.TryGetValue(itemName, out item))
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>True when the item <paramref name="itemName"/> is enabled.</summary>
        public bool GetItemState(string itemName)
        {
            Entry item;
            return m_Items.TryGetValue(itemName, out item) && item.Enabled;
        }

        /// <summary>Sets the item <paramref name="key"/> to <paramref name="value"/> and publishes the change.</summary>
        public void ChangeValue(string key, string value)
        {
            this[key] = value;
        }

        /// <summary>
        /// The value of the item <paramref name="key"/> (null when there is none); setting a new
        /// value publishes the change.
        /// </summary>
        public string this[string key]
        {
            get
            {
                Entry item;
                return m_Items.TryGetValue(key, out item) ? item.Value : null;
            }
            set
            {
                Entry item;
                if (!m_Items.TryGetValue(key, out item) || item.Value == value)
                {
                    return;
                }
                item.Value = value;
                string eventName = item.EventName;
                Header header;
                if (string.IsNullOrEmpty(eventName) && item.HeaderName != null && m_Headers.TryGetValue(item.HeaderName, out header))
                {
                    eventName = header.EventName;
                }
                if (!string.IsNullOrEmpty(eventName))
                {
                    m_WorkItem.EventTopics[eventName].Fire(this, new PropertyItemEventArgs(key, value, item.HeaderName, item.Values != null), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
            }
        }

        /// <summary>True when the header <paramref name="key"/> was added.</summary>
        public bool IsHeaderExist(string key)
        {
            return key != null && m_Headers.ContainsKey(key);
        }

        /// <summary>True when the item <paramref name="key"/> was added.</summary>
        public bool Contains(string key)
        {
            return key != null && m_Items.ContainsKey(key);
        }
    }
}
