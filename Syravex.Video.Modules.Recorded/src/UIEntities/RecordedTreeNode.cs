/*
 * Tree row type for recent playback entries. Each constructor only forwards to
 * ReviewGroupTreeNode<IReviewObject>, and those taking an item accept an IRecentPlaybackObject,
 * which the date comparer reads back from Data.
 */
using Syncfusion.Windows.Forms.Tools.TreeView;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Recorded.UIEntities
{
    public class RecordedTreeNode : ReviewGroupTreeNode<IReviewObject>
    {
        #region Constructors
        public RecordedTreeNode() { }

        public RecordedTreeNode(IRecentPlaybackObject item) : base(item) { }

        public RecordedTreeNode(IRecentPlaybackObject item, string text) : base(item, text) { }

        public RecordedTreeNode(string key, IRecentPlaybackObject item, string text) : base(key, item, text) { }

        /// <summary>
        /// Used by RecordedTreeBuilderService with the camera resource ID as key and five column
        /// texts as subItems.
        /// </summary>
        public RecordedTreeNode(string key, IRecentPlaybackObject item, string[] subItems) : base(key, item, subItems) { }

        public RecordedTreeNode(string key, IRecentPlaybackObject item, NGTreeNodeSubItem[] subItems) : base(key, item, subItems){ }
        #endregion Constructors
    }
}
