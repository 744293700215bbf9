using System.Collections.Generic;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// The nodes of one tree, found by GUID (a device may stand in several places of a tree)
    /// and, for group nodes, by ID. A tree's nodes are added when they join the tree and removed
    /// when they leave it.
    /// </summary>
    public class DataNodeIndex
    {
        private readonly Dictionary<string, List<DataNode>> m_byGuid = new Dictionary<string, List<DataNode>>();
        private readonly Dictionary<string, List<DataNode>> m_groupsById = new Dictionary<string, List<DataNode>>();
        private readonly object m_lock = new object();

        /// <summary>Adds the node under its GUID and, for a group, under its ID.</summary>
        public void AddDataNodeToIndex(DataNode node)
        {
            lock (m_lock)
            {
                Add(m_byGuid, node.NodeGUID, node);
                if (node.IsGroup)
                {
                    Add(m_groupsById, node.NodeID, node);
                }
            }
        }

        /// <summary>Removes the node from under its GUID and ID.</summary>
        public void RemoveDataNodeFromIndex(DataNode node)
        {
            lock (m_lock)
            {
                Remove(m_byGuid, node.NodeGUID, node);
                Remove(m_groupsById, node.NodeID, node);
            }
        }

        /// <summary>Empties the index.</summary>
        public void Clear()
        {
            lock (m_lock)
            {
                m_byGuid.Clear();
                m_groupsById.Clear();
            }
        }

        /// <summary>The nodes whose GUID is <paramref name="guid"/>; null when there is none.</summary>
        public DataNode[] GetDataNodesByGuid(string guid)
        {
            return Get(m_byGuid, guid);
        }

        /// <summary>The group nodes whose ID is <paramref name="id"/>; null when there is none.</summary>
        public DataNode[] GetDataNodeGroupsByID(string id)
        {
            return Get(m_groupsById, id);
        }

        private DataNode[] Get(Dictionary<string, List<DataNode>> map, string key)
        {
            lock (m_lock)
            {
                List<DataNode> nodes;
                if (key == null || !map.TryGetValue(key, out nodes) || nodes.Count == 0)
                {
                    return null;
                }
                return nodes.ToArray();
            }
        }

        private static void Add(Dictionary<string, List<DataNode>> map, string key, DataNode node)
        {
            if (key == null)
            {
                return;
            }
            List<DataNode> nodes;
            if (!map.TryGetValue(key, out nodes))
            {
                map[key] = nodes = new List<DataNode>();
            }
            if (!nodes.Contains(node))
            {
                nodes.Add(node);
            }
        }

        private static void Remove(Dictionary<string, List<DataNode>> map, string key, DataNode node)
        {
            List<DataNode> nodes;
            if (key != null && map.TryGetValue(key, out nodes))
            {
                nodes.Remove(node);
                if (nodes.Count == 0)
                {
                    map.Remove(key);
                }
            }
        }
    }
}
