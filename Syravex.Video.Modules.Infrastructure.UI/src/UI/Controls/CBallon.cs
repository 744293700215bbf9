#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

#endregion

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// A designer-placeable wrapper that stays hidden and forwards its settings to a separate
    /// Ballon form, which does the actual showing.
    /// </summary>
    public class CBallon : UserControl
    {
        // This is the designer container object	  
        private System.ComponentModel.Container components;
        private Ballon ballon;

        #region Events

        public event GenericEventHandler<BalloonItem> StatusClicked
        {
            add
            {
                ballon.StatusClicked += value;
            }
            remove
            { 
                ballon.StatusClicked -= value;
            }
        }

        #endregion

        #region Private Member Vars

        private Rectangle Statusbounds;
        private Rectangle Captionsbounds;
        private Image btnCloseImage;
        private Font StatusFont;
        private Font CaptionFont;

        private Color statusTextColor;
        private Color captionTextColor;

        private string statusText = string.Empty;
        private string captionText = string.Empty;

        /// <summary>
        /// Kept here and copied to the form on every ShowBallon. This control's own RightToLeft
        /// never takes effect.
        /// </summary>
        private RightToLeft m_RightToLeft;

        #endregion

        #region Constructor

        public CBallon()
        {
            InitializeComponent();
            this.ballon = new Ballon();
            this.Visible = false;

            // Set before the bounds and fonts are read, so the form is sized from this image when
            // it first shows.
            ballon.BackgroundImage = SkinManager.Instance.GetImage("AlarmPopupWindow.png");
            Statusbounds = ballon.lblStatus.Bounds;
            Captionsbounds = ballon.lblCaption.Bounds;
            StatusTextFont = ballon.StatusTextFont;
            // Reassigning the caption font through the property ends in Ballon forcing its fixed
            // 13-pixel font.
            CaptionTextFont = ballon.CaptionTextFont;
            SizeChanged += new EventHandler(CBallon_SizeChanged);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or Sets the Ballon BackImage.Ballon Window takes its size depending on its height
        /// and width of the image.
        /// </summary>
        public override Image BackgroundImage
        {
            set
            {
                ballon.BackgroundImage = value;
            }
        }
        /// <summary>
        /// Gets or Sets Font used by StstusText.
        /// </summary>
        public Font StatusTextFont
        {
            get
            {
                return StatusFont;
            }
            set
            {
                StatusFont = value;
                ballon.StatusTextFont = value;
            }
        }
        /// <summary>
        /// Gets or Sets Font used by CaptionText.
        /// </summary>
        public Font CaptionTextFont
        {
            get
            {
                return CaptionFont;
            }
            set
            {
                CaptionFont = value;
                ballon.CaptionTextFont = value;
            }
        }
        /// <summary>
        /// Gets or Sets the Text of the Status region
        /// </summary>
        public string StatusText
        {
            get
            {
                return statusText;
            }
            set
            {
                statusText = value;
                ballon.StatusText = value;
            }
        }
        /// <summary>
        /// Gets or Sets the Caption of the Caption Region. This will always be the header of the popup window.
        /// </summary>
        public string CaptionText
        {
            get
            {
                return captionText;
            }
            set
            {
                captionText = value;
                ballon.CaptionText = value;
            }
        }
        /// <summary>
        /// Gets or Sets Foreground color of the Status text
        /// </summary>
        public Color StatusTextColor
        {
            get
            {
                return statusTextColor;
            }
            set
            {
                statusTextColor = value;
                ballon.StatusTextColor = value;
            }
        }
        /// <summary>
        /// Gets or Sets Foreground color of the Caption text
        /// </summary>
        public Color CaptionTextColor
        {
            get
            {
                return captionTextColor;
            }
            set
            {
                captionTextColor = value;
                ballon.CaptionTextColor = value;
            }
        }
        /// <summary>
        /// Gets or Sets the Size and LOcation of the Status Text Region
        /// </summary>
        public Rectangle StatusTextRegion
        {
            get
            {
                return Statusbounds;
            }
            set
            {
                Statusbounds = value;
                ballon.lblStatus.Bounds = value;
            }
        }
        /// <summary>
        /// Gets or Sets the Size and LOcation of the Caption Text Region
        /// </summary>
        public Rectangle CaptionTextRegion
        {
            get
            {
                return Captionsbounds;
            }
            set
            {
                Captionsbounds = value;
                ballon.lblCaption.Bounds = value;
            }
        }
        /// <summary>
        /// Gets or Sets the Image used as the Close Button 
        /// </summary>
        public Image CloseButtonImage
        {
            get
            {
                return btnCloseImage;
            }
            // Only stored; the close button keeps its own images.
            set
            {
                btnCloseImage = value;
            }
        }

        /// <summary>
        /// Milliseconds before the hover check starts hiding the balloon; forwards to
        /// Ballon.TimeToWait.
        /// </summary>
        public int TimeTowait
        {
            get
            {
                return ballon.TimeToWait;
            }
            set
            {
                ballon.TimeToWait = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid. Values of 12 or more give Ballon a timer interval of zero
        /// or less.
        /// </summary>
        [Browsable(false)]
        public int Speed
        {
            get
            {
                return ballon.Speed;
            }
            set
            {
                ballon.Speed = value;
            }
        }

        /// <summary>
        /// The base constructor can read BackColor before ballon is assigned, so the getter falls
        /// back to the system control colour when ballon is null.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (ballon == null)
                    return SystemColors.Control;
                return ballon.BackColor;
            }
            set
            {
                ballon.BackColor = value;
            }
        }

        /// <summary>
        /// The maximum number of messages to hold in the ballon, reduce this number
        /// to prevent the ballon using up too much memory.
        /// </summary>
        public int MaxNumberOfMessages
        {
            get
            {
                return ballon.MaxNumberOfMessages;
            }
            set
            {
                ballon.MaxNumberOfMessages = value;
            }
        }

        /// <summary>
        /// After adding a message to the ballon, should the ballon be switched to it,
        /// and display it as normal or should the ballon display the current message.
        /// Note, if this value is set to true then the ballon will switch to the new
        /// message and display it EVEN IF the ballon has focus.
        /// </summary>
        public bool ShowLatestMessage
        {
            get
            {
                return ballon.ShowLatestMessage;
            }
            set
            {
                ballon.ShowLatestMessage = value;
            }
        }

        public override RightToLeft RightToLeft
        {
            get
            {
                return m_RightToLeft;
            }
            set
            {
                m_RightToLeft = value;
            }
        }

        #endregion

        #region Public Methodss

        /// <summary>
        /// Hidden on purpose and does nothing, so showing the wrapper never puts this control on
        /// screen; callers use ShowBallon.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Show()
        {
        }

        public void ShowBallon(string oCaption, string oStatus)
        {
            // The item carries no data, so click handlers get null from item.Data.
            BalloonItem newItem = new BalloonItem(oStatus, null);
            ShowBallon(oCaption, newItem);
        }


        #endregion
        public void ShowBallon(string oCaption, BalloonItem item)
        {
            // Copied before each show because UpdatePopUp picks the left or right corner from it.
            ballon.RightToLeft = m_RightToLeft;
            ballon.ShowBallon(oCaption, item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private Methods
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // CBallon
            // 
            this.SuspendLayout();
            this.Name = "CBallon";
            this.Size = new System.Drawing.Size(208, 133);
            this.ResumeLayout(false);

        }

        #endregion

        private void CBallon_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the form the same size as this control, although UpdatePopUp resizes it to the
            // background image again when it shows.
            ballon.Size = this.Size;
        }

        #endregion
    }
}
