/*
 * Draws and lays out the top header strip of a tile. The strip holds a title label, a row of title
 * images drawn at its left, and close, tear-off, tear-on and pin image buttons packed from its
 * right edge. CreateControls builds the buttons once, and UpdateControlLocation re-packs them
 * whenever the size changes or tear-on visibility changes. Each background paint fills the strip,
 * draws the images, then recomputes where the title label sits and how wide it may grow. The Show*
 * properties keep a flag and the matching button's Visible in step.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// This class represents a top bar for a NGTile object
    /// </summary>
    public class NGTopTileBar : NGTileBar
    {
        #region Constants
        /// <summary>
        /// Gap in pixels used for button margins, image spacing and title offsets.
        /// </summary>
        private const int SPACE = 2;
        #endregion

        #region Members
        private bool m_ShowTitle;
        /// <summary>
        /// Starts true, matching the close button being the one button visible by default.
        /// </summary>
        private bool m_ShowClose = true;
        private bool m_ShowTearOn;
        private bool m_ShowTearOff;
        private bool m_ShowPin;
        private NGImageButton m_CloseButton;
        private NGImageButton m_TearOffButton;
        private NGImageButton m_TearOnButton;
        private NGImageButton m_Pin;
        private System.Windows.Forms.Label m_TitleLabel;
        /// <summary>
        /// Images painted left to right before the title. The count and the width of the first
        /// image decide where the title label starts.
        /// </summary>
        private List<Image> m_TitleImages = new List<Image>();
        /// <summary>
        /// Black at alpha 60, painted as a translucent rounded backing behind the title in overlay
        /// mode.
        /// </summary>
        private SolidBrush m_TextBackColorBrush;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public NGTopTileBar()
        {
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The label must exist before any handler or property touches it, because ShowTitle,
            // Title and the paint code all dereference it.
            m_TitleLabel = new Label();
            m_TitleLabel.BackColor = System.Drawing.Color.Transparent;
            m_TitleLabel.ForeColor = System.Drawing.Color.White;
            m_TitleLabel.AutoEllipsis = true;
            m_TitleLabel.AutoSize = true;
            // This initial font is replaced by TextFont on the first paint that finds a non-empty
            // title.
            m_TitleLabel.Font = new Font(ReviewHelper.Instance.NGFontName, 9f, FontStyle.Regular);
            this.Controls.Add(m_TitleLabel);
            m_TextBackColorBrush = new SolidBrush(Color.FromArgb(60, 0, 0, 0));

            // Buttons are created after the label, so they are added to Controls after it.
            CreateControls();

            // Handlers are attached only after CreateControls, because each of them reads the
            // button fields.
            this.VisibleChanged += new EventHandler(NGTopTileBar_VisibleChanged);
            m_TitleLabel.MouseDown += new MouseEventHandler(m_TitleLabel_MouseDown);
            this.SizeChanged += new EventHandler(NGTopTileBar_SizeChanged);
        }

        /// <summary>
        /// Any resize re-packs the buttons against the new right edge.
        /// </summary>
        private void NGTopTileBar_SizeChanged(object sender, EventArgs e)
        {
            UpdateControlLocation();
        }

        /// <summary>
        /// Places the close button SPACE from this.Right, then each further button one width to its
        /// left, overlapping the previous one by SPACE. With Right 300 and 23-px buttons: close at
        /// 275, tear-off at 254, pin at 233.
        /// </summary>
        private void UpdateControlLocation()
        {
            // If a step throws, the exception is swallowed, and buttons already moved keep their
            // new positions.
            try
            {
                m_CloseButton.Left = this.Right - m_CloseButton.Width - SPACE;
                m_TearOffButton.Left = m_CloseButton.Location.X - m_TearOffButton.Width + SPACE;
                m_Pin.Left = m_TearOffButton.Location.X - m_Pin.Width + SPACE;
                // Tear-on takes the close button's slot, and only while it is visible. ShowTearOn
                // calls this method again, so the slot is set when it becomes visible.
                if (m_TearOnButton.Visible)
                {
                    m_TearOnButton.Left = this.Right - m_TearOnButton.Width - SPACE;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Presses on the title are raised as presses on the bar itself. The event args are passed
        /// on unchanged, so their coordinates stay relative to the label.
        /// </summary>
        private void m_TitleLabel_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void NGTopTileBar_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Showing the bar restores the close button to the state set by ShowClose.
                m_CloseButton.Visible = m_ShowClose;
            }
        }

        /// <summary>
        /// Runs only when the title has text. It sets the label's font, its left offset after the
        /// images, its vertical centring and its maximum width bounded by the left-most visible
        /// button.
        /// </summary>
        private void CalculateTitleSizePosition()
        {
            if (!string.IsNullOrEmpty(m_TitleLabel.Text))
            {
                m_TitleLabel.Font = TextFont;

                // With no title images the label starts SPACE pixels from the left.
                float imagesX = SPACE;

                if (m_TitleImages.Count > 0)
                {
                    // Uses only the first image's width for every image. Two 16-px images give (16
                    // + 2) * 2 = 36.
                    imagesX = (m_TitleImages[0].Width + SPACE) * m_TitleImages.Count;
                }

                float titleY;
                // A temporary Graphics is needed to measure the text. The using block disposes it
                // straight after.
                using (Graphics g = this.CreateGraphics())
                {
                    // Height / 2 is integer division. With Height 26 and text height 15: 13 - 7.5
                    // = 5.5, which Math.Round turns into 6.
                    titleY = this.Height / 2 - g.MeasureString(m_TitleLabel.Text, m_TitleLabel.Font).Height / 2;
                }

                // Width is only the starting value. One of the three branches below always
                // replaces it.
                float allowedXPosition = this.Width;
                // The left-most visible button limits the title: pin first, then tear-off, else
                // close. With the pin at 233 and imagesX 36, the limit is 233 - 36 - 2 = 195.
                if (m_Pin.Visible)
                {
                    allowedXPosition = m_Pin.Location.X - imagesX - SPACE;
                }
                else if (m_TearOffButton.Visible)
                {
                    allowedXPosition = m_TearOffButton.Location.X - imagesX - SPACE;
                }
                else
                {
                    allowedXPosition = m_CloseButton.Location.X - imagesX - SPACE;
                }

                // Combined with AutoSize and AutoEllipsis, this cap makes a long title end in an
                // ellipsis instead of running under the buttons.
                m_TitleLabel.MaximumSize = new Size((int)allowedXPosition, this.Height);

                m_TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                m_TitleLabel.Location = new System.Drawing.Point((int)Math.Round(imagesX), (int)Math.Round(titleY));
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// gets or sets whether the title should be shown
        /// </summary>
        public bool ShowTitle
        {
            get
            {
                return m_ShowTitle;
            }
            set
            {
                // Any exception while setting the label's visibility is logged at error level
                // instead of thrown.
                try
                {
                    m_ShowTitle = value;
                    m_TitleLabel.Visible = value;
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// gets or sets whether the images should be shown
        /// </summary>
        public bool ShowImage { get; set; }

        /// <summary>
        /// gets or sets whether the close button should be shown
        /// </summary>
        public bool ShowClose
        {
            get
            {
                return m_ShowClose;
            }
            // The flag is also reapplied to the button each time the bar becomes visible again.
            set
            {
                m_ShowClose = value;
                m_CloseButton.Visible = value;
            }
        }

        /// <summary>
        /// gets or sets whether the tear off button should be shown
        /// </summary>
        public bool ShowTearOff
        {
            get
            {
                return m_ShowTearOff;
            }
            set
            {
                m_ShowTearOff = value;
                m_TearOffButton.Visible = value;
            }
        }

        /// <summary>
        /// gets or sets whether the tar on button should be shown
        /// </summary>
        public bool ShowTearOn
        {
            get
            {
                return m_ShowTearOn;
            }
            // Tear-on is placed only while visible, so its position is refreshed right after its
            // visibility changes.
            set
            {
                m_ShowTearOn = value;
                m_TearOnButton.Visible = value;
                try
                {
                    // A failure while repositioning is logged, and the flag and visibility stay
                    // set.
                    UpdateControlLocation();
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// gets or sets whether the pin button should be shown
        /// </summary>
        public bool ShowPin
        {
            get
            {
                return m_ShowPin;
            }
            set
            {
                m_ShowPin = value;
                m_Pin.Visible = value;
            }
        }

        /// <summary>
        /// gets or sets the title
        /// </summary>
        public string Title
        {
            get
            {
                return m_TitleLabel.Text;
            }
            set
            {
                m_TitleLabel.Text = value;
            }
        }

        /// <summary>
        /// returns the title label
        /// </summary>
        public System.Windows.Forms.Label TitleLabel
        {
            get
            {
                return m_TitleLabel;
            }
        }

        /// <summary>
        /// gets the list of images
        /// </summary>
        public List<Image> TitleImages
        {
            get
            {
                return m_TitleImages;
            }
        }

        /// <summary>
        /// gets the close button test
        /// </summary>
        public NGImageButton CloseButton
        {
            get
            {
                return m_CloseButton;
            }
        }

        /// <summary>
        /// gets the tearoff button
        /// </summary>
        public NGImageButton TearOffButton
        {
            get
            {
                return m_TearOffButton;
            }
        }

        /// <summary>
        /// gets the tearon button
        /// </summary>
        public NGImageButton TearOnButton
        {
            get
            {
                return m_TearOnButton;
            }
        }

        /// <summary>
        /// gets the pin button
        /// </summary>
        public NGImageButton PinButton
        {
            get
            {
                return m_Pin;
            }
        }
        #endregion

        #region Events
        #endregion

        #region Methods
        /// <summary>
        /// Paints the background of the control.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains information about the control to paint.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // In overlay mode the base background is painted and the selection brushes are
            // ignored. Otherwise the selected or normal brush from the base class fills the client
            // area when it is set, falling back to the base paint.
            if (OverlayMode)
            {
                //This will paint the skeleton.
                base.OnPaintBackground(e);
            }
            else if (m_Selected && m_SelectedBrush != null)
            {
                e.Graphics.FillRectangle(m_SelectedBrush, this.ClientRectangle);
            }
            else if (!m_Selected && m_Brush != null)
            {
                e.Graphics.FillRectangle(m_Brush, this.ClientRectangle);
            }
            else
            {
                base.OnPaintBackground(e);
            }

            // Images are drawn after the background fill, so they sit on top of it.
            DrawImages(e.Graphics);

            // Layout runs on every background paint, so the label position follows button
            // visibility and font changes without a separate trigger.
            CalculateTitleSizePosition();

            if (OverlayMode)
            {
                // Uses the label bounds just computed above, so the rounded backing (radius 4)
                // matches the current title position.
                System.Drawing.Drawing2D.GraphicsPath tempPath = NGRoundedRectangle.Create(m_TitleLabel.Bounds, 4);
                // Make sure the smoothing mode is set to Antialias.
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // Fill path.
                e.Graphics.FillPath(m_TextBackColorBrush, tempPath);
            }
        }

        /// <summary>
        /// Images are drawn when ShowImage or ShowTitle is set, each at y = SPACE. Each x step uses
        /// that image's own width: 16-px images land at 2, 20, 38.
        /// </summary>
        private void DrawImages(Graphics g)
        {
            if (ShowImage)
            {
                int count = 0;

                if (m_TitleImages.Count > 0)
                {
                    foreach (Image m_TitleImage in m_TitleImages)
                    {
                        // The images are painted straight onto the bar, not held as child
                        // controls.
                        g.DrawImage(m_TitleImage, SPACE + (count * (m_TitleImage.Width + SPACE)), SPACE);
                        count++;
                    }
                }
            }

            // Repeats the same loop when the title is shown, drawing the same images at the same
            // positions.
            if (ShowTitle)
            {
                int count = 0;
                if (m_TitleImages.Count > 0)
                {
                    foreach (Image m_TitleImage in m_TitleImages)
                    {
                        g.DrawImage(m_TitleImage, SPACE + (count * (m_TitleImage.Width + SPACE)), SPACE);
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the four 23x22 buttons, SPACE from the top, anchored top-right so they follow
        /// later width changes. Close is created first because each later button's Left is derived
        /// from an earlier button's location.
        /// </summary>
        private void CreateControls()
        {
            m_CloseButton = new NGImageButton("Close.png", "Close_Hover.png", "Close_Pressed.png", null);
            m_CloseButton.Size = new Size(23, 22);
            m_CloseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // this.Right is read while the bar still has its initial size. The SizeChanged handler
            // later re-packs the buttons against the real size.
            m_CloseButton.Left = this.Right - m_CloseButton.Width - SPACE;
            m_CloseButton.Top = SPACE;
            m_CloseButton.BackColor = Color.Transparent;
            this.Controls.Add(m_CloseButton);

            m_TearOffButton = new NGImageButton("TearOff.png", "TearOff_Hover.png", "TearOff_Pressed.png", null);
            m_TearOffButton.Size = new Size(23, 22);
            m_TearOffButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_TearOffButton.Left = m_CloseButton.Location.X - m_TearOffButton.Width + SPACE;
            m_TearOffButton.Top = SPACE;
            m_TearOffButton.BackColor = Color.Transparent;
            this.Controls.Add(m_TearOffButton);

            m_TearOnButton = new NGImageButton("ReturnTile.png", "ReturnTile_Hover.png", "ReturnTile_Pressed.png", null);
            m_TearOnButton.Size = new Size(23, 22);
            m_TearOnButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Placed like tear-off at first. UpdateControlLocation later moves it into the close
            // button's slot when shown.
            m_TearOnButton.Left = m_CloseButton.Location.X - m_TearOnButton.Width + SPACE;
            m_TearOnButton.Top = SPACE;
            m_TearOnButton.BackColor = Color.Transparent;
            // Tear-on and pin start hidden. Only close and tear-off are visible until the Show*
            // properties change them.
            m_TearOnButton.Visible = false;
            this.Controls.Add(m_TearOnButton);

            m_Pin = new NGImageButton("Pin.png", "Pin_Hover.png", "PinPinned_Pressed.png", null);
            m_Pin.Size = new Size(23, 22);
            m_Pin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // The pin keeps a pressed state between clicks, unlike the other buttons.
            m_Pin.ToggleButton = true;
            m_Pin.Left = m_TearOffButton.Location.X - m_Pin.Width + SPACE;
            m_Pin.Top = SPACE;
            m_Pin.Visible = false;
            m_Pin.BackColor = Color.Transparent;
            this.Controls.Add(m_Pin);
        }
        #endregion

        #region Protected Methods 
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion       

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
