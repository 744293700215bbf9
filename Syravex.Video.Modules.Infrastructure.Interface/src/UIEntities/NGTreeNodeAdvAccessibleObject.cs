using System;
using System.Windows.Forms;
using System.Reflection;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

namespace Syravex.Video.Modules.Infrastructure.Interface.UIEntities
{
    /// <summary>
    /// Exposes tree nodes to screen readers as outline items, with child navigation and a JSON
    /// description.
    /// </summary>
    public class NGTreeNodeAdvAccessibleObject : TreeNodeAdvAccessibleObject
    {
        private TreeNodeAdv m_node;

        public NGTreeNodeAdvAccessibleObject(TreeNodeAdv node)
            : base(node)
        {
            m_node = node;
        }

        /// <summary>
        /// Returns the number of children belonging to an accessible object.
        /// </summary>
        /// <returns>The number of children belonging to an accessible object.</returns>
        public override int GetChildCount()
        {
            // Counts every child node, hidden ones included.
            return m_node.Nodes.Count;
        }

        /// <summary>
        /// Returns the parent of an accessible object.
        /// </summary>
        public override AccessibleObject Parent
        {
            get
            {
                if (m_node != null && m_node.Parent != null)
                {
                    // Reads the library's non-public AccesibleObject property by that exact
                    // spelling. For a root node, Parent may be null, and null is returned.
                    var parent = (TreeNodeAdvAccessibleObject)m_node.Parent.GetType().GetProperty("AccesibleObject", 
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(m_node.Parent,null);
                    return parent;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the specified child of the accessible object.
        /// </summary>
        /// <param name="index">The zero-based index of the child accessible object.</param>
        /// <returns>An AccessibleObject that represents the specified child of the accessible object.</returns>
        public override AccessibleObject GetChild(int index)
        {
            // The index is passed straight to the node collection, so an index out of range is
            // handled by that collection and not caught here.
            TreeNodeAdv child = m_node.Nodes[index];
            if (child != null)
            {
                var childAccessible = (TreeNodeAdvAccessibleObject)child.GetType().GetProperty("AccesibleObject",
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(child, null);

                return childAccessible;
            }

            return null;
        }

        /// <summary>
        /// Gets the role of an accessible object.
        /// </summary>
        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.OutlineItem;
            }
        }

        /// <summary>
        /// Gets a string that describes the visual appearance of the specified accessible object.Not all objects have a
        /// description.
        /// </summary>
        public override string Description
        {
            get
            {
                
                return BuildDescription();
            }
        }


        /// <summary>
        /// Build description
        /// </summary>
        /// <returns></returns>
        private string BuildDescription()
        {
            // The braces are doubled to escape them in String.Format; for example, this gives
            // {"NodeType" : "NGTreeNode"}.
            return String.Format("{{\"NodeType\" : \"{0}\" }}", m_node.GetType().Name);
        }


        /// <summary>
        /// Selects an accessible object.
        /// </summary>
        /// <param name="flags">One of the AccessibleSelection values of the AccessibleSelection enumeration.</param>
        public override void Select(AccessibleSelection flags)
        {
            // The base selection runs first; TakeFocus also makes this node the tree's selected
            // node.
            base.Select(flags);
            // Focus the node in owner TreeView
            if ((flags & AccessibleSelection.TakeFocus) != 0)
                m_node.TreeView.SelectedNode = m_node;
        }

        /// <summary>
        /// Gets the state of an accessible object.
        /// </summary>
        /// <returns>
        /// One of the AccessibleState values of the AccessibleState enumeration.
        /// </returns>
        public override AccessibleStates State
        {
            get
            {
                AccessibleStates states = AccessibleStates.None;
                // A node that is not attached to a tree reports only Invisible and Offscreen.
                if (m_node.TreeView != null)
                {
                    // Enable states
                    if (m_node.Enabled)
                        states |= AccessibleStates.Selectable;
                    else
                        states |= AccessibleStates.Unavailable;

                    // Checked state
                    if (m_node.Checked)
                        states |= AccessibleStates.Checked;

                    // Expanded state
                    if (m_node.Expanded)
                        states |= System.Windows.Forms.AccessibleStates.Expanded;
                    else
                        states |= System.Windows.Forms.AccessibleStates.Collapsed;

                    // ExtSelectable state
                    if (m_node.TreeView.SelectionMode != TreeSelectionMode.Single)
                        states |= AccessibleStates.ExtSelectable;

                    // Hot tracking
                    if (m_node.TreeView.HotTracking)
                        states |= AccessibleStates.HotTracked;

                    // Visibility
                    if (!m_node.Visible)
                        states |= AccessibleStates.Invisible | AccessibleStates.Offscreen;

                    // Selected
                    if (m_node.IsSelected)
                        states |= AccessibleStates.Selected;
                }
                else
                {
                    states |= AccessibleStates.Invisible | AccessibleStates.Offscreen;
                }

                return states;
            }
        }

    }
}
