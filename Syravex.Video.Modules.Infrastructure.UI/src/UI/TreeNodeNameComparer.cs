/*
 * Orders NGTreeNode objects by their Text with the culture-sensitive string comparison, ignoring
 * the inherited ColumnNumber.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.UI
{
    public class TreeNodeNameComparer : NGCustomTreeLostComparer
    {
        public override int Compare(object x, object y)
        {
             NGTreeNode node1 = x as NGTreeNode;
            NGTreeNode node2 = y as NGTreeNode;

            // If either argument is not an NGTreeNode, the pair compares as equal.
            if (node1 != null && node2 != null)
            {
               
                return node1.Text.CompareTo(node2.Text);
            }
            else
            {
                return 0;
            }
        }
    }
}
