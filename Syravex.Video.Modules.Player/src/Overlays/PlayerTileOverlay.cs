/*
 * Builds the header strip of a video tile as an overlay on a video control: an icon and camera
 * name, then tear-off and close buttons whose click events are exposed as this overlay's own
 * events. The constructor creates and places the four parts, and the overlay forwards its size,
 * mouse and paint events to the buttons by hand, which is how they get hover, press and click
 * behaviour. HitTest claims raw mouse messages only over the two buttons' images. Properties let
 * the owner set the name and the icon, and choose which parts are shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Player.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.VideoSolutions.Business.Client;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Player.Views.PlayerView;

namespace Syravex.Video.Modules.Player.Overlays
{
    public partial class PlayerTileOverlay : NextivaVideoControlOverlay
    {
        /// <summary>
        /// Win32 message codes checked in HitTest; WM_NCHITTEST carries screen coordinates, while
        /// the other three carry client coordinates.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_NCHITTEST = 0x0084;

        /// <summary>
        /// Assigned only in the constructor, so the mouse handlers and event accessors below use
        /// them without null checks.
        /// </summary>
        private OverlayButton m_CloseButton;
        private OverlayButton m_TearOffButton;
                
        private CameraNameOverlay m_CameraNameLabel;

        /// <summary>
        /// Used purely as an image: it gets size and paint calls but no mouse events, so it is
        /// never a click target.
        /// </summary>
        private OverlayButton m_VideoIcon;

        /// <summary>
        /// Handlers are attached straight to the close button's Clicked event, so they are raised
        /// by the button rather than stored on this overlay.
        /// </summary>
        public event EventHandler CloseClicked
        {
            add
            {
                this.m_CloseButton.Clicked += value;
            }
            remove
            {
                this.m_CloseButton.Clicked -= value;
            }
        }
        /// <summary>
        /// Same forwarding as CloseClicked, onto the tear-off button.
        /// </summary>
        public event EventHandler TearOffClicked
        {
            add
            {
                this.m_TearOffButton.Clicked += value;
            }
            remove
            {
                this.m_TearOffButton.Clicked -= value;
            }
        }


        public PlayerTileOverlay(NextivaVideoControl videocontrol)
            : base(videocontrol)
        {
            this.InitializeComponent();

            // The name starts empty and is filled in later through the CameraName property.
            this.m_CameraNameLabel = new Syravex.Video.Modules.Player.Views.PlayerView.CameraNameOverlay(string.Empty);
                      
            this.m_CloseButton = new OverlayButton(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.GetImage("btnClose.Normal.gif"),
                                                  Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.GetImage("btnClose.Hoover.gif"),
                                                  Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.GetImage("btnClose.Pressed.gif"));
            this.m_CloseButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Close Tile");
            // Layout runs left to right in 20-pixel squares: the icon at x=1, close at x=20 and
            // tear-off at x=42.
            this.m_CloseButton.DrawArea = new Rectangle(20, 1, 20, 20);

            this.m_TearOffButton = new OverlayButton(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.GetImage("btnTearOff_Normal.gif"),
                                                    Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.GetImage("btnTearOff_Hoover.gif"),
                                                    Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.GetImage("btnTearOff_Pressed.gif"));
            // The same "TearOff" key gives both the shortcut hint appended to the localized
            // tooltip and the shortcut itself.
            this.m_TearOffButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Tear Off Tile") + ShortCutHelper.GetToolTip("TearOff");
            this.m_TearOffButton.Shortcut = ShortCutHelper.GetShortcut("TearOff");
            this.m_TearOffButton.DrawArea = new Rectangle(42, 1, 20, 20);

            // Built with a single image, unlike the three-state buttons above.
            this.m_VideoIcon = new OverlayButton(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.GetImage("Live.gif"));
            this.m_VideoIcon.DrawArea = new Rectangle(1, 2, 20, 20);
            

            this.Controls.Add(m_VideoIcon);

            this.Controls.Add(m_CameraNameLabel);

            
            this.Controls.Add(m_TearOffButton);
            this.Controls.Add(m_CloseButton);
           
        }

        /// <summary>
        /// Passes the new size to the buttons, then calls base.OnSizeChanged so the SizeChanged
        /// event is raised for this overlay.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // InitializeComponent sets Size before the buttons are created, which raises this
            // method while the fields are still null.
            if (m_TearOffButton != null && m_CloseButton != null && m_VideoIcon != null)
            {
                m_TearOffButton.InvokeSizeChanged(Size);
                m_CloseButton.InvokeSizeChanged(Size);
                m_VideoIcon.InvokeSizeChanged(Size);
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Only buttons that are shown receive the release, so a hidden button cannot fire Clicked.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.Visible)
            {
                if (m_TearOffButton.Visible)
                {
                    m_TearOffButton.InvokeMouseUp(this, e);
                }
                if (m_CloseButton.Visible)
                {
                    m_CloseButton.InvokeMouseUp(this, e);
                }
            }
        }

        /// <summary>
        /// The buttons see the press first; base.OnMouseDown then raises the overlay's own
        /// MouseDown event.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.Visible)
            {
                if (m_TearOffButton.Visible)
                {
                    m_TearOffButton.InvokeMouseDown(this, e);
                }
                if (m_CloseButton.Visible)
                {
                    m_CloseButton.InvokeMouseDown(this, e);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.Visible)
            {
                
                if (m_TearOffButton.Visible)
                {
                    m_TearOffButton.InvokeMouseMove(this, e);
                }
                if (m_CloseButton.Visible)
                {
                    m_CloseButton.InvokeMouseMove(this, e);
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Both buttons are told the pointer left, whether or not they are shown.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.Visible)
            {
                this.m_TearOffButton.InvokeMouseLeave();
                this.m_CloseButton.InvokeMouseLeave();
            }

            base.OnMouseLeave(e);
        }


        /// <summary>
        /// The base paint runs first, so the parts are drawn over it; where their areas overlap,
        /// the later Draw calls paint on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.m_CloseButton.Draw(e);
            this.m_TearOffButton.Draw(e);           
            this.m_CameraNameLabel.Draw(e);
            this.m_VideoIcon.Draw(e);
        }

        /// <summary>
        /// e.Location is in overlay client coordinates and is tested against ImageBounds, not
        /// against the DrawArea set in the constructor.
        /// </summary>
        internal bool InCloseBounds(MouseEventArgs e)
        {
            if (this.m_CloseButton.ImageBounds.Contains(e.Location))
            {
                return true;
            }

            return false;
        }

        internal bool InTearOffBounds(MouseEventArgs e)
        {
            if (this.m_TearOffButton.ImageBounds.Contains(e.Location))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only for the four listed mouse messages and only when the point falls
        /// inside the close or tear-off image; clicks on the icon or the name, and every other
        /// message, return false.
        /// </summary>
        protected override bool HitTest(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN
                || m.Msg == WM_LBUTTONUP
                || m.Msg == WM_NCHITTEST
                || m.Msg == WM_MOUSEMOVE)
            {
                // LParam packs the x and y coordinates into its low and high words, which
                // Win32Helper unpacks into a Point.
                Point p = Win32Helper.LparamToPoint(m.LParam.ToInt32());

                // WM_NCHITTEST gives a screen position, so it is converted to client coordinates
                // to match ImageBounds; e.g. with the overlay's top-left at screen (100,50), the
                // screen point (125,60) becomes (25,10).
                if (m.Msg == WM_NCHITTEST)
                {
                    p = this.PointToClient(p);
                }

                if (this.m_CloseButton.ImageBounds.Contains(p))
                {
                    return true;
                }

                if (this.m_TearOffButton.ImageBounds.Contains(p))
                {
                    return true;
                }

            }

            return false;
        }

        public string CameraName { get { return this.m_CameraNameLabel.CameraName; } set { this.m_CameraNameLabel.CameraName = value; } }
        /// <summary>
        /// The getter reports true only when both the icon and the label are shown; the setter
        /// always switches both together.
        /// </summary>
        public bool CameraNameVisible { get {return this.m_VideoIcon.Visible && this.m_CameraNameLabel.Visible;} 
                                        set {
                                            this.m_VideoIcon.Visible = value;
                                            this.m_CameraNameLabel.Visible = value; } }
    
        public bool CloseVisible { get { return this.m_CloseButton.Visible; } set { this.m_CloseButton.Visible = value; } }
        public bool TearOffVisible { get { return this.m_TearOffButton.Visible; } set { this.m_TearOffButton.Visible = value; } }


        /// <summary>
        /// Write-only. A non-null image moves the name to x=20, clear of the icon drawn from x=1;
        /// null clears the icon and moves the name back to x=2.
        /// </summary>
        public Image Icon { set { if (this.m_VideoIcon != null) 
                                  {
                                      if (value != null)
                                      {
                                          this.m_CameraNameLabel.StartX = 20;
                                          this.m_VideoIcon.SetImage(value);
                                      }
                                      else
                                      {
                                          this.m_VideoIcon.Clear();
                                          this.m_CameraNameLabel.StartX = 2;
                                      }
                                  } 
                                } 
        }
    }
}
