// Stand-in for the Syncfusion Tools TreeViewAdv, written from the callers: the multi-column tree stand-in
// without columns, with the Tools namespace's own node, collection, selection, style and event types.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mc = Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>How nodes may be selected.</summary>
    public enum TreeSelectionMode
    {
        Single = 0,
        MultiSelectAll = 1,
        MultiSelectSameLevel = 2
    }

    /// <summary>What started a selection change.</summary>
    public enum TreeViewAdvAction
    {
        Unknown = 0,
        ByMouse = 1,
        ByKeyboard = 2
    }

    /// <summary>How the children of a node are sorted.</summary>
    public enum TreeNodeAdvSortType
    {
        Text = 0,
        Tag = 1,
        Custom = 2,
        /// <summary>No sort key of its own: the children sort in plain text order.</summary>
        None = 3,
        /// <summary>The standard order: by text.</summary>
        Standard = 4
    }

    /// <summary>A node of a TreeViewAdv.</summary>
    public class TreeNodeAdv : Mc.TreeNodeAdv
    {
        /// <summary>An empty node.</summary>
        public TreeNodeAdv() { }
        /// <summary>A node with text.</summary>
        public TreeNodeAdv(string text) : base(text) { }

        /// <summary>Makes a Tools collection for the children.</summary>
        protected override Mc.TreeNodeAdvCollection CreateNodeCollection() { return new TreeNodeAdvCollection(this); }

        /// <summary>Child nodes.</summary>
        public new TreeNodeAdvCollection Nodes { get { return (TreeNodeAdvCollection)base.Nodes; } }
        /// <summary>Parent node (the tree's Root for top-level nodes).</summary>
        public new TreeNodeAdv Parent { get { return base.Parent as TreeNodeAdv; } }
        private TreeNodeAdvSortType m_SortType;
        /// <summary>How the children are sorted (None and Standard sort them as Text does).</summary>
        public new TreeNodeAdvSortType SortType
        {
            get { return m_SortType; }
            set { m_SortType = value; base.SortType = value == TreeNodeAdvSortType.None || value == TreeNodeAdvSortType.Standard ? Mc.TreeNodeAdvSortType.Text : (Mc.TreeNodeAdvSortType)(int)value; }
        }
    }

    /// <summary>The children of a node.</summary>
    public class TreeNodeAdvCollection : Mc.TreeNodeAdvCollection
    {
        /// <summary>Children of the given node.</summary>
        public TreeNodeAdvCollection(TreeNodeAdv owner) : base(owner) { }
        /// <summary>A plain list of nodes, which stay where they are.</summary>
        public TreeNodeAdvCollection() : base(null) { }
        /// <summary>Child at the index.</summary>
        public new TreeNodeAdv this[int index] { get { return (TreeNodeAdv)base[index]; } }
    }

    /// <summary>The selected nodes of a TreeViewAdv (or of a selection about to be made).</summary>
    public class SelectedNodesCollection : IEnumerable
    {
        private readonly Mc.SelectedNodesCollection m_Inner;

        internal SelectedNodesCollection(Mc.SelectedNodesCollection inner) { m_Inner = inner; }

        /// <summary>Number of selected nodes.</summary>
        public int Count { get { return m_Inner.Count; } }
        /// <summary>Selected node at the index.</summary>
        public TreeNodeAdv this[int index] { get { return (TreeNodeAdv)m_Inner[index]; } }
        /// <summary>True when the node is selected.</summary>
        public bool Contains(TreeNodeAdv node) { return m_Inner.Contains(node); }
        /// <summary>Adds a node to the selection.</summary>
        public void Add(TreeNodeAdv node) { m_Inner.Add(node); }
        /// <summary>Removes a node from the selection.</summary>
        public void Remove(TreeNodeAdv node) { m_Inner.Remove(node); }
        /// <summary>Clears the selection.</summary>
        public void Clear() { m_Inner.Clear(); }
        /// <summary>Adds nodes to the selection.</summary>
        public void AddRange(IEnumerable nodes) { foreach (TreeNodeAdv n in nodes) m_Inner.Add(n); }
        /// <summary>Enumerates the selected nodes.</summary>
        public IEnumerator GetEnumerator() { return m_Inner.GetEnumerator(); }
    }

    /// <summary>The checked nodes of a TreeViewAdv, in tree order.</summary>
    public class CheckedNodesCollection : IEnumerable
    {
        private readonly TreeViewAdv m_Tree;
        private readonly System.Collections.Generic.List<TreeNodeAdv> m_List = new System.Collections.Generic.List<TreeNodeAdv>();

        internal CheckedNodesCollection(TreeViewAdv tree) { m_Tree = tree; Collect(tree.Nodes); }

        private void Collect(TreeNodeAdvCollection nodes)
        {
            foreach (TreeNodeAdv n in nodes) { if (n.CheckState == CheckState.Checked) m_List.Add(n); Collect(n.Nodes); }
        }

        /// <summary>Number of checked nodes.</summary>
        public int Count { get { return m_List.Count; } }
        /// <summary>Checked node at the index.</summary>
        public TreeNodeAdv this[int index] { get { return m_List[index]; } }
        /// <summary>Unchecks every node of the tree.</summary>
        public void Clear() { Uncheck(m_Tree.Nodes); m_List.Clear(); }
        private static void Uncheck(TreeNodeAdvCollection nodes) { foreach (TreeNodeAdv n in nodes) { n.CheckState = CheckState.Unchecked; Uncheck(n.Nodes); } }
        /// <summary>Enumerates the checked nodes.</summary>
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    /// <summary>Node style the designer code fills; the "Standard" one sets the tree's defaults.</summary>
    public class TreeNodeAdvStyleInfo : Mc.TreeNodeAdvStyleInfo { }

    /// <summary>A named style.</summary>
    public class StyleNamePair : Mc.StyleNamePair
    {
        /// <summary>Pairs a name with a style.</summary>
        public StyleNamePair(string name, object style) : base(name, style) { }
    }

    /// <summary>Node event.</summary>
    public class TreeNodeAdvEventArgs : EventArgs
    {
        /// <summary>Arguments for a node.</summary>
        public TreeNodeAdvEventArgs(TreeNodeAdv node) { Node = node; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
    }

    /// <summary>Node event (expand).</summary>
    public class TreeViewAdvNodeEventArgs : TreeNodeAdvEventArgs
    {
        /// <summary>Arguments for a node.</summary>
        public TreeViewAdvNodeEventArgs(TreeNodeAdv node) : base(node) { }
    }

    /// <summary>Before a node's check state changes.</summary>
    public class TreeNodeAdvBeforeCheckEventArgs : CancelEventArgs
    {
        /// <summary>Arguments for a node.</summary>
        public TreeNodeAdvBeforeCheckEventArgs(TreeNodeAdv node, CheckState newState) { Node = node; NewCheckState = newState; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
        /// <summary>The state about to be set.</summary>
        public CheckState NewCheckState { get; private set; }
    }

    /// <summary>Before a label edit starts.</summary>
    public class TreeNodeAdvBeforeEditEventArgs : CancelEventArgs
    {
        /// <summary>Arguments for a node.</summary>
        public TreeNodeAdvBeforeEditEventArgs(TreeNodeAdv node) { Node = node; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
    }

    /// <summary>An edited label about to be applied: Cancel keeps the old text, ContinueEditing keeps the editor open.</summary>
    public class TreeNodeAdvCancelableEditEventArgs : CancelEventArgs
    {
        /// <summary>Arguments for a node and its new label.</summary>
        public TreeNodeAdvCancelableEditEventArgs(TreeNodeAdv node, string label) { Node = node; Label = label; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
        /// <summary>The edited text.</summary>
        public string Label { get; set; }
        /// <summary>Keep the editor open.</summary>
        public bool ContinueEditing { get; set; }
    }

    /// <summary>A selection about to be made.</summary>
    public class TreeViewAdvCancelableSelectionEventArgs : CancelEventArgs
    {
        /// <summary>Arguments for the new selection.</summary>
        public TreeViewAdvCancelableSelectionEventArgs(SelectedNodesCollection nodes, TreeViewAdvAction action) { SelectedNodes = nodes; Action = action; }
        /// <summary>The nodes about to be selected.</summary>
        public SelectedNodesCollection SelectedNodes { get; private set; }
        /// <summary>What started the change.</summary>
        public TreeViewAdvAction Action { get; private set; }
    }

    /// <summary>Handles a node event.</summary>
    public delegate void TreeNodeAdvEventHandler(object sender, TreeNodeAdvEventArgs e);
    /// <summary>Handles an expand.</summary>
    public delegate void TreeViewAdvNodeEventHandler(object sender, TreeViewAdvNodeEventArgs e);
    /// <summary>Handles a check change.</summary>
    public delegate void TreeViewAdvBeforeCheckEventHandler(object sender, TreeNodeAdvBeforeCheckEventArgs e);
    /// <summary>Handles the start of an edit.</summary>
    public delegate void TreeViewAdvBeforeEditEventHandler(object sender, TreeNodeAdvBeforeEditEventArgs e);
    /// <summary>Handles an edited label.</summary>
    public delegate void TreeNodeAdvCancelableEditEventHandler(object sender, TreeNodeAdvCancelableEditEventArgs e);
    /// <summary>Handles a selection about to be made.</summary>
    public delegate void TreeNodeAdvBeforeSelectEventHandler(object sender, TreeViewAdvCancelableSelectionEventArgs e);

    /// <summary>A tree of nodes with check boxes, multi-selection and label editing.</summary>
    public class TreeViewAdv : Mc.MultiColumnTreeView
    {
        /// <summary>An empty tree.</summary>
        public TreeViewAdv() { }

        /// <summary>Makes a Tools root node.</summary>
        protected override Mc.TreeNodeAdv CreateRootNode() { return new TreeNodeAdv("root"); }

        /// <summary>Raised before a node's check state changes.</summary>
        public new event TreeViewAdvBeforeCheckEventHandler BeforeCheck;
        /// <summary>Raised after a node's check state changed.</summary>
        public event TreeNodeAdvEventHandler AfterCheck;
        /// <summary>Raised before the selection changes.</summary>
        public new event TreeNodeAdvBeforeSelectEventHandler BeforeSelect;
        /// <summary>Raised before a label edit starts.</summary>
        public new event TreeViewAdvBeforeEditEventHandler BeforeEdit;
        /// <summary>Raised before an edited label is applied.</summary>
        public event TreeNodeAdvCancelableEditEventHandler NodeEditorValidating;
        /// <summary>Raised after a node expanded.</summary>
        public new event TreeViewAdvNodeEventHandler AfterExpand;

        /// <summary>The hidden root.</summary>
        public new TreeNodeAdv Root { get { return (TreeNodeAdv)base.Root; } }
        /// <summary>Top-level nodes.</summary>
        public new TreeNodeAdvCollection Nodes { get { return (TreeNodeAdvCollection)base.Nodes; } }
        /// <summary>The selected nodes.</summary>
        public new SelectedNodesCollection SelectedNodes { get { return new SelectedNodesCollection(base.SelectedNodes); } }
        /// <summary>The (first) selected node.</summary>
        public new TreeNodeAdv SelectedNode { get { return (TreeNodeAdv)base.SelectedNode; } set { base.SelectedNode = value; } }
        /// <summary>The node with the keyboard focus.</summary>
        public new TreeNodeAdv ActiveNode { get { return (TreeNodeAdv)base.ActiveNode; } set { base.ActiveNode = value; } }
        /// <summary>The node at a client point, or null.</summary>
        public new TreeNodeAdv GetNodeAtPoint(Point pt) { return (TreeNodeAdv)base.GetNodeAtPoint(pt); }

        /// <summary>Selection mode.</summary>
        public new TreeSelectionMode SelectionMode
        {
            get { return (TreeSelectionMode)(int)base.SelectionMode; }
            set { base.SelectionMode = (Mc.TreeSelectionMode)(int)value; }
        }

        /// <summary>The checked nodes; Clear unchecks them all.</summary>
        public CheckedNodesCollection CheckedNodes { get { return new CheckedNodesCollection(this); } }

        /// <summary>Keep a dotted focus frame (kept).</summary>
        public bool KeepDottedSelection { get; set; }
        /// <summary>Select the node under the mouse on enter (kept).</summary>
        public bool ShouldSelectNodeOnEnter { get; set; }
        /// <summary>Draw with the system theme (kept).</summary>
        public bool ThemesEnabled { get; set; }
        /// <summary>Select a node when it collapses (kept).</summary>
        public bool SelectOnCollapse { get; set; }

        /// <summary>Raises the Tools BeforeCheck.</summary>
        protected override bool OnBeforeCheckNode(Mc.TreeNodeAdv node, CheckState newState)
        {
            if (BeforeCheck == null) return true;
            TreeNodeAdvBeforeCheckEventArgs e = new TreeNodeAdvBeforeCheckEventArgs((TreeNodeAdv)node, newState);
            BeforeCheck(this, e);
            return !e.Cancel;
        }

        /// <summary>Raises AfterCheck.</summary>
        protected override void OnAfterCheckNode(Mc.TreeNodeAdv node)
        {
            if (AfterCheck != null) AfterCheck(this, new TreeNodeAdvEventArgs((TreeNodeAdv)node));
        }

        /// <summary>Raises the Tools BeforeSelect.</summary>
        protected override bool OnBeforeSelectNodes(Mc.TreeNodeAdv[] nodes, bool byMouse, bool byKeyboard)
        {
            if (BeforeSelect == null) return true;
            Mc.TreeViewAdvCancelableSelectionEventArgs inner = new Mc.TreeViewAdvCancelableSelectionEventArgs(nodes);
            TreeViewAdvCancelableSelectionEventArgs e = new TreeViewAdvCancelableSelectionEventArgs(new SelectedNodesCollection(inner.SelectedNodes),
                byMouse ? TreeViewAdvAction.ByMouse : byKeyboard ? TreeViewAdvAction.ByKeyboard : TreeViewAdvAction.Unknown);
            BeforeSelect(this, e);
            return !e.Cancel;
        }

        /// <summary>Raises the Tools BeforeEdit.</summary>
        protected override bool RaiseBeforeEdit(Mc.TreeNodeAdv node)
        {
            if (BeforeEdit == null) return true;
            TreeNodeAdvBeforeEditEventArgs e = new TreeNodeAdvBeforeEditEventArgs((TreeNodeAdv)node);
            BeforeEdit(this, e);
            return !e.Cancel;
        }

        /// <summary>Raises NodeEditorValidating: ContinueEditing keeps the editor, Cancel keeps the old text.</summary>
        protected override bool ValidateLabel(Mc.TreeNodeAdv node, ref string label)
        {
            if (NodeEditorValidating == null) return true;
            TreeNodeAdvCancelableEditEventArgs e = new TreeNodeAdvCancelableEditEventArgs((TreeNodeAdv)node, label);
            NodeEditorValidating(this, e);
            if (e.ContinueEditing) return false;
            label = e.Cancel ? node.Text : e.Label;
            return true;
        }

        /// <summary>Raises the Tools AfterExpand.</summary>
        protected override void OnAfterExpandNode(Mc.TreeNodeAdv node)
        {
            if (AfterExpand != null) AfterExpand(this, new TreeViewAdvNodeEventArgs((TreeNodeAdv)node));
        }
    }
}
