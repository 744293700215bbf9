using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Monitors
{
    public partial class MonitorListView
    {
        /// <summary>
        /// Each site is added with a loading placeholder; once its monitors have arrived the
        /// placeholder is taken out as the site opens.
        /// </summary>
        private void m_Tree_BeforeExpand(object sender, TreeViewAdvCancelableNodeEventArgs e)
        {
            if (e.Node != null && e.Node.Nodes.Count > 1)
            {
                for (int i = e.Node.Nodes.Count - 1; i >= 0; i--)
                {
                    if (e.Node.Nodes[i] is NGLoadingTreeNode)
                    {
                        e.Node.Nodes.RemoveAt(i);
                    }
                }
            }
        }
    }
}
