/*
 * An owner-drawn toolbar button that paints its Image centred over BackColor and an optional
 * stretched background image, and draws a hover look: a 2-pixel dark blue frame with a grey copy
 * of the image behind an offset colour copy. The mouse handlers draw at once through
 * CreateGraphics, and several then call Invalidate so OnPaint redraws from state. When
 * IsPressedButton is set, the button toggles: mouse down flips Pressed, and while Pressed is true
 * the enter, leave and up handlers skip their direct drawing. In that state OnPaint adds a sunken
 * border. PressButton and UnPressButton set the toggle from code.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure
{
	/// <summary>
    /// This button is used as the main button in the application's toolbar
    /// If is a special button which cna have 2 modes - a normal one whichis raised and the pressed one
	/// </summary>
    public class ToolBarStyleButton : System.Windows.Forms.Control
    {
        /// <summary>
        /// Backs Image; when it is null, DrawBitmap and DrawBitmapGray draw nothing, so only the
        /// fill and frame appear.
        /// </summary>
        private Image                                     m_img            = null;
        /// <summary>
        /// Toggle state; it changes only while m_IsPressedButton is true, through OnMouseDown,
        /// PressButton or UnPressButton.
        /// </summary>
        private bool                                      m_Pressed        = false;
        private bool                                      m_IsPressedButton= false;
        /// <summary>
        /// Set true only by PressButton and cleared by OnMouseEnter and UnPressButton; OnPaint
        /// treats it like a held mouse over the button and draws the framed look.
        /// </summary>
        private bool                                      m_Hover          = false;
        private Shortcut                                  m_Shortcut       = Shortcut.None;
        /// <summary>
        /// Shared for every shortcut this button has been given; assigning the same non-None
        /// shortcut twice keeps a single entry for it.
        /// </summary>
        private System.Collections.Generic.Dictionary<Shortcut, ToolBarStyleButton>
                                                          m_ShortcutKeyCollection = new System.Collections.Generic.Dictionary<System.Windows.Forms.Shortcut,ToolBarStyleButton>();
        private String                                    toolTipString = String.Empty;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Text handed to m_ToolTip on each mouse enter; OnMouseLeave removes it with RemoveAll.
        /// </summary>
        private String m_ToolTipText;
        private System.Windows.Forms.ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// UserPaint, AllPaintingInWmPaint and DoubleBuffer make OnPaint do all drawing in one
        /// buffered pass, and ResizeRedraw repaints the whole control on resize so the centred
        /// image stays centred.
        /// </summary>
        public ToolBarStyleButton()
		{                     
            SetStyle(ControlStyles.UserPaint | 
                     ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, 
                     true);

            this.Click+=new EventHandler(ToolBarStyleButton_Click);
            m_ToolTip.ShowAlways=true;
        }

        /// <summary>
        /// Only stores the text; it takes effect the next time OnMouseEnter calls SetToolTip.
        /// </summary>
        public String ToolTip
        {
            get { return m_ToolTipText; }
            set { m_ToolTipText = value; }
        }

        /// <summary>
        /// Turning Active off and on again hides a tooltip that is showing when the button is
        /// clicked; later hovers can still show it.
        /// </summary>
        private void ToolBarStyleButton_Click(object sender, EventArgs e)
        {   
            m_ToolTip.Active=false;
            m_ToolTip.Active=true;
        }

        /// <summary>
        /// Stores this button under the current Shortcut unless it is Shortcut.None (value 0); the
        /// indexer overwrites an existing key, so assigning the same shortcut again does not throw
        /// as Add would.
        /// </summary>
        public void AddShortcut()
        {
            if(this.Shortcut!= (Shortcut)(0))
            {
                m_ShortcutKeyCollection[this.Shortcut] = this;
            }
        }

        /// <summary>
        /// Only toggle buttons react. Going from false to true invalidates so OnPaint adds the
        /// sunken border. Going from true to false does not repaint here; the following OnMouseUp
        /// draws the hover look.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
           
            if(m_IsPressedButton)
            {
                m_Pressed = !m_Pressed;
                if(m_Pressed == true)
                    Invalidate();
                
                return;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {            
            base.OnMouseEnter(e);
            // Clears the flag PressButton leaves set, so after the pointer enters, OnPaint's
            // framed look depends on capture and pointer position.
            m_Hover = false;

            if(m_IsPressedButton)
            {
                if(m_Pressed == true)
                {
                    return;
                }
                else
                {
                    // Drawing happens at once outside a paint cycle, so the next OnPaint can
                    // overwrite it; the Graphics is disposed by hand below.
                    Graphics g = CreateGraphics();
                    using(Brush sb = new SolidBrush(BackColor))
                        g.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);

                    DrawBackgroundImage(g);

                    using(Pen p = new Pen(System.Drawing.Brushes.DarkBlue,2f))
                        g.DrawRectangle(p,0,0,ClientSize.Width,ClientSize.Height);

                    // The grey copy at (+1,+1) and the colour copy at (-1,-1) sit 2 pixels apart
                    // diagonally, which gives the image a raised shadow.
                    DrawBitmapGray(g, 1, 1);
                    DrawBitmap(g, -1, -1);

                    g.Dispose();
                    // Setting the text on every enter picks up any change made through the ToolTip
                    // property since the last hover.
                    m_ToolTip.SetToolTip(this, m_ToolTipText); 
                    return;
                }

            }

            // Reached by buttons that are not toggles; it draws the same hover look as the
            // unpressed toggle branch above.
            Graphics g1 = CreateGraphics();
            using(Brush sb = new SolidBrush(BackColor))
                g1.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);

            DrawBackgroundImage(g1);

            using(Pen p1 = new Pen(System.Drawing.Brushes.DarkBlue,2f))
                g1.DrawRectangle(p1,0,0,ClientSize.Width,ClientSize.Height);

            DrawBitmapGray(g1, 1, 1);
            DrawBitmap(g1, -1, -1);

            g1.Dispose();
            m_ToolTip.SetToolTip(this, m_ToolTipText); 
        }

        /// <summary>
        /// Draws the flat look (fill, background image, image at 0,0 with no frame) unless a toggle
        /// is pressed. Invalidate then queues OnPaint, which keeps the flat look once the pointer
        /// is outside and m_Hover is false.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {            
            base.OnMouseLeave (e);

            if(m_IsPressedButton)
            {
                if(m_Pressed == true)
                {
                    return;
                }
                else
                {
                    Graphics g = CreateGraphics();

                    using(Brush sb = new SolidBrush(BackColor))
                        g.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);
    
                    DrawBackgroundImage(g);
                
                    DrawBitmap(g, 0, 0);

                    g.Dispose();
                    
                    Invalidate();
                    // With the association removed, no tooltip shows until the next enter sets it
                    // again.
                    m_ToolTip.RemoveAll();
                    return;
                }

            }

            Graphics g1 = CreateGraphics();

            using(Brush sb = new SolidBrush(BackColor))
                g1.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);
    
            DrawBackgroundImage(g1); 
            DrawBitmap(g1, 0, 0);

            g1.Dispose();
            
            Invalidate();
            m_ToolTip.RemoveAll();
        }

        /// <summary>
        /// Redraws the hover look after a release, since the pointer is normally still over the
        /// button. A pressed toggle keeps the look OnPaint gave it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp (e);

            if(m_IsPressedButton)
            {
                if(m_Pressed == true)
                {
                    return;
                }
                else
                {
                    Graphics g = CreateGraphics();

                    using(Brush sb = new SolidBrush(BackColor))
                        g.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);

                    DrawBackgroundImage(g);

                    using(Pen p = new Pen(System.Drawing.Brushes.DarkBlue,2f))
                        g.DrawRectangle(p,0,0,ClientSize.Width,ClientSize.Height);

                    DrawBitmapGray(g, 1, 1);
                    DrawBitmap(g, -1, -1);

                    g.Dispose();
                    return;
                }
            }

            Graphics g1 = CreateGraphics();

            using(Brush sb = new SolidBrush(BackColor))
                g1.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);

            DrawBackgroundImage(g1);

            using(Pen p = new Pen(System.Drawing.Brushes.DarkBlue,2f))
                g1.DrawRectangle(p,0,0,ClientSize.Width,ClientSize.Height);

            DrawBitmapGray(g1, 1, 1);
            DrawBitmap(g1, -1, -1);

            g1.Dispose();

            Invalidate();
        }

        /// <summary>
        /// A disabled button gets only the greyed image, with no fill or frame. An enabled one gets
        /// the framed look with the image at (+1,+1) and no grey shadow, so it appears pushed in. A
        /// pressed toggle then gets the sunken border drawn on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;       

            if(!this.Enabled)
            {
                DrawBitmapGray(g, 0,0);
                return;
            }
            else
            {
                // Pressing on the button captures the mouse; dragging off it while held makes
                // Contains false, so the flat look returns until the pointer comes back.
                if((Capture && ClientRectangle.Contains(PointToClient(Control.MousePosition))) || 
                   m_Hover==true)
                {
                    using(Brush sb = new SolidBrush(BackColor))
                        g.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);
    
                    DrawBackgroundImage(g);

                    using(Pen p = new Pen( System.Drawing.Brushes.DarkBlue,2f))
                        g.DrawRectangle(p,0,0,ClientSize.Width,ClientSize.Height);

                    DrawBitmap(g, 1, 1);
                }
                else
                {
                    using(Brush sb = new SolidBrush(BackColor))
                        g.FillRectangle(sb, 0,0,ClientSize.Width, ClientSize.Height);

                    DrawBackgroundImage(g);
                    DrawBitmap(g, 0, 0);
                }
            }

            if(m_IsPressedButton && m_Pressed)
                DrawButtonInPressedMode(e.Graphics);
        }

        /// <summary>
        /// Switches between plain and toggle behaviour; it neither resets m_Pressed nor repaints.
        /// </summary>
        public bool IsPressedButton
        {
            get
            {
                return m_IsPressedButton;
            }
            set
            {
                m_IsPressedButton = value;
            }
        }

        /// <summary>
        /// The full dark blue frame, plus a sunken 3D edge on the right and bottom sides only.
        /// </summary>
        private void DrawButtonInPressedMode(System.Drawing.Graphics g)
        {
            using(Pen p = new Pen(System.Drawing.Brushes.DarkBlue,2f))
                g.DrawRectangle(p,0,0,ClientSize.Width,ClientSize.Height);

            // Draw border
            ControlPaint.DrawBorder3D( g, 0, 0, this.Width, this.Height, Border3DStyle.SunkenOuter, Border3DSide.Right);
            ControlPaint.DrawBorder3D( g, 0, 0, this.Width, this.Height, Border3DStyle.SunkenOuter, Border3DSide.Bottom);
        }

        /// <summary>
        /// Centres the image at its own size using integer division, then shifts it by the offsets.
        /// Example: client 40x30 with a 24x16 image gives left = 20 - 12 = 8 and top = 15 - 8 = 7,
        /// so an offset of (1,1) draws it at (9,8).
        /// </summary>
        private void DrawBitmap(Graphics g, int xOffset, int yOffset)
        {
            if (this.Image != null)
            {
                // Get the icon's size and the button's size
                int left = ClientSize.Width / 2 - this.Image.Width / 2;
                int top = ClientSize.Height / 2 - this.Image.Height / 2;

                // Draw image
                g.DrawImage(this.Image, left + xOffset, top + yOffset, this.Image.Width, this.Image.Height);
            }        
        }

        /// <summary>
        /// Uses the same centring as DrawBitmap, but draws through ControlPaint.DrawImageDisabled
        /// with BackColor as the background colour.
        /// </summary>
        private void DrawBitmapGray(Graphics g, int xOffset, int yOffset)
        {
            if (this.Image != null)
            {
                // Get the icon's size and the button's size
                int left = ClientSize.Width / 2 - this.Image.Width / 2;
                int top = ClientSize.Height / 2 - this.Image.Height / 2;

                // Draw image
                ControlPaint.DrawImageDisabled( g, this.Image, left + xOffset, top + yOffset, this.BackColor);
            }
        }

        /// <summary>
        /// Always stretches to the client area; the control's BackgroundImageLayout is not
        /// consulted.
        /// </summary>
        private void DrawBackgroundImage(Graphics g)
        {
            if(this.BackgroundImage!=null)
                g.DrawImage(this.BackgroundImage, 0,0,ClientSize.Width,ClientSize.Height);
        }

        /// <summary>
        /// Does nothing for buttons that are not toggles; it clears both flags so OnPaint draws the
        /// flat look.
        /// </summary>
        public void UnPressButton()
        {
            if(m_IsPressedButton)
            {
                m_Pressed = false;
                m_Hover = false; // So no transition color changes
                Invalidate();
            }
        }

        /// <summary>
        /// OnMouseEnter(null) runs while m_Pressed is still false, so it draws the hover look and
        /// sets the tooltip. The flags are set afterwards so OnPaint draws the framed look plus the
        /// sunken border.
        /// </summary>
        public void PressButton()
        {
            if(m_IsPressedButton)
            {
                OnMouseEnter(null);
                m_Hover = true; // So no transition color changes
                m_Pressed = true;
                Invalidate();
            }

        }

        /// <summary>
        /// Property to get and set the shortcut used to activate events from the associated button
        /// </summary>
        public Shortcut Shortcut
        {
            get
            {
                return m_Shortcut;
            }
            set
            {
                m_Shortcut = value;
                // Each assignment records the shortcut in the map; setting the same value again replaces its entry.
                this.AddShortcut();
            }
        }

        /// <summary>
        /// Property to get and set the image used for the button itself
        /// </summary>
        public Image Image
        {
            get
            {
                return m_img;
            }
            set
            {
                m_img = value;
            }
        }

        /// <summary>
        /// Read-only; it changes only through mouse down on a toggle, PressButton or UnPressButton.
        /// </summary>
        public bool Pressed
        {
            get
            {
                return m_Pressed;
            }
        }
        
        /// <summary>
        /// components is assigned only in InitializeComponent; while it is null, only the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }        

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>	
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
