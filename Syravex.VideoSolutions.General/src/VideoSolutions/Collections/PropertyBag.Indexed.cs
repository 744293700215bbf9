using System;
using System.Collections;

namespace Syravex.VideoSolutions.Collections
{
    public partial class PropertyBag
    {
        /// <summary>The values of a name that holds several (the repeated entries of a bag).</summary>
        [Serializable]
        public class ValueList : ArrayList
        {
        }

        /// <summary>
        /// The value number <paramref name="index"/> of a name: of a name holding a
        /// <see cref="ValueList"/>, its entry; of a name holding one value, that value for index 0;
        /// null past the last.
        /// </summary>
        public object this[object key, int index]
        {
            get
            {
                object value = this[key];
                ValueList values = value as ValueList;
                if (values != null)
                {
                    return index >= 0 && index < values.Count ? values[index] : null;
                }
                return index == 0 ? value : null;
            }
        }

        /// <summary>Removes the value number <paramref name="index"/> of a name (see the indexer); marks the name changed.</summary>
        public void Remove(object key, int index)
        {
            ValueList values = this[key] as ValueList;
            if (values == null)
            {
                if (index == 0)
                {
                    Remove(key);
                }
            }
            else if (index >= 0 && index < values.Count)
            {
                values.RemoveAt(index);
                if (values.Count == 0)
                {
                    Remove(key);
                }
                else
                {
                    Dirty[key] = true;
                }
            }
        }
    }
}
