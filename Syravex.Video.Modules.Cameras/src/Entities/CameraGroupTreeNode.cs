/*
 * A tree node that holds one camera group. Its text is the group's name, passed through the
 * localization manager, and it hands the group's cameras to callers as a separate array.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Cameras.Entities
{
    public class CameraGroupTreeNode : ReviewGroupTreeNode<IReviewCameraGroup>
    {
        #region c'tor
        public CameraGroupTreeNode()
        {}

        public CameraGroupTreeNode(IReviewCameraGroup item)
            : base(item)
        {}

        public CameraGroupTreeNode(IReviewCameraGroup item, string text)
            : base(item, text)
        {}

        public CameraGroupTreeNode(string key, IReviewCameraGroup item, string text)
            : base(key, item, text)
        {}

        public CameraGroupTreeNode(string key, IReviewCameraGroup item, string [] subItems)
            : base(key, item, subItems)
        {}

        public CameraGroupTreeNode(string key, IReviewCameraGroup item, NGTreeNodeSubItem[] subItems)
            : base(key, item, subItems)
        { }
        #endregion

        /// <summary>
        /// This runs when the node's item changes and sets the text to the localized group name. It
        /// reads m_Data.Name directly, so the node must already hold a group when it runs.
        /// </summary>
        protected override void OnItemUpdated()
        {
            Text = ReviewLocalizationManager.Instance.LocalizeString(m_Data.Name);
        }

        /// <summary>
        /// This builds a new array on every read. When there is no group, the camera list is null,
        /// or the list is empty, the result is an empty array rather than null. Changing the
        /// returned array leaves the group's own camera list untouched.
        /// </summary>
        public override IEnumerable<object> GroupData
        {
            get
            {
                List<IReviewCamera> retVal = new List<IReviewCamera>();
                if(m_Data != null && m_Data.Cameras != null && m_Data.Cameras.Count > 0)
                {
                    retVal.AddRange(m_Data.Cameras);
                }
                return retVal.ToArray();
            }
        }
    }
}
