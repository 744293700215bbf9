/*
 * Sorts recent-playback rows by the DateTime values behind the start, end and watched columns (2,
 * 3 and 4) instead of their formatted text. For any other column, or when either row is not a
 * RecordedTreeNode holding RecentPlaybackObject data, the base comparer decides.
 */
using System;
using Syncfusion.Windows.Forms.Tools.TreeView;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Recorded.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Recorded.UIEntities
{
    class RecentPlaybackTreeDateComparer : NGCustomTreeLostComparer
    {
        /// <summary>
        /// Compare 
        /// </summary>
        public override int Compare(object x, object y)
        {
            // Column indices match the order of the column texts built by
            // RecordedTreeBuilderService.
            if ((ColumnNumber == 2) || (ColumnNumber == 3) || (ColumnNumber == 4))
            {
                RecordedTreeNode n1 = x as RecordedTreeNode;
                RecordedTreeNode n2 = y as RecordedTreeNode;
                if(n1 != null && n2 != null)
                {
                    RecentPlaybackObject object1 = n1.Data as RecentPlaybackObject;
                    RecentPlaybackObject object2 = n2.Data as RecentPlaybackObject;
                    if(object1 != null && object2 != null)
                    {
                        if (ColumnNumber == 2)
                        {
                            return object1.Start.CompareTo(object2.Start);
                        }
                        if (ColumnNumber == 3)
                        {
                            // Continuous rows show "-" as their end, so they sort after rows with
                            // a fixed end: continuous against fixed returns 1, two continuous rows
                            // are equal, and two fixed rows compare by End.
                            if (object1.ContinuousPlayback && object2.ContinuousPlayback)
                            {
                                return 0;
                            }
                            
                            if (object1.ContinuousPlayback && !object2.ContinuousPlayback)
                            {
                                 return 1;
                            }

                            if (!object1.ContinuousPlayback && object2.ContinuousPlayback)
                            {
                                 return -1;
                            }

                            return object1.End.CompareTo(object2.End);
                        }
                        if (ColumnNumber == 4)
                        {
                            return object1.WatchedTime.CompareTo(object2.WatchedTime);
                        }
                    }
                }
            }
            return base.Compare(x, y);
        }
    }
}
