using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
	/// <summary>
	/// This service purpose is to control the tree view tab in the GUI.
	/// Tree view can have its own sites and site group, that are different from the ones
	/// in the other sties & site group tabs.
	/// By injecting this controller to modules you can:
	/// add sites and site groups;
	/// clear site and site groups;
	/// sort sites and site groups;
	/// update site and site group image index;
	/// </summary>
    public interface ITreeViewService : ITreeNodePaintManagerService
    {
        /// <summary>
        /// Adds an image to the tree's image resources and returns the index that nodes then use to
        /// show it.
        /// </summary>
        int AddResource(Image img, string imageName);
        /// <summary>
        /// When addLoadingNode is true each child gets a placeholder child, so it can be expanded
        /// before its real children are loaded.
        /// </summary>
        void Add(NGTreeNode parentNode, NGTreeNode[] childNodes, bool addLoadingNode);
    	void Add(NGTreeNode parentNode, NGTreeNode childNode, Boolean addLoadingNode); 	
        /// <summary>
        /// Adds the child with no placeholder child.
        /// </summary>
        void Add(NGTreeNode parentNode, NGTreeNode childNode);
        /// <summary>
        /// Adds the children with no placeholder children.
        /// </summary>
        void Add(NGTreeNode parentNode, NGTreeNode[] childNodes);

        void Insert(NGTreeNode parent, NGTreeNode child, int index);
        /// <summary>
        /// When sortAfterInsert is true the parent's children are sorted again after the insert.
        /// </summary>
        void Insert(NGTreeNode parent, NGTreeNode child, int index, bool sortAfterInsert); 	

        void Remove(NGTreeNode node);
        void Clear();
        /// <summary>
        /// Removes the children of the node but keeps the node itself in the tree.
        /// </summary>
        void ClearChildren(NGTreeNode node);

        void Select(NGTreeNode node);

        NGTreeNode SelectedNode { get; }
        /// <summary>
        /// The tree allows more than one selected node, and SelectedNode returns just one of them.
        /// </summary>
        IList<NGTreeNode> SelectedNodes { get; }
        NGTreeNode GetNodeByKey(string key);

        void PerformAutoSize();

        IList<NGTreeNode> Nodes { get; }
        /// <summary>
        /// Limits the visible nodes to those that match the filter text.
        /// </summary>
        void Filter(string filter);

		void AddLoadingNode(NGTreeNode node);

	    /// <summary>
	    /// Shows a loading item with the given text, and HideLoadingItem removes it.
	    /// </summary>
	    void ShowLoadingItem(string loadingText);

		void HideLoadingItem();

		/// <summary>
		/// Call after changing a node's image or text so the tree redraws it.
		/// </summary>
		void UpdateNodeImage(NGTreeNode node);

		void UpdateNodeText(NGTreeNode node);

        ContextMenuStrip ContextMenu { get; }

    }
}
