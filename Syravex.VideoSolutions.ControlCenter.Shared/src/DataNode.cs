using System;
using System.Collections;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// The ways the children of a node can be sorted.
    /// </summary>
    public enum DataNodeSortType
    {
        /// <summary>By name, ignoring case.</summary>
        Name,
        /// <summary>By ID, as numbers when they read as numbers.</summary>
        ID,
    }

    /// <summary>
    /// One node of the control center's trees (devices, cameras, recorders, adaptors...): what it
    /// stands for (name, ID, GUID, type, status), its place in the tree, and the state of its
    /// pending change. The nodes of a tree share the tree's <see cref="Shared.DataNodeIndex"/>,
    /// which finds them by GUID and ID.
    /// </summary>
    [Serializable]
    public class DataNode : ICloneable
    {
        /// <summary>Raised when the selection of a view moves from <paramref name="oldNode"/> to <paramref name="newNode"/>.</summary>
        public delegate void SelectionChangeEventHandler(DataNode newNode, DataNode oldNode);

        /// <summary>
        /// The node types of the adaptor and output relay trees (values of <see cref="Type"/>).
        /// </summary>
        public static class NodeType
        {
            /// <summary>An appliance (an adaptor's service generator).</summary>
            public const int Appliance = 100;
            /// <summary>An output relay.</summary>
            public const int OutputRelay = 101;
        }

        /// <summary>
        /// The state of the node's pending change.
        /// </summary>
        public enum StateType
        {
            /// <summary>Nothing pending.</summary>
            Undefined,
            /// <summary>Added, not saved yet.</summary>
            ADDED,
            /// <summary>Deleted, not saved yet.</summary>
            DELETED,
            /// <summary>Moved, not saved yet.</summary>
            MOVED,
            /// <summary>Deleted (shown no more).</summary>
            Deleted,
            /// <summary>Disabled.</summary>
            Disabled,
            /// <summary>Exists only in the client's memory.</summary>
            InMemoryOnly,
            /// <summary>Not saved in the database.</summary>
            NotInDatabase,
            /// <summary>To be appended to a list view.</summary>
            AppendToList,
            /// <summary>To be removed from a list view.</summary>
            RemoveFromList,
            /// <summary>To replace its entry in a list view.</summary>
            ReplaceInList,
        }

        /// <summary>
        /// What changed in a node: the values of DataNodeChangedEventArgs.ChangeType.
        /// </summary>
        public static class ChangingType
        {
            /// <summary>Its properties (its state).</summary>
            public const int Modified = 1;
            /// <summary>Its name.</summary>
            public const int Rename = 2;
            /// <summary>It was replaced by another node (its unique ID changed).</summary>
            public const int Replaced = 3;
        }

        /// <summary>
        /// How the Find methods search. Without <see cref="Childs"/> they search every node
        /// below; without <see cref="DataNodeStates"/> they skip deleted nodes.
        /// </summary>
        [Flags]
        public enum FindOptions
        {
            /// <summary>Match the current value.</summary>
            ByValue = 1,
            /// <summary>Match the value the node was given first.</summary>
            ByInitialValue = 2,
            /// <summary>Search the direct children only.</summary>
            Childs = 4,
            /// <summary>Search every node below.</summary>
            Descendants = 8,
            /// <summary>Match nodes whatever their state, deleted ones included.</summary>
            DataNodeStates = 16,
            /// <summary>Do not search below nodes that link to another tree's node.</summary>
            DeviceSpecificOnly = 32,
            /// <summary>Match with case (otherwise case is ignored).</summary>
            EqualOnly = 64,
            /// <summary>Match group nodes only.</summary>
            IsGroup = 128,
        }

        private readonly List<DataNode> m_childs = new List<DataNode>();
        private ArrayList m_elements = new ArrayList();
        private string m_nodeGUID;
        private string m_initialNodeGUID;
        private string m_nodeName;
        private string m_initialNodeName;

        /// <summary>An empty node that can be deleted.</summary>
        public DataNode()
        {
            CanBeDeleted = true;
        }

        /// <summary>
        /// A deep copy of <paramref name="source"/>: its values, and copies of its children. The
        /// copy shares the source's index but is not in it.
        /// </summary>
        public DataNode(DataNode source)
        {
            NodeName = source.NodeName;
            m_initialNodeName = source.m_initialNodeName;
            NodeID = source.NodeID;
            NodeGUID = source.NodeGUID;
            m_initialNodeGUID = source.m_initialNodeGUID;
            NodeAlias = source.NodeAlias;
            NodeLink = source.NodeLink;
            NodeIPAddress = source.NodeIPAddress;
            Type = source.Type;
            Status = source.Status;
            Tag = source.Tag;
            MetaData = source.MetaData;
            ImageIndex = source.ImageIndex == null ? null : (int[])source.ImageIndex.Clone();
            VideoIndex = source.VideoIndex;
            IsGroup = source.IsGroup;
            IsPTZ = source.IsPTZ;
            Expanded = source.Expanded;
            Dirty = source.Dirty;
            InitialNode = source.InitialNode;
            CanBeDeleted = source.CanBeDeleted;
            DataNodeState = source.DataNodeState;
            PriorityFilter = source.PriorityFilter;
            ProductType = source.ProductType;
            FirmwareVersion = source.FirmwareVersion;
            RecommendedFirmwareVersion = source.RecommendedFirmwareVersion;
            IsFirmwareUpdatable = source.IsFirmwareUpdatable;
            TamperedState = source.TamperedState;
            m_elements.AddRange(source.m_elements);
            foreach (DataNode child in source.m_childs)
            {
                DataNode copy = new DataNode(child);
                copy.Parent = this;
                m_childs.Add(copy);
            }
            DataNodeIndex = source.DataNodeIndex;
        }

        /// <summary>The node's name as shown.</summary>
        public string NodeName
        {
            get { return m_nodeName; }
            set
            {
                if (m_initialNodeName == null)
                {
                    m_initialNodeName = value;
                }
                m_nodeName = value;
            }
        }

        /// <summary>The ID of what the node stands for (a database key, a service ID...).</summary>
        public string NodeID { get; set; }

        /// <summary>The GUID of what the node stands for (a service or device unique ID).</summary>
        public string NodeGUID
        {
            get { return m_nodeGUID; }
            set
            {
                if (m_initialNodeGUID == null)
                {
                    m_initialNodeGUID = value;
                }
                m_nodeGUID = value;
            }
        }

        /// <summary>A second name (a host name, an address...).</summary>
        public string NodeAlias { get; set; }

        /// <summary>The GUID of the node of another tree this node stands for, if any.</summary>
        public string NodeLink { get; set; }

        /// <summary>The IP address of the device the node stands for.</summary>
        public string NodeIPAddress { get; set; }

        /// <summary>The node's type (a DeviceType, TYPES or NodeType value).</summary>
        public int Type { get; set; }

        /// <summary>The status of what the node stands for (online, offline...).</summary>
        public int Status { get; set; }

        /// <summary>An object the owner of the tree attaches.</summary>
        public object Tag { get; set; }

        /// <summary>The device data the node was built from.</summary>
        public object MetaData { get; set; }

        /// <summary>The images shown for the node.</summary>
        public int[] ImageIndex { get; set; }

        /// <summary>The index of the device's video input or output the node stands for.</summary>
        public int VideoIndex { get; set; }

        /// <summary>True for a group (folder) node.</summary>
        public bool IsGroup { get; set; }

        /// <summary>True for a PTZ camera.</summary>
        public bool IsPTZ { get; set; }

        /// <summary>True when the node is shown expanded.</summary>
        public bool Expanded { get; set; }

        /// <summary>True when the node changed since it was saved.</summary>
        public bool Dirty { get; set; }

        /// <summary>True for a node the tree was built with (not added by the user).</summary>
        public bool InitialNode { get; set; }

        /// <summary>False for a node the user may not delete.</summary>
        public bool CanBeDeleted { get; set; }

        /// <summary>The state of the node's pending change.</summary>
        public StateType DataNodeState { get; set; }

        /// <summary>The text the node is ordered by in lists.</summary>
        public string PriorityFilter { get; set; }

        /// <summary>The device's model.</summary>
        public string ProductType { get; set; }

        /// <summary>The device's firmware version.</summary>
        public string FirmwareVersion { get; set; }

        /// <summary>The firmware version recommended for the device.</summary>
        public string RecommendedFirmwareVersion { get; set; }

        /// <summary>True when the device's firmware can be updated.</summary>
        public bool IsFirmwareUpdatable { get; set; }

        /// <summary>The camera's tampering state, as the site reports it.</summary>
        public string TamperedState { get; set; }

        /// <summary>The index the node's tree finds its nodes by; null for a node of no tree.</summary>
        public DataNodeIndex DataNodeIndex { get; set; }

        /// <summary>The node above, or null for a root.</summary>
        public DataNode Parent { get; set; }

        /// <summary>The children, in order, as an array.</summary>
        public DataNode[] Childs
        {
            get { return m_childs.ToArray(); }
            set
            {
                m_childs.Clear();
                m_childs.AddRange(value);
                foreach (DataNode child in value)
                {
                    child.Parent = this;
                }
            }
        }

        /// <summary>The number of children.</summary>
        public int Count
        {
            get { return m_childs.Count; }
        }

        /// <summary>The nodes of other trees this node is linked with.</summary>
        public ArrayList Elements
        {
            get { return m_elements; }
            set { m_elements = value ?? new ArrayList(); }
        }

        /// <summary>Links <paramref name="element"/> with this node.</summary>
        public void AddElement(DataNode element)
        {
            if (element != null && !m_elements.Contains(element))
            {
                m_elements.Add(element);
            }
        }

        /// <summary>Unlinks <paramref name="element"/> from this node.</summary>
        public void RemoveElement(DataNode element)
        {
            m_elements.Remove(element);
        }

        /// <summary>
        /// Adds <paramref name="child"/> (and the nodes below it) at the end of the children and
        /// into this node's index.
        /// </summary>
        public void AddChild(DataNode child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }
            if (child.Parent != null && child.Parent != this)
            {
                child.Parent.m_childs.Remove(child);
            }
            if (!m_childs.Contains(child))
            {
                m_childs.Add(child);
            }
            child.Parent = this;
            if (DataNodeIndex != null)
            {
                child.SetIndex(DataNodeIndex);
            }
        }

        /// <summary>
        /// Removes <paramref name="child"/> (and the nodes below it) from the children and from
        /// the index; false when it is no child of this node.
        /// </summary>
        public bool RemoveChild(DataNode child)
        {
            if (child == null || !m_childs.Remove(child))
            {
                return false;
            }
            child.Parent = null;
            child.RemoveFromIndex();
            return true;
        }

        /// <summary>Removes every child.</summary>
        public void Clear()
        {
            foreach (DataNode child in m_childs.ToArray())
            {
                RemoveChild(child);
            }
        }

        private void SetIndex(DataNodeIndex index)
        {
            DataNodeIndex = index;
            index.AddDataNodeToIndex(this);
            foreach (DataNode child in m_childs)
            {
                child.SetIndex(index);
            }
        }

        private void RemoveFromIndex()
        {
            if (DataNodeIndex != null)
            {
                DataNodeIndex.RemoveDataNodeFromIndex(this);
            }
            foreach (DataNode child in m_childs)
            {
                child.RemoveFromIndex();
            }
        }

        /// <summary>The first node found whose GUID is <paramref name="guid"/>, or null.</summary>
        public DataNode FindNodeByGUID(string guid, FindOptions options)
        {
            return Find(options, n => Matches(n.m_nodeGUID, n.m_initialNodeGUID, guid, options));
        }

        /// <summary>The first node found whose name is <paramref name="name"/>, or null.</summary>
        public DataNode FindNodeByName(string name, FindOptions options)
        {
            return Find(options, n => Matches(n.m_nodeName, n.m_initialNodeName, name, options));
        }

        private static bool Matches(string value, string initialValue, string wanted, FindOptions options)
        {
            StringComparison comparison = (options & FindOptions.EqualOnly) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            bool byInitial = (options & FindOptions.ByInitialValue) != 0;
            bool byValue = (options & FindOptions.ByValue) != 0 || !byInitial;
            return (byValue && string.Equals(value, wanted, comparison)) || (byInitial && string.Equals(initialValue, wanted, comparison));
        }

        private DataNode Find(FindOptions options, Predicate<DataNode> match)
        {
            foreach (DataNode child in m_childs)
            {
                bool stateOk = (options & FindOptions.DataNodeStates) != 0 || child.DataNodeState != StateType.Deleted;
                bool groupOk = (options & FindOptions.IsGroup) == 0 || child.IsGroup;
                if (stateOk && groupOk && match(child))
                {
                    return child;
                }
                bool below = (options & FindOptions.Childs) == 0
                    && ((options & FindOptions.DeviceSpecificOnly) == 0 || string.IsNullOrEmpty(child.NodeLink));
                if (below)
                {
                    DataNode found = child.Find(options, match);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>The child whose GUID is <paramref name="guid"/>, or null.</summary>
        public DataNode GetChildByGUID(string guid)
        {
            return m_childs.Find(c => c.NodeGUID == guid);
        }

        /// <summary>The child whose ID is <paramref name="id"/>, or null.</summary>
        public DataNode GetChildByID(string id)
        {
            return GetChildByID(id, false);
        }

        /// <summary>
        /// The child whose ID is <paramref name="id"/>, or with <paramref name="recursive"/> the
        /// first such node below; null when there is none.
        /// </summary>
        public DataNode GetChildByID(string id, bool recursive)
        {
            foreach (DataNode child in m_childs)
            {
                if (child.NodeID == id)
                {
                    return child;
                }
            }
            if (recursive)
            {
                foreach (DataNode child in m_childs)
                {
                    DataNode found = child.GetChildByID(id, true);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The child named <paramref name="name"/> (case ignored when <paramref name="ignoreCase"/>), or null.
        /// </summary>
        public DataNode GetChildByName(string name, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return m_childs.Find(c => string.Equals(c.NodeName, name, comparison));
        }

        /// <summary>
        /// Sorts the children (and the children of every node below) by name or ID, ascending or
        /// descending.
        /// </summary>
        public void Sort(DataNodeSortType sortType, bool ascending)
        {
            Comparison<DataNode> compare;
            if (sortType == DataNodeSortType.Name)
            {
                compare = (a, b) => string.Compare(a.NodeName, b.NodeName, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                compare = (a, b) =>
                {
                    long x, y;
                    if (long.TryParse(a.NodeID, out x) && long.TryParse(b.NodeID, out y))
                    {
                        return x.CompareTo(y);
                    }
                    return string.CompareOrdinal(a.NodeID, b.NodeID);
                };
            }
            m_childs.Sort(ascending ? compare : (a, b) => compare(b, a));
            foreach (DataNode child in m_childs)
            {
                child.Sort(sortType, ascending);
            }
        }

        /// <summary>A deep copy of the node (see the copy constructor).</summary>
        public object Clone()
        {
            return new DataNode(this);
        }

        /// <summary>The node's name.</summary>
        public override string ToString()
        {
            return NodeName ?? string.Empty;
        }

        /// <summary>
        /// The node's name, or with <paramref name="children"/> the name followed by its
        /// children's names, for logs.
        /// </summary>
        public string ToString(bool children)
        {
            string text = string.Format("{0} (ID={1}, GUID={2}, Type={3})", NodeName, NodeID, NodeGUID, Type);
            if (children && m_childs.Count > 0)
            {
                text += ": " + string.Join(", ", m_childs.ConvertAll(c => c.NodeName).ToArray());
            }
            return text;
        }
    }
}
