namespace Syravex.Vms.Monitoring.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// What happened to an entry of a watched dictionary.
    /// </summary>
    public enum eOperation
    {
        /// <summary>The entry was added.</summary>
        Added,
        /// <summary>The entry's value changed.</summary>
        Modified,
        /// <summary>The entry was removed.</summary>
        Removed,
    }

    /// <summary>
    /// One changed entry of a watched dictionary.
    /// </summary>
    public class DictionaryContentChangedItem<TKey, TValue>
    {
        /// <summary>
        /// The change of the entry <paramref name="key"/>.
        /// </summary>
        public DictionaryContentChangedItem(TKey key, TValue value, eOperation operation)
        {
            Key = key;
            Value = value;
            Operation = operation;
        }

        /// <summary>Gets the entry's key.</summary>
        public TKey Key { get; private set; }

        /// <summary>Gets the entry's value (the last one, for a removed entry).</summary>
        public TValue Value { get; private set; }

        /// <summary>Gets what happened to the entry.</summary>
        public eOperation Operation { get; private set; }
    }

    /// <summary>
    /// The entries of a watched dictionary that changed together.
    /// </summary>
    public class DictionaryContentChangedArgs<TKey, TValue>
    {
        private readonly List<DictionaryContentChangedItem<TKey, TValue>> m_items;

        /// <summary>
        /// The changes <paramref name="items"/>.
        /// </summary>
        public DictionaryContentChangedArgs(IEnumerable<DictionaryContentChangedItem<TKey, TValue>> items)
        {
            m_items = new List<DictionaryContentChangedItem<TKey, TValue>>(items);
        }

        /// <summary>Gets the changed entries.</summary>
        public IEnumerable<DictionaryContentChangedItem<TKey, TValue>> Items
        {
            get { return m_items; }
        }
    }

    /// <summary>
    /// Handles the changes of a watched dictionary.
    /// </summary>
    public delegate void DictionaryContentChangedHandler<TKey, TValue>(DictionaryContentChangedArgs<TKey, TValue> contentChanged);
}
