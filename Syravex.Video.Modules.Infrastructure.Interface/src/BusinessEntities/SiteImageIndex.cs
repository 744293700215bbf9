namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Groups the image indexes used for the site states: empty, site group, connected,
    /// disconnected and error. All values are plain mutable ints.
    /// </summary>
    public class SiteImageIndex
    {
        /// <summary>
        /// The argument order starts with the empty index, which differs from the order the fields
        /// are declared in, so check each position when calling.
        /// </summary>
        public SiteImageIndex(int emptyIdx, int siteGroupIdx,int connectedIdx, int disconnectedIdx, int siteErrorIdx)
        {
            m_EmptyIndex = emptyIdx;
            m_SiteGroupIdx = siteGroupIdx;
            m_ConnectedSiteIdx = connectedIdx;
            m_DisconnectedSiteIdx = disconnectedIdx;
            m_SiteErrorIdx = siteErrorIdx;
        }

        public static SiteImageIndex Empty
        {
            // Every read builds a new instance with -1 in all five slots, so changing one returned
            // object never affects later reads of Empty.
            get
            {
                return new SiteImageIndex(-1, -1, -1, -1, -1);
            }
        }

        private int m_SiteGroupIdx;
        private int m_ConnectedSiteIdx;
        private int m_DisconnectedSiteIdx;
        private int m_SiteErrorIdx;
        private int m_EmptyIndex;

        public int EmptyIndex
        {
            get { return m_EmptyIndex; }
            set { m_EmptyIndex = value; }
        }

        public int SiteGroupIndex
        {
            get { return m_SiteGroupIdx; }
            set { m_SiteGroupIdx = value; }
        }

        public int ConnectedIndex
        {
            get { return m_ConnectedSiteIdx; }
            set { m_ConnectedSiteIdx = value; }
        }

        public int DisconnectedIndex
        {
            get { return m_DisconnectedSiteIdx; }
            set { m_DisconnectedSiteIdx = value; }
        }

        public int SiteErrorIndex
        {
            get { return m_SiteErrorIdx; }
            set { m_SiteErrorIdx = value; }
        }
    }
}
