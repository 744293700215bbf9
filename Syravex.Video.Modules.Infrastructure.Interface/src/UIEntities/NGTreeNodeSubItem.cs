/*
 * Sub item types for NGTreeNode columns. The generic form also carries a typed value that only the
 * (data, text) constructor sets. Otherwise Data stays default(T), and it cannot be changed
 * afterwards.
 */
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

namespace Syravex.Video.Modules.Infrastructure.Interface.UIEntities
{
    public class NGTreeNodeSubItem : TreeNodeAdvSubItem
    {
        public NGTreeNodeSubItem()
            : base()
        {
        }

        public NGTreeNodeSubItem(string text)
            : base(text)
        {
        }
    }

    public class NGTreeNodeSubItem<T> : NGTreeNodeSubItem
    {
        T m_Data;

        public NGTreeNodeSubItem()
            : base()
        {
        }

        public NGTreeNodeSubItem(string text)
            : base(text)
        {
        }

        public NGTreeNodeSubItem(T data, string text)
            : base(text)
        {
            m_Data = data;
        }

        public T Data
        {
            get { return m_Data; }
        }
    }
}
