/*
 * A WinForms user control that hosts one piece of content in a zone workspace, framed by a
 * gradient top tool bar, a second hidden tool bar, a title bar, a bottom bar and a context menu,
 * and ties these to a CompositeUI WorkItem. Setting WorkItem registers the top bar extension sites
 * and names the three zones. TileOpened then registers the context menu site, fires the TileOpened
 * topic and hooks every menu item so that a click fires the topic the item names. Close and
 * Dispose undo those registrations. DisplayMode moves the top and bottom bars between the content
 * and the workspace, and skin or size changes rebuild the gradient brush that the bars paint with.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D ;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities ;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Collections;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// Marked as a smart part for the CompositeUI framework; the same instance is the view of a
    /// TilePresenter and the ITile that every event topic fired here carries.
    /// </summary>
    [SmartPart()]
    public class Tile : UserControl, ITileView, ITile
    {
        private WorkItem m_WorkItem;
        /// <summary>
        /// A new GUID string for each instance, appended to extension site names such as
        /// "TileTopBar" and "ContextMenuTile" so that several tiles can register sites on the same
        /// root WorkItem without their names colliding.
        /// </summary>
        private string m_ID;
        private object m_Content;
        private TileDisplayFormatter m_DisplayFormatter;
        /// <summary>
        /// Starts as Disabled; while it is Disabled, OnUseOverlayChanged leaves the layout alone,
        /// and the mouse handlers act only in Overlay.
        /// </summary>
        private TileDisplayMode m_TileDisplayMode = TileDisplayMode.Disabled;
        private int m_CounterAdded = 0;
        private int m_CounterRemoved = 0;
        /// <summary>
        /// Vertical gradient sized to m_TopBar's client rectangle; it is the top bar's background
        /// and is also used by the panel1 and m_TopBar2 paint handlers, and Tile_SizeChanged
        /// replaces it.
        /// </summary>
        private LinearGradientBrush m_Brush;
        private ColorBlend m_BackgroundBlend;
        private Brush m_ContextMenuImageMarginBrush;

        #region Constructor

        /// <summary>
        /// Order matters: every control exists only after InitializeComponent, and Init must create
        /// m_Brush before InitSkin assigns its blend, otherwise UpdateGraphicControls would
        /// dereference a null brush.
        /// </summary>
        public Tile()
        {
            this.InitializeComponent();
            _presenter = new TilePresenter();
            _presenter.View = this;
            m_ID = Guid.NewGuid().ToString();            
            m_DisplayFormatter = new TileDisplayFormatter(this);
            m_ContentPanel.AutoSize = true;
            m_ContentPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Suffixed with the tile ID so each tile's workspace has its own name.
            tearoffZoneWorkSpace.Name = "TileMainWorkSpace" + m_ID;
            this.SizeChanged += new EventHandler(Tile_SizeChanged);
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged); 
            Init();
            InitSkin();          
            // A renderer of its own so the context menu's image margin is filled with the skin's
            // brush instead of the default colour.
            ToolStripProfessionalRenderer renderer = new ToolStripProfessionalRenderer();
            renderer.RenderImageMargin += new ToolStripRenderEventHandler(renderer_RenderImageMargin);
            m_ContextMenu.Renderer = renderer;
            m_ContextMenu.ImageList = imageList1;

            // Hooks every control that later enters the content panel, including the one the
            // Content setter adds.
            m_ContentPanel.ControlRemoved += new ControlEventHandler(m_ContentPanel_ControlRemoved);
            m_ContentPanel.ControlAdded += new ControlEventHandler(m_ContentPanel_ControlAdded);

            // m_TopBar2 is registered as the "TileTopBarChild" site but stays hidden here.
            m_TopBar2.Hide();
        }

        /// <summary>
        /// Uses whichever brush InitSkin last built, so a skin change applies at the next repaint.
        /// </summary>
        void renderer_RenderImageMargin(object sender, ToolStripRenderEventArgs e)
        {           
            e.Graphics.FillRectangle(this.m_ContextMenuImageMarginBrush , e.AffectedBounds);
        }

        /// <summary>
        /// Takes off the handlers that m_ContentPanel_ControlAdded attached; each removal drops one
        /// of the panel subscriptions that each addition put on the two bars.
        /// </summary>
        void m_ContentPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            e.Control.MouseEnter -= new EventHandler(Control_MouseEnter);
            e.Control.MouseLeave -= new EventHandler(Control_MouseLeave);
            e.Control.MouseMove -= new MouseEventHandler(Control_MouseMove);
            // The bar fields are checked for null here because Dispose sets them to null.
            if (m_BottomPanel != null)
            {
                m_BottomPanel.MouseMove -= new MouseEventHandler(Control_MouseMove);
                m_BottomPanel.MouseLeave -= new EventHandler(Control_MouseLeave);
            }
            if (m_TopPanel != null)
            {
                m_TopPanel.MouseMove -= new MouseEventHandler(Control_MouseMove);
                m_TopPanel.MouseLeave -= new EventHandler(Control_MouseLeave);
            }
        }

        /// <summary>
        /// Each added control gets one more MouseMove and MouseLeave subscription on both bars, so
        /// with two content controls the bar handlers run twice per event.
        /// </summary>
        void m_ContentPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.MouseEnter += new EventHandler(Control_MouseEnter);
            e.Control.MouseLeave += new EventHandler(Control_MouseLeave);
            e.Control.MouseMove += new MouseEventHandler(Control_MouseMove);
            
            m_BottomPanel.MouseMove += new MouseEventHandler(Control_MouseMove);
            m_BottomPanel.MouseLeave += new EventHandler(Control_MouseLeave);

            m_TopPanel.MouseMove += new MouseEventHandler(Control_MouseMove);
            m_TopPanel.MouseLeave += new EventHandler(Control_MouseLeave);
        }


        /// <summary>
        /// In Overlay mode any movement over the content or either bar brings the bottom bar up; in
        /// the other modes nothing happens.
        /// </summary>
        void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_TileDisplayMode == TileDisplayMode.Overlay)
            {
                m_BottomPanel.ShowBar();
            }
        }

        /// <summary>
        /// MouseLeave also fires when the pointer passes from the content onto a bar inside the
        /// same tile, so MouseInRegion checks whether the pointer is still within the tile before
        /// the bar is reset and hidden.
        /// </summary>
        void Control_MouseLeave(object sender, EventArgs e)
        {
            if (this.m_TileDisplayMode == TileDisplayMode.Overlay)
            {
                if (!MouseInRegion())
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, "Content Mouse Leave");

                    m_BottomPanel.Reset();
                    m_BottomPanel.HideBar();
                }
            }
        }

        private bool MouseInRegion()
        {
            // Control.MousePosition is in screen coordinates, so it is converted to this tile's
            // client coordinates before the test against ClientRectangle.
            Point mousePoint = this.PointToClient(Control.MousePosition);
            return this.ClientRectangle.Contains(mousePoint);
        }
        


        void Control_MouseEnter(object sender, EventArgs e)
        {                 
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, "Content Mouse Enter");
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        private void Init()
        {
            // The two end colours are placeholders; UpdateGraphicControls replaces them with the
            // skin's InterpolationColors.
            this.m_Brush = new LinearGradientBrush(m_TopBar.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
        }
        private void InitSkin()
        {
            // Re-read on each SkinChanged, which calls InitSkin again.
            this.m_BackgroundBlend = SkinManager.Instance.GetColorBlend("NGInternalToolBarContainer", "BackgroundColor");
            this.m_ContextMenuImageMarginBrush = new SolidBrush(SkinManager.Instance.GetColor("ContextMenu", "ImageBackgroundColor"));

            UpdateGraphicControls();
            this.m_TopBar.BackgroundBrush = this.m_Brush;
            this.m_TopBar.Invalidate();

            // The "Font Size" setting is parsed with float.Parse, so a value that is not a number
            // throws, which during construction aborts creating the tile.
            SetFont(float.Parse(ReviewHelper.Instance.Settings.GetString("Font Size")));

        }

        /// <summary>
        /// Must follow every creation of a new m_Brush, because a new brush carries only the empty
        /// placeholder colours.
        /// </summary>
        private void UpdateGraphicControls()
        {
            this.m_Brush.InterpolationColors = this.m_BackgroundBlend;

        }
        /// <summary>
        /// A new brush is built only when the tile and the top bar's client rectangle both have
        /// positive width and height, since LinearGradientBrush rejects an empty rectangle;
        /// otherwise the old brush is kept and only a repaint is requested. Exceptions are logged,
        /// not rethrown.
        /// </summary>
        void Tile_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Width > 0 )
                {
                    if (this.m_TopBar.ClientRectangle.Height > 0 )
                    {
                        if (this.m_TopBar.ClientRectangle.Width > 0 )
                        {
                            this.m_Brush = new LinearGradientBrush(m_TopBar.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);

                            UpdateGraphicControls();
                            this.m_TopBar.BackgroundBrush = this.m_Brush;
                        }
                    }
                }
                m_TopBar.Invalidate();
            } 
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }
        #endregion                

        #region EventSubscribers

        /// <summary>
        /// The topic string has to match the publisher's exactly; every tile receives the event and
        /// compares the new tile against itself.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSelectedWorkSpaceItemChanged(object sender, SelectedTileChangedEventArgs e)
        {
            try
            {
                IWorkspaceTile newTile = e.NewTile;
                if (this == newTile)
                {
                    m_TopPanel.Selected = true;
                }
                else
                {
                    m_TopPanel.Selected = false;
                }
                // The context menu's shortcuts act on the selected tile only (a torn-off tile keeps
                // its own, in its own window).
                IWorkspaceTile tile = this as IWorkspaceTile;
                m_ContextMenu.Enabled = this == newTile || (tile != null && tile.IsTearOff);
            }
            catch (Exception ex)
            {                
							ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
							ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        

        /// <summary>
        /// View > Show Tile Toolbar: a torn-off tile shows or hides its tool bar.
        /// </summary>
        [EventSubscription("ToogleTileToolBarEvent", ThreadOption.UserInterface)]
        public void OnToogleTileToolBar(object sender, EventArgs<bool> e)
        {
            // The event's bool is not read; visibility comes from the root WorkItem's
            // "ShowTileToolBar" state, and tiles that are not torn off ignore the event.
            IWorkspaceTile tile = this as IWorkspaceTile;
            if (tile != null && tile.IsTearOff)
            {
                m_TopBar.Visible = ShowVideoToolBars;
            }
        }

        #region Private Methods

        /// <summary>
        /// Walks the menu tree depth first and hooks every ToolStripMenuItem, submenu headers
        /// included; separators and other item types are skipped.
        /// </summary>
        private void RegisterMenuItemsEvents(ToolStripItemCollection collection)
        {
            foreach (ToolStripItem item in collection)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem.DropDownItems.Count > 0)
                    {
                        RegisterMenuItemsEvents(menuItem.DropDownItems);
                    }

                    menuItem.Click += new EventHandler(menuItem_Click); 
                }
            }
        }

        public NGTopTileBar TopPanel
        {
            get
            {
                return m_TopPanel;
            }
            set
            {
                // Only the field is replaced; the control already in the layout is not moved or
                // removed.
                m_TopPanel = value;
            }
        }
        /// <summary>
        /// Only items implementing IEventMenuItem with a non-empty EventName fire anything; the
        /// topic is looked up by that name and fired globally with this tile as the data.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            IEventMenuItem eventMenu = sender as IEventMenuItem;

            if (eventMenu != null)
            {
                if (!string.IsNullOrEmpty(eventMenu.EventName))
                {
                    this.m_WorkItem.EventTopics[eventMenu.EventName].Fire(sender, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<ITile>(this), this.WorkItem, PublicationScope.Global);
                }
            }
        }

        #endregion

        /// <summary>
        /// The topic is fired before the items are hooked, so items added to the context menu site
        /// while it is handled get hooked as well. Unhooking first keeps a second call from leaving
        /// two Click handlers on an item; removing a handler that is not attached does nothing.
        /// </summary>
        public virtual void TileOpened()
        {
            this.RegisterTopBar(); 
            RegisterContextMenu(); 

            this.WorkItem.EventTopics["TileOpened"].Fire(this, new EventArgs<ITile>(this), this.WorkItem, PublicationScope.Global); 

            UnRegisterMenuItemsEvents(m_ContextMenu.Items);
            RegisterMenuItemsEvents(m_ContextMenu.Items); 
        }

        /// <summary>
        /// Unhooks the menu and empties its extension site but keeps the site registered, unlike
        /// Close, which goes on to fire TileClosed and unregister the top bar.
        /// </summary>
        public virtual void ClearMenuItems()
        {
            UnRegisterMenuItemsEvents(m_ContextMenu.Items);

            if (this.WorkItem.RootWorkItem.UIExtensionSites.Contains("ContextMenuTile" + this.TileID))
            {
                this.WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + this.TileID].Clear();
            }

            // ToolStripManager.ToolStrips is not public, so the list is fetched by reflection.
            // Mono's ToolStripManager has no such list (it holds its tool strips by weak
            // references of its own), and then there is nothing to prune.
            var list = typeof(ToolStripManager).GetProperty("ToolStrips", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.GetValue(null, null) as System.Collections.IList;

            // The method is looked up on the list's runtime type, since it belongs to that list
            // class and not to IList.
            list?.GetType().GetMethod("ScavengeReferences").Invoke(list, null);
        }

        /// <summary>
        /// Leaves the "TileTopBarChild" site and the context menu site registered; Dispose removes
        /// the child site.
        /// </summary>
        public virtual void Close()
        {
            UnRegisterMenuItemsEvents(m_ContextMenu.Items);

            if (this.WorkItem.RootWorkItem.UIExtensionSites.Contains("ContextMenuTile" + this.TileID))
            {
                this.WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + this.TileID].Clear();
            }
            var list = typeof(ToolStripManager).GetProperty("ToolStrips", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.GetValue(null, null) as System.Collections.IList;

            list?.GetType().GetMethod("ScavengeReferences").Invoke(list, null);

            // Fired while the "TileTopBar" site is still registered; UnRegisterTopBar runs only
            // afterwards.
            this.WorkItem.EventTopics["TileClosed"].Fire(this, new EventArgs<ITile>(this), this.WorkItem, PublicationScope.Global);
            UnRegisterTopBar();


        }

        /// <summary>
        /// Called from Dispose; detaches the two content panel hooks so later child changes no
        /// longer touch the bars.
        /// </summary>
        public void UnregisterFromeEvents()
        {
            m_ContentPanel.ControlRemoved -= new ControlEventHandler(m_ContentPanel_ControlRemoved);
            m_ContentPanel.ControlAdded -= new ControlEventHandler(m_ContentPanel_ControlAdded);
        }

        public void ShowTileLocationId(int? id)
        {
        }

        /// <summary>
        /// A null collection is ignored. Each removal takes off one subscription of this handler,
        /// matched by target and method.
        /// </summary>
        private void UnRegisterMenuItemsEvents(ToolStripItemCollection collection)
        {
            if (collection == null)
                return;
            foreach (ToolStripItem item in collection)
            {
                if (item is ToolStripMenuItem)
                {
                    
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    menuItem.Click -= new EventHandler(menuItem_Click);
                    if (menuItem.DropDownItems.Count > 0)
                    {
                        UnRegisterMenuItemsEvents(menuItem.DropDownItems);
                    }

                    
                }
            }
        }

        /// <summary>
        /// For items added outside TileOpened, which must be hooked and unhooked one by one.
        /// </summary>
        public void UnRegisterMenuItemEvents(ToolStripItem menuItem)
        {
            if (menuItem != null)
            {
                menuItem.Click -= new EventHandler(menuItem_Click); 
            }
        }

        public void RegisterMenuItemEvents(ToolStripItem menuItem)
        {
            if (menuItem != null)
            {
                menuItem.Click += new EventHandler(menuItem_Click);
            }
        }

        /// <summary>
        /// SkinManager is a singleton, so without this its SkinChanged event would keep the
        /// disposed tile alive and call InitSkin on it at the next skin change.
        /// </summary>
        private void UnregisterSkinManager()
        {
            this.SizeChanged -= new EventHandler(Tile_SizeChanged);
            SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged); 
        }

        internal bool ShowVideoToolBars
        {
            get
            {
                // Unboxes the root state entry, which throws if "ShowTileToolBar" is absent or not
                // a bool.
                return (bool)this.WorkItem.RootWorkItem.State["ShowTileToolBar"];
            }
        }
        internal bool UseOverlay
        {
            get
            {
                IPropertyService ps = WorkItem.Services.Get<IPropertyService>();
                // Only the exact string "On" turns overlay on; any other value, null included,
                // means off.
                return ps["Use Overlay"] == "On";
            }
        }

        /// <summary>
        /// The setter re-parents the bars even when the value is unchanged, and Disabled uses the
        /// non-overlay layout.
        /// </summary>
        public TileDisplayMode DisplayMode
        {
            get
            {
                return this.m_TileDisplayMode;
            }
            set
            {
                this.m_TileDisplayMode  = value;

                if (value == TileDisplayMode.Overlay)
                {
                    SetOverlayState();
                }
                else
                {
                    SetNonOverlayState();
                }
            }
        }

        private void SetOverlayState()
        {
            m_TopPanel.OverlayMode = true;
            m_BottomPanel.OverlayMode = true;
            // The bars go into the content panel's second child so they lie over the content,
            // which requires the content panel to hold at least two controls; Controls.Add also
            // removes each bar from its previous parent.
            m_ContentPanel.Controls[1].Controls.Add(m_TopPanel);
            m_ContentPanel.Controls[1].Controls.Add(m_BottomPanel);

        }

        private void SetNonOverlayState()
        {
            m_TopPanel.OverlayMode = false;
            m_BottomPanel.OverlayMode = false;
            // Moves the bars back into the workspace, where their Top and Bottom docking places
            // them around the content again.
            tearoffZoneWorkSpace.Controls.Add(m_TopPanel);
            tearoffZoneWorkSpace.Controls.Add(m_BottomPanel);
        }

        [EventSubscription("UseOverlay", ThreadOption.UserInterface)]
        public void OnUseOverlayChanged(object sender, PropertyItemEventArgs e)
        {
            // A tile still in Disabled mode keeps its layout; the event arguments are not read,
            // only the current property value.
            if (this.m_TileDisplayMode != TileDisplayMode.Disabled)
            {
                if (this.UseOverlay)
                {
                    this.DisplayMode = TileDisplayMode.Overlay;
                }
                else
                {
                    this.DisplayMode = TileDisplayMode.NonOverlay;
                }
            }
        }
        #endregion

        #region Member variables

        private System.ComponentModel.IContainer components;
        private ZoneWorkspace tearoffZoneWorkSpace;
        /// <summary>
        /// Registered as the "TileMiddleZone" and used as the parent of the content control.
        /// </summary>
        protected Panel m_ContentPanel;
        protected ExtendedToolBarStrip m_TopBar;
        protected Panel m_TopBar2;
        protected ContextMenuStrip m_ContextMenu;
        protected NGTopTileBar m_TopPanel;
        protected NGTileBar m_BottomPanel;
        private ImageList imageList1;
        /// <summary>
        /// Registered as the "TileTopZone"; auto-sized, so it is zero high until something is shown
        /// in it, and painted with the gradient.
        /// </summary>
        public Panel panel1;

        #endregion

        
        void ContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            IEventMenuItem eventMenu = e.ClickedItem as IEventMenuItem;
            if (eventMenu != null)
            {
                if (!string.IsNullOrEmpty(eventMenu.EventName))
                {
                    this.m_WorkItem.EventTopics[eventMenu.EventName].Fire(e.ClickedItem, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<ITile>(this), this.WorkItem, PublicationScope.Global);
                }
            }
        }
        
        #region Property Methods

        /// <summary>
        /// Injected as a service dependency; the setter passes it on to the presenter and registers
        /// the sites at once, so RootWorkItem must be available. Setting it again does not register
        /// duplicates, because RegisterTopBar checks Contains first.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get
            {
                return this.m_WorkItem;
            }
            set
            {
                this.m_WorkItem = value;
                if (this._presenter != null)
                {
                    this._presenter.WorkItem = value;
                }
                this.RegisterWorkspace();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before base.OnLoad raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }        

        public ZoneWorkspace ZoneWorkspace
        {
            get
            {
                return this.tearoffZoneWorkSpace;
            }
        }

        /// <summary>
        /// The three zone names let smart parts be shown at the top, in the middle or at the bottom
        /// of this tile by name.
        /// </summary>
        public void RegisterWorkspace()
        {   
            this.RegisterTopBar();
            this.tearoffZoneWorkSpace.SetZoneName(this.panel1, "TileTopZone");
            this.tearoffZoneWorkSpace.SetZoneName(this.m_ContentPanel, "TileMiddleZone");
            this.tearoffZoneWorkSpace.SetZoneName(this.m_BottomPanel, "TileBottomZone");
        }

        protected void RegisterTopBar()
        {
            // The Contains check makes this safe to call from both the WorkItem setter and
            // TileOpened, and the Tools header is added only together with the first registration.
            if (!this.m_WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + this.m_ID))
            {
                this.m_WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("TileTopBar" + this.m_ID , this.m_TopBar);
                // The tile's own Tools menu, which the modules fill on a torn-off tile; it is not
                // added through the site, so their removals (found by this header name) leave it.
                this.m_TopBar.Add(ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(new Button() { Text = ReviewLocalizationManager.Instance.LocalizeString("Tools") }, "Tools" + this.m_ID));
            }
            if (!this.m_WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBarChild" + this.m_ID))
            {
                this.m_WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("TileTopBarChild" + this.m_ID, new UserControlAdapter(this.m_TopBar2));
            }
        }

        private void UnRegisterTopBar()
        {
            // Clear removes what was added through the site, ClearAll also removes the rest, such
            // as the Tools header, and unregistering lets a later RegisterTopBar add the header
            // again.
            if (this.m_WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + this.m_ID ))
            {
                this.m_WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + this.m_ID].Clear() ;
                this.m_TopBar.ClearAll(); 
                this.m_WorkItem.RootWorkItem.UIExtensionSites.UnregisterSite("TileTopBar" + this.m_ID);
            }
        }
        private void UnRegisterChildTopBar()
        {
            if (this.m_WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBarChild" + this.m_ID))
            {
                this.m_WorkItem.RootWorkItem.UIExtensionSites["TileTopBarChild" + this.m_ID].Clear();  
        		this.m_WorkItem.RootWorkItem.UIExtensionSites.UnregisterSite("TileTopBarChild" + this.m_ID);
            }
        }

        /// <summary>
        /// Fired on the root WorkItem's topics; any subscriber can set Cancel, and the method
        /// returns true when closing may go ahead.
        /// </summary>
        public virtual bool FireTileClosing()
        {
            TileCancelClosingEventArgs e = new TileCancelClosingEventArgs(this);
            this.WorkItem.RootWorkItem.EventTopics["TileClosing"].Fire(this, e, this.WorkItem, PublicationScope.Global);
            return !e.Cancel;
        }

        protected virtual void RegisterContextMenu()
        {
            if (!this.WorkItem.RootWorkItem.UIExtensionSites.Contains("ContextMenuTile" + this.TileID))
            {
                this.WorkItem.RootWorkItem.UIExtensionSites.RegisterSite("ContextMenuTile" + this.TileID, this.m_ContextMenu);
            }
        }

        public string TileID
        {
            get { return m_ID; }
            protected set { m_ID = value; }
        }
        public object Content
        {
            get { return m_Content; }
            // Content that is not a Control is only stored; a Control is added to the content
            // panel, which triggers m_ContentPanel_ControlAdded.
            protected set 
            { 
                m_Content = value;
                Control cntl = m_Content as Control;
                if (cntl != null)
                {
                    this.m_ContentPanel.Controls.Add(cntl);
                }
            }
        }
        public ITileDisplayFormatter TileDisplayFormatter
        {
            get { return m_DisplayFormatter; }
        }

        public virtual ExtendedToolBarStrip TopBar
        {
            get { return m_TopBar; }
        }

        public virtual NGTileBar BottomBar
        {
            get { return m_BottomPanel; }
        }

        public virtual ContextMenuStrip TileContextMenu
        {
            get { return m_ContextMenu; }
        }

        /// <summary>
        /// Redirected to the content panel, which the designer gives m_ContextMenu, so
        /// right-clicking the content opens the tile's menu; whenever m_ContentPanel is null, such
        /// as before InitializeComponent has run, the control's own property is used.
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                if (this.m_ContentPanel != null)
                    return this.m_ContentPanel.ContextMenuStrip;
                else
                    return base.ContextMenuStrip;
            }
            set
            {
                if (this.m_ContentPanel != null)
                {
                    this.m_ContentPanel.ContextMenuStrip = value; 
                }
                else
                {
                    base.ContextMenuStrip = value; 
                }
            }
        }
        #endregion


        private void m_TopPanel_Paint(object sender, PaintEventArgs e)
        {
            // Fills panel1 with the brush sized to m_TopBar's rectangle, so the gradient lines up
            // with the top bar rather than with panel1.
            e.Graphics.FillRectangle(this.m_Brush, panel1.ClientRectangle);
        }

        private void m_TopPanel2_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.FillRectangle(this.m_Brush, m_TopBar2.ClientRectangle);
        }

        #region FontSize
        [EventSubscription("FontSizeChanged", ThreadOption.UserInterface)] 
        public void OnFontSizeChanged(object sender, EventArgs<float> e)
        {            
            SetFont(e.Data);
        }

        /// <summary>
        /// The value is used as the absolute font size, not added to the old one; with a setting of
        /// "9" both bars get a 9-point regular font.
        /// </summary>
        public virtual void SetFont(float increase)
        {
            this.m_TopPanel.TextFont = ChangeFontSize(this.m_TopPanel.Font, increase);
            this.m_BottomPanel.TextFont = ChangeFontSize(this.m_BottomPanel.Font, increase);
        }

        /// <summary>
        /// A null font is returned unchanged; otherwise the old family and style are dropped for
        /// NGFontName in regular style.
        /// </summary>
        private Font ChangeFontSize(Font font, float increase)
        {
            if (font != null)
            {
                font = new Font(ReviewHelper.Instance.NGFontName, increase, FontStyle.Regular);
            }          
            return font;
        }
        #endregion


        /// <summary>
        /// The unregistering steps need m_WorkItem to still be set; the fields below are cleared
        /// after base.Dispose whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.UnRegisterTopBar();                 
                this.UnRegisterChildTopBar();
                UnregisterSkinManager();
              UnregisterFromeEvents();
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }

                panel1.Paint -= new PaintEventHandler(m_TopPanel_Paint); 
            }
            base.Dispose(disposing);

           this._presenter = null; 
           this.m_DisplayFormatter = null; 
           this.m_TopPanel = null;
           this.m_BottomPanel = null; 

           tearoffZoneWorkSpace = null;
        }

        #region Designer Generated Code

        /// <summary>
        /// Docking runs in reverse order of the Controls collection, so m_TopBar, added last, sits
        /// at the very top, followed by the hidden m_TopBar2, m_TopPanel and panel1, with
        /// m_BottomPanel at the bottom and m_ContentPanel filling the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tile));
            this.m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tearoffZoneWorkSpace = new Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_TopPanel = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGTopTileBar();
            this.m_BottomPanel = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGTileBar();
            this.m_ContentPanel = new System.Windows.Forms.Panel();
            this.m_TopBar = new Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolBarStrip();
            this.m_TopBar2 = new Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolBarStrip();
            ((System.ComponentModel.ISupportInitialize)(this.tearoffZoneWorkSpace)).BeginInit();
            this.tearoffZoneWorkSpace.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.Name = "m_ContextMenu";
            this.m_ContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // tearoffZoneWorkSpace
            // 
            this.tearoffZoneWorkSpace.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.tearoffZoneWorkSpace.Controls.Add(this.m_ContentPanel);
            this.tearoffZoneWorkSpace.Controls.Add(this.panel1);
            this.tearoffZoneWorkSpace.Controls.Add(this.m_TopPanel);
            this.tearoffZoneWorkSpace.Controls.Add(this.m_BottomPanel);
            this.tearoffZoneWorkSpace.Controls.Add(this.m_TopBar2);
            this.tearoffZoneWorkSpace.Controls.Add(this.m_TopBar);
            this.tearoffZoneWorkSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tearoffZoneWorkSpace.Location = new System.Drawing.Point(0, 0);
            this.tearoffZoneWorkSpace.Name = "tearoffZoneWorkSpace";
            this.tearoffZoneWorkSpace.Size = new System.Drawing.Size(477, 342);
            this.tearoffZoneWorkSpace.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 57);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(477, 0);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.m_TopPanel_Paint);
            // 
            // m_TopPanel
            // 
            this.m_TopPanel.ControlSkinName = "TopTileBar";
            this.m_TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TopPanel.Location = new System.Drawing.Point(0, 32);
            this.m_TopPanel.Name = "m_TopPanel";
            this.m_TopPanel.Selected = false;
            this.m_TopPanel.ShowClose = false;
            this.m_TopPanel.ShowTearOff = false;
            this.m_TopPanel.ShowTitle = false;
            this.m_TopPanel.Size = new System.Drawing.Size(477, 25);
            this.m_TopPanel.TabIndex = 1;
            this.m_TopPanel.Title = null;
            // 
            // m_BottomPanel
            // 
            this.m_BottomPanel.ControlSkinName = "BottomTileBar";
            this.m_BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_BottomPanel.Location = new System.Drawing.Point(0, 317);
            this.m_BottomPanel.Name = "m_BottomPanel";
            this.m_BottomPanel.Selected = false;
            this.m_BottomPanel.Size = new System.Drawing.Size(477, 25);
            this.m_BottomPanel.TabIndex = 0;
            // 
            // m_ContentPanel
            // 
            this.m_ContentPanel.BackColor = System.Drawing.Color.Black;
            this.m_ContentPanel.ContextMenuStrip = this.m_ContextMenu;
            this.m_ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ContentPanel.Location = new System.Drawing.Point(0, 57);
            this.m_ContentPanel.Name = "m_ContentPanel";
            this.m_ContentPanel.Size = new System.Drawing.Size(477, 260);
            this.m_ContentPanel.TabIndex = 1;
            // 
            // m_TopBar
            // 
            this.m_TopBar.BackColor = System.Drawing.Color.Transparent;
            this.m_TopBar.BackgroundBrush = null;
            this.m_TopBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TopBar.LeftMargin = 0;
            this.m_TopBar.Location = new System.Drawing.Point(0, 0);
            this.m_TopBar.MinSpace = -1;
            this.m_TopBar.Name = "m_TopBar";
            this.m_TopBar.Size = new System.Drawing.Size(477, 32);
            this.m_TopBar.Space = 0;
            this.m_TopBar.TabIndex = 18;
            this.m_TopBar.YPosition = 0;
            // 
            // m_TopBar2
            // 
            this.m_TopBar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TopBar2.Paint += new System.Windows.Forms.PaintEventHandler(this.m_TopPanel2_Paint);
            this.m_TopBar2.BackColor = System.Drawing.Color.Transparent;
            this.m_TopBar2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;          
            this.m_TopBar2.Location = new System.Drawing.Point(0, 32);
            this.m_TopBar2.Name = "m_TopBar2";
            this.m_TopBar2.Size = new System.Drawing.Size(477, 30);
            this.m_TopBar2.TabIndex = 19;
            // 
            // Tile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tearoffZoneWorkSpace);
            this.Name = "Tile";
            this.Size = new System.Drawing.Size(477, 342);
            ((System.ComponentModel.ISupportInitialize)(this.tearoffZoneWorkSpace)).EndInit();
            this.tearoffZoneWorkSpace.ResumeLayout(false);
            this.tearoffZoneWorkSpace.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Created in the constructor, so it is available before injection; the Presenter setter
        /// can replace it.
        /// </summary>
        private TilePresenter _presenter;

        /// <summary>
        /// ObjectBuilder injects a new presenter here, and the setter points its View back at this
        /// tile.
        /// </summary>
        [CreateNew]
        public TilePresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }
    }
}
