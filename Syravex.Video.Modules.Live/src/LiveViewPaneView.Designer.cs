using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

using System.ComponentModel;

namespace Syravex.Video.Modules.Live
{
	partial class LiveViewPaneView
	{

		#region Components Region
		private System.ComponentModel.IContainer components;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_LiveViewPaneTopDeckWorkspace;
		private SplitContainer splitContainer1;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_LiveViewPaneCenterDeckWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_LiveViewPaneBottomDeckWorkspace;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_NavigationWorkspace;
		private Panel panel1;
		#endregion

		#region Dispose Method
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_presenter != null)
					_presenter.Dispose();

				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing); 
		}
		#endregion

		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_LiveViewPaneTopDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.m_LiveViewPaneCenterDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.m_NavigationWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.ngTriangleShape1 = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape();
			this.m_LiveViewPaneBottomDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.ngTriangleControlContainer1 = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGTriangleControlContainer();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.ngTriangleShape1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
			this.splitContainer1.Panel1.Controls.Add(this.panel1);
			this.splitContainer1.Panel1MinSize = 150;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.m_LiveViewPaneCenterDeckWorkspace);
			this.splitContainer1.Panel2.Controls.Add(this.m_NavigationWorkspace);
			this.splitContainer1.Panel2MinSize = 150;
			this.splitContainer1.Size = new System.Drawing.Size(235, 517);
			this.splitContainer1.SplitterDistance = 216;
			this.splitContainer1.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.m_LiveViewPaneTopDeckWorkspace);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
			this.panel1.Size = new System.Drawing.Size(235, 216);
			this.panel1.TabIndex = 11;
			// 
			// m_LiveViewPaneTopDeckWorkspace
			// 
			this.m_LiveViewPaneTopDeckWorkspace.BackColor = System.Drawing.Color.Transparent;
			this.m_LiveViewPaneTopDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_LiveViewPaneTopDeckWorkspace.Location = new System.Drawing.Point(7, 0);
			this.m_LiveViewPaneTopDeckWorkspace.Name = "m_LiveViewPaneTopDeckWorkspace";
			this.m_LiveViewPaneTopDeckWorkspace.Size = new System.Drawing.Size(221, 216);
			this.m_LiveViewPaneTopDeckWorkspace.TabIndex = 6;
			// 
			// m_LiveViewPaneCenterDeckWorkspace
			// 
			this.m_LiveViewPaneCenterDeckWorkspace.BackColor = System.Drawing.Color.Transparent;
			this.m_LiveViewPaneCenterDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_LiveViewPaneCenterDeckWorkspace.Location = new System.Drawing.Point(0, 53);
			this.m_LiveViewPaneCenterDeckWorkspace.Name = "m_LiveViewPaneCenterDeckWorkspace";
			this.m_LiveViewPaneCenterDeckWorkspace.Padding = new System.Windows.Forms.Padding(7, 0, 7, 7);
			this.m_LiveViewPaneCenterDeckWorkspace.Size = new System.Drawing.Size(235, 244);
			this.m_LiveViewPaneCenterDeckWorkspace.TabIndex = 7;
			// 
			// m_NavigationWorkspace
			// 
			this.m_NavigationWorkspace.BackColor = System.Drawing.Color.Transparent;
			this.m_NavigationWorkspace.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_NavigationWorkspace.Location = new System.Drawing.Point(0, 0);
			this.m_NavigationWorkspace.Name = "m_NavigationWorkspace";
			this.m_NavigationWorkspace.Size = new System.Drawing.Size(235, 53);
			this.m_NavigationWorkspace.TabIndex = 10;
			// 
			// ngTriangleShape1
			// 
			this.ngTriangleShape1.Controls.Add(this.m_LiveViewPaneBottomDeckWorkspace);
			this.ngTriangleShape1.Controls.Add(this.ngTriangleControlContainer1);
			this.ngTriangleShape1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ngTriangleShape1.DrawSeparator = true;
			this.ngTriangleShape1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
			this.ngTriangleShape1.ImageLocation = new System.Drawing.Point(170, 2);
			this.ngTriangleShape1.ImageName = "";
			this.ngTriangleShape1.Location = new System.Drawing.Point(7, 0);
			this.ngTriangleShape1.Name = "ngTriangleShape1";
			this.ngTriangleShape1.RightHeight = 38;
			this.ngTriangleShape1.SeparatorX = -1;
			this.ngTriangleShape1.Size = new System.Drawing.Size(221, 38);
			this.ngTriangleShape1.TabIndex = 12;
			this.ngTriangleShape1.TriangleWidth = 235;
			// 
			// m_LiveViewPaneBottomDeckWorkspace
			// 
			this.m_LiveViewPaneBottomDeckWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_LiveViewPaneBottomDeckWorkspace.BackColor = System.Drawing.Color.White;
			this.m_LiveViewPaneBottomDeckWorkspace.Location = new System.Drawing.Point(16, 14);
			this.m_LiveViewPaneBottomDeckWorkspace.Name = "m_LiveViewPaneBottomDeckWorkspace";
			this.m_LiveViewPaneBottomDeckWorkspace.Size = new System.Drawing.Size(192, 15);
			this.m_LiveViewPaneBottomDeckWorkspace.TabIndex = 9;
			// 
			// ngTriangleControlContainer1
			// 
			this.ngTriangleControlContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ngTriangleControlContainer1.BackColor = System.Drawing.Color.Transparent;
			this.ngTriangleControlContainer1.Location = new System.Drawing.Point(10, 7);
			this.ngTriangleControlContainer1.Name = "ngTriangleControlContainer1";
			this.ngTriangleControlContainer1.RightHeight = 25;
			this.ngTriangleControlContainer1.Size = new System.Drawing.Size(204, 25);
			this.ngTriangleControlContainer1.TabIndex = 12;
			this.ngTriangleControlContainer1.Text = "ngTriangleControlContainer1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.ngTriangleShape1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 517);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
			this.panel2.Size = new System.Drawing.Size(235, 38);
			this.panel2.TabIndex = 13;
			// 
			// LiveViewPaneView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.panel2);
			this.Name = "LiveViewPaneView";
			this.Size = new System.Drawing.Size(235, 555);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ngTriangleShape1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape ngTriangleShape1;
		private Syravex.Video.Modules.Infrastructure.Interface.UI.NGTriangleControlContainer ngTriangleControlContainer1;
		private Panel panel2;
	}
}
