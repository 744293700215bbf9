/*
 * Holds display settings for a torn-off tile: a title, an icon, and whether the top and bottom
 * bars show. Each property reads and writes its field directly, with no checks and no change
 * notification, so setting a property alerts nobody.
 */
using System.Drawing;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class TileTearOffDisplayInfo
    {
        private string m_Title;
        private bool m_TopBarVisible;
        private bool m_BottomBarVisible;
        private Icon m_Icon;

        /// <summary>
        /// Leaves Title and Icon null and both bars hidden (false).
        /// </summary>
        public TileTearOffDisplayInfo()
        { }

        /// <summary>
        /// Icon is not taken here and stays null until the Icon property is set.
        /// </summary>
        public TileTearOffDisplayInfo(string title, bool topBarVisible, bool bottomBarVisible)
        {
            m_Title = title;
            m_TopBarVisible = topBarVisible;
            m_BottomBarVisible = bottomBarVisible;
        }

        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        public bool TopBarVisible
        {
            get
            {
                return m_TopBarVisible;
            }
            set
            {
                m_TopBarVisible = value;
            }
        }

        public bool BottomBarVisible
        {
            get
            {
                return m_BottomBarVisible;
            }
            set
            {
                m_BottomBarVisible = value;
            }
        }

        /// <summary>
        /// The class keeps the Icon reference but never disposes it, so disposal stays with whoever
        /// created it.
        /// </summary>
        public Icon Icon
        {
            get
            {
                return m_Icon;
            }
            set
            {
                m_Icon = value;
            }
        }
    }
}
