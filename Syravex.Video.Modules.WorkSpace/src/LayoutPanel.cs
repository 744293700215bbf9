/*
 * A workspace grid cell that hosts one view control at a time, paints either a skinned vertical
 * gradient or a selected back color, and can show a tile number and an animated marker icon. The
 * parent WorkSpaceControl drives it: SelectPanel selects this panel, unselects the previous one
 * and raises SelectedPanelChanged, and setting Marked reports back through UpdateCurrentLayout.
 * Mouse presses on the hosted view are forwarded as this panel's own MouseDown. Skin changes
 * re-read the colors, size changes rebuild the gradient brush, and a timer shrinks the marker icon
 * from five times its size into the top-right corner.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Reflection;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.WorkSpace
{
    public class LayoutPanel : Panel, ILayoutPanel
    {
        /// <summary>
        /// Replaces the default accessibility object with one that reports the Marked flag and this
        /// panel's index in the parent's layout panel list.
        /// </summary>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new Syravex.Video.Modules.Player.Views.LayoutPanelAcessibleObject(this);
        }

        const int WM_PARENTNOTIFY = 0x0210;
        const int WM_LBUTTONDOWN = 0x0201;

        private bool m_IsMerged;
        private int m_MergedRows;
        private int m_MergedColumns;
        private bool m_Selected;
        private bool m_Marked;

        System.Drawing.Color m_UnSelectedBorderColor;
        System.Drawing.Color m_SelectedBorderColor = System.Drawing.Color.FromArgb(154, 224, 108);
        /// <summary>
        /// InitSkin, which the constructor calls, overwrites this with the skin's
        /// SelectedBackgroundColor. Select uses it as BackColor, and preview mode uses it for the
        /// drag highlight border.
        /// </summary>
        System.Drawing.Color m_SelectedBackColor = System.Drawing.Color.Black;
        
        /// <summary>
        /// The hosted view. ControlAdded stores whatever control is added and ControlRemoved clears
        /// it; SetViewControl relies on this field being set right after Controls.Add.
        /// </summary>
        Control m_ViewControl;

        SolidBrush m_PreviewBrush;

        /// <summary>
        /// Background gradient for the client area. Init replaces it only when both client
        /// dimensions are positive; otherwise the previous brush stays.
        /// </summary>
        LinearGradientBrush m_Brush;
        ColorBlend m_BackgroundBlend;
        Cell m_ControlLocation = Cell.Empty;
        Timer m_Timer = new Timer();
        /// <summary>
        /// Marker animation scale. It starts at 5 and drops by 0.5 per tick, so the icon is drawn
        /// at 4.5x, 4x and on down to 1x over eight ticks. The ninth tick sees exactly 1 and stops
        /// the timer; half steps are exact in float, so the equality test is reached.
        /// </summary>
        float m_Scale = 5;
        Image m_MarkedIcon;
        /// <summary>
        /// Animation step count: 1 at the start and 9 when the timer stops. OnPaintBackground
        /// multiplies the drift amounts by it, so the icon moves right and upward as it shrinks.
        /// </summary>
        int m_Counter = 1;
        /// <summary>
        /// Per-step drift, one tenth of half the client width or height. Both values are zeroed
        /// once the icon rests in the corner.
        /// </summary>
        float m_ShiftLocationX;
        float m_ShiftLocationY;
        /// <summary>
        /// drawPointX and drawPointY are the icon's top-left before the drift offset, and newWidth
        /// and newHeight are its drawn size. SetMarkedIcon, the timer and SizeChanged keep these in
        /// step.
        /// </summary>
        float drawPointX;
        float drawPointY;
        float newWidth;
        float newHeight;
        /// <summary>
        /// m_DrawImage is true only while a non-null icon is set. m_DragEnter is true from
        /// DragEnter until DragLeave or DragDrop.
        /// </summary>
        bool m_DrawImage;
        bool m_DragEnter;

        /// <summary>
        /// Tile number to display; null shows none. OnPaint paints it when no view is hosted;
        /// otherwise it is handed to an ITile view.
        /// </summary>
        System.Nullable<int> m_TileLocationId = null;

        System.ComponentModel.IContainer components;

        public LayoutPanel()
        {
            InitializeComponent();

            // User painting with double buffering and the background drawn during WM_PAINT, plus a
            // repaint on every resize, so the gradient and icon are redrawn as a whole when the
            // grid changes size.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

            // Init must run before InitSkin, because InitSkin's UpdateGraphicControls writes the
            // blend into the brush that Init creates.
            Init();
            InitSkin();
            
            // The handler on the singleton SkinManager keeps this panel referenced until
            // UnregisterEvents removes it.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            
            this.SizeChanged += new EventHandler(LayoutPanel_SizeChanged);
            this.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);

            this.ControlRemoved += new ControlEventHandler(LayoutPanel_ControlRemoved);
            this.ControlAdded += new ControlEventHandler(LayoutPanel_ControlAdded);

            // The animation advances one step per tick. Tick does work only after SetMarkedIcon
            // starts the timer.
            m_Timer.Interval = 1;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);

            m_PreviewBrush = new SolidBrush(Color.FromArgb(90,255,0,0));

            // Drag notifications only flip m_DragEnter and repaint. The border they cause is drawn
            // only in preview mode.
            this.DragEnter += new DragEventHandler(LayoutPanel_DragEnter);
            this.DragLeave += new EventHandler(LayoutPanel_DragLeave);
            this.DragDrop += new DragEventHandler(LayoutPanel_DragDrop);
        }

        /// <summary>
        /// A drop ends the hover exactly as leaving does, removing the highlight border.
        /// </summary>
        void LayoutPanel_DragDrop(object sender, DragEventArgs e)
        {
            m_DragEnter = false;
            this.Invalidate();
        }

        void LayoutPanel_DragLeave(object sender, EventArgs e)
        {
            m_DragEnter = false;
            this.Invalidate();
        }

        void LayoutPanel_DragEnter(object sender, DragEventArgs e)
        {
            m_DragEnter = true;
            this.Invalidate();
        }

        /// <summary>
        /// Integer division happens before the float store. For a 405 x 200 client area, X = 202 /
        /// 10 = 20 and Y = 100 / 10 = 10.
        /// </summary>
        private void CalculateShiftLocation()
        {
            m_ShiftLocationX = ((this.ClientRectangle.Width / 2) / 10);
            m_ShiftLocationY = ((this.ClientRectangle.Height / 2) / 10);
        }

        /// <summary>
        /// One animation step shrinks the icon by half its base size and re-centres it; once the
        /// scale reaches 1, the icon is parked in the corner. Drift amounts are recomputed each
        /// tick, so a resize during the animation is followed.
        /// </summary>
        void m_Timer_Tick(object sender, EventArgs e)
        {
            CalculateShiftLocation();
            // Final tick: resets the counter, scale and drift for the next animation. newWidth and
            // newHeight already hold the 1x size from the previous tick, so the icon is drawn at
            // natural size, 5 px in from the right and top edges.
            if (m_Scale == 1f)
            {
                m_Timer.Stop();
                m_Scale = 5;
                m_Counter = 1;
                m_ShiftLocationX = 0;
                m_ShiftLocationY = 0;
                drawPointX = (this.ClientRectangle.Width - m_MarkedIcon.Width - 5);
                drawPointY = 5;
                this.Invalidate();
                return;
            }
            m_Counter++;
            // Example with a 16 x 16 icon in a 400 x 200 panel: scale 4.5 gives 72 x 72 centred at
            // (164, 64). With counter 2 and drifts of 20 and 10, it is painted at (204, 44).
            m_Scale -= 0.5f;
            newWidth = m_MarkedIcon.Width * m_Scale;
            newHeight = m_MarkedIcon.Height * m_Scale;
            drawPointX = ((this.ClientRectangle.Width / 2) - (newWidth / 2));
            drawPointY = ((this.ClientRectangle.Height / 2) - (newHeight / 2));
            this.Invalidate();
        }

        /// <summary>
        /// Any added control becomes the view, including one added directly to Controls rather than
        /// through SetViewControl.
        /// </summary>
        void LayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            m_ViewControl = e.Control;
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// Moves a set icon back to the top-right corner for the new width, then rebuilds the
        /// gradient for the new bounds. Init's new brush has empty colors, so UpdateGraphicControls
        /// must reapply the blend.
        /// </summary>
        void LayoutPanel_SizeChanged(object sender, EventArgs e)
        {
            if (m_MarkedIcon != null)
            {
                drawPointX = (this.ClientRectangle.Width - m_MarkedIcon.Width - 5);
                drawPointY = 5;
            }
            Init();
            UpdateGraphicControls();
        }

        private void Init()
        {
            if (this.ClientRectangle.Width > 0 && this.ClientRectangle.Height > 0)
                m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
        }

        /// <summary>
        /// Re-reads the background blend and the selected color from the skin. Calling Select again
        /// lets a selected panel that hosts a view take on the new selected color.
        /// </summary>
        public void InitSkin()
        {
            m_BackgroundBlend = SkinManager.Instance.GetColorBlend("LayoutPanel", "BackgroundColor");
            m_SelectedBackColor = SkinManager.Instance.GetColor("LayoutPanel", "SelectedBackgroundColor");
            if (Selected)
            {
                Select();
            }
            UpdateGraphicControls();
            Invalidate();
        }

        private void UpdateGraphicControls()
        {
            m_Brush.InterpolationColors = m_BackgroundBlend;
        }

        void LayoutPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            m_ViewControl = null;
        }

        /// <summary>
        /// In preview mode (the parent is a WorkSpaceControl with PreviewMode set), the panel is
        /// transparent and shows a 7 px border in the selected color while something is dragged
        /// over it. Otherwise the background comes from the gradient or from BackColor, with the
        /// marker icon drawn on top.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            WorkSpaceControl parent = this.Parent as WorkSpaceControl;
            if (parent != null && parent.PreviewMode)
            {
                BackColor = Color.Transparent;
                base.OnPaintBackground(e);
                if (m_DragEnter)
                {
                    e.Graphics.DrawRectangle(new Pen(m_SelectedBackColor, 7), this.ClientRectangle);
                }
            }
            else
            {
                // Only a selected panel that hosts something paints BackColor, which Select set to
                // the selected color. Every other case fills the gradient.
                if (m_Selected && this.Controls.Count > 0)
                    base.OnPaintBackground(e);
                else
                    e.Graphics.FillRectangle(m_Brush, this.ClientRectangle);
                if (m_Marked)
                { 
                    // The icon is offset by counter times drift, moving right and up from
                    // drawPointX and drawPointY. At rest both drifts are 0, so the offset
                    // vanishes.
                    if (m_DrawImage && m_MarkedIcon != null)
                        e.Graphics.DrawImage(m_MarkedIcon, drawPointX + (m_ShiftLocationX * m_Counter), drawPointY - (m_ShiftLocationY * m_Counter),
                            newWidth, newHeight);
                }
            }
        }

        Point LparamToPoint(IntPtr lparam)
        {
            return new Point(lparam.ToInt32() & 0xFFFF, lparam.ToInt32() >> 16 & 0xFFFF);
        }

        public bool IsMerged
        { 
            get { return m_IsMerged; }
            set { m_IsMerged = value; }
        }

        public int MergedRows
        {
            get { return m_MergedRows; }
            set { m_MergedRows = value; }
        }

        public int MergedColumns
        {
            get { return m_MergedColumns; }
            set { m_MergedColumns = value; }
        }

        /// <summary>
        /// When a tile id is set and no view is hosted, draws the number in white near the
        /// top-left. A hosted ITile view shows the number instead, through ShowTileId.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_TileLocationId.HasValue && ViewControl == null)
            {
                NGLabel.DrawString(
                    e.Graphics,
                    e.ClipRectangle,
                    m_TileLocationId.Value.ToString(),
                    this.Font, 30, System.Drawing.Brushes.White,
                    new PointF(10, 10)
                );
            }
        }

        /// <summary>
        /// Only a panel with a view loses its selection and goes back to black. An empty panel
        /// keeps Selected true and is only repainted.
        /// </summary>
        internal void UnSelectPanel()
        {
            if (ViewControl != null)
            {
                this.BackColor = Color.Black;
                Selected = false;
            }
            Invalidate();
        }

        /// <summary>
        /// Always sets Selected, but recolors only when a view is hosted. This matches
        /// OnPaintBackground, which ignores BackColor for empty panels.
        /// </summary>
        internal void Select()
        {
            Selected = true;
            if (ViewControl != null)
            {
                BackColor = m_SelectedBackColor;
            }
            Invalidate();
        }

        /// <summary>
        /// The order is fixed: the new panel is selected first, the previous one is unselected, and
        /// then SelectedPanelChanged is raised with this panel.
        /// </summary>
        internal void SelectPanel(LayoutPanel prevSelected)
        {
            Select();
            if (prevSelected != null)
                prevSelected.UnSelectPanel();
            if (SelectedPanelChanged != null)
                SelectedPanelChanged(this);
        }

        /// <summary>
        /// Detaching with a new delegate instance works because delegates compare by target and
        /// method. Call this before dropping the panel, so that SkinManager no longer holds it.
        /// </summary>
        internal void UnregisterEvents()
        {
            SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            m_Timer.Tick -= new EventHandler(m_Timer_Tick);
            this.SizeChanged -= new EventHandler(LayoutPanel_SizeChanged);
            this.ControlRemoved -= new ControlEventHandler(LayoutPanel_ControlRemoved);
        }

        internal void UnregisterMouseEvents()
        {
            if (m_ViewControl != null)
            {
                m_ViewControl.MouseDown -= new MouseEventHandler(m_ViewControl_MouseDown);
            }
        }

        /// <summary>
        /// Raised with this panel by SelectPanel. SetViewControl also raises it when a selected
        /// panel's view is cleared and event firing is allowed.
        /// </summary>
        public event GenericEventHandler<Control> SelectedPanelChanged;

        /// <summary>
        /// Passing null removes the number.
        /// </summary>
        public void ShowTileLocationId(int? id)
        {
            m_TileLocationId = id;
            ShowTileId();
        }

        /// <summary>
        /// An ITile view receives the id and shows it itself. Otherwise a repaint lets OnPaint draw
        /// or erase the number.
        /// </summary>
        internal void ShowTileId()
        {
            if (m_ViewControl is ITile)
            {
                ((ITile)m_ViewControl).ShowTileLocationId(m_TileLocationId);
            }
            else
            {
                Invalidate();
            }
        }

        public bool Marked
        {
            get
            {
                return m_Marked;
            }
            set 
            {
                // Every assignment, even of the same value, is reported to the parent through
                // UpdateCurrentLayout. Before the panel has a parent, only the flag is stored.
                m_Marked = value;
                if (this.Parent != null)
                {
                    WorkSpaceControl parent = this.Parent as WorkSpaceControl;

                    parent.UpdateCurrentLayout(this, value);
                }
            }
        }

        public System.Windows.Forms.Control ViewControl
        {
            get { return m_ViewControl; }
            // Goes through SetViewControl with event firing enabled.
            set
            {
                SetViewControl(value);
            }
        }

        internal void SetViewControl(Control val)
        {
            SetViewControl(val, true);
        }

        /// <summary>
        /// Swaps the hosted view: detaches the old view's MouseDown forwarding and removes it, then
        /// adds and hooks the new view. Clearing with null instead restores the parent's back color
        /// and drops the selection; if the panel was selected and fireSelectedChangedEvent is true,
        /// it also raises SelectedPanelChanged. Either way, ShowTileId runs last, so the tile
        /// number reaches the new view or is painted on the empty panel.
        /// </summary>
        internal void SetViewControl(Control val, bool fireSelectedChangedEvent)
        {
            if (m_ViewControl != null)
            {
                m_ViewControl.MouseDown -= new MouseEventHandler(m_ViewControl_MouseDown);
            }

            if (this.Controls.Contains(m_ViewControl))
            {
                // Clears the internal ReflectParent of the outgoing control before removal (Mono's
                // Control has none).
                typeof(Control).GetProperty("ReflectParent", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(m_ViewControl, null, null);
                this.Controls.Remove(m_ViewControl);
                // Remove already raised ControlRemoved, which nulls the field; this assignment
                // keeps it null regardless.
                m_ViewControl = null;

            }
            if (val != null)
            {
                // The view is added hidden and shown only after it has been parented here.
                val.Visible = false;
                this.Controls.Add(val);
                val.Visible = true;

                // m_ViewControl is val at this point, because Controls.Add raised ControlAdded,
                // which stored it.
                m_ViewControl.MouseDown += new MouseEventHandler(m_ViewControl_MouseDown);
            }
            else
            {
                if (this.Parent != null)
                {
                    this.BackColor = this.Parent.BackColor;
                }
                if (Selected)
                {
                    if (fireSelectedChangedEvent && SelectedPanelChanged != null)
                        SelectedPanelChanged(this);
                }

                // The field is set directly. The event above is raised before the selection is
                // cleared, so its handlers still see Selected as true.
                m_Selected = false;
                m_ViewControl = null;
            }

            ShowTileId();
        }

        /// <summary>
        /// Re-raises the view's mouse press as this panel's MouseDown, so code listening on the
        /// panel also sees clicks on the view. The coordinates stay relative to the view.
        /// </summary>
        private void m_ViewControl_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        public Cell ControlLocation
        {
            get { return m_ControlLocation; }
            set { m_ControlLocation = value; }
        }

        public bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }

        /// <summary>
        /// With animate, the icon starts at 5x size, centred, and the timer walks it into the
        /// corner. Without animate, a non-null icon is placed at natural size in the top-right at
        /// once, and null just hides the icon. Animating a null icon throws when its size is read;
        /// the empty catch swallows this after the timer has stopped and m_DrawImage has been
        /// cleared, and no repaint follows.
        /// </summary>
        public void SetMarkedIcon(Image icon, bool animate)
        {
            try
            {
                m_MarkedIcon = icon;
                CalculateShiftLocation();
                m_DrawImage = (icon != null);
                // Stops any animation in progress before the icon is restarted or placed.
                m_Timer.Stop();
                if (animate)
                {
                    m_Counter = 1;
                    m_Scale = 5;
                    newWidth = m_MarkedIcon.Width * m_Scale;
                    newHeight = m_MarkedIcon.Height * m_Scale;
                    drawPointX = ((this.ClientRectangle.Width / 2) - (newWidth / 2));
                    drawPointY = ((this.ClientRectangle.Height / 2) - (newHeight / 2));
                    m_Timer.Start();
                }
                else if(icon!=null)
                {
                     newWidth = m_MarkedIcon.Width;
                     newHeight = m_MarkedIcon.Height;
                     m_Scale = 5;
                     m_Counter = 1;
                     m_ShiftLocationX = 0;
                     m_ShiftLocationY = 0;
                     drawPointX = (this.ClientRectangle.Width - m_MarkedIcon.Width - 5);
                     drawPointY = 5;
                }

                this.Invalidate();
            }
            catch (Exception)
            { }
        }

        public Image MarkedIcon
        {
            get { return m_MarkedIcon; }
        }

        public int? TileId
        {
            get { return m_TileLocationId; }
        }

        /// <summary>
        /// Detaches the forwarding handler from the view before base disposal. components holds
        /// only the container created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_ViewControl != null)
            {
                m_ViewControl.MouseDown -= new MouseEventHandler(m_ViewControl_MouseDown);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
