using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Domain
{
    /// <summary>
    /// A node of a tree: a value and the nodes under it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "SimpleNodeOf{0}")]
    public class SimpleNode<T>
    {
        /// <summary>A node holding <paramref name="value"/>, with no children.</summary>
        public SimpleNode(T value)
        {
            Value = value;
            Children = new List<SimpleNode<T>>();
        }

        /// <summary>The node's value.</summary>
        [DataMember]
        public T Value { get; set; }

        /// <summary>The nodes under this one.</summary>
        [DataMember]
        public List<SimpleNode<T>> Children { get; set; }
    }
}
