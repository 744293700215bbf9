/*
 * Builds a toolbar of header controls that each drop down a context menu, whose child items can be
 * added, ordered, removed and triggered by hotkeys. ExtendedToolBarMenuItemWrapper carries either
 * a header control or a batch of child items tagged with a header name. ExtendedToolBarStrip.Add
 * must receive the header wrapper first, because that call creates the menu that later child
 * wrappers with the same name are added to. Four dictionaries share the state: menus by header
 * name, wrappers by header control, per-header order lists that may hold "-" separator markers,
 * and shortcut-to-item mappings. Pressing a header shows its menu below it, and closing a menu or
 * one of its items' drop-downs releases a pressed NGImageButton header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using SharpLibrary.Menus;
using SharpLibrary.Base;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Holds one of two shapes: a header wrapper (control, name, optional font) built by
    /// CreateNewHeaderItem, or a child wrapper (items plus the name of the header they belong to)
    /// built by CreateNewChildItem; the private constructors keep callers on those factories.
    /// </summary>
    public class ExtendedToolBarMenuItemWrapper
    {
        private Control m_MenuHeader;
        /// <summary>
        /// Stays null until ExtendedToolBarStrip.Add assigns a menu to a header wrapper; child
        /// wrappers never get one.
        /// </summary>
        private NGContextMenuStrip m_Menu;
        private string m_HeaderName;
        private NGToolStripMenuItemCollection m_MenuItems;
        private Font m_Font;
        /// <summary>
        /// When true, clicking an item in this header's menu copies the item's text onto the header
        /// control.
        /// </summary>
        private bool m_UpdateControlText = false;

        internal bool UpdateControlText
        {
            get { return m_UpdateControlText; }
            set { m_UpdateControlText = value; }
        }

        public Font Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        private ExtendedToolBarMenuItemWrapper(NGToolStripMenuItemCollection menuItems, string headerName, bool updateControlText)
        {
            m_MenuItems = menuItems;
            m_HeaderName = headerName;
            m_UpdateControlText = updateControlText;
        }

        private ExtendedToolBarMenuItemWrapper(Control menuHeader, string headerName, Font font, bool updateControlText)
        {
            m_MenuHeader = menuHeader;
            m_HeaderName = headerName;
            m_Font = font;
            m_UpdateControlText = updateControlText;
        }

        /// <summary>
        /// Overloads without a font pass null, which leaves the menu's own font in place when the
        /// strip adds the header.
        /// </summary>
        public static ExtendedToolBarMenuItemWrapper CreateNewHeaderItem(Control menuHeader, string headerName)
        {
            return new ExtendedToolBarMenuItemWrapper(menuHeader, headerName, null, false);
        }
        public static ExtendedToolBarMenuItemWrapper CreateNewHeaderItem(Control menuHeader, string headerName, bool updateControlText)
        {
            return new ExtendedToolBarMenuItemWrapper(menuHeader, headerName, null, updateControlText);
        }
        public static ExtendedToolBarMenuItemWrapper CreateNewHeaderItem(Control menuHeader, string headerName, Font font)
        {
            return new ExtendedToolBarMenuItemWrapper(menuHeader, headerName, font, false);
        }
        public static ExtendedToolBarMenuItemWrapper CreateNewHeaderItem(Control menuHeader, string headerName, Font font, bool updateControlText)
        {
            return new ExtendedToolBarMenuItemWrapper(menuHeader, headerName, font, updateControlText);
        }

        /// <summary>
        /// The headerName must match a header already added to the strip, because the strip looks
        /// the menu up by that name.
        /// </summary>
        public static ExtendedToolBarMenuItemWrapper CreateNewChildItem(NGToolStripMenuItemCollection menuItems, string headerName)
        {
            return new ExtendedToolBarMenuItemWrapper(menuItems, headerName, false);
        }

        public string HeaderName
        {
            get { return m_HeaderName; }
            set { m_HeaderName = value; }
        }
        public NGToolStripMenuItemCollection MenuItems
        {
            get { return m_MenuItems; }
            set { m_MenuItems = value; }
        }
        public Control MenuHeader
        {
            get { return m_MenuHeader; }
            set { m_MenuHeader = value; }
        }
        public NGContextMenuStrip Menu
        {
            get { return m_Menu; }
            set { m_Menu = value; }
        }
    }

    public class ExtendedToolBarStrip : ExtendedToolBarPanel
    {
        /// <summary>
        /// Header wrappers keyed by header name; each value's Menu holds that header's items.
        /// </summary>
        private Dictionary<string, ExtendedToolBarMenuItemWrapper> m_Items;
        /// <summary>
        /// The same header wrappers keyed by their control, so the mouse handlers can go from the
        /// sender to its menu.
        /// </summary>
        private Dictionary<Control, ExtendedToolBarMenuItemWrapper> m_ItemsbyHeader;
        /// <summary>
        /// Per-header item texts in display order; a "-" entry asks for a separator right after the
        /// preceding item.
        /// </summary>
        private Dictionary<string, List<string>> m_OrderedLists;
        /// <summary>
        /// The first ThreeStateOnOffButton header added; Add presses a new one only while this is
        /// null.
        /// </summary>
        private ThreeStateOnOffButton m_LastSelected;
        private bool m_UpdateHeaderControlText = false;
        private PopupMenu m_PopupMenu = new PopupMenu();
        /// <summary>
        /// One item per shortcut; a later item registered with the same shortcut replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<Shortcut, NGToolStripMenuItem> m_ShortcutKeyCollection = new Dictionary<Shortcut, NGToolStripMenuItem>();

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Any exception during setup is shown in a message box rather than thrown, so construction
        /// still returns a control; the transparent back color and name set here override the
        /// values from InitializeComponent.
        /// </summary>
        public ExtendedToolBarStrip()
            : base()
        {
            try
            {
                InitializeComponent();

                m_Items = new Dictionary<string, ExtendedToolBarMenuItemWrapper>();
                m_ItemsbyHeader = new Dictionary<Control, ExtendedToolBarMenuItemWrapper>();
                m_OrderedLists = new Dictionary<string, List<string>>();

                this.BorderStyle = BorderStyle.None;
                this.BackColor = System.Drawing.Color.Transparent;
                HandleCreated += new EventHandler(ExtendedToolBarStrip_HandleCreated);
                m_PopupMenu.Style = PopupMenuStyle.oXPBlue;
                Name = "ExtendedToolBarStrip";
            }
            catch (Exception err)
            { MessageBox.Show(err.ToString()); }

        }

        /// <summary>
        /// The event broker calls OnHotKeyRequested by its name on the UI thread, so renaming that
        /// method breaks hotkeys without a compile error; nothing subscribes in design mode or when
        /// no WorkItem exists.
        /// </summary>
        private void ExtendedToolBarStrip_HandleCreated(object sender, EventArgs e)
        {
            if(!DesignMode && ReviewHelper.Instance.WorkItem != null)
                ReviewHelper.Instance.WorkItem.EventTopics["HotKeyRequestedEvent"].AddSubscription(this, "OnHotKeyRequested", ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface);
        }

        public int MinSpace
        {
            get
            {
                return m_MinSpace;
            }
            set
            {
                m_MinSpace = value;
            }
        }

        #region public methods

        /// <summary>
        /// Each call appends a new default Button to Controls and returns the same shared
        /// PopupMenu, styled in the constructor.
        /// </summary>
        public PopupMenu Add()
        {
            Controls.Add(new Button());
            return m_PopupMenu;
        }

        private NGContextMenuStrip CreateMenuItemHeader()
        {
            NGContextMenuStrip menu = new NGContextMenuStrip();
            menu.DropShadowEnabled = true;
            return menu;
        }

        /// <summary>
        /// A null header name hands the list to SetOrder; otherwise the list replaces any earlier
        /// order for that header, and if the header already has items they are reordered at once,
        /// while child items added later are ordered by Sort.
        /// </summary>
        public void RegisterMenuItemsOrder(string headerMenuItemName, params string[] list)
        {
            if (headerMenuItemName == null)
            {
                SetOrder(list);
            }
            else
            {
                if (m_OrderedLists.ContainsKey(headerMenuItemName))
                    m_OrderedLists.Remove(headerMenuItemName);

                m_OrderedLists.Add(headerMenuItemName, new List<string>(list));
                if (m_Items.ContainsKey(headerMenuItemName))
                {
                    // Every registered header gets a Menu in Add, so only the item count needs
                    // checking here.
                    if (m_Items[headerMenuItemName].Menu.Items.Count > 0)
                        ReorderItems(headerMenuItemName);
                }
            }
        }

        /// <summary>
        /// Only a registered, enabled item is clicked; errors while clicking are logged rather than
        /// raised to the publisher.
        /// </summary>
        public void OnHotKeyRequested(object sender, EventArgs<Shortcut> e)
        {
            try
            {
                Shortcut hotkey = e.Data;
                if (m_ShortcutKeyCollection.ContainsKey(hotkey) && m_ShortcutKeyCollection[hotkey].Enabled)
                {
                    m_ShortcutKeyCollection[hotkey].PerformClick();
                }
            }
            catch (Exception err)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
            }
        }


        /// <summary>
        /// Rebuilds the menu by insertion: each non-separator item is appended unless its text
        /// appears in the order list at an index below the current length, in which case it is
        /// inserted at that index. For order [Open, Save] and items [Save, Open], Save goes to 0
        /// giving [Save], then Open has index 0, below length 1, and is inserted at 0, giving
        /// [Open, Save].
        /// </summary>
        private void ReorderItems(string headerName)
        {
            ExtendedToolBarMenuItemWrapper element = m_Items[headerName];
            List<ToolStripItem> newList = new List<ToolStripItem>();
            int position;
            int index;

            foreach (ToolStripItem item in element.Menu.Items)
            {
                // Existing separators are dropped here; the only separators in the result are
                // those the order list asks for.
                if (item is ToolStripSeparator)
                    continue;
                position = newList.Count;
                //see if order is specified
                if (m_OrderedLists.ContainsKey(headerName))
                {
                    index = m_OrderedLists[headerName].IndexOf(item.Text);
                    if (index != -1 && index < position)
                        position = index;
                }

                newList.Insert(position, item);
                // Checks the order entry after the item's chosen position, so a "-" there adds a
                // separator right behind it.
                if (m_OrderedLists.ContainsKey(headerName) && m_OrderedLists[headerName].Count > position + 1 && m_OrderedLists[headerName][position + 1] == "-")
                    newList.Insert(position + 1, new ToolStripSeparator());
            }

            // Clearing first and re-adding lets the same item objects be placed in the new order.
            m_Items[headerName].Menu.Items.Clear();

            foreach (ToolStripItem item in newList)
            {
                m_Items[headerName].Menu.Items.Add(item);
            }
        }

        /// <summary>
        /// Empties every registry as well as the child controls; m_LastSelected is kept, so headers
        /// added afterwards are not pressed automatically.
        /// </summary>
        public override void ClearAll()
        {
            m_Items.Clear();
            m_ItemsbyHeader.Clear();
            m_OrderedLists.Clear();
            m_ShortcutKeyCollection.Clear();
            Controls.Clear();
            base.ClearAll();
        }

        /// <summary>
        /// Returns the Text of the first header the dictionary enumerates, or null when no header
        /// is registered; it does not consult m_LastSelected.
        /// </summary>
        public string SelectedMenuItem
        {
            get
            {
                foreach (ExtendedToolBarMenuItemWrapper header in m_ItemsbyHeader.Values)
                {
                    return header.MenuHeader.Text;
                }
                return null;
            }
        }


        #endregion

        #region private methods

        //sort by registration
        private void Sort(string headerName)
        {
            // Keys are positions in the order list, so the SortedDictionary yields items in
            // registered order. For order [Open, -, Save] and items [Save, Open], the keys become
            // 2 Save, 0 Open and 1 separator, giving Open, separator, Save.
            SortedDictionary<int, ToolStripItem> sortedList = new SortedDictionary<int, ToolStripItem>();
            // Without an order list for this header the menu keeps insertion order.
            if (m_OrderedLists.ContainsKey(headerName))
            {
                int index;
                foreach (ToolStripItem item in m_Items[headerName].Menu.Items)
                {
                    if (!(item is ToolStripSeparator))
                    {
                        // Items whose text is not in the list never enter sortedList and so
                        // disappear from the menu when it is rebuilt below; two items with the
                        // same listed text make Add throw on the repeated key.
                        if (m_OrderedLists[headerName].Contains(item.Text))
                        {
                            index = m_OrderedLists[headerName].IndexOf(item.Text);
                            sortedList.Add(index, item as NGToolStripMenuItem);
                            if (m_OrderedLists[headerName].Count > index + 1)
                            {
                                if (m_OrderedLists[headerName][index + 1] == "-")
                                {
                                    sortedList.Add(index + 1, new ToolStripSeparator());
                                }
                            }

                        }
                    }
                }

                //clear the items
                m_Items[headerName].Menu.Items.Clear();
                //add to it now sorted
                foreach (ToolStripItem item in sortedList.Values)
                {
                    m_Items[headerName].Menu.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// A header wrapper must be added before any child wrapper with its name, because the child
        /// branch indexes m_Items by that name and throws KeyNotFoundException otherwise.
        /// </summary>
        internal void Add(ExtendedToolBarMenuItemWrapper uiElement)
        {
            if (uiElement.MenuHeader != null)
            {
                uiElement.Menu = CreateMenuItemHeader();
                uiElement.Menu.Closing += new ToolStripDropDownClosingEventHandler(Menu_Closing);

                if (uiElement.Font != null)
                    uiElement.Menu.Font = uiElement.Font;

                uiElement.MenuHeader.MouseDown += new MouseEventHandler(MenuHeader_MouseDown);
                uiElement.MenuHeader.MouseUp += new MouseEventHandler(MenuHeader_MouseUp);

                // Both dictionaries use Add, so a second header with the same name or control
                // throws.
                m_Items.Add(uiElement.HeaderName, uiElement);
                m_ItemsbyHeader.Add(uiElement.MenuHeader, uiElement);
                Controls.Add(uiElement.MenuHeader);
                // Only the first ThreeStateOnOffButton header is pressed and remembered.
                if ((  (uiElement.MenuHeader) is ThreeStateOnOffButton) && (m_LastSelected == null))
                {
                    (( (uiElement.MenuHeader) as ThreeStateOnOffButton)).Press();
                    m_LastSelected = (( (uiElement.MenuHeader) as ThreeStateOnOffButton));
                }
            }
            else
            {
                foreach (NGToolStripMenuItem item in uiElement.MenuItems)
                {
                    m_Items[uiElement.HeaderName].Menu.Items.Add(item);
                    // Sorting after each item keeps the menu in registered order as it grows, at
                    // the cost of re-sorting the whole menu once per added item.
                    Sort(uiElement.HeaderName);
                    item.Click += new EventHandler(menuItem_Click);
                    item.DropDownClosed += new EventHandler(menuItem_DropDownClosed);
                    // Items without a shortcut cannot be reached through OnHotKeyRequested.
                    if (item.Shortcut != Shortcut.None)
                    {
                        if (m_ShortcutKeyCollection.ContainsKey(item.Shortcut))
                        {
                            m_ShortcutKeyCollection.Remove(item.Shortcut);
                        }
                        m_ShortcutKeyCollection.Add(item.Shortcut, item);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the header whose top-level menu contains the item whose drop-down closed and
        /// releases that header if it is an NGImageButton; items in nested submenus are not
        /// matched.
        /// </summary>
        private void menuItem_DropDownClosed(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            foreach (ExtendedToolBarMenuItemWrapper uiElement in m_Items.Values)
            {
                if (uiElement.Menu != null && uiElement.Menu.Items != null && uiElement.Menu.Items.Contains(item))
                {
                    if (uiElement.MenuHeader != null && uiElement.MenuHeader is NGImageButton)
                    {
                        NGImageButton header = uiElement.MenuHeader as NGImageButton;
                        if (header != null)
                        {
                            header.Pressed = false;
                        }

                    }
                }
            }

        }

        /// <summary>
        /// SourceControl is the header passed to Show in MenuHeader_MouseDown, so the button that
        /// opened the menu is released when the menu closes.
        /// </summary>
        private void Menu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            NGContextMenuStrip menu = sender as NGContextMenuStrip;
            NGImageButton header = menu.SourceControl as NGImageButton;
            if (header != null)
            {
                header.Pressed = false;
            }
        }

        /// <summary>
        /// Empty menus are not shown; otherwise trailing separators are dealt with first and the
        /// menu opens at the header's bottom-left corner, for a 24 pixel tall header at (0, 24) in
        /// the header's coordinates.
        /// </summary>
        private void MenuHeader_MouseDown(object sender, MouseEventArgs e)
        {
            Control control = sender as Control;
            if (m_ItemsbyHeader.ContainsKey(control))
            {
                ExtendedToolBarMenuItemWrapper element = m_ItemsbyHeader[control];
                if (element.Menu.Items.Count > 0)
                {
                    RemoveSeperatorFromEnd(element.Menu.Items);
                    element.Menu.Show(control, new System.Drawing.Point(0, control.Height));
                }
            }
        }

        /// <summary>
        /// Removing a header replaces the wrapper's Menu with a fresh empty one and drops the
        /// header from both registries and from Controls.
        /// </summary>
        internal void Remove(ExtendedToolBarMenuItemWrapper uiElement)
        {
            if (uiElement.MenuHeader != null)
            {
                uiElement.Menu = CreateMenuItemHeader();
                uiElement.MenuHeader.Click -= new EventHandler(MenuHeader_Click);
                uiElement.MenuHeader.MouseUp -= new MouseEventHandler(MenuHeader_MouseUp);
                m_Items.Remove(uiElement.HeaderName);
                m_ItemsbyHeader.Remove(uiElement.MenuHeader);
                Controls.Remove(uiElement.MenuHeader);
            }
            else
            {
                // Children of an unknown header, or of a header without a menu, are ignored.
                if (!m_Items.ContainsKey(uiElement.HeaderName) || m_Items[uiElement.HeaderName].Menu == null)
                {
                    return;
                }

                List<int> itemIndexList = new List<int>();
                foreach (NGToolStripMenuItem item in uiElement.MenuItems)
                {
                    int index = m_Items[uiElement.HeaderName].Menu.Items.IndexOf(item);

                    itemIndexList.Add(index);

                    m_Items[uiElement.HeaderName].Menu.Items.Remove(item);
                    item.Click -= new EventHandler(menuItem_Click);

                    // The shortcut key is removed whichever item it currently maps to.
                    if (item.Shortcut != Shortcut.None)
                    {
                        if (m_ShortcutKeyCollection.ContainsKey(item.Shortcut))
                        {
                            m_ShortcutKeyCollection.Remove(item.Shortcut);
                        }
                    }

                }
                
            }
        }

        /// <summary>
        /// Only the first header that has UpdateControlText set and directly contains the clicked
        /// item gets its text updated.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            NGToolStripMenuItem item = sender as NGToolStripMenuItem;
            foreach (ExtendedToolBarMenuItemWrapper uiElement in m_Items.Values)
            {
                if (uiElement.Menu != null && uiElement.Menu.Items != null && uiElement.UpdateControlText && uiElement.Menu.Items.Contains(item))
                {
                    uiElement.MenuHeader.Text = item.Text;
                    break;
                }
            }
        }

        private void MenuHeader_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Get or set update Header with control text
        /// </summary>
        public bool UpdateHeaderControlText
        {
            set
            {
                m_UpdateHeaderControlText = value;
            }

        }

        private void MenuHeader_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recurses into submenus first, then scans from the end for the last visible
        /// NGToolStripMenuItem and hides it only when that item is a ToolStripSeparator; errors are
        /// logged, not thrown.
        /// </summary>
        private void RemoveSeperatorFromEnd(ToolStripItemCollection items)
        {
            try
            {
                if (items == null) return;

                foreach (ToolStripItem item in items)
                {
                    NGToolStripMenuItem menuItem = item as NGToolStripMenuItem;
                    if (menuItem != null && menuItem.DropDown.Items.Count > 0)
                    {
                        RemoveSeperatorFromEnd(menuItem.DropDownItems);
                    }
                }

                if (items.Count > 0)
                {
                    int var;
                    ToolStripItem lastItem = null;
                    for (var = items.Count - 1; var >= 0; var--)
                    {
                        lastItem = items[var] as NGToolStripMenuItem;
                        if (lastItem != null && lastItem.Visible)
                        {
                            break;
                        }
                    }

                    if (lastItem != null && (lastItem is ToolStripSeparator))
                    {
                        lastItem.Visible = false;
                    }
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// get item
        /// </summary>
        /// <param name="headerMenuItem"></param>
        /// <param name="itemName">non localized name</param>
        /// <returns></returns>
        public object GetMenuItem(string headerMenuItem, string itemName)
        {
            // Throws KeyNotFoundException for an unregistered header; matching uses trimmed,
            // case-insensitive text against the localized form of itemName, covers top-level items
            // only, and the first match wins.
            foreach (ToolStripItem item in m_Items[headerMenuItem].Menu.Items)
            {
                NGToolStripMenuItem menuItem = item as NGToolStripMenuItem;
                if (menuItem != null && itemName != null  && menuItem.Text.ToLower().Trim() == ReviewLocalizationManager.Instance.LocalizeString(itemName).Trim().ToLower())
                {
                    return menuItem;
                }
            }

            return null;
        }


        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.Name = "ExtendedToolBarStrip";
            this.Size = new System.Drawing.Size(462, 33);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
