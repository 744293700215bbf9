// Stand-in for the Composite UI Application Block, written from the callers in the parts.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Utility
{
    /// <summary>Argument checks.</summary>
    public static class Guard
    {
        /// <summary>Throws <see cref="ArgumentNullException"/> when the argument is null.</summary>
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
        }
    }

    /// <summary>A read-only view of a dictionary.</summary>
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        /// <summary>Wraps the dictionary.</summary>
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }
    }

    /// <summary>Event arguments carrying one value.</summary>
    public class DataEventArgs<TData> : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public DataEventArgs(TData data)
        {
            Data = data;
        }

        /// <summary>The value.</summary>
        public TData Data { get; private set; }
    }
}
