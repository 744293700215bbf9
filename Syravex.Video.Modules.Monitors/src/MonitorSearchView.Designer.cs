namespace Syravex.Video.Modules.Monitors
{
	partial class MonitorSearchView
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel3 = new System.Windows.Forms.Panel();
			this.m_MonitorName = new System.Windows.Forms.TextBox();
			this.m_MonitorExpander = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGXPTaskBarBox();
			this.xpTaskBar1 = new Syncfusion.Windows.Forms.Tools.XPTaskBar();
			this.panel3.SuspendLayout();
			this.m_MonitorExpander.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).BeginInit();
			this.xpTaskBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.m_MonitorName);
			this.panel3.Location = new System.Drawing.Point(2, 26);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(227, 30);
			this.panel3.TabIndex = 2;
			// 
			// m_MonitorName
			// 
			this.m_MonitorName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_MonitorName.Location = new System.Drawing.Point(10, 6);
			this.m_MonitorName.Name = "m_MonitorName";
			this.m_MonitorName.Size = new System.Drawing.Size(165, 20);
			this.m_MonitorName.TabIndex = 2;
			// 
			// m_MonitorExpander
			// 
			this.m_MonitorExpander.AnimationDelay = 5;
			this.m_MonitorExpander.Controls.Add(this.panel3);
			this.m_MonitorExpander.DrawFocusRect = false;
			this.m_MonitorExpander.FocusOnClick = false;
			this.m_MonitorExpander.HeaderBackColor = System.Drawing.Color.Transparent;
			this.m_MonitorExpander.HeaderImageIndex = 0;
			this.m_MonitorExpander.HitTaskBoxArea = false;
			this.m_MonitorExpander.ItemBackColor = System.Drawing.Color.Transparent;
			this.m_MonitorExpander.Location = new System.Drawing.Point(0, 0);
			this.m_MonitorExpander.Name = "m_MonitorExpander";
			this.m_MonitorExpander.ShowCollapseButton = false;
			this.m_MonitorExpander.Size = new System.Drawing.Size(231, 58);
			this.m_MonitorExpander.TabIndex = 1;
			this.m_MonitorExpander.Text = "Monitor Name";
			// 
			// xpTaskBar1
			// 
			this.xpTaskBar1.Controls.Add(this.m_MonitorExpander);
			this.xpTaskBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xpTaskBar1.Location = new System.Drawing.Point(0, 0);
			this.xpTaskBar1.MinimumSize = new System.Drawing.Size(0, 0);
			this.xpTaskBar1.Name = "xpTaskBar1";
			this.xpTaskBar1.Size = new System.Drawing.Size(231, 62);
			this.xpTaskBar1.TabIndex = 6;
			// 
			// MonitorSearchView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.xpTaskBar1);
			this.Name = "MonitorSearchView";
			this.Size = new System.Drawing.Size(231, 62);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.m_MonitorExpander.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).EndInit();
			this.xpTaskBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox m_MonitorName;
		private Syravex.Video.Modules.Infrastructure.UI.Controls.NGXPTaskBarBox m_MonitorExpander;
		private Syncfusion.Windows.Forms.Tools.XPTaskBar xpTaskBar1;
	}
}
