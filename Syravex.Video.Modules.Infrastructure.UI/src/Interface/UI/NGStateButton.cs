/*
 * Draws a toolbar button that keeps a Normal, Hoover or Pressed state and paints itself either as
 * a gradient-filled outline with an icon or, when the skin selects text style, as text only. Skin
 * values read from SkinManager under "StateButton" plus Index set the style, font, width, blends
 * and colors, and are read again on every skin change and whenever Index is set. Every paint first
 * runs SetShape, which fits the outline and brushes to the parent NGToolMainBarContainer's angle
 * geometry, and then draws by state. A timer drives Tick to animate flashing, and a static field
 * lets a release on one button unpress the one released before it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class NGStateButton : UserControl
    {
        /// <summary>
        /// Label drawn in text style and shown as the tooltip; it is also the string measured to
        /// size the button in text style.
        /// </summary>
        protected string m_Text = null;
        protected string m_IconName = null;
        /// <summary>
        /// Flash timer interval in milliseconds, copied to the timer in the constructor; with a
        /// step of 5 per tick, a text-style fade from alpha 0 to 255 takes 51 ticks.
        /// </summary>
        private int m_Speed = 20;
        /// <summary>
        /// Selects the skin section: with the default 1 the per-button keys come from section
        /// "StateButton1".
        /// </summary>
        private int m_Index = 1;
        private Image m_Image = null;
        /// <summary>
        /// Outline of the button in client coordinates, rebuilt by SetShape; it stays null until a
        /// NGToolMainBarContainer parent has shaped it, and OnPaint draws nothing while it is null.
        /// </summary>
        protected PointF[] m_RegionPoints = null;
        /// <summary>
        /// Open polyline along the top edge and right side, used for the drop shadow and as the
        /// point where the pressed inset shadow ends on the left.
        /// </summary>
        protected PointF[] m_ShadowRegionPoints = null;
        protected LinearGradientBrush m_Brush = null;
        private ColorBlend m_BackgroundBlend = null;
        protected LinearGradientBrush m_PressedBrush = null;
        private ColorBlend m_PressedBackgroundBlend = null;
        protected LinearGradientBrush m_HoverBrush = null;
        private ColorBlend m_HoverBackgroundBlend = null;
        private Color m_FontColor = Color.Black;
        protected NGButtonShape m_Shape = NGButtonShape.Polygon;

        private SolidBrush m_FontBrush = null;
        private SolidBrush m_HoverFontBrush = null;

        private Pen m_HoverPen = null;

        //Animation members
        float m_Point = 0.5f;
        /// <summary>
        /// Direction of the flash animation, shared by both styles: true moves m_Point or m_Alpha
        /// upward and false moves it downward, and Tick flips it at each end. m_Point, the position
        /// of the white stop in the red-white-red flash gradient, starts in the middle.
        /// </summary>
        bool m_Up = true;
        /// <summary>
        /// Set by StartFlashing and reported by Flashing; it does not change drawing on its own.
        /// </summary>
        bool m_Flashing = false;
        /// <summary>
        /// Only this flag switches painting to the flash brushes. It turns true on the first timer
        /// tick, so a started flash looks normal until then, and StopFlashing clears it.
        /// </summary>
        bool m_FlashingMode = false;
        Timer flashingTimer = null;

        private NGButtonState m_State = NGButtonState.Normal;
        protected bool m_CancelClick = false;

        private static NGStateButton m_SelectedButton = null;

        private ToolTip m_Tooltip = new ToolTip();

        /// <summary>
        /// Width used in icon style; InitSkin applies it, and SizeChanged rebuilds the brushes
        /// whenever the width differs from it. It stays 0 unless set through RequestedSize.
        /// </summary>
        private int m_RequestedSize = 0;

        public NGStateButton() : this(null, null)
        {
        }

        #region flashing state private members

        /// <summary>
        /// Red, white and red colors at positions 0, m_Point and 1; built in SetShape and moved by
        /// Tick.
        /// </summary>
        private ColorBlend m_FlashingBlend = null;
        private LinearGradientBrush m_FlashBrush = null;
        private SolidBrush m_RedSolidFlashBrush = null;
        private SolidBrush m_WhiteSolidFlashBrush = null;
        /// <summary>
        /// Alpha of the red text layer during text-style flashing, kept in 0..255; the second layer
        /// uses 255 minus this value.
        /// </summary>
        private int m_Alpha = 0;

        #endregion

        /// <summary>
        /// True when the skin selects text style: the button is then sized to its text, drawn as
        /// text only and gets no outline shadow.
        /// </summary>
        private bool m_ButtonTextStyle = false;
        /// <summary>
        /// Stays null until a skin supplies a nonzero FontSize, because InitSkin keeps the previous
        /// font when the size is 0.
        /// </summary>
        private Font m_TextFont = null;

        private string m_AccessibleName;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Order matters here: the styles are set before any paint, Init creates m_FontBrush and
        /// m_HoverFontBrush before InitSkin sets their colors, and InitSkin needs the text and icon
        /// name stored first. The handlers added last make later moves, reparenting and resizes
        /// refit the shape.
        /// </summary>
        public NGStateButton(string text, string iconName)
        {

            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer leaves all drawing to
            // a buffered OnPaint, and SupportsTransparentBackColor allows the transparent back
            // color set below, so areas outside the outline show the parent.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // ResizeRedraw repaints on every resize, which also runs SetShape again.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.Transparent;
            
            InitializeComponent();

            m_Text = text;
            m_IconName = iconName;

            // The singleton keeps this handler until Dispose removes it.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            
            flashingTimer = new Timer();
            flashingTimer.Interval = m_Speed;
            flashingTimer.Tick += new EventHandler(flashingTimer_Tick);

            this.Click += new EventHandler(NGStateButton_Click);
            this.MouseLeave += new EventHandler(NGStateButton_MouseLeave);
            this.MouseEnter += new EventHandler(NGStateButton_MouseEnter);
            
            Init();
            InitSkin();
            
            this.LocationChanged += new EventHandler(NGStateButton_LocationChanged);
            this.ParentChanged += new EventHandler(NGStateButton_ParentChanged);
            this.SizeChanged += new EventHandler(NGStateButton_SizeChanged);
        }

        /// <summary>
        /// Hands accessibility clients a custom object for this control instead of the default one.
        /// </summary>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new NGStateButtonAccessibiltyObject(this);
        }

        protected int RequestedSize
        {
            get
            {
                return m_RequestedSize;
            }
            set
            {
                m_RequestedSize = value;
            }
        }

        void NGStateButton_MouseEnter(object sender, EventArgs e)
        {
            // The current label is set each time the mouse enters, so a renamed button shows its
            // new text.
            m_Tooltip.SetToolTip(this, m_Text);
        }

        void NGStateButton_MouseLeave(object sender, EventArgs e)
        {
            m_Tooltip.RemoveAll();
        }

        void NGStateButton_Click(object sender, EventArgs e)
        {
            // Turning the tooltip off and on again hides any tooltip showing at the click while
            // keeping it enabled for the next hover.
            m_Tooltip.Active = false;
            m_Tooltip.Active = true;
        }

        /// <summary>
        /// Sets the label used for drawing and the tooltip, then repaints; the text-style width is
        /// not recalculated here, only on the next size or skin change.
        /// </summary>
        public string ButtonName
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Declared on this class, it hides Control.AccessibleName: calls made through this type
        /// read this field, while calls made through Control see the base value.
        /// </summary>
        public string AccessibleName
        {
            get { return m_AccessibleName; }
            set { m_AccessibleName = value; }
        }
        
        void flashingTimer_Tick(object sender, EventArgs e)
        {
            // Marks the button as drawing with the flash brushes from the first tick on; calling
            // Tick directly advances the animation without setting this flag.
            m_FlashingMode = true;
            Tick();
        }

        /// <summary>
        /// Advances one animation step and repaints. Text style needs the red and white brushes
        /// that InitSkin creates, and icon style needs m_FlashingBlend and m_FlashBrush, which
        /// SetShape creates under a NGToolMainBarContainer parent.
        /// </summary>
        public void Tick()
        {
            #region text mode
            if (m_ButtonTextStyle)
            {
                if (m_Up)
                {
                    m_Alpha += 5;
                }
                else
                {
                    m_Alpha -= 5;
                }

                // Clamps the value to 0..255 and reverses direction, because Color.FromArgb
                // rejects values outside that range: the alpha climbs 0, 5, 10 up to 255 over 51
                // ticks and then falls back.
                if (m_Alpha >= 255)
                {
                    m_Up = false;
                    m_Alpha = 255;
                }
                else if (m_Alpha <= 0)
                {
                    m_Up = true;
                    m_Alpha = 0;
                }
                // The two layers cross-fade: at m_Alpha 100 the red layer is drawn at alpha 100
                // and the second layer at 155.
                m_RedSolidFlashBrush.Color = Color.FromArgb(m_Alpha, 255, 0, 0);
                m_WhiteSolidFlashBrush.Color = Color.FromArgb(255 - m_Alpha, 255, 204, 204);
            }
            #endregion

            #region gradient mode
            else 
            {
                if (m_Up)
                {
                    m_Point += 0.1f;
                    // The clamp makes the end reachable despite float rounding: from 0.5, five
                    // steps of 0.1 may land slightly above 1.0, and clamping gives exactly 1.0 so
                    // the check below reverses the direction.
                    m_Point = m_Point > 1.0f ? 1.0f : m_Point;
                }
                else
                {
                    m_Point -= 0.1f;
                    m_Point = m_Point < 0.0f ? 0.0f : m_Point;
                }

                // The positions start at 0 and end at 1, as GDI+ requires for InterpolationColors;
                // element 0 keeps its default 0, and only the middle white stop moves.
                float[] positionList = new float[3];
                positionList[1] = m_Point;
                positionList[2] = 1.0f;
                m_FlashingBlend.Positions = positionList;
                // Reassigning the blend is what pushes the new position into the brush.
                m_FlashBrush.InterpolationColors = m_FlashingBlend;
                if (m_Point >= 1.0f)
                {
                    m_Up = false;
                }
                else if (m_Point <= 0.0f)
                {
                    m_Up = true;
                }                                                              
            }
            #endregion
            Invalidate();
        }
        
        /// <summary>
        /// Timer interval in milliseconds; the setter updates the running timer as well, and
        /// WinForms rejects values below 1.
        /// </summary>
        public int Speed
        {
            get
            {
                return m_Speed;
            }
            set
            {
                m_Speed = value;
                flashingTimer.Interval = value;
            }
        }

        /// <summary>
        /// Forces the pressed look; unlike a mouse release, it does not record this button as the
        /// selected one.
        /// </summary>
        public void Press()
        {
            m_State = NGButtonState.Pressed;
            Invalidate();
        }

        /// <summary>
        /// Called on the previously selected button from OnMouseUp; it also clears a Press.
        /// </summary>
        public void UnPress()
        {
            m_State = NGButtonState.Normal;
            Invalidate();
        }


        /// <summary>
        /// Only starts the timer; the flash look begins at the first tick.
        /// </summary>
        public void StartFlashing()
        {
            m_Flashing = true;
            flashingTimer.Start();
        }

        /// <summary>
        /// Stops the timer and returns to the normal brushes; m_Alpha, m_Point and m_Up are kept,
        /// so the next flash resumes from the same phase.
        /// </summary>
        public void StopFlashing()
        {
            flashingTimer.Stop();
            m_Flashing = false;
            m_FlashingMode = false;
            Invalidate();
        }

        public bool Flashing
        {
            get { return m_Flashing; }
        }

        /// <summary>
        /// A pressed button ignores entry; base.OnMouseEnter, and with it the tooltip handler, runs
        /// only when the button is not pressed.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            if (m_State != NGButtonState.Pressed)
            {
                m_State = NGButtonState.Hoover;
                base.OnMouseEnter(e);
                m_FontColor = Color.Blue;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving keeps a pressed button pressed; any other button returns to Normal.
            if (m_State != NGButtonState.Pressed)
            {
                m_State = NGButtonState.Normal;
                m_FontColor = Color.Black;
                Invalidate();
                Invalidate();
            }
        }

        /// <summary>
        /// Any press shows as pressed at once; OnMouseUp decides whether the button stays pressed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_State = NGButtonState.Pressed;
            Invalidate();
        }

        public NGButtonState State
        {
            get
            {
                return m_State;
            }
        }


        /// <summary>
        /// The hit test uses the full client rectangle, not the outline.
        /// </summary>
        private bool MouseInRegion(MouseEventArgs e)
        {
            return (this.ClientRectangle.Contains(new Point(e.X, e.Y)));
        }


        /// <summary>
        /// A release outside the control resets it to Normal and skips base.OnMouseUp, so MouseUp
        /// handlers are not raised. A release inside leaves the state Pressed, so the button stays
        /// down until UnPress is called on it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!MouseInRegion(e))
            {
                m_State = NGButtonState.Normal;
                Invalidate();
                return;
            }
            base.OnMouseUp(e);
            // m_CancelClick is used up by one release: the button returns to Normal and is not
            // recorded as selected.
            if (m_CancelClick)
            {
                m_State = NGButtonState.Normal;
                m_CancelClick = false;
                Invalidate();
                return;
            }

            // m_SelectedButton is static and shared by every instance. It is only read and
            // replaced here. The first release stores this button, and a later release on another
            // button unpresses the old one.
            if (m_SelectedButton != null)
            {
                // Releasing the stored button again changes nothing; it stays pressed and stored.
                if (m_SelectedButton != this)
                {
                    m_SelectedButton.UnPress();
                    m_SelectedButton = this;
                }
            }
            else
            {
                m_SelectedButton = this;
            }
        }

        /// <summary>
        /// Fits the width to the style. The Width and Height guard is needed because
        /// LinearGradientBrush rejects a zero-sized rectangle.
        /// </summary>
        private void NGStateButton_SizeChanged(object sender, EventArgs e)
        {
            if (this.Width > 0 && this.Height > 0)
            {
                #region text mode
                if (m_ButtonTextStyle)
                {
                    // The text width is truncated and 10 is added, so text measuring 42.6 px gives
                    // 52. Setting Size raises SizeChanged again, and that second call stops
                    // because the width then matches.
                    int calSize = (int)this.CreateGraphics().MeasureString(m_Text, m_TextFont).Width + 10;
                    if (this.Width != calSize)
                    {
                        Size = new Size(calSize, Height);
                    }
                }
                #endregion
                
                #region icon mode
                else if (this.Width != RequestedSize)
                {
                // In icon style, the brushes are rebuilt over the new client rectangle and given
                // the current blends whenever the width differs from RequestedSize.
                if (this.ClientRectangle.Width > 0)
                {
                    m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                    m_PressedBrush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                    m_HoverBrush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                        GraphicsPath path = new GraphicsPath();
                    UpdateGraphicControls();
                }
            }
                #endregion
        }
        }
        /// <summary>
        /// Applies all skin values again when SkinManager raises SkinChanged.
        /// </summary>
        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// Creates the gradient and font brushes with empty colors for InitSkin and
        /// UpdateGraphicControls to fill, and loads the icon when a name was given.
        /// </summary>
        private void Init()
        {
            m_Brush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            m_PressedBrush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            m_HoverBrush = new LinearGradientBrush(this.ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            m_FontBrush = new SolidBrush(Color.Empty);
            m_HoverFontBrush = new SolidBrush(Color.Empty);

            if (m_IconName != null)
            {
                m_Image = SkinManager.Instance.GetImage(m_IconName);
                CalculateSize();
            }
        }

        /// <summary>
        /// Reads the skin section for Index (style, font, width, blends, colors and icon) and then
        /// repaints; it runs from the constructor, on every skin change and whenever Index is set.
        /// </summary>
        private void InitSkin()
        {
            m_ButtonTextStyle = SkinManager.Instance.GetBool("StateButton" + Index.ToString(), "TextStyle");
            int fontSize = SkinManager.Instance.GetInt("StateButton" + Index.ToString(), "FontSize");
            // A FontSize of 0 keeps the current font.
            if (fontSize != 0)
            {
                m_TextFont = new Font(ReviewHelper.Instance.NGFontName, (float)fontSize, FontStyle.Regular);
            }
            
            #region text mode
            if (m_ButtonTextStyle)
            {
                // Text width plus 10, the same rule NGStateButton_SizeChanged keeps.
                Size = new Size((int)this.CreateGraphics().MeasureString(m_Text, m_TextFont).Width + 10, Height);
                m_RedSolidFlashBrush = new SolidBrush(Color.FromArgb(m_Alpha, 255, 0, 0));
                // The brushes start from the current m_Alpha, so a skin change during a flash
                // keeps the phase.
                m_WhiteSolidFlashBrush = new SolidBrush(Color.FromArgb(255 - m_Alpha, 255, 204, 204));
            }
            #endregion   
            #region icon mode
            else
            {
                // Icon style takes RequestedSize as its width and keeps the current height;
                // SetShape later sets the height to the parent's.
                Size = new Size(RequestedSize, Height);
            }
            #endregion
            m_BackgroundBlend = SkinManager.Instance.GetColorBlend("StateButton" + Index, "BackgroundColor");
            // The pressed blend comes from the shared "StateButton" section, not the indexed one,
            // so all buttons use the same one.
            m_PressedBackgroundBlend = SkinManager.Instance.GetColorBlend("StateButton", "PressedBackgroundColor");
            m_HoverBackgroundBlend = SkinManager.Instance.GetColorBlend("StateButton" + Index, "HoverBackgroundColor");
            // A skin without a hover blend for this index reuses the normal background blend.
            if (m_HoverBackgroundBlend == null)
            {
                m_HoverBackgroundBlend = m_BackgroundBlend;
            }

            m_HoverPen = new Pen(SkinManager.Instance.GetColor("StateButton", "HoverTopBottomBorder"), 2.0f);

            m_FontBrush.Color = SkinManager.Instance.GetColor("StateButton", "FontColor");
            m_HoverFontBrush.Color = SkinManager.Instance.GetColor("StateButton", "HoverFontColor");

            // The icon is loaded again on every skin change so that it follows the new skin.
            m_Image = SkinManager.Instance.GetImage(m_IconName);
            UpdateGraphicControls();

            // The width may have changed, so the container works out again where its state buttons
            // sit.
            if (this.Parent is NGToolMainBarContainer)
            {
                ((NGToolMainBarContainer)Parent).UpdateStateButtonsLocation();
            }
            this.Invalidate();
        }

        /// <summary>
        /// Copies the current blends into whichever brushes exist; m_FlashBrush is null until
        /// SetShape has run under a NGToolMainBarContainer, hence the checks.
        /// </summary>
        private void UpdateGraphicControls()
        {
            if (m_Brush != null)
            {
                m_Brush.InterpolationColors = m_BackgroundBlend;
            }
            if (m_PressedBrush != null)
            {
                m_PressedBrush.InterpolationColors = m_PressedBackgroundBlend;
            }
            if (m_HoverBrush != null)
            {
                m_HoverBrush.InterpolationColors = m_HoverBackgroundBlend;
            }
            if (m_FlashBrush != null)
            {
                m_FlashBrush.InterpolationColors = m_FlashingBlend;
            }
        }


        /// <summary>
        /// Setting the index reads the skin again for the new section, which may change the style
        /// and width.
        /// </summary>
        internal int Index
        {
            get
            {
                return m_Index;
            }
            set
            {
                m_Index = value;
                InitSkin();
            }
        }

        /// <summary>
        /// Reshapes the button whenever a NGToolMainBarContainer parent reports an angle change.
        /// </summary>
        private void NGStateButton_ParentChanged(object sender, EventArgs e)
        {
            NGToolMainBarContainer parent = Parent as NGToolMainBarContainer;
            if (parent != null)
            {
                parent.AngelChanged += new EventHandler(parent_AngelChanged);
            }
        }

        private void parent_AngelChanged(object sender, EventArgs e)
        {
            SetShape();
        }

        /// <summary>
        /// SetShape reads Parent.Height, so this guard keeps it from running without a parent.
        /// </summary>
        private void NGStateButton_LocationChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                SetShape();
            }
        }

        private void CalculateSize()
        {

        }

        /// <summary>
        /// Sets the height to the parent's and, under a NGToolMainBarContainer, picks one of three
        /// outlines by where the button sits relative to AngelPoint.X, then rebuilds all brushes
        /// for that outline. Under any other parent, the outline and brushes keep their previous
        /// values.
        /// </summary>
        protected virtual void SetShape()
        {
            CalculateSize();
            Size = new Size(Width, Parent.Height);
            PointF p1 = new PointF();
            PointF p2 = new PointF();

            int angleX;
            NGToolMainBarContainer parent = Parent as NGToolMainBarContainer;
            if (parent != null)
            {
                // A button wholly left of the angle point gets a trapeze whose top edge follows
                // the container's slope through GetYPointForX at each side. With AngelPoint.X 130,
                // a button at X 100 of width 30 ends at 130 and lands here.
                if (Location.X < parent.AngelPoint.X && Location.X + Width <= parent.AngelPoint.X)//left of angle
                {                    
                    float h1 = parent.TriangleHeight + parent.GetYPointForX(this.Location.X) - 10 + 2;
                    float h2 = parent.TriangleHeight + parent.GetYPointForX(this.Location.X + Width) - 10 + 2 + 1;

                    m_RegionPoints = new PointF[4] 
                                {new PointF(0, h1 - 2),
                                 new PointF(Width, h2 - 2),
                                 new PointF(Width, Location.Y),
                                 new PointF(0, Location.Y)};
                    m_ShadowRegionPoints = new PointF[3]
                                    {new PointF(2, h1 - 1),
                                    new PointF(Width - 1, h2 - 1),
                                    new PointF(Width - 1, Location.Y)};

                    m_Shape = NGButtonShape.Trapeze;
                }
                else if (Location.X >= parent.AngelPoint.X && Location.X + Width > parent.AngelPoint.X)
                {
                    // A button starting at or right of the angle point gets a flat top at the
                    // angle point's Y, so its shape is marked Rectangle.
                    p1 = parent.AngelPoint;
                    p2 = parent.AngelPoint;
                    p2.X = Width;

                    float h1 = p1.Y - 10 + 2;
                    float h2 = p2.Y - 10 + 2;


                    m_RegionPoints = new PointF[4] 
                                {new PointF(0, h1),
                                 new PointF(Width, h2),
                                 new PointF(Width, Location.Y),
                                 new PointF(0, Location.Y)};

                    m_ShadowRegionPoints = new PointF[3]
                                    {new PointF(1, h1),
                                    new PointF(Width - 1, h2),
                                    new PointF(Width - 1, Location.Y)};

                    m_Shape = NGButtonShape.Rectangle;
                }
                else //angel is in me
                {
                    // A button spanning the angle point, for example at X 100 with width 40 and
                    // AngelPoint.X 130, gets a top edge that slopes from its left side to a corner
                    // at angleX and is flat to the right of it.
                    float h1 = parent.TriangleHeight + parent.GetYPointForX(this.Location.X) - 10 + 2;
                    p2 = parent.AngelPoint;
                    float h2 = p2.Y - 10 + 3;

                    // angleX moves the angle point into client coordinates and subtracts 2; for
                    // the example above it is 130 - 100 - 2 = 28.
                    angleX = parent.AngelPoint.X - Location.X - 2;
                    m_RegionPoints = new PointF[5] 
                                {new PointF(0, h1-2),
                                 new PointF(angleX, h2-2),
                                 new PointF(Width, h2-2),
                                 new PointF(Width, Location.Y),
                                 new PointF(0, Location.Y)};

                    m_ShadowRegionPoints = new PointF[4]
                                    {new PointF(2, h1-1),
                                    new PointF(angleX, h2-1),
                                    new PointF(Width-1, h2-1),
                                    new PointF(Width-1, this.Location.Y)};

                    m_Shape = NGButtonShape.Polygon;
                }
                if (m_Brush != null) m_Brush.Dispose();
                if (m_HoverBrush != null) m_HoverBrush.Dispose();
                if (m_PressedBrush != null) m_PressedBrush.Dispose();
                // The fill brushes are recreated for the new outline, spanning from y 0 to the y
                // of its first point; the old ones are disposed first.
                m_Brush = new LinearGradientBrush(new Rectangle(0, 0, Width, (int)m_RegionPoints[0].Y), Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                m_HoverBrush = new LinearGradientBrush(new Rectangle(0, 0, Width, (int)m_RegionPoints[0].Y), Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                m_PressedBrush = new LinearGradientBrush(new Rectangle(0, 0, Width, (int)m_RegionPoints[0].Y), Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                if (m_RegionPoints != null)
                {
                    GraphicsPath path = new GraphicsPath();
                    path.AddPolygon(m_RegionPoints);
                    if (m_FlashBrush != null) m_FlashBrush.Dispose();
                    // The flash brush spans the outline's bounding box, and its blend is rebuilt
                    // with the current m_Point, so a reshape during a flash keeps the white stop
                    // where Tick left it.
                    m_FlashBrush = new LinearGradientBrush(path.GetBounds(), Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                    path.Dispose();
                    m_FlashingBlend = new ColorBlend();
                    Color[] colorList = new Color[] { Color.Red, Color.White, Color.Red };
                    float[] positionList = new float[3];
                    positionList[1] = m_Point;
                    positionList[2] = 1.0f;
                    m_FlashingBlend.Colors = colorList;
                    m_FlashingBlend.Positions = positionList;

                    m_FlashBrush.InterpolationColors = m_FlashingBlend;
                }
            }
            // Applies the skin blends again, because the new brushes were created with empty
            // colors.
            UpdateGraphicControls();
        }

        /// <summary>
        /// Draws an inset shadow for the pressed look: five L-shaped strokes down the left edge and
        /// across the top, each 1 px further in, with alpha 200, 160, 120, 90 and 60, so the
        /// darkness fades inward. The left strokes end near the shadow outline's first y.
        /// </summary>
        private void DrawPressedShadowRegion(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen shadowPen = new Pen(Color.FromArgb(200, 0, 0, 0), 2.0f);
            g.DrawLines(shadowPen, new PointF[] {new PointF(0.5f,m_ShadowRegionPoints[0].Y+1),
                                    new PointF(0.5f,0.5f),
                                    new PointF(this.Width,0.5f)});


            Graphics g1 = e.Graphics;
            Pen shadowPen1 = new Pen(Color.FromArgb(160, 0, 0, 0), 2.0f);
            g1.DrawLines(shadowPen1, new PointF[] {new PointF(1.5f,m_ShadowRegionPoints[0].Y+1),
                                    new PointF(1.5f,1.5f),
                                    new PointF(this.Width,1.5f)});

            Graphics g2 = e.Graphics;
            Pen shadowPen2 = new Pen(Color.FromArgb(120, 0, 0, 0), 2.0f);
            g2.DrawLines(shadowPen2, new PointF[] {new PointF(2.5f,m_ShadowRegionPoints[0].Y+0.5f),
                                    new PointF(2.5f,2.5f),
                                    new PointF(this.Width,2.5f)});

            Graphics g3 = e.Graphics;
            Pen shadowPen3 = new Pen(Color.FromArgb(90, 0, 0, 0), 2.0f);
            g3.DrawLines(shadowPen3, new PointF[] {new PointF(3.5f,m_ShadowRegionPoints[0].Y),
                                    new PointF(3.5f,3.5f),
                                    new PointF(this.Width,3.5f)});

            Graphics g4 = e.Graphics;
            Pen shadowPen4 = new Pen(Color.FromArgb(60, 0, 0, 0), 2.0f);
            g4.DrawLines(shadowPen4, new PointF[] {new PointF(4.5f,m_ShadowRegionPoints[0].Y-1),
                                    new PointF(4.5f,4.5f),
                                    new PointF(this.Width-2,4.5f)});

        }

        /// <summary>
        /// Draws the label at x 2 against the bottom of the container: with a container 40 px high
        /// and text 15.3 px tall, y is (int)24.7 - 2 = 22. The parent must be a
        /// NGToolMainBarContainer.
        /// </summary>
        private void DrawTextMode(PaintEventArgs e, Brush brush)
        {
            NGToolMainBarContainer toolBarContainer = Parent as NGToolMainBarContainer;
            int pixelPerCharHeight = (int)(toolBarContainer.Height - e.Graphics.MeasureString(m_Text, m_TextFont).Height) - 2;
            // Outside flashing, the state brush is used; while flashing it is ignored.
            if (m_FlashingMode == false)
            {
                e.Graphics.DrawString(m_Text, m_TextFont, brush, 2, pixelPerCharHeight);
            }
            else
            {
                Font boldFont = new Font(ReviewHelper.Instance.NGFontName, m_TextFont.Size, FontStyle.Bold);
                // Bold text is drawn twice, red at m_Alpha over the second color at 255 - m_Alpha,
                // so each Tick shifts the mix between them.
                e.Graphics.DrawString(m_Text, boldFont, m_RedSolidFlashBrush, new Point(2, pixelPerCharHeight));
                e.Graphics.DrawString(m_Text, boldFont, m_WhiteSolidFlashBrush, new Point(2, pixelPerCharHeight));
            }

        }

        /// <summary>
        /// Normal look: text in white in text style; otherwise the background or flash gradient
        /// with the icon.
        /// </summary>
        private void DrawNormaMode(PaintEventArgs e)
        {
            if (m_ButtonTextStyle)
            {
                DrawTextMode(e, Brushes.White);
                return;
            }

            if (m_FlashingMode)
            {
                e.Graphics.FillPolygon(m_FlashBrush, m_RegionPoints);
            }
            else
            {
                e.Graphics.FillPolygon(m_Brush, m_RegionPoints);
            }
            if (m_Image != null)
            {
                // Centers the icon horizontally with integer division, 4 px from the top: a width
                // of 50 and an icon of 24 give x = 25 - 12 = 13.
                e.Graphics.DrawImage(m_Image, Width / 2 - m_Image.Width / 2, 4);
            }
        }

        /// <summary>
        /// Pressed look: text in its own color in text style; otherwise the pressed or flash
        /// gradient with the inset shadow.
        /// </summary>
        private void DrawPressedMode(PaintEventArgs e)
        {
            if (m_ButtonTextStyle)
            {
                SolidBrush pressedText = new SolidBrush(Color.FromArgb(36,160,216));
                DrawTextMode(e, pressedText);
                return;
            }

            if (m_FlashingMode)
            {
                e.Graphics.FillPolygon(m_FlashBrush, m_RegionPoints);
            }
            else
            {
            e.Graphics.FillPolygon(m_PressedBrush, m_RegionPoints);
            }
            // The shadow is drawn after the fill and before the icon, so the icon stays on top.
            DrawPressedShadowRegion(e);
            if (m_Image != null)
            {
                // The icon shifts 1 px right and 1 px down from its normal spot to look pushed in.
                e.Graphics.DrawImage(m_Image, Width / 2 - m_Image.Width / 2 + 1, 5);
            }
        }

        /// <summary>
        /// Hover look: text in its own color in text style; otherwise the fill plus border lines,
        /// which are left out while flashing.
        /// </summary>
        private void DrawHoverMode(PaintEventArgs e)
        {
            if (m_ButtonTextStyle)
            {
                SolidBrush hoverText = new SolidBrush(Color.FromArgb(188, 231, 251));
                DrawTextMode(e, hoverText);
                return;
            }

            if (m_FlashingMode)
            {
                e.Graphics.FillPolygon(m_FlashBrush, m_RegionPoints);
            }
            else
            {
                e.Graphics.FillPolygon(m_Brush, m_RegionPoints);
            }
            if (m_FlashingMode == false)
            {
                switch (m_Shape)
                {
                    case NGButtonShape.Polygon:
                        PointF[] points = new PointF[3] { new PointF(0, m_RegionPoints[0].Y - 1.0f),
                                                      new PointF(m_RegionPoints[1].X, m_RegionPoints[1].Y - 1.0f),
                                                      new PointF(m_RegionPoints[2].X, m_RegionPoints[2].Y - 1.0f)};
                        e.Graphics.DrawLines(m_HoverPen, points);
                        e.Graphics.DrawLine(m_HoverPen, 0, 3, m_RegionPoints[2].X, 3);
                        break;
                    case NGButtonShape.Trapeze:
                        e.Graphics.DrawLine(m_HoverPen, 0, m_RegionPoints[0].Y - 1.0f, m_RegionPoints[1].X, m_RegionPoints[1].Y - 1.0f);
                        e.Graphics.DrawLine(m_HoverPen, 0, 3, m_RegionPoints[1].X, 3);
                        break;
                    case NGButtonShape.Rectangle:
                        e.Graphics.DrawLine(m_HoverPen, 0, m_RegionPoints[0].Y - 2.0f, m_RegionPoints[1].X, m_RegionPoints[1].Y - 2.0f);
                        e.Graphics.DrawLine(m_HoverPen, 0, 3, m_RegionPoints[1].X, 3);
                        break;
                }
            }


            if (m_Image != null)
            {
                e.Graphics.DrawImage(m_Image, Width / 2 - m_Image.Width / 2, 4);
            }
        }

        /// <summary>
        /// Draws the open shadow polyline at alpha 128 once an outline exists.
        /// </summary>
        private void DrawShadow(PaintEventArgs e)
        {
            if (m_ShadowRegionPoints != null)
            {
                e.Graphics.DrawLines(new Pen(Color.FromArgb(128, 0, 0, 0), 2.0f), m_ShadowRegionPoints);
            }
        }

        /// <summary>
        /// SetShape runs on every paint, so the outline always follows the current parent geometry,
        /// and nothing is drawn until an outline exists. Text style skips the outline shadow.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            SetShape();
            if (m_RegionPoints != null)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                switch (m_State)
                {
                    case NGButtonState.Normal:
                        DrawNormaMode(e);
                        break;
                    case NGButtonState.Hoover:
                        DrawHoverMode(e);
                        break;
                    case NGButtonState.Pressed:
                        DrawPressedMode(e);
                        break;
                    default:
                        base.OnPaint(e);
                        break;
                }
                if (!m_ButtonTextStyle)
                {
                    DrawShadow(e);
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // Removing the handler from the singleton lets this control be collected and stops
                // InitSkin from running after disposal; a new delegate removes the old one because
                // delegates compare by target and method.
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
                // Clearing the static selection keeps a later release on another button from
                // calling UnPress on this disposed control.
                if (m_SelectedButton == this)
                {
                    m_SelectedButton = null;
                }
            }
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}
