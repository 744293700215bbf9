namespace Syravex.Video.Modules.InvestigationManagement
{
	partial class InvestigationModeSelectorView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Syravex.Video.Modules.Infrastructure.Interface.UI.SkinManager.Instance.SkinChanged -= new System.EventHandler(Instance_SkinChanged);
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
			this.ngShapedPanel1.AccessibleName = "ngShapedPanel1";
			this.ngShapedPanel1.Angle = 0;
			this.ngShapedPanel1.BackColor = System.Drawing.Color.Transparent;
			this.ngShapedPanel1.Controls.Add(this.ngToggleButton1);
			this.ngShapedPanel1.LeftBottomCornerRounded = true;
			this.ngShapedPanel1.Location = new System.Drawing.Point(11, 2);
			this.ngShapedPanel1.MinSize = new System.Drawing.Size(190, 31);
			this.ngShapedPanel1.Name = "ngShapedPanel1";
			this.ngShapedPanel1.RightBottomCornerRounded = true;
			this.ngShapedPanel1.Size = new System.Drawing.Size(215, 31);
			this.ngShapedPanel1.TabIndex = 1;
			// 
			// ngToggleButton1
			// 
			this.ngToggleButton1.AccessibleName = "ngToggleButton1";
			this.ngToggleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ngToggleButton1.BackColor = System.Drawing.Color.Transparent;
			this.ngToggleButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
			this.ngToggleButton1.LeftString = "View";
			this.ngToggleButton1.Location = new System.Drawing.Point(116, 3);
			this.ngToggleButton1.Name = "ngToggleButton1";
			this.ngToggleButton1.RigthString = "Search";
			this.ngToggleButton1.Size = new System.Drawing.Size(94, 25);
			this.ngToggleButton1.TabIndex = 0;
			// 
			// InvestigationModeSelectorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ngShapedPanel1);
			this.Name = "InvestigationModeSelectorView";
			this.Size = new System.Drawing.Size(235, 35);
			this.ngShapedPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private Syravex.Video.Modules.Infrastructure.Interface.UI.NGShapedPanel ngShapedPanel1;
		private Syravex.Video.Modules.Infrastructure.Interface.UI.NGToggleButton ngToggleButton1;
	}
}
