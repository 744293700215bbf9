/*
 * Hosts a skinnable mode selector: a shaped panel holding a two-sided toggle button whose sides
 * read "View" and "Search". The constructor replaces the designer's panel and button bounds with
 * values from the localization manager, applies the skin, and then subscribes to resize and
 * skin-change events. Both of those events re-read the skin's TriangleMode flag, which decides how
 * the panel is inset and where the button sits, and then repaint. The LeftClicked and RightClicked
 * events are passed straight through to the toggle button, so the presenter's handlers attach to
 * the button itself once OnLoad calls OnViewReady.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;


using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public partial class LiveModeSelector : UserControl, ILiveModeSelector, ISkinnableControl
    {

        /// <summary>
        /// Show the presentor in the object builder.
        /// </summary>
        [CreateNew]
        public LiveModeSelectorPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                // The object builder sets this through [CreateNew]; pointing View back at this
                // control is what lets the presenter subscribe to the click events later.
                _presenter = value;
                _presenter.View = this;
            }
        }
        private LinearGradientBrush m_Brush;
        private ColorBlend m_BackgroundBlend;
        /// <summary>
        /// Starts true, but InitSkin and every resize overwrite it from the skin.
        /// </summary>
        private bool m_TriangleMode = true;

        /// <summary>
        /// Instance of the presenter
        /// </summary>
        private LiveModeSelectorPresenter _presenter;

        /// <summary>
        /// Construct the <see cref="LiveModeSelector"/>
        /// </summary>
        public LiveModeSelector()
        {
            InitializeComponent();
            // The localization manager, keyed by this module's name, supplies the panel's position
            // and size in place of the designer values.
            ngShapedPanel1.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(ngShapedPanel1, "Syravex.Video.Modules.Live");
            ngShapedPanel1.Size = ReviewLocalizationManager.Instance.GetDynamicSize(ngShapedPanel1, "Syravex.Video.Modules.Live");

            // Keeps the button inside the panel with 5 px spare height; for example, a 228x31
            // panel caps the button at 228x26.
            ngToggleButton1.MaximumSize = new Size(ngShapedPanel1.Width, ngShapedPanel1.Height - 5);
            ngToggleButton1.LeftString = ReviewLocalizationManager.Instance.LocalizeString("View");
            ngToggleButton1.RigthString = ReviewLocalizationManager.Instance.LocalizeString("Search");
            ngToggleButton1.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(ngToggleButton1, "Syravex.Video.Modules.Live");
            ngToggleButton1.Size = ReviewLocalizationManager.Instance.GetDynamicSize(ngToggleButton1, "Syravex.Video.Modules.Live");

            InitSkin();
            // Minimum width is the panel's X plus its Angle plus the button width; for example, X
            // 11, Angle 109 and a 94-wide button give 214.
            ngShapedPanel1.MinimumSize = new Size(ngShapedPanel1.Location.X + ngShapedPanel1.Angle + ngToggleButton1.Width, ngShapedPanel1.MinimumSize.Height);
            this.SizeChanged += new EventHandler(LiveModeSelector_SizeChanged);
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
        }

        void LiveModeSelector_SizeChanged(object sender, EventArgs e)
        {
            // Zero-sized states are skipped, so no negative panel sizes are computed.
            if (Width > 0 && Height > 0)
            {
                m_TriangleMode = SkinManager.Instance.GetBool(ngShapedPanel1.GetType().Name, "TriangleMode");
                // For example, Width 235 and X 11 give 219; anything under MinSize.Width is
                // clamped up to it, and the size is only set when it differs.
                int new_width = Width - 5 - ngShapedPanel1.Location.X;
                if (new_width < ngShapedPanel1.MinSize.Width)
                {
                    Size sz = ngShapedPanel1.Size;
                    if (sz.Width != ngShapedPanel1.MinSize.Width)
                    {
                        ngShapedPanel1.Size = new Size(ngShapedPanel1.MinSize.Width, ngShapedPanel1.Height);
                    }

                }
                else
                {
                    ngShapedPanel1.Size = new Size(new_width, ngShapedPanel1.Height);
                }
                // UpdateInnerControlSize, called from here, sets the panel bounds again from the
                // control's own size, so the width chosen above is replaced.
                UpdateToogleButtonLocation();
                Invalidate();
            }
        }
        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        public void InitSkin()
        {
            // Runs from the constructor and on every SkinChanged, so the colour, mode and layout
            // all follow the current skin.
            BackColor = SkinManager.Instance.GetColor("ModeSelector", "BackgroundColor");
            m_TriangleMode = SkinManager.Instance.GetBool(ngShapedPanel1.GetType().Name, "TriangleMode");
            UpdateToogleButtonLocation();
            Invalidate();
        }

        private void UpdateToogleButtonLocation()
        {
            UpdateInnerControlSize();
            if (m_TriangleMode)
            {
                // Right-aligns the button 5 px inside the panel's right edge; for example, a
                // 220-wide panel and a 94-wide button give x 121.
                ngToggleButton1.Location = new Point(ngShapedPanel1.Width - ngToggleButton1.Width - 5, 3);
            }
            else
            {
                // Centres horizontally on the whole control rather than the panel, and vertically
                // on the panel height; for example, Width 235 and a 94-wide button give x 70.
                ngToggleButton1.Location = new Point((Width / 2) - (ngToggleButton1.Size.Width / 2), (ngShapedPanel1.Height / 2) - (ngToggleButton1.Size.Height / 2));
            }
        }

        private void UpdateInnerControlSize()
        {
            if (m_TriangleMode)
            {
                ngShapedPanel1.Location = new Point(11, 2);
                // Triangle mode insets the panel; for example, a 235x35 control gives a 220x27
                // panel at (11,2), while the other mode gives 223x33 at (6,0).
                ngShapedPanel1.Size = new Size(Width - 15, Height - 8);
            }
            else
            {
                ngShapedPanel1.Location = new Point(6, 0);
                ngShapedPanel1.Size = new Size(Width - 12, Height - 2);
            }
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter subscribes to the click events here, before the Load handlers run in
            // base.OnLoad.
            _presenter.OnViewReady();
            base.OnLoad(e);
            using (Graphics gr = this.CreateGraphics())
            {
                // Only X is DPI-scaled and truncated; for example, at 144 DPI an X of 11 becomes
                // 16.
                this.ngShapedPanel1.Location = new Point((int)(this.ngShapedPanel1.Location.X * (gr.DpiX / 96f)), this.ngShapedPanel1.Location.Y);
            }
        }

        #region ILiveModeSelector Members

        /// <summary>
        /// Occurs when [left clicked].
        /// </summary>
        public event EventHandler LeftClicked
        {
            add
            {
                // Handlers live on the toggle button's own event, so removing them must also go
                // through this accessor.
                ngToggleButton1.LeftClicked += value;
            }
            remove
            {
                ngToggleButton1.LeftClicked -= value;
            }
        }

        /// <summary>
        /// Occurs when [right clicked].
        /// </summary>
        public event EventHandler RightClicked
        {
            add
            {
                ngToggleButton1.RightClicked += value;
            }
            remove
            {
                ngToggleButton1.RightClicked -= value;
            }
        }
        #endregion


        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed with the control because the object builder created it
                // for this view.
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }


}
