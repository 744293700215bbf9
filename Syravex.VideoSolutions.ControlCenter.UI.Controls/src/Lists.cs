using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>
    /// A list view that reports the changes of its selection once per change
    /// (<see cref="ListViewSelectionChangedEvent"/>), unless <see cref="blockEvent"/> is set.
    /// </summary>
    public class CommonListView : ListView
    {
        /// <summary>Handles a change of the selection.</summary>
        public delegate void ListViewSelectionChangedEventHandler();

        /// <summary>Raised when the selection changed.</summary>
        public event ListViewSelectionChangedEventHandler ListViewSelectionChangedEvent;

        /// <summary>When true, <see cref="ListViewSelectionChangedEvent"/> is not raised.</summary>
        public bool blockEvent;

        private bool m_pending;

        /// <summary>A list whose selection stays shown when it loses the focus.</summary>
        public CommonListView()
        {
            HideSelection = false;
        }

        /// <summary>The help topic of the list.</summary>
        public string HelpID { get; set; }

        /// <summary>The workspace the list is in (found among its parents unless set).</summary>
        public Workspace ParentWorkspace { get; set; }

        /// <summary>Reports the change once the selection settled (a click changes it twice).</summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!m_pending && IsHandleCreated)
            {
                m_pending = true;
                BeginInvoke((MethodInvoker)delegate { m_pending = false; RaiseSelectionChanged(); });
            }
            else if (!IsHandleCreated)
            {
                RaiseSelectionChanged();
            }
        }

        private void RaiseSelectionChanged()
        {
            ListViewSelectionChangedEventHandler handler = ListViewSelectionChangedEvent;
            if (!blockEvent && handler != null)
            {
                handler();
            }
        }

        /// <summary>Selects the first row; with <paramref name="raiseEvent"/> the change is reported at once.</summary>
        public void SelectFirstItem(bool raiseEvent = true)
        {
            if (Items.Count == 0)
            {
                return;
            }
            bool block = blockEvent;
            blockEvent = true;
            SelectedItems.Clear();
            Items[0].Selected = true;
            Items[0].Focused = true;
            Items[0].EnsureVisible();
            blockEvent = block;
            if (raiseEvent)
            {
                RaiseSelectionChanged();
            }
        }

        /// <summary>Removes every row; with <paramref name="raiseEvent"/> the (empty) selection is reported.</summary>
        public void ClearItems(bool raiseEvent)
        {
            bool block = blockEvent;
            blockEvent = true;
            Items.Clear();
            blockEvent = block;
            if (raiseEvent)
            {
                RaiseSelectionChanged();
            }
        }
    }

    /// <summary>The control center's list view.</summary>
    public class ControlCenterListView : CommonListView
    {
        private const string Up = " \u25B2", Down = " \u25BC";

        /// <summary>Marks <paramref name="column"/> of <paramref name="list"/> with the sort order (an arrow after its title) and unmarks the others.</summary>
        public static void SetColumnImageToRight(ListView list, int column)
        {
            for (int i = 0; i < list.Columns.Count; i++)
            {
                string text = list.Columns[i].Text;
                if (text.EndsWith(Up, StringComparison.Ordinal) || text.EndsWith(Down, StringComparison.Ordinal))
                {
                    text = text.Substring(0, text.Length - Up.Length);
                }
                if (i == column && list.Sorting != SortOrder.None)
                {
                    text += list.Sorting == SortOrder.Ascending ? Up : Down;
                }
                list.Columns[i].Text = text;
            }
        }
    }

    /// <summary>Sorts the rows of a list view by one column, as text, in the order set.</summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>Sorts by the first column, unsorted.</summary>
        public ListViewColumnSorter()
        {
            Order = SortOrder.None;
        }

        /// <summary>The column sorted by.</summary>
        public int SortColumn { get; set; }
        /// <summary>The order.</summary>
        public SortOrder Order { get; set; }

        /// <summary>Compares two rows.</summary>
        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
            {
                return 0;
            }
            int result = string.Compare(Text(x, SortColumn), Text(y, SortColumn), StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Descending ? -result : result;
        }

        internal static string Text(object item, int column)
        {
            ListViewItem row = (ListViewItem)item;
            return column < row.SubItems.Count ? row.SubItems[column].Text : string.Empty;
        }
    }

    /// <summary>Sorts the rows of a list view by one column, as text, numbers or dates.</summary>
    public class ListViewItemComparer : IComparer
    {
        /// <summary>How the column's texts are compared.</summary>
        public enum ComparisonType
        {
            /// <summary>As texts.</summary>
            String,
            /// <summary>As whole numbers.</summary>
            Int,
            /// <summary>As dates.</summary>
            DateTime,
        }

        private readonly int m_column;
        private readonly ComparisonType m_type;
        private readonly SortOrder m_order;

        /// <summary>Sorts by <paramref name="column"/> compared as <paramref name="type"/> in <paramref name="order"/>.</summary>
        public ListViewItemComparer(int column, ComparisonType type, SortOrder order)
        {
            m_column = column;
            m_type = type;
            m_order = order;
        }

        /// <summary>Compares two rows.</summary>
        public int Compare(object x, object y)
        {
            string a = ListViewColumnSorter.Text(x, m_column), b = ListViewColumnSorter.Text(y, m_column);
            int result;
            long na, nb;
            DateTime da, db;
            if (m_type == ComparisonType.Int && long.TryParse(a, out na) && long.TryParse(b, out nb))
            {
                result = na.CompareTo(nb);
            }
            else if (m_type == ComparisonType.DateTime && DateTime.TryParse(a, CultureInfo.CurrentCulture, DateTimeStyles.None, out da) && DateTime.TryParse(b, CultureInfo.CurrentCulture, DateTimeStyles.None, out db))
            {
                result = da.CompareTo(db);
            }
            else
            {
                result = string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
            }
            return m_order == SortOrder.Descending ? -result : result;
        }
    }
}
