/*
 * Draws a two-column property list in which each row is 16 pixels high: header rows that group
 * items, and item rows with a key on the left and a value on the right of a draggable vertical
 * splitter. Items live in three dictionaries that share the same PropertyItem objects: header name
 * to header item, header item to its children for the grouped view, and key to item for the flat
 * sorted view. Mouse handlers turn a Y coordinate into a row index, and GetItemByIndex maps that
 * index to an item by walking rows in the same order OnPaint draws them, so the two must stay in
 * step. Editing uses one overlaid TextBox, a drop-down button and a popup list window, each moved
 * onto the selected row. m_ItemSizeCount holds the number of visible rows and sets the control
 * height through UpdateSize. A header must be added with AddHeaderItem before AddItem can put
 * items under it.
 */
using System;
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public partial class ExtendedListView : UserControl
    {
        /// <summary>
        /// Margin in pixels that a splitter drag keeps on each side; a resize only enforces it on
        /// the right.
        /// </summary>
        const int MIN_LIMIT = 40;
        /// <summary>
        /// X position of the splitter in client pixels; Load sets it to half the width, and editors
        /// are placed from its integer part.
        /// </summary>
        private float m_XsplitterLocation = 0;
        private EventHandler m_ValueChanged;
        /// <summary>
        /// Raised from MouseDown with the clicked row, header or item, and from Clear with the
        /// first child item.
        /// </summary>
        private GenericEventHandler<PropertyItem> m_SelectionChanged;
        /// <summary>
        /// True from a mouse-down on the splitter until mouse-up; while it is true, MouseMove drags
        /// the splitter.
        /// </summary>
        private bool m_Pressed = false;

        private SolidBrush m_HeaderBrush;
        private SolidBrush m_SelectedItemBrush;
        /// <summary>
        /// Raised after an item's SelectedValue changes through committed typed text, double-click
        /// cycling, the popup list or ChangeValue; only in Validate can a handler set Cancel to
        /// roll the change back.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                m_ValueChanged += value;
            }
            remove
            {
                m_ValueChanged -= value;
            }
        }
        public event GenericEventHandler<PropertyItem> SelectionChanged
        {
            add
            {
                m_SelectionChanged += value;
            }
            remove
            {
                m_SelectionChanged -= value;
            }
        }

        /// <summary>
        /// Set in MouseDown only when the selection moves from one single-value item to another.
        /// </summary>
        private string m_RestoreValue;
        private string m_PrevRestoreValue;
        /// <summary>
        /// Text waiting to be committed for the selected item; selection resets it to the item's
        /// value and TextChanged updates it for single-value items.
        /// </summary>
        private string m_LastTextBoxValue;
        /// <summary>
        /// The item row currently selected and being edited; it is never a header.
        /// </summary>
        PropertyItem m_LastSelectedItem = null;
        private bool m_SortedMode = false;
        /// <summary>
        /// Switches between the grouped view and a flat view ordered by key with SortedDictionary's
        /// default string comparer.
        /// </summary>
        public bool SortedMode
        {
            set
            {
                m_SortedMode = value;
                HideControls();
                if (value)
                {
                    // The flat view has one row per item and no headers, so the grouped count is
                    // saved first. Example: two headers with three items each, one of them
                    // collapsed, gives 2 + 3 = 5 grouped rows, while the flat view shows 6.
                    m_TempItemSizeCount = m_ItemSizeCount;
                    m_ItemSizeCount = m_SortedPropertyItemsList.Count;
                }
                else
                {
                    // Zero means sorted mode was never turned on, so the current count is kept.
                    if (m_TempItemSizeCount != 0)
                        m_ItemSizeCount = m_TempItemSizeCount;
                }
                UpdateSize();
                Invalidate();
            }
            get { return m_SortedMode; }
        }
        /// <summary>
        /// Hides the editors because their rows move when the layout changes.
        /// </summary>
        private void HideControls()
        {
            m_TextBox.Hide();
            m_ListBox.Hide();
            m_Button.Hide();
        }
        private int m_TempItemSizeCount = 0;
        /// <summary>
        /// Number of visible rows; UpdateSize turns it into the control height.
        /// </summary>
        private int m_ItemSizeCount = 0;
        /// <summary>
        /// Row under the pointer, set on each mouse move and read by ShowToolTip.
        /// </summary>
        private PropertyItem m_HoverItem = null;
        /// <summary>
        /// Widest key text plus margins seen while painting. It only grows, and a double-click on
        /// the splitter snaps the splitter to it.
        /// </summary>
        private int m_BestSplitterLocation = 0;
        /// <summary>
        /// Graphics created once on Load and used by MouseMove to measure text for tooltips.
        /// </summary>
        private Graphics m_Gp;
        public ExtendedListView()
        {
            InitializeComponent();
            m_HeaderBrush = new SolidBrush(SystemColors.ActiveBorder);
            m_SelectedItemBrush = new SolidBrush(SystemColors.Highlight);

            // Set all of this values to true in order to avoid flickering this will have to be used with DoubleBuffered = true
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.MouseMove += new MouseEventHandler(ExtendedListView_MouseMove);
            this.MouseDoubleClick += new MouseEventHandler(ExtendedListView_MouseDoubleClick);
            this.MouseDown += new MouseEventHandler(ExtendedListView_MouseDown);
            this.MouseUp += new MouseEventHandler(ExtendedListView_MouseUp);
            this.SizeChanged += new EventHandler(ExtendedListView_SizeChanged);

            // The helpers configure the existing field instances and return them.
            m_Button = GetButtonControl();
            m_TextBox = GetTextBoxControl();
            m_ListBox = GetListBoxControl();

            // The list box is not added to Controls: it has a Deactivate event and is placed in
            // screen coordinates, so it is shown as a separate window.
            Controls.Add(m_Button);
            Controls.Add(m_TextBox);
            this.BorderStyle = BorderStyle.None;

            CreateTemp();
            // Placement needs the real width, so it waits for Load.
            this.Load += new EventHandler(ExtendedListView_Load);
            

            this.ParentChanged += new EventHandler(ExtendedListView_ParentChanged);
            
        }

        /// <summary>
        /// Turns on CausesValidation for whatever parent the control is placed in, each time it is
        /// reparented.
        /// </summary>
        void ExtendedListView_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                this.Parent.CausesValidation = true;
            }
        }

        void ExtendedListView_Load(object sender, EventArgs e)
        {
            m_Gp = CreateGraphics();
            // Uses integer division, so a width of 301 puts the splitter at 150.
            m_XsplitterLocation = this.Width / 2;
            UpdateControlSizeLocation();
            Invalidate();
        }

        /// <summary>
        /// Expend and collapse on double click
        /// </summary>
        /// <param name="sender"></param>
        void ExtendedListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click on the splitter snaps it to the widest key measured so far.
            if (IsMouseOnSplitter(new Point(e.X, e.Y)))
            {
                m_XsplitterLocation = m_BestSplitterLocation;
                UpdateControlSizeLocation();
                Invalidate();
                return;
            }
            // Each row is 16 pixels, so Y = 37 gives floor(2.31) = 2, the third row.
            int indexNum = (int)Math.Floor(e.Y / 16.0);
            PropertyItem item = GetItemByIndex(indexNum);
            if (item != null && item.Enabled)
            {
                // On an item row, this reuses the text box handler that cycles through the values;
                // on a header row, it toggles collapse.
                if (!item.IsHeader)
                    m_TextBox_MouseDoubleClick(sender, e);
                else
                    CollapseExpend(item);
            }
        }

        /// <summary>
        /// Creates a new borderless bold TextBox that stays hidden until an item row is selected.
        /// </summary>
        private TextBox GetTextBoxControl()
        {
            m_TextBox = new TextBox();
            m_TextBox.BorderStyle = BorderStyle.None;
            m_TextBox.Font = new Font(m_TextBox.Font, FontStyle.Bold);
            m_TextBox.Visible = false;
            m_TextBox.LostFocus += new EventHandler(m_TextBox_LostFocus);
            m_TextBox.MouseDoubleClick += new MouseEventHandler(m_TextBox_MouseDoubleClick);
            m_TextBox.TextChanged += new EventHandler(m_TextBox_TextChanged);

            return m_TextBox;       
        }

        /// <summary>
        /// Commits pending typed text only when the selected item has a single value, since
        /// multi-value items are committed at the moment they change. Returns false if a
        /// ValueChanged handler cancels.
        /// </summary>
        internal bool ValidateValues()
        {
            if (m_LastSelectedItem != null && m_LastSelectedItem.Values.Count == 1)
            {
                return Validate(m_LastSelectedItem, null);
            }
            return true;
        }

        /// <summary>
        /// Validates the previously selected item and passes e on, so a cancel from a handler
        /// reaches the caller's CancelEventArgs.
        /// </summary>
        internal bool ValidateValues(CancelEventArgs e)
        {
            if (m_PrevSelectedItem.Values.Count == 1)
            {
                return Validate(m_PrevSelectedItem, e);
            }
            return true;
        }

        /// <summary>
        /// If the typed text differs from the item's value, writes it into the item and raises
        /// ValueChanged. On Cancel, it puts the old value back into both the item and the text box
        /// and sets e.Cancel when e is given. With no listener, the new value stays and the method
        /// returns true. Example: value "10", typed "12", handler cancels, so the item and the box
        /// return to "10" and the method returns false.
        /// </summary>
        private bool Validate(PropertyItem item, CancelEventArgs e)
        {
            if (item.SelectedValue != m_LastTextBoxValue) //was change
            {
                string lastVal = item.SelectedValue;
                item.SelectedValue = m_LastTextBoxValue;
                string newVal = item.SelectedValue;
                PropertyItem parentItem = GetHeaderItem(item);
                if (m_ValueChanged != null)
                {
                    PropertyItemEventArgs args = new PropertyItemEventArgs("item", "parentItem", "", true);
                    m_ValueChanged(this, args);
                    if (args.Cancel)
                    {
                        item.SelectedValue = lastVal;
                        m_TextBox.Text = lastVal;
                        if (e != null)
                            e.Cancel = true;
                        Invalidate();
                    }
                    return !args.Cancel;
                }
            }
            return true;
        }

        private void m_TextBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateValues(e);
        }

        /// <summary>
        /// Linear search over the groups; returns null when no group's list contains the item.
        /// </summary>
        private PropertyItem GetHeaderItem(PropertyItem item)
        {
            foreach (KeyValuePair<PropertyItem, System.Collections.Generic.List<PropertyItem>> keyVal in m_PropertyItemsList)
            {
                if (keyVal.Value.Contains(item))
                    return keyVal.Key;
            }
            return null;
        }

        /// <summary>
        /// The row is found from the text box's top edge, which MouseDown sets to row*16+3, so
        /// floor((row*16+3)/16) gives the row back.
        /// </summary>
        void m_TextBox_TextChanged(object sender, EventArgs e)
        {
            PropertyItem item = GetItemFromPoint(new Point(m_TextBox.Location.X, m_TextBox.Location.Y));
            if (item.Values.Count == 1)
            {
                m_LastTextBoxValue = m_TextBox.Text;
            }
        }

        /// <summary>
        /// Moves to the next value and wraps around. Example: Values {"A","B","C"} with "C"
        /// selected gives index 2, then 3 % 3 = 0, so "A". A value missing from the list gives
        /// IndexOf -1, which leads to the first value. The event here cannot cancel the change.
        /// </summary>
        void m_TextBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PropertyItem item = GetItemFromPoint(new Point(m_TextBox.Location.X, m_TextBox.Location.Y));
            if (item.Values.Count > 1)
            {
                int curIndex = item.Values.IndexOf(item.SelectedValue);
                ++curIndex;
                curIndex %= item.Values.Count;
                m_TextBox.Text = item.Values[curIndex];
                item.SelectedValue = item.Values[curIndex];
                if (m_ValueChanged != null)
                {
                    PropertyItem parentItem = GetHeaderItem(item);
                    m_ValueChanged(sender, new PropertyItemEventArgs("selectedItem", "parentItem", "", true));
                }
            }
        }

        /// <summary>
        /// The text box stays visible when focus has moved to its drop-down button, which MouseDown
        /// focuses for multi-value rows.
        /// </summary>
        void m_TextBox_LostFocus(object sender, EventArgs e)
        {
            if (!m_Button.Focused)
            {
                m_TextBox.Hide();
            }
        }

        /// <summary>
        /// Sets up a 16x15 button anchored to the right; it stays hidden until a multi-value row is
        /// selected.
        /// </summary>
        private ExtendedDropwDownButton GetButtonControl()
        {
            m_Button.Text = string.Empty;
            m_Button.Size = new Size(16, 15);
            m_Button.Anchor = AnchorStyles.Right;
            m_Button.Visible = false;
            m_Button.LostFocus += new EventHandler(m_Button_LostFocus);
            m_Button.Click += new EventHandler(m_Button_Click);
            return m_Button;
        }

        void m_Button_Click(object sender, EventArgs e)
        {
            // The popup opens below the button, with its left edge at the splitter, converted to
            // screen coordinates.
            Point location = new Point((int)m_XsplitterLocation, ((Control)sender).Bounds.Bottom);
            m_ListBox.Location = PointToScreen(location);
            // The row comes from the button's Y, which MouseDown set to row*16+1.
            PropertyItem item = GetItemFromPoint(new Point(m_Button.Location.X, m_Button.Location.Y));
            m_ListBox.listBox1.Items.Clear();
            m_ListBox.listBox1.Items.AddRange(item.Values.ToArray());
            // The height fits every value plus 10 pixels. Example: 4 values with an ItemHeight of
            // 13 give 62.
            m_ListBox.Size = new Size(this.Width - (int)m_XsplitterLocation, m_ListBox.listBox1.Items.Count * m_ListBox.listBox1.ItemHeight + 10);
            m_ListBox.listBox1.SelectedItem = item.SelectedValue;
            // Show must come after the current value is preselected, because that selection raises
            // SelectedIndexChanged and its handler hides the list.
            m_ListBox.Show();
        }

        /// <summary>
        /// Walks the rows in paint order. In sorted mode the rows follow plain key order. In
        /// grouped mode each header is one row, followed by its children if it is expanded.
        /// Example: H1 expanded with two children and H2 collapsed gives 0 = H1, 1 and 2 =
        /// children, 3 = H2, and index 4 returns null.
        /// </summary>
        private PropertyItem GetItemByIndex(int index)
        {
            int currentIndex = 0;
            if (m_SortedMode)
            {
                foreach (PropertyItem item in m_SortedPropertyItemsList.Values)
                {
                    if (currentIndex == index)
                        return item;
                    ++currentIndex;
                }
            }
            else
            {
                foreach (PropertyItem item1 in m_PropertyItemsList.Keys)
                {
                    if (index == currentIndex)
                        return item1;
                    if (!item1.Collapsed)
                    {
                        foreach (PropertyItem item2 in m_PropertyItemsList[item1])
                        {
                            ++currentIndex;
                            if (index == currentIndex)
                                return item2;
                        }
                    }
                    // Moves past the header row, or past its last child, to the next header's row.
                    ++currentIndex;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the Y coordinate matters, since rows span the full width.
        /// </summary>
        private PropertyItem GetItemFromPoint(Point point)
        {
            int indexNum = (int)Math.Floor(point.Y / 16.0);
            return GetItemByIndex(indexNum);
        }

        /// <summary>
        /// Acts only while the third ancestor up is the active form; the button is then hidden
        /// unless it sits on the selected row.
        /// </summary>
        void m_Button_LostFocus(object sender, EventArgs e)
        {
            if (Parent.Parent.Parent == Form.ActiveForm)
            {
                PropertyItem item = GetItemFromPoint(new Point(m_Button.Location.X, m_Button.Location.Y));
                if (item != m_LastSelectedItem)
                {
                    m_Button.Hide();
                }
            }
        }

        /// <summary>
        /// Wires the popup window: deactivating it closes it, and choosing a value commits that
        /// value.
        /// </summary>
        private WindowListBox GetListBoxControl()
        {
            m_ListBox.LostFocus += new EventHandler(m_ListBox_LostFocus);
            m_ListBox.Deactivate += new EventHandler(m_ListBox_Deactivate);
            m_ListBox.listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
            return m_ListBox;
        }

        /// <summary>
        /// Ignores a cleared selection, so a cleared list leaves the popup open.
        /// </summary>
        void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ListBox.listBox1.SelectedItem != null)
            {
                string value = m_ListBox.listBox1.SelectedItem.ToString();
                PropertyItem item = GetItemFromPoint(new Point(m_Button.Location.X, m_Button.Location.Y));

                // Raises ValueChanged only when the choice differs from the text box text, then
                // updates the text and repaints. Any non-null selection closes the popup, even
                // when the value is unchanged.
                if (item.SelectedValue != value)
                {
                    item.SelectedValue = value;
                    if (m_ValueChanged != null && m_ListBox.listBox1.SelectedItem.ToString() != m_TextBox.Text)
                    {
                        PropertyItem parentItem = GetHeaderItem(item);
                        m_ValueChanged(sender, new PropertyItemEventArgs("item", "parentItem", "", true));
                    }
                    m_TextBox.Text = value;
                    Invalidate();
                }
                m_ListBox.Hide();
            }
        }

        void m_ListBox_Deactivate(object sender, EventArgs e)
        {
            m_ListBox.Hide();
        }

        void m_ListBox_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A width of 0 is ignored so that it never becomes the stored size.
        /// </summary>
        void ExtendedListView_SizeChanged(object sender, EventArgs e)
        {
            if (this.Width == 0)
                return;
            if (m_PrevSize != Size.Empty)
            {
                // Moves the splitter by about a quarter of the width change. Example: 400 to 480
                // gives ceil(80/2) = 40, then 40/2 = 20, so the splitter moves 20. Shrinking 400
                // to 390 gives -5, then (int)-2.5 = -2.
                float xOffset = (float)Math.Ceiling((this.Width - m_PrevSize.Width) / 2.0);
                m_XsplitterLocation += (int)(xOffset / 2);
                if (this.Width - m_XsplitterLocation < MIN_LIMIT)
                {
                    m_XsplitterLocation = this.Width - MIN_LIMIT;
                }
                UpdateControlSizeLocation();
            }
            // The first call only records the size and does not move the splitter.
            m_PrevSize = this.Size;
        }


        private void CreateTemp()
        {
        }

        /// <summary>
        /// Removes nothing: clears the selection flag on every child item and selects the first
        /// child in the dictionary's enumeration order. It seeds the edit state and raises
        /// SelectionChanged for that child. OnPaint calls it once, on the first paint.
        /// </summary>
        public void Clear()
        {
            bool first = true;
            foreach (KeyValuePair<PropertyItem, System.Collections.Generic.List<PropertyItem>> keyVal in m_PropertyItemsList)
            {
                foreach (PropertyItem item in m_PropertyItemsList[keyVal.Key])
                {
                    if (first)
                    {
                        first = false;
                        item.Selected = true;
                        m_LastSelectedItem = item;
                        m_LastTextBoxValue = item.SelectedValue;
                        if (m_SelectionChanged != null)
                            m_SelectionChanged(item);
                    }
                    else
                        item.Selected = false;
                }
            }
        }

        /// <summary>
        /// The header must already exist through AddHeaderItem, or the lookup throws
        /// KeyNotFoundException; a duplicate key makes SortedDictionary.Add throw
        /// ArgumentException. A header enters the grouped dictionary only with its first child.
        /// </summary>
        public void AddItem(string headerName, string key, List<string> values, string selectedValue, string description, string eventName)
        {
            PropertyItem newItem = new PropertyItem(key, values, selectedValue, false, description, eventName);
            if (!m_PropertyItemsList.ContainsKey(m_HeaderItemsList[headerName]))
                m_PropertyItemsList[m_HeaderItemsList[headerName]] = new System.Collections.Generic.List<PropertyItem>();
            m_PropertyItemsList[m_HeaderItemsList[headerName]].Add(newItem);
            m_SortedPropertyItemsList.Add(key, newItem);
            Invalidate();
            // An item under a collapsed header adds no visible row.
            if (!m_HeaderItemsList[headerName].Collapsed)
            {
                ++m_ItemSizeCount;
                UpdateSize();
            }
            
        }

        private void UpdateSize()
        {
            // One extra pixel leaves room for the bottom line. Example: 5 rows give a height of
            // 81.
            Size = new Size(this.Width, m_ItemSizeCount * 16 + 1);
        }

        /// <summary>
        /// Each header adds one row to the count. Header keys must be unique, or Dictionary.Add
        /// throws.
        /// </summary>
        public void AddHeaderItem(string key, string headerDesc, string eventName)
        {
            PropertyItem newItem = new PropertyItem(key, null, null, true, headerDesc, eventName);
            m_HeaderItemsList.Add(key, newItem);
            Invalidate();

            m_ItemSizeCount++;
            UpdateSize();
        }

        void ExtendedListView_MouseUp(object sender, MouseEventArgs e)
        {
            m_Pressed = false;
        }

        private bool IsMouseOnSplitter(Point point)
        {
            // Hits within 2 pixels on either side, because the comparisons are strict. Example:
            // with the splitter at 120, X from 118 to 122 counts.
            if ((point.X < m_XsplitterLocation + 3) && (point.X > m_XsplitterLocation - 3))
                return true;
            return false;
        }

        private void ExtendedListView_MouseMove(object sender, MouseEventArgs e)
        {
            int indexNum = (int)Math.Floor(e.Y / 16.0);
            m_HoverItem = GetItemByIndex(indexNum);
            ShowToolTip(m_Gp);
            
            if(IsMouseOnSplitter(new Point(e.X, e.Y)))
            {
                    Cursor = Cursors.VSplit;
            }
            else
            {
                if (!m_Pressed)
                    Cursor = Cursors.Default;
            }

            if (m_Pressed)
            {
                // Keeps the drag between MIN_LIMIT and Width - MIN_LIMIT. Example: a width of 300
                // limits the splitter to the range 40 to 260.
                if (e.X < MIN_LIMIT)
                {
                    m_XsplitterLocation = MIN_LIMIT;
                }
                else if (e.X > this.Width - MIN_LIMIT)
                {
                    m_XsplitterLocation = this.Width - MIN_LIMIT;
                }
                else
                {
                    m_XsplitterLocation = e.X;
                }
                UpdateControlSizeLocation();
                Invalidate();
            }
        }

        /// <summary>
        /// Width of the left gutter that DrawSide paints; key text starts 2 pixels to its right.
        /// </summary>
        int m_StartX = 16;
        System.Windows.Forms.ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Shows the full key when the pointer is in the key column and the key text runs past the
        /// splitter. Shows the full value when the pointer is in the value column and the value
        /// runs past the control's width. Otherwise it clears the tooltip. Example: a key 110
        /// pixels wide needs 16 + 2 + 110 = 128, which is more than a splitter at 120, so the
        /// tooltip appears.
        /// </summary>
        private void ShowToolTip(Graphics g)
        {
            if (m_HoverItem != null)
            {
                // Reads the current cursor position rather than the event's coordinates.
                Point cp = PointToClient(Control.MousePosition); 
                int keyWidth = m_StartX + 2 + (int)g.MeasureString(m_HoverItem.Key, Font).Width;
                int valueWidth = (int)m_XsplitterLocation + 2 + (int)g.MeasureString(m_HoverItem.SelectedValue, Font).Width;
                if (cp.X < m_XsplitterLocation &&
                    keyWidth > m_XsplitterLocation &&
                    ParentForm != null)
                {
                    toolTip1.SetToolTip(this, m_HoverItem.Key);
                }
                else
                {
                    if (cp.X > m_XsplitterLocation)
                    {
                        if (valueWidth > this.ClientRectangle.Width && ParentForm != null)
                        {
                            toolTip1.SetToolTip(this, m_HoverItem.SelectedValue);
                        }
                        else
                        {
                            toolTip1.SetToolTip(this, null);
                        }
                    }
                    else
                    {
                        toolTip1.SetToolTip(this, null);
                    }
                }
            }
            else
            {
                toolTip1.SetToolTip(this, null);
            }
        }

        /// <summary>
        /// The value column is Width minus the splitter; the text box and list start 4 pixels right
        /// of the splitter, and the button sits flush right. Each editor keeps its own Y.
        /// </summary>
        private void UpdateControlSizeLocation()
        {
            m_TextBox.Size = new Size(this.Width - (int)m_XsplitterLocation, m_TextBox.Size.Height);
            m_ListBox.Size = new Size(this.Width - (int)m_XsplitterLocation, m_ListBox.Size.Height);
            m_TextBox.Location = new Point((int)m_XsplitterLocation + 4, m_TextBox.Location.Y);
            m_ListBox.Location = new Point((int)m_XsplitterLocation + 4, m_ListBox.Location.Y);
            m_Button.Location = new Point(this.Width - m_Button.Width, m_Button.Location.Y);
        }

        /// <summary>
        /// Item selected before the current one; the CancelEventArgs overload of ValidateValues
        /// uses it.
        /// </summary>
        PropertyItem m_PrevSelectedItem = null;
        /// <summary>
        /// Handles selcted changed
        /// </summary>
        /// <param name="sender"></param>
        void ExtendedListView_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on the splitter only starts a drag, and selection stays as it is.
            if (IsMouseOnSplitter(new Point(e.X, e.Y)))
            {
                m_Pressed = true;
                return;
            }

            int indexNum = (int)Math.Floor(e.Y / 16.0);
            PropertyItem item = GetItemByIndex(indexNum);

            // Leaving a free-text item commits its text first; a cancel stops the click, so the
            // old row stays selected.
            if (item != m_LastSelectedItem && m_LastSelectedItem != null && m_LastSelectedItem.Values.Count == 1)
            {
                bool validated = ValidateValues();
                if (!validated)
                    return;
            }

            if (item != null)
            {
                // Fires for header rows as well as item rows.
                if (m_SelectionChanged != null)
                    m_SelectionChanged(item);

                if (!item.IsHeader)
                {
                    if (m_LastSelectedItem != null)
                    {
                        m_LastSelectedItem.Selected = false;
                    }
                   
                    item.Selected = true;
                    
                    m_PrevSelectedItem = m_LastSelectedItem;
                    m_LastSelectedItem = item;

                    UpdateControlSizeLocation();
                    // Placing the box at row*16+3 keeps handlers that read its Y on this row.
                    // Example: row 4 gives 67, and floor(67/16) = 4.
                    m_TextBox.Location = new Point(m_TextBox.Location.X, indexNum * 16 + 3);
                    m_TextBox.BackColor = Color.White;
                    // Nothing is typed yet: a text equal to the box's raises no TextChanged.
                    m_LastTextBoxValue = item.SelectedValue;
                    m_TextBox.Text = item.SelectedValue;

                    if (item.Values.Count == 1 && m_PrevSelectedItem != null && m_PrevSelectedItem.Values.Count == 1)
                    {
                        m_PrevRestoreValue = m_RestoreValue;
                        m_RestoreValue = item.SelectedValue;
                    }
                    // Puts the caret at the end of the text.
                    m_TextBox.SelectionStart = m_TextBox.Text.Length;
                    if (item.Enabled)
                        m_TextBox.Enabled = true;
                    else
                        m_TextBox.Enabled = false;
                    m_Button.Hide();
                    m_TextBox.Show();
                    m_TextBox.Focus();
                    
                    // A multi-value item is read-only and edited only through its list. The box is
                    // narrowed by the button's width so the button fits at the right. Focusing the
                    // button makes the text box LostFocus handler keep the box visible.
                    if (item.Values.Count != 1)
                    {
                        m_TextBox.ReadOnly = true;
                        m_TextBox.Size = new Size(m_TextBox.Width - m_Button.Width, m_TextBox.Height);
                        if (item.Enabled)
                        {
                            m_Button.Location = new Point(m_Button.Location.X, indexNum * 16 + 1);
                            m_Button.Show();
                            m_Button.Focus();
                        }
                    }
                    else
                    {
                        m_TextBox.ReadOnly = false;
                        
                    }
                    Invalidate();
                    return;
                }
                else
                {
                    // A header toggles only when the click lands in the 9x9 area stored on its
                    // last paint.
                    if (item.PlusMinusArea.Contains(new Point(e.X, e.Y)))
                    {
                        HideAllControls();
                        CollapseExpend(item);
                    }
                }

            }
        }

        private void HideAllControls()
        {
            m_Button.Hide();
            m_ListBox.Hide();
        }

        /// <summary>
        /// Adds or removes the header's child count from the visible rows. Example: 7 rows and a
        /// header with 3 children collapsing give 4 rows, a height of 65. The header must have at
        /// least one child, or the dictionary lookup throws.
        /// </summary>
        private void CollapseExpend(PropertyItem item)
        {
            m_TextBox.Hide();
            m_ListBox.Hide();
            m_Button.Hide();

            item.Collapsed = !item.Collapsed;
            int num = m_PropertyItemsList[item].Count;
            m_ItemSizeCount = item.Collapsed ? m_ItemSizeCount - num : m_ItemSizeCount + num;
            UpdateSize();
            Invalidate();
        }

        /// <summary>
        /// Paint the Side
        /// </summary>
        /// <param name="g"></param>
        private void DrawSide(Graphics g)
        {
            // Fills the 16-pixel gutter on the left over the full height.
            g.FillRectangle(m_HeaderBrush, 0, 0, 16, this.Height);
        }

        /// <summary>
        /// Paints a header
        /// </summary>
        /// <param name="g"></param>
        /// <param name="YTop"></param>
        /// <param name="YBottom"></param>
        /// <param name="item"></param>
        private void DrawHeader(Graphics g, int YTop, int YBottom, PropertyItem item)
        {
            // Fills a band across the full width and draws the key in bold. The key is measured in
            // the regular font to widen m_BestSplitterLocation.
            m_TextKeyBrush = Brushes.Black;
            
            g.FillRectangle(m_HeaderBrush, m_StartX, YTop + 1, Width, 15);
            g.DrawString(item.Key, new Font(Font, FontStyle.Bold), m_TextKeyBrush, m_StartX + 2, YTop + 2);
            
            int keyWidth = (int)g.MeasureString(item.Key, Font).Width + m_StartX + 10;
            m_BestSplitterLocation = (keyWidth > m_BestSplitterLocation) ? keyWidth : m_BestSplitterLocation;

            if (item.Collapsed)
            {
                DrawPlusMinus(true, g, YTop, item);
            }
            else
            {
                DrawPlusMinus(false, g, YTop, item);
            }

            g.DrawLine(m_SpacialLinePen, 0, YBottom, this.Width, YBottom);
        }

        /// <summary>
        /// Paints a Item
        /// </summary>
        /// <param name="g"></param>
        /// <param name="YTop"></param>
        /// <param name="YBottom"></param>
        /// <param name="item"></param>
        private void DrawItem(Graphics g, int YTop, int YBottom, PropertyItem item)
        {
            // The highlight covers only the key column, and the key text turns white on it.
            if (item.Selected)
            {
                g.FillRectangle(m_SelectedItemBrush, m_StartX, YTop + 1, m_XsplitterLocation - m_StartX, 15);
                m_TextKeyBrush = Brushes.White;
            }
            else
                m_TextKeyBrush = Brushes.Black;
            Region prevClip = g.Clip;
            // Clipping to the key column stops long keys from running into the value column. The
            // old clip is restored before the value is drawn.
            g.SetClip(new RectangleF(0, 0, m_XsplitterLocation, this.Height));
            if (item.Enabled)
                g.DrawString(item.Key, this.Font, m_TextKeyBrush, m_StartX + 2, YTop + 2);
            else
                g.DrawString(item.Key, this.Font, m_DisabledTextKeyBrush, m_StartX + 2, YTop + 2);

            int keyWidth = (int)g.MeasureString(item.Key, Font).Width + m_StartX + 10;
            m_BestSplitterLocation = (keyWidth > m_BestSplitterLocation) ? keyWidth : m_BestSplitterLocation;
            g.Clip = prevClip;
            if (item.Enabled)
                g.DrawString(item.SelectedValue, m_TextBox.Font, Brushes.Black, m_XsplitterLocation + 2, YTop + 3);
            else
                g.DrawString(item.SelectedValue, m_TextBox.Font, m_DisabledTextKeyBrush, m_XsplitterLocation + 2, YTop + 3);

            g.DrawLine(m_SplitterPen, m_StartX, YBottom, this.Width, YBottom);
        }

        /// <summary>
        /// Drawing order must match GetItemByIndex, which turns clicks into rows. In grouped mode
        /// Height grows when rows go past it and never shrinks here.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_firstTime)
            {
                m_firstTime = false;
                // The first paint selects the initial item through Clear.
                Clear();
            }
            // The gutter and the splitter line appear only once at least one header has items.
            if (m_PropertyItemsList.Count > 0)
            {
                DrawSide(e.Graphics);
                e.Graphics.DrawLine(m_SplitterPen, m_XsplitterLocation, 0, m_XsplitterLocation, this.Height);
            }
            int index = 0;
            e.Graphics.DrawLine(m_SplitterPen, m_StartX, 0, this.Width, 0);
            if (m_SortedMode)
            {
                foreach (PropertyItem item in m_SortedPropertyItemsList.Values)
                {
                    int YTop = index * 16;
                    int YBottom = YTop + 16;
                    DrawItem(e.Graphics, YTop, YBottom, item);
                    ++index;
                }
            }
            else
            {
                foreach (KeyValuePair<PropertyItem, System.Collections.Generic.List<PropertyItem>> keyVal in m_PropertyItemsList)
                {
                    int YTop = index * 16;
                    int YBottom = YTop + 16;
                    if (this.Height < YBottom + 1)
                    {
                        this.Height = YBottom + 1;
                    }
                    DrawHeader(e.Graphics, YTop, YBottom, keyVal.Key);
                    if (!keyVal.Key.Collapsed)
                    {
                        foreach (PropertyItem item in m_PropertyItemsList[keyVal.Key])
                        {
                            ++index;
                            YTop = index * 16;
                            YBottom = YTop + 16;
                            if (Height < YBottom + 1)
                            {
                                Height = YBottom + 1;
                            }
                            DrawItem(e.Graphics, YTop, YBottom, item);

                        }
                    }
                    ++index;
                }
            }   
        }

        /// <summary>
        /// Draws the plus and minus signs
        /// </summary>
        /// <param name="collapsed"></param>
        /// <param name="graphics"></param>
        /// <param name="YTop"></param>
        private void DrawPlusMinus(bool collapsed, Graphics graphics, int YTop, PropertyItem item)
        {
            // Image 0 appears when the header is collapsed and image 1 when it is expanded. The
            // 9x9 hit area saved on the item is what MouseDown tests, so a header has no hit area
            // until it is painted.
            if (collapsed)
            {
                graphics.DrawImage(imageList1.Images[0], 2, YTop + 4);
            }
            else
            {
                graphics.DrawImage(imageList1.Images[1], 2, YTop + 4);
            }
            item.PlusMinusArea = new Rectangle(2, YTop + 4, 9, 9);
        }

        /// <summary>
        /// Sets the header as collapsed directly, without toggling, and removes its children from
        /// the row count. The header must exist and have items.
        /// </summary>
        internal void CollapseHeader(string header)
        {
            m_HeaderItemsList[header].Collapsed = true;
            m_ItemSizeCount -= m_PropertyItemsList[m_HeaderItemsList[header]].Count;
            UpdateSize();
            Invalidate();
        }

        /// <summary>
        /// Unknown keys are ignored here, while GetItemState throws KeyNotFoundException for them.
        /// </summary>
        internal void ChangeItemState(string itemName, bool enabled)
        {
            if (m_SortedPropertyItemsList.ContainsKey(itemName))
            {
                m_SortedPropertyItemsList[itemName].Enabled = enabled;
                Invalidate();
            }
        }

        internal bool GetItemState(string itemName)
        {
            return m_SortedPropertyItemsList[itemName].Enabled;
        }

        /// <summary>
        /// The key and value are localized before lookup, so the item must have been added under
        /// the localized key text, or the indexer throws. The new value is set and ValueChanged is
        /// raised, which here cannot roll the change back.
        /// </summary>
        internal void ChangeValue(string key, string value)
        {
            key = ReviewLocalizationManager.Instance.LocalizeString(key);
            value = ReviewLocalizationManager.Instance.LocalizeString(value);
            m_SortedPropertyItemsList[key].SelectedValue = value;
            Invalidate();
            PropertyItem parentItem = GetHeaderItem(m_SortedPropertyItemsList[key]);
            PropertyItemEventArgs args = new PropertyItemEventArgs("m_SortedPropertyItemsList[key]", "parentItem", "", true);
            if (m_ValueChanged != null)
                m_ValueChanged(this, args);
        }
    }
}
