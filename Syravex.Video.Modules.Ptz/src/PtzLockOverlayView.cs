/*
 * Draws a lock, unlock or in-use image centred over a player's video for a limited time,
 * semi-transparent and with one colour keyed out. Show picks the image for a status, sets the
 * visible flag, arms a one-shot System.Threading.Timer for Period milliseconds and repaints. When
 * the timer fires, or when Hide is called, HideImageOverlay clears the flag and repaints on the UI
 * thread. OnPaint draws the image only while that flag is set. The presenter is injected through
 * the Presenter property and is notified when the control loads.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.UI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// Overlay control showing the PTZ lock status over the video. 
    /// </summary>
    [SmartPart]
    public partial class PtzLockOverlayView : NextivaVideoControlOverlay, IPtzLockOverlayView
    {
        #region Members...

        private PtzLockOverlayStatus m_PtzLockStatus;
        /// <summary>
        /// Display time of 5000 ms by default. Show reads it each time it arms the timer.
        /// </summary>
        private int m_Period = 5000;
        private System.Threading.Timer m_Timer = null;
        private bool m_ShowOverlay = false;
        private Bitmap m_OverlayImage;
        private ImageAttributes m_ImageAttributes;
        private IPlayer m_Player;
        private PtzLockOverlayViewPresenter _presenter;
        #endregion

        #region Constructors...

        /// <summary>
        /// Ctor.
        /// </summary>
        public PtzLockOverlayView(IPlayer _player)
            : base(_player.ExtensionData["NextivaPlayerExtenstion"] as NextivaVideoControl)
        {
            InitializeComponent();

            m_Player = _player;

            // A due time and period of -1 (Timeout.Infinite) create the timer disarmed, so it does
            // not fire until Show arms it.
            m_Timer = new System.Threading.Timer(HideImageOverlay, null, -1, -1);
            m_ImageAttributes = new ImageAttributes();
            // Starts with the lock image, which also supplies the colour key below.
            m_OverlayImage = (Bitmap)m_ImageList.Images[0];

            // Rows 0 to 2 keep red, green and blue unchanged, and the fifth row adds no offset.
            // The alpha row scales opacity to 0.6, so an opaque pixel with alpha 255 is drawn with
            // alpha 153.
            float[][] colorMatrixElements = { 
                new float[] {1f, 0f, 0f, 0f, 0f},
                new float[] {0f, 1f, 0f, 0f, 0f},
                new float[] {0f, 0f, 1f, 0f, 0f},
                new float[] {0.0f,  0.0f,  0.0f,  0.60f,  0.0f},
                new float[] {0f,         0f,          0f,           0f,    1f}
                };

            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);

            m_ImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            // The colour of the lock image's top-left pixel becomes fully transparent. The key is
            // set only here, and it applies to whichever image Show selects later.
            m_ImageAttributes.SetColorKey(m_OverlayImage.GetPixel(0, 0), m_OverlayImage.GetPixel(0, 0), ColorAdjustType.Bitmap);            
        }        
        #endregion

        #region Event Handlers...
        private void videoControl_Opened(object sender, OpenedEventArgs e)
        {
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            double imageScaleFactor = 1; 
            if (m_ShowOverlay)
            {
                // With a scale factor of 1 the image keeps its size and is centred. For example, a
                // 64×64 image in a 320×240 client area lands at (128, 88).
                Rectangle destRect = new Rectangle((int)(ClientRectangle.Width - (m_OverlayImage.Width * imageScaleFactor)) / 2, (int)((ClientRectangle.Height - (m_OverlayImage.Height * imageScaleFactor)) / 2), (int)(m_OverlayImage.Width * imageScaleFactor), (int)(m_OverlayImage.Height * imageScaleFactor));
                // Draws with the attributes built in the constructor, so the alpha scaling and the
                // colour key apply on every paint.
                e.Graphics.DrawImage(m_OverlayImage, destRect, 0, 0, m_OverlayImage.Width, m_OverlayImage.Height, GraphicsUnit.Pixel, m_ImageAttributes);
            }

            base.OnPaint(e);
        }

        protected override bool HitTest(ref Message m)
        {
            return false;
        }

        public void Show(PtzLockOverlayStatus status)
        {
            m_PtzLockStatus = status;
            m_ShowOverlay = true;

            // A status outside these three cases keeps the image selected earlier.
            switch (status)
            {
                case PtzLockOverlayStatus.Locked:
                    m_OverlayImage = (Bitmap)m_ImageList.Images[0];
                    break;
                case PtzLockOverlayStatus.UnLocked:
                    m_OverlayImage = (Bitmap)m_ImageList.Images[1];
                    break;
                case PtzLockOverlayStatus.InUse:
                    m_OverlayImage = (Bitmap)m_ImageList.Images[2];
                    break;
            }
            // Rearms the timer for a single callback after m_Period ms. Calling Show again while
            // the overlay is visible restarts the countdown, and a changed Period takes effect
            // only from the next Show.
            m_Timer.Change(m_Period, -1);
            this.Invalidate();
        }

        public void Hide()
        {
            // Called directly rather than through the timer. On the UI thread the Invoke inside
            // runs the hide delegate at once.
            HideImageOverlay(null);
        }

        public bool IsShowOverlay
        {
            get { return m_ShowOverlay; }

        }

        private void HideImageOverlay(object data)
        {
            MethodInvoker hideDelegate = delegate
            {
                m_ShowOverlay = false;
                this.Invalidate();
            };
            // The timer callback runs on a thread-pool thread, so the change is marshalled
            // synchronously to the UI thread. Invoke throws if the control's handle has not been
            // created or has been destroyed; then only the flag is cleared.
            if (!this.IsHandleCreated || this.IsDisposed)
            {
                m_ShowOverlay = false;
                return;
            }
            try
            {
                this.Invoke(hideDelegate);
            }
            catch (ObjectDisposedException)
            {
                // The handle went away between the check and Invoke, so only the flag is cleared
                // and no repaint happens.
                m_ShowOverlay = false;
            }
            catch (InvalidOperationException)
            {
                m_ShowOverlay = false;
            }
        }

        /// <summary>
        /// Display period in milliseconds.
        /// </summary>
        public int Period
        {
            get
            {
                return m_Period;
            }

            set
            {
                m_Period = value;
            }
        }

        /// <summary>
        /// Handles the load event.
        /// </summary>
        /// <param name="e">
        /// Passed in <see cref="EventArgs"/> data..
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter must be injected before load, because it is dereferenced here without
            // a null check.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #endregion

        /// <summary>
        /// Returns player owner of current overlay.
        /// </summary>
        public IPlayer Player
        {
            get { return m_Player; }
        }

        #region BASE_OVERRIDES

        /// <summary>
        /// Clean up all used resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> if managed resources
        /// should be disposed; otherwise, <see langword="false"/>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose the Presenter
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                // Dispose the control's components.
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_Timer != null)
                {
                    // Disposing the timer cancels a pending hide, and nulling it makes a repeated
                    // Dispose call skip this step.
                    m_Timer.Dispose();
                    m_Timer = null;
                }

                m_Player = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Gets or sets the presenter.
        /// </summary>
        /// 
        /// <value>The presenter.</value>
        [CreateNew]
        public PtzLockOverlayViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                // Links the presenter back to this view.
                _presenter.View = this;
            }
        }
    }
}
