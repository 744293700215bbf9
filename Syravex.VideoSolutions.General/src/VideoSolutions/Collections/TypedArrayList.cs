using System;
using System.Collections;

namespace Syravex.VideoSolutions.Collections
{
    /// <summary>
    /// A list that holds only items of one type (or types derived from it); adding any other item
    /// throws <see cref="ArgumentException"/>.
    /// </summary>
    [Serializable]
    public class TypedArrayList : ArrayList
    {
        private readonly Type m_itemType;

        /// <summary>An empty list of items of the given type.</summary>
        public TypedArrayList(Type itemType)
        {
            if (itemType == null) throw new ArgumentNullException("itemType");
            m_itemType = itemType;
        }

        /// <summary>The type of the items.</summary>
        public Type ItemType
        {
            get { return m_itemType; }
        }

        /// <summary>Adds an item of the list's type.</summary>
        public override int Add(object value)
        {
            Check(value);
            return base.Add(value);
        }

        /// <summary>Inserts an item of the list's type.</summary>
        public override void Insert(int index, object value)
        {
            Check(value);
            base.Insert(index, value);
        }

        /// <summary>The item at that index; a new one must be of the list's type.</summary>
        public override object this[int index]
        {
            get { return base[index]; }
            set { Check(value); base[index] = value; }
        }

        private void Check(object value)
        {
            if (value != null && !m_itemType.IsInstanceOfType(value))
                throw new ArgumentException(string.Format("A {0} is expected, not a {1}.", m_itemType.Name, value.GetType().Name), "value");
        }
    }
}
