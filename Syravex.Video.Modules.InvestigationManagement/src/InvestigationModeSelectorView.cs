/*
 * Shows a two-sided toggle button inside a shaped panel and lays both out from the current skin
 * and localization. The view's LeftClicked and RightClicked events are attached directly to the
 * toggle button's own events, so the presenter subscribes to the button itself. The constructor
 * localizes captions and bounds, then hooks skin changes and resizes; each of those re-reads the
 * skin's TriangleMode flag and refits the panel and button. A presenter must be injected through
 * Presenter before the control loads, because OnLoad calls it without a null check; Dispose
 * unhooks the skin handler and disposes that presenter.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Microsoft.Practices.CompositeUI.SmartParts;
	using Microsoft.Practices.ObjectBuilder;
	
	using Syravex.Video.Modules.Infrastructure.Interface;
	using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
	using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
	using Syravex.Video.Modules.Infrastructure.Interface.UI;

	[SmartPart]
	public partial class InvestigationModeSelectorView : UserControl, IInvestigationModeSelectorView
	{
		InvestigationModeSelectorViewPresenter _presenter;
		/// <summary>
		/// Layout switch that starts true; InitSkin and every non-empty resize refresh it from the
		/// "NGShapedPanel"/"TriangleMode" skin value.
		/// </summary>
		bool m_TriangleMode = true;

        public InvestigationModeSelectorView()
		{
            InitializeComponent();
            // Applies skin colour and layout on the designer sizes; the localized bounds below
            // then overwrite the panel and button placement until the next resize or skin change.
            InitSkin();

            ngShapedPanel1.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(ngShapedPanel1, "Syravex.Video.Modules.InvestigationManagement");
            ngShapedPanel1.Size = ReviewLocalizationManager.Instance.GetDynamicSize(ngShapedPanel1, "Syravex.Video.Modules.InvestigationManagement");

            ngToggleButton1.RigthString = ReviewLocalizationManager.Instance.LocalizeString("Search");
            ngToggleButton1.LeftString = ReviewLocalizationManager.Instance.LocalizeString("View");
            ngToggleButton1.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(ngToggleButton1, "Syravex.Video.Modules.InvestigationManagement");
            ngToggleButton1.Size = ReviewLocalizationManager.Instance.GetDynamicSize(ngToggleButton1, "Syravex.Video.Modules.InvestigationManagement");

            // Keeps the current minimum height and sets the minimum width to the panel's left
            // offset plus Angle plus the button width; for example X 11, Angle 0 and width 94 give
            // 105.
            ngShapedPanel1.MinimumSize = new Size(ngShapedPanel1.Location.X + ngShapedPanel1.Angle + (ngToggleButton1.Width), ngShapedPanel1.MinimumSize.Height);
            // Caps the button at the panel's width and 5 pixels less than the panel's height.
            ngToggleButton1.MaximumSize = new Size(ngShapedPanel1.Width, ngShapedPanel1.Height - 5);

            // Dispose in the designer part removes this handler.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            SizeChanged += new EventHandler(InvestigationModeSelector_SizeChanged);
		}

        private void InvestigationModeSelector_SizeChanged(object sender, EventArgs e)
        {
            // Skips zero-sized states, such as before layout, so no negative sizes are computed.
            if (Width > 0 && Height > 0)
            {
                m_TriangleMode = SkinManager.Instance.GetBool("NGShapedPanel", "TriangleMode");
                
                // Leaves a 5-pixel right margin; a width of 235 with X 11 gives 219, and 180 gives
                // 164, which is below a MinSize of 190, so the panel is clamped to 190.
                int newWidth = Width - 5 - ngShapedPanel1.Location.X;
                if (newWidth < ngShapedPanel1.MinSize.Width)
                {
                    // Assigns only when the width differs, avoiding a needless resize.
                    if (ngShapedPanel1.Size.Width != ngShapedPanel1.MinSize.Width)
                    {
                        ngShapedPanel1.Size = new Size(ngShapedPanel1.MinSize.Width, ngShapedPanel1.Height);
                    }
                }
                else
                {
                    ngShapedPanel1.Size = new Size(newWidth, ngShapedPanel1.Height);
                }
                
                // This call resizes the panel again from the control size through
                // UpdateInnerControlSize before placing the button.
                UpdateToogleButtonLocation();
                Invalidate();
            }
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        #region Members

        public void InitSkin()
        {
            this.BackColor = SkinManager.Instance.GetColor("ModeSelector", "BackgroundColor");
            m_TriangleMode = SkinManager.Instance.GetBool("NGShapedPanel", "TriangleMode");
            UpdateToogleButtonLocation();
            Invalidate();
        }


        /// <summary>
        /// Panel bounds are set first because the triangle-mode X depends on the panel width; with
        /// panel width 220 and button width 94 the button sits at X 121, Y 3. Otherwise it is
        /// centred on the control's width (235 gives X 70) and on the panel's height.
        /// </summary>
        private void UpdateToogleButtonLocation()
        {
            UpdateInnerControlSize();

            if (m_TriangleMode == true)
            {
                ngToggleButton1.Location = new Point(ngShapedPanel1.Width - ngToggleButton1.Width - 5, 3);
            }
            else
            {
                ngToggleButton1.Location = new Point(this.Width / 2 - ngToggleButton1.Size.Width / 2, ngShapedPanel1.Height / 2 - ngToggleButton1.Size.Height / 2);            
            }
        }

        /// <summary>
        /// Triangle mode insets the panel by 11 left and 2 top, with size Width-15 by Height-8 (220
        /// by 27 at 235 by 35); otherwise 6,0 with Width-12 by Height-2 (223 by 33).
        /// </summary>
        private void UpdateInnerControlSize()
        {
            if (m_TriangleMode == true)
            {
                ngShapedPanel1.Location = new Point(11, 2);
                ngShapedPanel1.Size = new Size(this.Width - 15, this.Height - 8);
            }
            else
            {
                ngShapedPanel1.Location = new Point(6, 0);
                ngShapedPanel1.Size = new Size(this.Width - 12, this.Height - 2);
            }
        }

		protected override void OnLoad(EventArgs e)
		{
			_presenter.OnViewReady();
			base.OnLoad(e);
            using (Graphics g = this.CreateGraphics())
            {
                // Scales only the panel's X by the screen DPI over 96; at 144 DPI an X of 11
                // becomes 16 after truncation.
                ngShapedPanel1.Location = new Point((int)(ngShapedPanel1.Location.X * (g.DpiX / 96)), ngShapedPanel1.Location.Y);
            }
		}

        #endregion


        #region IInvestigationModeSelectorView Members

        public event EventHandler LeftClicked
        {
            add
            {
                this.ngToggleButton1.LeftClicked += value;
            }
            remove
            {
                this.ngToggleButton1.LeftClicked -= value;
            }
        }

        public event EventHandler RightClicked
        {
            add
            {
                this.ngToggleButton1.RightClicked += value;
            }
            remove
            {
                this.ngToggleButton1.RightClicked -= value;
            }
        }
        #endregion

        #region IView Members

        /// <summary>
        /// ObjectBuilder creates a new presenter for this write-only property; the setter links the
        /// presenter back to this view.
        /// </summary>
        [CreateNew]
		public InvestigationModeSelectorViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}

		#endregion
	}
}
