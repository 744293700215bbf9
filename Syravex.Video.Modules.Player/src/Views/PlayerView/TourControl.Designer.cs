using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Player.Properties;

namespace Syravex.Video.Modules.Player.Views.PlayerView
{
	partial class TourControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		XPButton m_btnPrev;
		XPButton m_btnAutoManual;
		XPButton m_btnNext;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TourControl));
			this.m_btnPrev = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
			this.m_btnAutoManual = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
			this.m_btnNext = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
			this.SuspendLayout();
			// 
			// m_btnPrev
			// 
			this.m_btnPrev.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.m_btnPrev.AutoFitText = false;
			this.m_btnPrev.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
			this.m_btnPrev.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Office2003;
			this.m_btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPrev.Image")));
			this.m_btnPrev.Location = new System.Drawing.Point(4, 2);
			this.m_btnPrev.Name = "m_btnPrev";
			this.m_btnPrev.Size = new System.Drawing.Size(28, 23);
			this.m_btnPrev.TabIndex = 0;
			this.m_btnPrev.UseVisualStyleBackColor = true;
			// 
			// m_btnAutoManual
			// 
			this.m_btnAutoManual.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.m_btnAutoManual.AutoFitText = false;
			this.m_btnAutoManual.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
			this.m_btnAutoManual.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Office2003;
			this.m_btnAutoManual.Image = ((System.Drawing.Image)(resources.GetObject("m_btnAutoManual.Image")));
			this.m_btnAutoManual.Location = new System.Drawing.Point(35, 2);
			this.m_btnAutoManual.Name = "m_btnAutoManual";
			this.m_btnAutoManual.Size = new System.Drawing.Size(28, 23);
			this.m_btnAutoManual.TabIndex = 1;
			this.m_btnAutoManual.UseVisualStyleBackColor = true;
			// 
			// m_btnNext
			// 
			this.m_btnNext.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.m_btnNext.AutoFitText = false;
			this.m_btnNext.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
			this.m_btnNext.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Office2003;
			this.m_btnNext.Image = Syravex.Video.Modules.Player.Properties.Resources.xpButtonNext_Image;
			this.m_btnNext.Location = new System.Drawing.Point(66, 2);
			this.m_btnNext.Name = "m_btnNext";
			this.m_btnNext.Size = new System.Drawing.Size(28, 23);
			this.m_btnNext.TabIndex = 2;
			this.m_btnNext.UseVisualStyleBackColor = true;
			// 
			// TourControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.m_btnNext);
			this.Controls.Add(this.m_btnAutoManual);
			this.Controls.Add(this.m_btnPrev);
			this.Name = "TourControl";
			this.Size = new System.Drawing.Size(97, 30);
			this.ResumeLayout(false);
			
		}

		#endregion


	}
}
