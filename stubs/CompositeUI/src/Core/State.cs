// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Named values kept by a WorkItem; setting one raises <see cref="StateChanged"/>.</summary>
    public class State
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        /// <summary>The value under the key, or null; setting it raises <see cref="StateChanged"/>.</summary>
        public object this[string key]
        {
            get
            {
                lock (m_Values)
                {
                    object value;
                    return m_Values.TryGetValue(key, out value) ? value : null;
                }
            }
            set
            {
                object old;
                lock (m_Values)
                {
                    m_Values.TryGetValue(key, out old);
                    m_Values[key] = value;
                }
                EventHandler<StateChangedEventArgs> handler = StateChanged;
                if (handler != null)
                    handler(this, new StateChangedEventArgs(key, value, old));
            }
        }

        /// <summary>Raised after a value is set.</summary>
        public event EventHandler<StateChangedEventArgs> StateChanged;
    }

    /// <summary>The key and the new and old values of a state change.</summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public StateChangedEventArgs(string key, object newValue, object oldValue)
        {
            Key = key;
            NewValue = newValue;
            OldValue = oldValue;
        }

        /// <summary>The key that changed.</summary>
        public string Key { get; private set; }

        /// <summary>The value set.</summary>
        public object NewValue { get; private set; }

        /// <summary>The value before.</summary>
        public object OldValue { get; private set; }
    }
}
