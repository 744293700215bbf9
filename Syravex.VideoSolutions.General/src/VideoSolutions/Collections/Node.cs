using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Collections
{
    /// <summary>
    /// A tree node holding one value and its child nodes (a privilege tree, a tree of security
    /// components...).
    /// </summary>
    [Serializable]
    public class Node<T>
    {
        private readonly List<Node<T>> m_children = new List<Node<T>>();

        /// <summary>A node holding <paramref name="data"/>, without children.</summary>
        public Node(T data)
        {
            Data = data;
        }

        /// <summary>The value the node holds.</summary>
        public T Data { get; set; }

        /// <summary>The child nodes, in order.</summary>
        public List<Node<T>> Children
        {
            get { return m_children; }
        }

        /// <summary>The number of nodes of the tree this node is the root of, this one included.</summary>
        public int Count
        {
            get
            {
                int count = 1;
                foreach (Node<T> child in m_children)
                {
                    count += child.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// The values of this node and of every node below it, depth first: a node comes before
        /// its children, and children in their order.
        /// </summary>
        public IEnumerator<T> GetDepthFirstEnumerator()
        {
            yield return Data;
            foreach (Node<T> child in m_children)
            {
                IEnumerator<T> below = child.GetDepthFirstEnumerator();
                while (below.MoveNext())
                {
                    yield return below.Current;
                }
            }
        }
    }
}
