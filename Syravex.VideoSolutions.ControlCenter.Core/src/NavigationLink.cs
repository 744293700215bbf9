/*
 * Read-only description of one navigation entry: the caption, tree node type and image index are
 * fixed by the constructor and exposed only through getters.
 */
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class NavigationLink
    {
        private string m_Caption;
        private TreeNodeType m_NodeType;
        private int m_ImageIndex;

        public NavigationLink(string Caption, TreeNodeType NodeType, int ImageIndex)
        {
            m_Caption = Caption;
            m_NodeType = NodeType;
            m_ImageIndex = ImageIndex;
        }

        public string Caption
        {
            get { return m_Caption; }
        }

        public TreeNodeType NodeType
        {
            get { return m_NodeType; }
        }

        /// <summary>
        /// Stored as given; no range check against an image list happens here.
        /// </summary>
        public int ImageIndex
        {
            get { return m_ImageIndex; }
        }
    }
}
