using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Collections
{
    /// <summary>
    /// A serializable list of strings.
    /// </summary>
    [Serializable]
    public class StringList : List<string>
    {
        /// <summary>An empty list.</summary>
        public StringList()
        {
        }

        /// <summary>A list holding <paramref name="items"/>.</summary>
        public StringList(IEnumerable<string> items) : base(items)
        {
        }
    }
}
