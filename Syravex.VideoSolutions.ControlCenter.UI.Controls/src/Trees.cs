using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>Visits the nodes of a <see cref="ControlCenterTreeView"/>; true stops the visit.</summary>
    public interface ITreeNodeVisitor
    {
        /// <summary>Visits <paramref name="node"/>; true when the visit is over.</summary>
        bool Visit(TreeNode node);
    }

    /// <summary>A node of a <see cref="ControlCenterTreeView"/>.</summary>
    public class ControlCenterTreeNode : TreeNode
    {
        /// <summary>An empty node.</summary>
        public ControlCenterTreeNode()
        {
        }

        /// <summary>Whether the node shows its children.</summary>
        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                {
                    Expand();
                }
                else
                {
                    Collapse();
                }
            }
        }
    }

    /// <summary>
    /// A tree view whose nodes may be selected together (Ctrl adds a node to the selection, Shift
    /// a run of nodes) when <see cref="AllowMultiSelect"/> is set; <see cref="SelectedNodes"/>
    /// holds them, drawn selected.
    /// </summary>
    public class ControlCenterTreeView : TreeView
    {
        private ArrayList m_selected = new ArrayList();
        private ImageList m_leftImages;

        /// <summary>An empty tree.</summary>
        public ControlCenterTreeView()
        {
            HideSelection = false;
        }

        /// <summary>The help topic of the tree.</summary>
        public string HelpID { get; set; }
        /// <summary>Whether several nodes may be selected.</summary>
        public bool AllowMultiSelect { get; set; }
        /// <summary>How nodes may be selected (as <see cref="AllowMultiSelect"/> says when null).</summary>
        public TreeSelectionMode? SelectionMode { get; set; }
        /// <summary>The image index of the nodes of each level that have none (none when null).</summary>
        public int[] LeftImageIndices { get; set; }

        /// <summary>The images of the nodes.</summary>
        public ImageList LeftImageList
        {
            get { return m_leftImages; }
            set { m_leftImages = value; ImageList = value; }
        }

        private bool Multi
        {
            get { return AllowMultiSelect && SelectionMode != TreeSelectionMode.Single; }
        }

        /// <summary>The selected nodes (setting it selects them).</summary>
        public ArrayList SelectedNodes
        {
            get { return m_selected; }
            set
            {
                Paint(m_selected, false);
                m_selected = new ArrayList();
                if (value != null)
                {
                    foreach (TreeNode node in value)
                    {
                        if (node.TreeView == this && !m_selected.Contains(node))
                        {
                            m_selected.Add(node);
                        }
                    }
                }
                if (m_selected.Count > 0 && !m_selected.Contains(SelectedNode))
                {
                    base.SelectedNode = (TreeNode)m_selected[0];
                }
                Paint(m_selected, true);
            }
        }

        private void Paint(IEnumerable nodes, bool selected, TreeNode current = null)
        {
            foreach (TreeNode node in nodes)
            {
                node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
                node.ForeColor = selected && node != (current ?? SelectedNode) ? SystemColors.HighlightText : Color.Empty;
            }
        }

        /// <summary>Adds <paramref name="node"/> at the top level, with its level's image when it has none.</summary>
        public void DoAddTreeNode(TreeNode node)
        {
            if (LeftImageIndices != null && LeftImageIndices.Length > 0 && node.ImageIndex < 0)
            {
                node.ImageIndex = node.SelectedImageIndex = LeftImageIndices[0];
            }
            Nodes.Add(node);
        }

        /// <summary>Visits every node, depth first, until the visitor says stop.</summary>
        public void VisitAll(ITreeNodeVisitor visitor)
        {
            Visit(Nodes, visitor);
        }

        private static bool Visit(TreeNodeCollection nodes, ITreeNodeVisitor visitor)
        {
            foreach (TreeNode node in nodes)
            {
                if (visitor.Visit(node) || Visit(node.Nodes, visitor))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Visits the selected nodes until the visitor says stop.</summary>
        public void VisitAllSelected(ITreeNodeVisitor visitor)
        {
            foreach (TreeNode node in new ArrayList(m_selected))
            {
                if (visitor.Visit(node))
                {
                    return;
                }
            }
        }

        /// <summary>Keeps the selection list with the node to be selected (as the handlers see it; a cancelled selection keeps the list): Ctrl toggles a node, Shift adds a run, else the node alone.</summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            ArrayList previous = m_selected;
            if (e.Node != null)
            {
                Keys modifiers = ModifierKeys;
                ArrayList selection = new ArrayList();
                if (Multi && (modifiers & Keys.Control) != 0)
                {
                    selection.AddRange(m_selected);
                    if (selection.Contains(e.Node) && selection.Count > 1)
                    {
                        selection.Remove(e.Node);
                    }
                    else if (!selection.Contains(e.Node))
                    {
                        selection.Add(e.Node);
                    }
                }
                else if (Multi && (modifiers & Keys.Shift) != 0 && m_selected.Count > 0 && ((TreeNode)m_selected[0]).Parent == e.Node.Parent)
                {
                    TreeNode anchor = (TreeNode)m_selected[0];
                    int from = Math.Min(anchor.Index, e.Node.Index), to = Math.Max(anchor.Index, e.Node.Index);
                    TreeNodeCollection siblings = e.Node.Parent == null ? Nodes : e.Node.Parent.Nodes;
                    selection.Add(anchor);
                    for (int i = from; i <= to; i++)
                    {
                        if (siblings[i] != anchor)
                        {
                            selection.Add(siblings[i]);
                        }
                    }
                }
                else
                {
                    selection.Add(e.Node);
                }
                Paint(m_selected, false);
                m_selected = selection;
                Paint(m_selected, true, e.Node);
            }
            base.OnBeforeSelect(e);
            if (e.Cancel)
            {
                SelectedNodes = previous;
            }
        }

        /// <summary>A node the designer gave no name (the designer's nodes come back nameless from their resources here) is known by its text; a node the code made with its data (a tag) keeps its name.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            NameByText(Nodes);
            base.OnHandleCreated(e);
        }

        private static void NameByText(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (string.IsNullOrEmpty(node.Name) && node.Tag == null)
                {
                    node.Name = node.Text;
                }
                NameByText(node.Nodes);
            }
        }

        /// <summary>Forgets the selection when the nodes are cleared.</summary>
        public void ClearSelection()
        {
            Paint(m_selected, false);
            m_selected = new ArrayList();
        }
    }

    /// <summary>The box of a <see cref="ControlCenterTreeViewAdv"/> that shows help or a tool tip.</summary>
    public class TreeHelpTextControl : Label
    {
        /// <summary>A hidden box.</summary>
        public TreeHelpTextControl()
        {
            Visible = false;
            AutoSize = true;
        }

        /// <summary>Background brush (kept).</summary>
        public BrushInfo BackgroundColor { get; set; }
    }

    /// <summary>
    /// The control center's multi-column-free tree (<see cref="TreeViewAdv"/>) with its help and
    /// tool tip boxes.
    /// </summary>
    public class ControlCenterTreeViewAdv : TreeViewAdv
    {
        private readonly TreeHelpTextControl m_helpText = new TreeHelpTextControl { Name = "helpText" };
        private readonly TreeHelpTextControl m_toolTip = new TreeHelpTextControl { Name = "toolTip" };

        /// <summary>The help text box.</summary>
        public TreeHelpTextControl HelpTextControl
        {
            get { return m_helpText; }
        }

        /// <summary>The tool tip box.</summary>
        public TreeHelpTextControl ToolTipControl
        {
            get { return m_toolTip; }
        }
    }
}
