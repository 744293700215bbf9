// Stand-in for the Syncfusion MultiColumnTreeView event arguments, delegates and accessibility objects,
// written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools.MultiColumnTreeView
{
    /// <summary>Node paint hook arguments: set Handled, HandledText or HandledPlusMinus to skip that default drawing.</summary>
    public class TreeNodeAdvPaintEventArgs : EventArgs
    {
        /// <summary>Arguments for one node.</summary>
        public TreeNodeAdvPaintEventArgs(Graphics g, TreeNodeAdv node, Point textLocation)
        {
            Graphics = g; Node = node; TextLocation = textLocation;
        }
        /// <summary>Where to draw.</summary>
        public Graphics Graphics { get; private set; }
        /// <summary>The node being drawn.</summary>
        public TreeNodeAdv Node { get; private set; }
        /// <summary>Where the text starts.</summary>
        public Point TextLocation { get; private set; }
        /// <summary>Skip all default drawing of the node.</summary>
        public bool Handled { get; set; }
        /// <summary>Skip the default text.</summary>
        public bool HandledText { get; set; }
        /// <summary>Skip the default plus/minus glyph.</summary>
        public bool HandledPlusMinus { get; set; }
    }

    /// <summary>Node background paint arguments.</summary>
    public class TreeNodeAdvPaintBackgroundEventArgs : EventArgs
    {
        /// <summary>Arguments for one node.</summary>
        public TreeNodeAdvPaintBackgroundEventArgs(Graphics g, TreeNodeAdv node, Rectangle bounds, bool active, bool hotTracked)
        {
            Graphics = g; Node = node; Bounds = bounds; Active = active; HotTracked = hotTracked;
        }
        /// <summary>Where to draw.</summary>
        public Graphics Graphics { get; private set; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
        /// <summary>Background bounds.</summary>
        public Rectangle Bounds { get; private set; }
        /// <summary>The node is drawn selected.</summary>
        public bool Active { get; set; }
        /// <summary>The node is drawn hot.</summary>
        public bool HotTracked { get; set; }
        /// <summary>Skip the default background.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Cancelable selection change; SelectedNodes is the new selection.</summary>
    public class TreeViewAdvCancelableSelectionEventArgs : CancelEventArgs
    {
        /// <summary>Arguments for a new selection.</summary>
        public TreeViewAdvCancelableSelectionEventArgs(TreeNodeAdv[] selected)
        {
            SelectedNodes = new SelectedNodesCollection(null);
            SelectedNodes.Set(selected);
        }
        /// <summary>The nodes about to be selected.</summary>
        public SelectedNodesCollection SelectedNodes { get; private set; }
    }

    /// <summary>Cancelable node event (expand).</summary>
    public class TreeViewAdvCancelableNodeEventArgs : CancelEventArgs
    {
        /// <summary>Arguments for a node.</summary>
        public TreeViewAdvCancelableNodeEventArgs(TreeNodeAdv node) { Node = node; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
    }

    /// <summary>Node event.</summary>
    public class TreeViewAdvNodeEventArgs : EventArgs
    {
        /// <summary>Arguments for a node.</summary>
        public TreeViewAdvNodeEventArgs(TreeNodeAdv node) { Node = node; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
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

    /// <summary>A label edit result.</summary>
    public class TreeNodeAdvEditEventArgs : EventArgs
    {
        /// <summary>Arguments for a node and its new label.</summary>
        public TreeNodeAdvEditEventArgs(TreeNodeAdv node, string label) { Node = node; Label = label; }
        /// <summary>The node.</summary>
        public TreeNodeAdv Node { get; private set; }
        /// <summary>The edited text.</summary>
        public string Label { get; set; }
    }

    /// <summary>Column event.</summary>
    public class TreeViewColumnSelectedChangedEventArgs : EventArgs
    {
        /// <summary>Arguments for a column.</summary>
        public TreeViewColumnSelectedChangedEventArgs(TreeColumnAdv column) { Column = column; }
        /// <summary>The column.</summary>
        public TreeColumnAdv Column { get; private set; }
    }

    /// <summary>Handles a node paint.</summary>
    public delegate void TreeNodeAdvPaintEventHandler(object sender, TreeNodeAdvPaintEventArgs e);
    /// <summary>Handles a node background paint.</summary>
    public delegate void TreeNodeAdvPaintBackgroundEventHandler(object sender, TreeNodeAdvPaintBackgroundEventArgs e);
    /// <summary>Handles a selection change.</summary>
    public delegate void TreeViewAdvCancelableSelectionEventHandler(object sender, TreeViewAdvCancelableSelectionEventArgs e);
    /// <summary>Handles a cancelable node event.</summary>
    public delegate void TreeViewAdvCancelableNodeEventHandler(object sender, TreeViewAdvCancelableNodeEventArgs e);
    /// <summary>Handles a node event.</summary>
    public delegate void TreeViewAdvNodeEventHandler(object sender, TreeViewAdvNodeEventArgs e);
    /// <summary>Handles a check change.</summary>
    public delegate void TreeViewAdvBeforeCheckEventHandler(object sender, TreeNodeAdvBeforeCheckEventArgs e);
    /// <summary>Handles the start of an edit.</summary>
    public delegate void TreeViewAdvBeforeEditEventHandler(object sender, TreeNodeAdvBeforeEditEventArgs e);
    /// <summary>Handles an edit result.</summary>
    public delegate void TreeNodeAdvEditEventHandler(object sender, TreeNodeAdvEditEventArgs e);
    /// <summary>Handles a column event.</summary>
    public delegate void TreeColumnChangedEventHandler(object sender, TreeViewColumnSelectedChangedEventArgs e);

    /// <summary>The selected nodes, in selection order.</summary>
    public class SelectedNodesCollection : IEnumerable
    {
        private readonly List<TreeNodeAdv> m_List = new List<TreeNodeAdv>();
        private readonly MultiColumnTreeView m_Tree;

        internal SelectedNodesCollection(MultiColumnTreeView tree) { m_Tree = tree; }

        /// <summary>Number of selected nodes.</summary>
        public int Count { get { return m_List.Count; } }
        /// <summary>Selected node at the index.</summary>
        public TreeNodeAdv this[int index] { get { return m_List[index]; } }
        /// <summary>True when the node is selected.</summary>
        public bool Contains(TreeNodeAdv node) { return m_List.Contains(node); }
        /// <summary>Adds a node to the selection.</summary>
        public void Add(TreeNodeAdv node) { if (node != null && !m_List.Contains(node)) { m_List.Add(node); Changed(); } }
        /// <summary>Removes a node from the selection.</summary>
        public void Remove(TreeNodeAdv node) { if (m_List.Remove(node)) Changed(); }
        /// <summary>Clears the selection.</summary>
        public void Clear() { if (m_List.Count > 0) { m_List.Clear(); Changed(); } }
        private void Changed() { if (m_Tree != null) m_Tree.SelectionChanged(); }
        /// <summary>The selected nodes as an array.</summary>
        public TreeNodeAdv[] ToArray() { return m_List.ToArray(); }
        internal void Set(IEnumerable<TreeNodeAdv> nodes) { m_List.Clear(); m_List.AddRange(nodes); }
        internal bool RemoveSilently(TreeNodeAdv node) { return m_List.Remove(node); }
        /// <summary>Enumerates the selected nodes.</summary>
        public IEnumerator GetEnumerator() { return m_List.ToArray().GetEnumerator(); }
    }

    /// <summary>The help-text and tooltip labels of a tree.</summary>
    public class TreeViewAdvToolTip : Label
    {
        /// <summary>Background brush of the label.</summary>
        public BrushInfo BackgroundColor { get; set; }
    }

    /// <summary>Accessibility object of a node.</summary>
    public class TreeNodeAdvAccessibleObject : AccessibleObject
    {
        private readonly TreeNodeAdv m_Node;

        /// <summary>Object for the node.</summary>
        public TreeNodeAdvAccessibleObject(TreeNodeAdv node) { m_Node = node; }

        /// <summary>The node text.</summary>
        public override string Name { get { return m_Node.Text; } set { m_Node.Text = value; } }

        /// <summary>Outline item.</summary>
        public override AccessibleRole Role { get { return AccessibleRole.OutlineItem; } }

        /// <summary>Screen bounds of the node.</summary>
        public override Rectangle Bounds
        {
            get { MultiColumnTreeView tv = m_Node.TreeView; return tv != null && tv.IsHandleCreated ? tv.RectangleToScreen(m_Node.Bounds) : Rectangle.Empty; }
        }

        /// <summary>Selects the node when asked to.</summary>
        public override void Select(AccessibleSelection flags)
        {
            MultiColumnTreeView tv = m_Node.TreeView;
            if (tv == null) return;
            if ((flags & (AccessibleSelection.TakeSelection | AccessibleSelection.AddSelection)) != 0) tv.SelectedNode = m_Node;
            if ((flags & AccessibleSelection.TakeFocus) != 0) tv.Focus();
        }
    }

    /// <summary>Accessibility object of the tree: its children are the top-level nodes.</summary>
    public class TreeViewAdvAcessibleObject : Control.ControlAccessibleObject
    {
        private readonly MultiColumnTreeView m_Tree;

        /// <summary>Object for the tree.</summary>
        public TreeViewAdvAcessibleObject(MultiColumnTreeView tree) : base(tree) { m_Tree = tree; }

        /// <summary>Outline.</summary>
        public override AccessibleRole Role { get { return AccessibleRole.Outline; } }
        /// <summary>Number of top-level nodes.</summary>
        public override int GetChildCount() { return m_Tree.Nodes.Count; }
        /// <summary>Accessibility object of a top-level node.</summary>
        public override AccessibleObject GetChild(int index)
        {
            return index >= 0 && index < m_Tree.Nodes.Count ? m_Tree.Nodes[index].AccesibleObject : null;
        }
    }
}
