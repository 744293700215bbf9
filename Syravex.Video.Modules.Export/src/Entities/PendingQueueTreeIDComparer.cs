/*
 * Sorts the pending queue tree's first column numerically. When the sort column is 0 and both
 * items are tree nodes whose keys parse as int, it orders by those ints, so "2" precedes "11".
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Export.Entities
{
    class PendingQueueTreeIDComparer : NGCustomTreeLostComparer
    {
        public override int Compare(object x, object y)
        {
            // Since we only set node key (NGTreeNode -> NGObject) we can compare int keys instead of strings
            if (this.ColumnNumber == 0)
            {
                NGTreeNode nodeX = x as NGTreeNode;
                NGTreeNode nodeY = y as NGTreeNode;

                int intKeyX;
                int intKeyY;
                // A null node or a non-numeric key on either side falls through to the base
                // comparer, which also handles every other column.
                if ((nodeX != null) && (nodeY != null) && int.TryParse(nodeX.Key, out intKeyX) && int.TryParse(nodeY.Key, out intKeyY))
                {
                    return intKeyX.CompareTo(intKeyY);
                }
            }
            return base.Compare(x, y); ;
        }
    }
}
