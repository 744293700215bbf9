using System;
using System.Collections;

namespace Syravex.VideoSolutions.Collections
{
    /// <summary>
    /// A serializable ordered list of objects (profiles, notifications) as the services hand them
    /// over: read in order, by position, and counted.
    /// </summary>
    [Serializable]
    public class LinkedList : ArrayList
    {
        /// <summary>An empty list.</summary>
        public LinkedList()
        {
        }

        /// <summary>A list holding the items of <paramref name="items"/>, in order.</summary>
        public LinkedList(ICollection items) : base(items)
        {
        }
    }
}
