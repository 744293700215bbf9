/*
 * Provides the base node for review trees. It extends NGTreeNode with a SiteID string and forwards
 * every constructor unchanged to the base. No constructor sets SiteID, so it stays null until it
 * is assigned.
 */
using System;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewTreeNode : NGTreeNode
    {
        #region members

        private string m_SiteID;
        #endregion members

        #region Constructor

        public ReviewTreeNode() : base() { }

        public ReviewTreeNode(String key)
            : base(key)
        { }

        public ReviewTreeNode(String key, String text)
            : base(key, text)
        { }

        /// <summary>
        /// A call with a key alone, or with a key and one string, binds to the more specific
        /// overloads above. This overload is reached with three or more strings, or with an
        /// explicit string array as the generic node passes.
        /// </summary>
        public ReviewTreeNode(String key, params String[] subItems)
            : base(key, subItems)
        { }

        public ReviewTreeNode(String key, NGTreeNodeSubItem[] items)
            : base(key, items)
        { }

        #endregion Constructor

        #region Public Properties

        public string SiteID
        {
            get
            {
                return m_SiteID;
            }
            set
            {
                m_SiteID = value;
            }
        }
        #endregion Public Properties
    }
}
