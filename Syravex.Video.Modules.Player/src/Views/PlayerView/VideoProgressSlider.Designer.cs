using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Player.Properties;

namespace Syravex.Video.Modules.Player.Views.PlayerView
{
	partial class VideoProgressSlider
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoProgressSlider));
			this.m_SkinnedSlider = new System.Windows.Forms.TrackBar();
			this.m_lblStartTime = new System.Windows.Forms.Label();
			this.m_lblRecordedTime = new System.Windows.Forms.Label();
			this.m_lblEndTime = new System.Windows.Forms.Label();
			this.m_btnRewind = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
			this.m_btnForward = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
			this.SuspendLayout();
			// 
			// m_SkinnedSlider
			// 
			this.m_SkinnedSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_SkinnedSlider.Location = new System.Drawing.Point(78, 1);
			this.m_SkinnedSlider.Maximum = 1000;
			this.m_SkinnedSlider.Name = "m_SkinnedSlider";
			this.m_SkinnedSlider.Size = new System.Drawing.Size(246, 14);
			this.m_SkinnedSlider.TabIndex = 26;
			this.m_SkinnedSlider.Text = "hSkinnedSlider1";
			// 
			// m_lblStartTime
			// 
			this.m_lblStartTime.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblStartTime.Location = new System.Drawing.Point(12, 1);
			this.m_lblStartTime.Name = "m_lblStartTime";
			this.m_lblStartTime.Size = new System.Drawing.Size(66, 14);
			this.m_lblStartTime.TabIndex = 27;
			this.m_lblStartTime.Text = "10:12 AM";
			// 
			// m_lblRecordedTime
			// 
			this.m_lblRecordedTime.BackColor = System.Drawing.Color.Transparent;
			this.m_lblRecordedTime.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblRecordedTime.Location = new System.Drawing.Point(140, 15);
			this.m_lblRecordedTime.Name = "m_lblRecordedTime";
			this.m_lblRecordedTime.Size = new System.Drawing.Size(113, 12);
			this.m_lblRecordedTime.TabIndex = 28;
			this.m_lblRecordedTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// m_lblEndTime
			// 
			this.m_lblEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblEndTime.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblEndTime.Location = new System.Drawing.Point(345, 2);
			this.m_lblEndTime.Name = "m_lblEndTime";
			this.m_lblEndTime.Size = new System.Drawing.Size(82, 12);
			this.m_lblEndTime.TabIndex = 30;
			this.m_lblEndTime.Text = "10:12 AM";
			// 
			// m_btnRewind
			// 
			this.m_btnRewind.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.m_btnRewind.AutoFitText = false;
			this.m_btnRewind.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
			this.m_btnRewind.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Office2003;
			this.m_btnRewind.Image = ((System.Drawing.Image)(resources.GetObject("m_btnRewind.Image")));
			this.m_btnRewind.Location = new System.Drawing.Point(55, 0);
			this.m_btnRewind.Name = "m_btnRewind";
			this.m_btnRewind.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_btnRewind.Size = new System.Drawing.Size(22, 15);
			this.m_btnRewind.TabIndex = 31;
			this.m_btnRewind.ToolTip = "";
			this.m_btnRewind.UseVisualStyleBackColor = true;
			// 
			// m_btnForward
			// 
			this.m_btnForward.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.m_btnForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnForward.AutoFitText = false;
			this.m_btnForward.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
			this.m_btnForward.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Office2003;
			this.m_btnForward.Image = ((System.Drawing.Image)(resources.GetObject("m_btnForward.Image")));
			this.m_btnForward.Location = new System.Drawing.Point(325, 0);
			this.m_btnForward.Name = "m_btnForward";
			this.m_btnForward.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_btnForward.Size = new System.Drawing.Size(22, 15);
			this.m_btnForward.TabIndex = 32;
			this.m_btnForward.ToolTip = "";
			this.m_btnForward.UseVisualStyleBackColor = true;
			// 
			// VideoProgressSlider
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnForward);
			this.Controls.Add(this.m_btnRewind);
			this.Controls.Add(this.m_lblEndTime);
			this.Controls.Add(this.m_lblRecordedTime);
			this.Controls.Add(this.m_lblStartTime);
			this.Controls.Add(this.m_SkinnedSlider);
			this.Name = "VideoProgressSlider";
			this.Size = new System.Drawing.Size(401, 29);
			this.SizeChanged += new System.EventHandler(this.VideoProgressSlider_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.TrackBar m_SkinnedSlider;
		private System.Windows.Forms.Label m_lblStartTime;
		private System.Windows.Forms.Label m_lblRecordedTime;
		private System.Windows.Forms.Label m_lblEndTime;
		XPButton m_btnRewind;
		XPButton m_btnForward;


	}
}
