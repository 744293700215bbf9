using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class NGCustomTreeListAcessibleObject : TreeViewAdvAcessibleObject
    {
        private MultiColumnTreeView m_tree;

        public NGCustomTreeListAcessibleObject(MultiColumnTreeView tree):base(tree)
        {
            m_tree = tree;
        }

        /// <summary>
        /// Gets the child count of the Tree view
        /// </summary>
        /// <returns></returns>
        public override int GetChildCount()
        {
            // Only top-level nodes are reported as children.
            return m_tree.Nodes.Count;
        }
        /// <summary>
        /// Gets the accesible object child from the tree view
        /// </summary>
        /// <param name="index">Tree node index </param>
        /// <returns>Accesible object</returns>
        public override AccessibleObject GetChild(int index)
        {
            TreeNodeAdv node = m_tree.Nodes[index];

            if (node != null)
            {
                // The node's accessible object is read by reflection through a property named
                // AccesibleObject, spelled as written. This throws if no property of that name
                // exists.
                TreeNodeAdvAccessibleObject accessibleObject = (TreeNodeAdvAccessibleObject)
                 node.GetType().GetProperty("AccesibleObject", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(node, null);
                return accessibleObject;
            }
            return null;
        }
    }
}
