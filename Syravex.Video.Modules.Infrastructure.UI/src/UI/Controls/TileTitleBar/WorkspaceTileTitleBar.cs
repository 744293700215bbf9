/*
 * Builds a tile title bar from one ToolStrip holding a bold title label and two right-aligned
 * image buttons, one for closing and one for tearing off. The constructor creates the controls,
 * passes ToolStrip mouse presses on as the bar's own MouseDown, and sets localized tooltips. The
 * public properties and events write straight through to the inner items, with no state kept in
 * the bar itself. Dispose unhooks the forwarding handler first, then releases the component
 * container.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.TileTitleBar
{
	/// <summary>
	/// Summary description for WorkspaceTileTitleBar.
	/// </summary>
	public class WorkspaceTileTitleBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds both image lists, because they are created with this container, so disposing it in
		/// Dispose releases them.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip	m_ToolStrip;
		private System.Windows.Forms.ToolStripLabel	m_Title;
        private System.Windows.Forms.ImageList m_CloseImageList;
        private System.Windows.Forms.ImageList m_TearOffImageList;
		/// <summary>
		/// Each button draws from its own image list of three images, keyed for the normal, hover
		/// and pressed states.
		/// </summary>
		private ExtendedToolStripImageButton m_CloseButton;
		private ExtendedToolStripImageButton m_TearOffButton;

		/// <summary>
		/// InitializeComponent must run first; the handler and tooltip lines below use the controls
		/// it creates.
		/// </summary>
		public WorkspaceTileTitleBar()
		{
			this.InitializeComponent();
			// The ToolStrip fills the bar and takes its mouse presses, so they are raised again as
			// this control's MouseDown for listeners on the bar.
			this.m_ToolStrip.MouseDown += this.m_ToolStrip_MouseDown;
            this.m_CloseButton.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("Close Tile");
            // The tear-off tooltip ends with the text ShortCutHelper returns for "TearOff".
            this.m_TearOffButton.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("Tear Off") + ShortCutHelper.GetToolTip("TearOff");            
		}

		#region Public members

		/// <summary>
		/// The getter reads the item's Visible property rather than a stored flag.
		/// </summary>
		public bool ShowClose
		{
			get { return this.m_CloseButton.Visible; }
			set
            {
                this.m_CloseButton.Visible = value;
            }
		}

		public bool ShowTearOff
		{
			get { return this.m_TearOffButton.Visible; }
			set
            {
                this.m_TearOffButton.Visible = value;
            }
		}

		public bool ShowTitle
		{
			get { return this.m_Title.Visible; }
			set { this.m_Title.Visible = value; }
		}

        /// <summary>
        /// Subscribers are attached to the button's Click directly, so the sender is the ToolStrip
        /// button, not the title bar.
        /// </summary>
        public event EventHandler CloseButtonClicked
		{
			add { this.m_CloseButton.Click += value; }
			remove { this.m_CloseButton.Click -= value; }
		}

        public event EventHandler TearOffButtonClicked
		{
			add { this.m_TearOffButton.Click += value; }
			remove { this.m_TearOffButton.Click-= value; }
		}

		/// <summary>
		/// The title text is held only by the label, so setting it here is all that updates the
		/// bar.
		/// </summary>
		public string Title
		{
			get { return this.m_Title.Text; }
			set { this.m_Title.Text = value; }
		}

		public System.Drawing.Image TitleImage
		{
			get { return this.m_Title.Image; }
			set { this.m_Title.Image = value; }
		}
        #endregion

		#region Private members
		
		/// <summary>
		/// The event args are passed on unchanged. Their coordinates are relative to the ToolStrip,
		/// which sits at (0,0) and so lines up with the bar.
		/// </summary>
		private void m_ToolStrip_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown( e );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Unhooked before the disposing check, so it also runs on the finalizer path.
			this.m_ToolStrip.MouseDown -= this.m_ToolStrip_MouseDown;

			// Only the disposing path releases the container and the image lists it holds.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceTileTitleBar));
            this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_Title = new System.Windows.Forms.ToolStripLabel();
            this.m_CloseImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_TearOffImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_CloseButton = new Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripImageButton();
            this.m_TearOffButton = new Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripImageButton();
            this.m_ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ToolStrip
            // 
            this.m_ToolStrip.AutoSize = false;
            this.m_ToolStrip.BackColor = System.Drawing.Color.LightSkyBlue;
            this.m_ToolStrip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_ToolStrip.BackgroundImage")));
            this.m_ToolStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_Title,
            this.m_CloseButton,
            this.m_TearOffButton});
            this.m_ToolStrip.Location = new System.Drawing.Point(0, 0);
            this.m_ToolStrip.Name = "m_ToolStrip";
            this.m_ToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.m_ToolStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_ToolStrip.Size = new System.Drawing.Size(377, 30);
            this.m_ToolStrip.TabIndex = 2;
            this.m_ToolStrip.Text = "toolStrip1";
            // 
            // m_Title
            // 
            this.m_Title.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.m_Title.Image = ((System.Drawing.Image)(resources.GetObject("m_Title.Image")));
            this.m_Title.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_Title.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.m_Title.Margin = new System.Windows.Forms.Padding(3, 1, 5, 2);
            this.m_Title.Name = "m_Title";
            this.m_Title.Size = new System.Drawing.Size(55, 27);
            this.m_Title.Text = "Title";
            // 
            // m_CloseImageList
            // 
            this.m_CloseImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_CloseImageList.ImageStream")));
            this.m_CloseImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_CloseImageList.Images.SetKeyName(0, "btnClose.Normal.gif");
            this.m_CloseImageList.Images.SetKeyName(1, "btnClose.Hoover.gif");
            this.m_CloseImageList.Images.SetKeyName(2, "btnClose.Pressed.gif");
            // 
            // m_TearOffImageList
            // 
            this.m_TearOffImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_TearOffImageList.ImageStream")));
            this.m_TearOffImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_TearOffImageList.Images.SetKeyName(0, "btnTearOff_Normal.gif");
            this.m_TearOffImageList.Images.SetKeyName(1, "btnTearOff_Hoover.gif");
            this.m_TearOffImageList.Images.SetKeyName(2, "btnTearOff_Pressed.gif");
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.m_CloseButton.AutoSize = false;
            this.m_CloseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_CloseButton.Images = this.m_CloseImageList;
            this.m_CloseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_CloseButton.Margin = new System.Windows.Forms.Padding(0, 1, 3, 2);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(16, 16);
            this.m_CloseButton.Text = "extendedToolStripImageButton1";
            this.m_CloseButton.UseWindowRegion = false;
            // 
            // m_TearOffButton
            // 
            this.m_TearOffButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.m_TearOffButton.AutoSize = false;
            this.m_TearOffButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_TearOffButton.Images = this.m_TearOffImageList;
            this.m_TearOffButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_TearOffButton.Margin = new System.Windows.Forms.Padding(10, 1, 3, 2);
            this.m_TearOffButton.Name = "m_TearOffButton";
            this.m_TearOffButton.Size = new System.Drawing.Size(16, 16);
            this.m_TearOffButton.Text = "extendedToolStripImageButton2";
            // 
            // WorkspaceTileTitleBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ToolStrip);
            this.Name = "WorkspaceTileTitleBar";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(377, 30);
            this.m_ToolStrip.ResumeLayout(false);
            this.m_ToolStrip.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
