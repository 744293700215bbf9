/*
 * Shows a View/Search toggle inside a shaped panel and lays both out from the control's size and
 * the skin's TriangleMode flag. Layout is redone on resize and on skin change: the panel is sized
 * first and the toggle placed inside it. The toggle's left and right click events are exposed as
 * this view's own events so the presenter can subscribe without seeing the toggle.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Drawing.Drawing2D;

using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;


#endregion // Using Directives

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public class RecordedModeSelectorView : UserControl, IRecordedModeSelectorView
    {
        #region Members

        /// <summary>
        /// Chooses between the right-aligned and the centred layout; reread from the skin on every
        /// resize and skin change.
        /// </summary>
        private bool m_TriangleMode = true;
        private LinearGradientBrush m_Brush = null;
        private ColorBlend m_BackgroundBlend = null;
        //Presenter
        private RecordedModeSelectorViewPresenter _presenter;

        #endregion // Members

        #region Constructor

        public RecordedModeSelectorView()
        {
            InitializeComponent();
            // Location and size come from the localization manager for this module, which can
            // override the designer values.
            ngShapedPanel1.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(ngShapedPanel1, "Syravex.Video.Modules.Recorded");

            ngShapedPanel1.Size = ReviewLocalizationManager.Instance.GetDynamicSize(ngShapedPanel1, "Syravex.Video.Modules.Recorded");

            ngToggleButton1.LeftString = ReviewLocalizationManager.Instance.LocalizeString("View");
            ngToggleButton1.RigthString = ReviewLocalizationManager.Instance.LocalizeString("Search");

            ngToggleButton1.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(ngToggleButton1, "Syravex.Video.Modules.Recorded");
            ngToggleButton1.Size = ReviewLocalizationManager.Instance.GetDynamicSize(ngToggleButton1, "Syravex.Video.Modules.Recorded");

            InitSkin();
            // The panel's minimum width leaves room for its offset, its angled edge and the
            // toggle, e.g. X 15, Angle 109 and a 125-wide toggle give 249.
            ngShapedPanel1.MinimumSize = new Size(ngShapedPanel1.Location.X + ngShapedPanel1.Angle + ngToggleButton1.Width, ngShapedPanel1.MinimumSize.Height);
            ngToggleButton1.MaximumSize = new Size(ngShapedPanel1.Width, ngShapedPanel1.Height - 5);
            SkinManager.Instance.SkinChanged += Instance_SkinChanged;
            SizeChanged += new EventHandler(RecordedModeSelector_SizeChanged);
        }        

        #endregion // Constructor 

        #region Methods        

        #region RecordedModeSelector_SizeChanged
        /// <summary>
        /// Width is the control width less 5 and the panel's X, e.g. 313 - 5 - 15 = 293; below
        /// MinSize width it is clamped to that minimum. UpdateToogleButtonLocation then sizes the
        /// panel again from the control's size.
        /// </summary>
        void RecordedModeSelector_SizeChanged(object sender, EventArgs e)
        {
            m_TriangleMode = SkinManager.Instance.GetBool("NGShapedPanel", "TriangleMode");

            // Layout is skipped while the control has no area.
            if (this.Width > 0 && Height > 0)
            {
                int width = this.Width - 5 - ngShapedPanel1.Location.X;

                if (width < ngShapedPanel1.MinSize.Width)
                {
                    Size s = ngShapedPanel1.Size;
                    if (s.Width != ngShapedPanel1.MinSize.Width)
                    {
                        ngShapedPanel1.Size = new System.Drawing.Size(ngShapedPanel1.MinSize.Width, ngShapedPanel1.Height);
                    }
                    
                }
                else
                {
                    ngShapedPanel1.Size = new System.Drawing.Size(width, ngShapedPanel1.Height);
                }
                UpdateToogleButtonLocation();
                Invalidate();
            }            
        }

        #endregion // RecordedModeSelector_SizeChanged

        #region Instance_SkinChanged
        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }
        #endregion // Instance_SkinChanged  

        #region InitSkin
        public void InitSkin()
        {
            this.BackColor = SkinManager.Instance.GetColor("ModeSelector", "BackgroundColor");
            m_TriangleMode = SkinManager.Instance.GetBool("NGShapedPanel", "TriangleMode");
            UpdateToogleButtonLocation();
            Invalidate();
        }
        #endregion // InitSkin

        /// <summary>
        /// The panel is sized first because the triangle layout places the toggle from the panel's
        /// width, e.g. a panel 298 wide and a toggle 125 wide put it at (168, 3). The other layout
        /// centres the toggle on the control's width and the panel's height.
        /// </summary>
        private void UpdateToogleButtonLocation()
        {
            UpdateInnerControlSize();
            if (m_TriangleMode)
            {
                ngToggleButton1.Location = new Point(ngShapedPanel1.Width - ngToggleButton1.Width - 5, 3);
            }
            else
            {
                ngToggleButton1.Location = new Point(Width / 2 - ngToggleButton1.Size.Width / 2, ngShapedPanel1.Height / 2 - ngToggleButton1.Size.Height / 2);
            }
        }

        /// <summary>
        /// For a 313x43 control the triangle layout gives a 298x35 panel at (11, 2), and the other
        /// gives 301x41 at (6, 0).
        /// </summary>
        private void UpdateInnerControlSize()
        {
            if (m_TriangleMode)
            {
                ngShapedPanel1.Location = new Point(11, 2);
                ngShapedPanel1.Size = new Size(Width - 15, Height - 8);
            }
            else
            {
                ngShapedPanel1.Location = new Point(6, 0);
                ngShapedPanel1.Size = new Size(Width - 12, Height - 2);
            }
        }
        #region OnLoad

        /// <summary>
        /// After the base load, the panel's X is scaled by the horizontal DPI over 96 and
        /// truncated, e.g. X 11 at 144 DPI becomes 16; Y is left as is.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);

            using (Graphics gfx = this.CreateGraphics())
            {
                ngShapedPanel1.Location = new Point((int)(ngShapedPanel1.Location.X * (gfx.DpiX / 96)), ngShapedPanel1.Location.Y);// Converts the size form graphics units into pixels.
            }
        }

        #endregion // OnLoad

        #region left_clicked
        /// <summary>
        /// Handlers are attached directly to the toggle, so they receive the toggle as sender.
        /// </summary>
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
        #endregion // left_clicked

        #region right_clicked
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
        #endregion // right_clicked

        #region SelectState
        /// <summary>
        /// Passes the requested side straight to the toggle.
        /// </summary>
        public void SelectState(bool left)
        {
            ngToggleButton1.SelectState(left);
        }        
        #endregion // SelectState

        #endregion // Methods        

        #region IDisposable implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view owns its presenter and disposes it along with its components.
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.ngShapedPanel1 = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGShapedPanel();
			this.ngToggleButton1 = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGToggleButton();
			this.ngShapedPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ngShapedPanel1
			// 
			this.ngShapedPanel1.Angle = 109;
			this.ngShapedPanel1.BackColor = System.Drawing.Color.Transparent;
			this.ngShapedPanel1.Controls.Add(this.ngToggleButton1);
			this.ngShapedPanel1.LeftBottomCornerRounded = true;
			this.ngShapedPanel1.Location = new System.Drawing.Point(15, 3);
			this.ngShapedPanel1.Margin = new System.Windows.Forms.Padding(4);
			this.ngShapedPanel1.MinSize = new System.Drawing.Size(190, 31);
			this.ngShapedPanel1.Name = "ngShapedPanel1";
			this.ngShapedPanel1.RightBottomCornerRounded = true;
			this.ngShapedPanel1.Size = new System.Drawing.Size(287, 38);
			this.ngShapedPanel1.TabIndex = 1;
			// 
			// ngToggleButton1
			// 
			this.ngToggleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ngToggleButton1.BackColor = System.Drawing.Color.Transparent;
			this.ngToggleButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
			this.ngToggleButton1.LeftString = "View";
			this.ngToggleButton1.Location = new System.Drawing.Point(155, 4);
			this.ngToggleButton1.Margin = new System.Windows.Forms.Padding(4);
			this.ngToggleButton1.Name = "ngToggleButton1";
			this.ngToggleButton1.AccessibleName = this.ngToggleButton1.Name;
			this.ngToggleButton1.RigthString = "Search";
			this.ngToggleButton1.Size = new System.Drawing.Size(125, 31);
			this.ngToggleButton1.TabIndex = 0;
			// 
			// RecordedModeSelectorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ngShapedPanel1);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "RecordedModeSelectorView";
			this.Size = new System.Drawing.Size(313, 43);
			this.ngShapedPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}


        #endregion

        #region Controls        

        private System.ComponentModel.IContainer components;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGShapedPanel ngShapedPanel1;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGToggleButton ngToggleButton1;

        #endregion // Controls

        #region Public Properties

        /// <summary>
        /// Inject the view presenter
        /// </summary>
        [CreateNew]
        public RecordedModeSelectorViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }

            // Also gives the presenter this view, so the two stay paired.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion // Public Properties        
    }
}
