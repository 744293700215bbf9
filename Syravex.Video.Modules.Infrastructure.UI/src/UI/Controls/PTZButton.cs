/*
 * Builds a small pan-tilt style control from a centered picture box between two shape buttons,
 * each drawing from its own four-image list. Mouse events and tooltips are not handled by the user
 * control itself. They are wired straight onto the inner buttons, so subscribers and tooltip text
 * live on those buttons. Clicking the control's own surface restarts the shared tooltip.
 */
using System;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
	public class PTZButton : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pic;
		private SharpLibrary.WinControls.ImageListEx imagesForBtnLeft;
		private SharpLibrary.WinControls.ImageListEx imagesForBtnRight;
		private SharpLibrary.WinControls.ShapeButton btnLeft;
		private SharpLibrary.WinControls.ShapeButton btnRight;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Subscriptions go straight to the inner right button, so handlers receive that button as
		/// sender and mouse coordinates relative to it, not to this control. The other three events
		/// follow the same pattern.
		/// </summary>
		public event MouseEventHandler onRightButtonMouseUp
		{
			add
			{
				this.btnRight.MouseUp += value;
			}
			remove
			{
				this.btnRight.MouseUp -= value;
			}
		}

		public event MouseEventHandler onRightButtonMouseDown
		{
			add
			{
				this.btnRight.MouseDown += value;
			}
			remove
			{
				this.btnRight.MouseDown -= value;
			}
		}

		public event MouseEventHandler onLeftButtonMouseUp
		{
			add
			{
				this.btnLeft.MouseUp += value;
			}
			remove
			{
				this.btnLeft.MouseUp -= value;
			}
		}

		public event MouseEventHandler onLefttButtonMouseDown
		{
			add
			{
				this.btnLeft.MouseDown += value;
			}
			remove
			{
				this.btnLeft.MouseDown -= value;
			}
		}

		public PTZButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint, true);
			// Without this style, assigning a transparent BackColor to this control would throw an
			// ArgumentException.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Click += new EventHandler(PTZButton_Click);
		}

		private void PTZButton_Click(object sender, EventArgs e)
		{
			// Turning the tooltip off and back on hides any tip currently shown while leaving it
			// enabled for the next hover.
			toolTip.Active = false;
			toolTip.Active = true;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// Clears the tooltip text attached to both buttons before the container
					// disposes the tooltip itself.
					toolTip.RemoveAll();
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTZButton));
			this.pic = new System.Windows.Forms.PictureBox();
			this.btnLeft = new SharpLibrary.WinControls.ShapeButton();
			this.imagesForBtnLeft = new SharpLibrary.WinControls.ImageListEx();
			this.btnRight = new SharpLibrary.WinControls.ShapeButton();
			this.imagesForBtnRight = new SharpLibrary.WinControls.ImageListEx();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
			this.SuspendLayout();
			// 
			// pic
			// 
			this.pic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.pic.BackColor = System.Drawing.Color.Transparent;
			this.pic.Location = new System.Drawing.Point(16, 0);
			this.pic.Name = "pic";
			this.pic.Size = new System.Drawing.Size(23, 24);
			this.pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pic.TabIndex = 14;
			this.pic.TabStop = false;
			// 
			// btnLeft
			// 
			this.btnLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.btnLeft.BackColor = System.Drawing.Color.Transparent;
			this.btnLeft.ImageList = this.imagesForBtnLeft;
			this.btnLeft.Location = new System.Drawing.Point(-8, 0);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Size = new System.Drawing.Size(29, 27);
			this.btnLeft.TabIndex = 15;
			this.btnLeft.Text = "btnLeft";
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			// 
			// imagesForBtnLeft
			// 
			this.imagesForBtnLeft.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("imagesForBtnLeft.Images"))),
				((System.Drawing.Image)(resources.GetObject("imagesForBtnLeft.Images1"))),
				((System.Drawing.Image)(resources.GetObject("imagesForBtnLeft.Images2"))),
				((System.Drawing.Image)(resources.GetObject("imagesForBtnLeft.Images3")))});
			this.imagesForBtnLeft.ImageSize = new System.Drawing.Size(29, 27);
			// 
			// btnRight
			// 
			this.btnRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.btnRight.BackColor = System.Drawing.Color.Transparent;
			this.btnRight.ImageList = this.imagesForBtnRight;
			this.btnRight.Location = new System.Drawing.Point(32, 0);
			this.btnRight.Name = "btnRight";
			this.btnRight.Size = new System.Drawing.Size(29, 27);
			this.btnRight.TabIndex = 16;
			this.btnRight.Text = "btnRight";
			// 
			// imagesForBtnRight
			// 
			this.imagesForBtnRight.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("imagesForBtnRight.Images"))),
				((System.Drawing.Image)(resources.GetObject("imagesForBtnRight.Images1"))),
				((System.Drawing.Image)(resources.GetObject("imagesForBtnRight.Images2"))),
				((System.Drawing.Image)(resources.GetObject("imagesForBtnRight.Images3")))});
			this.imagesForBtnRight.ImageSize = new System.Drawing.Size(29, 27);
			// 
			// PTZButton
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.pic);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.btnLeft);
			this.Name = "PTZButton";
			this.Size = new System.Drawing.Size(56, 24);
			((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnLeft_Click(object sender, System.EventArgs e)
		{
		
		}

		#region public
		public System.Windows.Forms.PictureBox Pic
		{
			get { return pic; }
			set { pic = value; }
		}

		public SharpLibrary.WinControls.ShapeButton RightButton
		{
			get { return this.btnRight; }
		}

		public SharpLibrary.WinControls.ShapeButton LeftButton
		{
			get { return this.btnLeft; }
		}

		public System.Drawing.Image MiddleImage
		{
			get { return this.pic.Image; }
			set { this.pic.Image = value; }
		}

		/// <summary>
		/// The getter reads back the text that was set on the left button.
		/// </summary>
		public string ToolTipUp
		{
			get { return toolTip.GetToolTip(this.LeftButton); }
			set
			{
				if (toolTip == null)
				{
					toolTip = new ToolTip();
				}
				toolTip.SetToolTip(this.LeftButton, value);
			}
		}

		public string ToolTipDown
		{
			get { return toolTip.GetToolTip(this.RightButton); }
			set
			{
				if (toolTip == null)
				{
					toolTip = new ToolTip();
				}
				toolTip.SetToolTip(this.RightButton, value);
			}
		}

		#endregion
	}
}
