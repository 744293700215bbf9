/*
 * A tree node for a single camera. Every constructor attaches a CameraNodeAccessibileObject
 * through InitAccessibiltyObjectInReflection, so accessibility clients get the node's PTZ details
 * whichever overload created it. Unlike the group node, its text is the raw camera name with no
 * localization.
 */
using System;
using Syravex.Video.Modules.Cameras.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Cameras.Entities
{
    public class CameraTreeNode : ReviewTreeNode<IReviewCamera>
    {
        #region c'tor
        /// <summary>
        /// The parameterless constructor has no item yet, but it still attaches the accessibility
        /// object. That object reads the node's data only when its description is requested.
        /// </summary>
        public CameraTreeNode()
        {
            InitAccessibiltyObjectInReflection(typeof(CameraNodeAccessibileObject), this);
        }
        
        public CameraTreeNode(IReviewCamera item)
            : base(item)
        {
            InitAccessibiltyObjectInReflection(typeof(CameraNodeAccessibileObject), this);
        }

        public CameraTreeNode(IReviewCamera item, string text)
            : base(item, text)
        {
            InitAccessibiltyObjectInReflection(typeof(CameraNodeAccessibileObject), this);
        }

        public CameraTreeNode(string key, IReviewCamera item, string text)
            : base(key, item, text)
        {
            InitAccessibiltyObjectInReflection(typeof(CameraNodeAccessibileObject), this);
        }

        public CameraTreeNode(string key, IReviewCamera item, String[] subItems)
            : base(key, item, subItems)
        {
            InitAccessibiltyObjectInReflection(typeof(CameraNodeAccessibileObject), this);
        }

        public CameraTreeNode(string key, IReviewCamera item, NGTreeNodeSubItem[] subItems)
            : base(key, item, subItems)
        {
            InitAccessibiltyObjectInReflection(typeof(CameraNodeAccessibileObject), this);
        }
        #endregion
        
        /// <summary>
        /// This copies the camera name into the node text exactly as stored. It relies on m_Data
        /// being set before an item update is raised.
        /// </summary>
        protected override void OnItemUpdated()
        {
           Text = m_Data.Name;
        }
    }
}
