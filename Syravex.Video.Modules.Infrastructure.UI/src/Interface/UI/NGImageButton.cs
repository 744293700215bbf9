using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// A button drawn from skin images: a default image, one shown while the mouse is over it, one
    /// while it is pressed and one while it is disabled. The images are named resources of the
    /// selected skin (SkinManager.GetImage) and are read again when the skin changes. A toggle
    /// button keeps its pressed state between clicks.
    /// </summary>
    public class NGImageButton : UserControl
    {
        protected string m_DefaultImageName;
        protected string m_HoverImageName;
        protected string m_PressedImageName;
        protected string m_DisabledImageName;

        private Image m_DefaultImage;
        private Image m_HoverImage;
        private Image m_PressedImage;
        private Image m_DisabledImage;

        private bool m_FixedImages;
        private bool m_Hover;
        private bool m_MouseDown;
        private bool m_ToggleButton;
        private bool m_DrawPressedBorder = true;
        private string m_ToolTipText;
        private Shortcut m_Shortcut = Shortcut.None;
        private ToolTip m_ToolTip = new ToolTip();

        /// <summary>
        /// True while the button is drawn pressed: held down, or switched on as a toggle.
        /// </summary>
        protected bool m_PressedButton;

        /// <summary>
        /// A button whose images are named afterwards through the image name properties.
        /// </summary>
        public NGImageButton()
            : this((string)null, null, null, null)
        {
        }

        /// <summary>
        /// A button with no pressed image of its own; the hover image stands for it.
        /// </summary>
        public NGImageButton(string defaultImageName, string hoverImageName, string disabledImageName)
            : this(defaultImageName, hoverImageName, null, disabledImageName)
        {
        }

        /// <summary>
        /// A button with its own image for each state; a null name leaves that state to the
        /// default image.
        /// </summary>
        public NGImageButton(string defaultImageName, string hoverImageName, string pressedImageName, string disabledImageName)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.Transparent;

            m_DefaultImageName = defaultImageName;
            m_HoverImageName = hoverImageName;
            m_PressedImageName = pressedImageName;
            m_DisabledImageName = disabledImageName;

            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            InitSkin();
        }

        /// <summary>
        /// A button drawn from the given images rather than from the skin's; a skin change keeps
        /// them.
        /// </summary>
        public NGImageButton(Image defaultImage, Image hoverImage, Image pressedImage, Image disabledImage)
            : this((string)null, null, null, null)
        {
            m_FixedImages = true;
            m_DefaultImage = defaultImage;
            m_HoverImage = hoverImage;
            m_PressedImage = pressedImage;
            m_DisabledImage = disabledImage;
        }

        #region Properties

        /// <summary>
        /// Name of the image shown in the normal state.
        /// </summary>
        public string DefaultImageName
        {
            get { return m_DefaultImageName; }
            set { m_DefaultImageName = value; InitSkin(); }
        }

        /// <summary>
        /// Name of the image shown while the mouse is over the button.
        /// </summary>
        public string HoverImageName
        {
            get { return m_HoverImageName; }
            set { m_HoverImageName = value; InitSkin(); }
        }

        /// <summary>
        /// Name of the image shown while the button is pressed.
        /// </summary>
        public string PressedImageName
        {
            get { return m_PressedImageName; }
            set { m_PressedImageName = value; InitSkin(); }
        }

        /// <summary>
        /// Name of the image shown while the button is disabled.
        /// </summary>
        public string DisabledImageName
        {
            get { return m_DisabledImageName; }
            set { m_DisabledImageName = value; InitSkin(); }
        }

        /// <summary>
        /// When true each click switches the pressed state on or off.
        /// </summary>
        public bool ToggleButton
        {
            get { return m_ToggleButton; }
            set { m_ToggleButton = value; }
        }

        /// <summary>
        /// Whether the button is drawn pressed.
        /// </summary>
        public bool Pressed
        {
            get { return m_PressedButton; }
            set
            {
                m_PressedButton = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Whether a pressed button gets a frame around its image.
        /// </summary>
        public bool DrawPressedBorder
        {
            get { return m_DrawPressedBorder; }
            set { m_DrawPressedBorder = value; Invalidate(); }
        }

        /// <summary>
        /// The text shown in a tooltip while the mouse rests on the button.
        /// </summary>
        public string ToolTip
        {
            get { return m_ToolTipText; }
            set
            {
                m_ToolTipText = value;
                m_ToolTip.SetToolTip(this, value);
            }
        }

        /// <summary>
        /// The key that stands for a click on this button.
        /// </summary>
        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; }
        }

        #endregion

        #region Skin

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// Reads the state images from the selected skin; a button still at its default size takes
        /// the size of its default image.
        /// </summary>
        public void InitSkin()
        {
            if (m_FixedImages)
            {
                Invalidate();
                return;
            }
            m_DefaultImage = SkinManager.Instance.GetImage(m_DefaultImageName);
            m_HoverImage = SkinManager.Instance.GetImage(m_HoverImageName);
            m_PressedImage = SkinManager.Instance.GetImage(m_PressedImageName);
            m_DisabledImage = SkinManager.Instance.GetImage(m_DisabledImageName);
            // A button no caller sized takes the size of its default image.
            if (m_DefaultImage != null && Size == DefaultSize)
                Size = m_DefaultImage.Size;
            Invalidate();
        }

        /// <summary>
        /// An image button prefers its own size (a tool strip's control host sizes itself by it;
        /// under Mono a user control without child controls prefers no size at all).
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return Size;
        }

        #endregion

        #region Mouse

        protected override void OnMouseEnter(EventArgs e)
        {
            m_Hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_Hover = false;
            if (m_MouseDown && !m_ToggleButton)
            {
                m_PressedButton = false;
            }
            m_MouseDown = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_MouseDown = true;
                if (!m_ToggleButton)
                {
                    m_PressedButton = true;
                }
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_MouseDown && !m_ToggleButton)
            {
                m_PressedButton = false;
            }
            m_MouseDown = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// A toggle button switches its pressed state before the click is passed on, so click
        /// handlers read the new state.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (m_ToggleButton)
            {
                m_PressedButton = !m_PressedButton;
                Invalidate();
            }
            base.OnClick(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        #endregion

        #region Paint

        /// <summary>
        /// The image for the current state: disabled, pressed, hover, then default; a state with
        /// no image of its own falls back to the default image.
        /// </summary>
        protected Image CurrentImage
        {
            get
            {
                Image image = null;
                if (!Enabled)
                    image = m_DisabledImage;
                else if (m_PressedButton)
                    image = m_PressedImage ?? m_HoverImage;
                else if (m_Hover)
                    image = m_HoverImage;
                return image ?? m_DefaultImage;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = CurrentImage;
            if (image != null)
            {
                e.Graphics.DrawImage(image, new Rectangle(0, 0, Width, Height));
            }
            if (m_PressedButton && m_DrawPressedBorder)
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            if (disposing)
            {
                m_ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
