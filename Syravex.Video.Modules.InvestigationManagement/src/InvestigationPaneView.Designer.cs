namespace Syravex.Video.Modules.InvestigationManagement
{
	partial class InvestigationPaneView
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
			this.pnlInvestigationButtons = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.pnlConnectToSite = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.InvestigationPaneMainWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.InvestigationModeSelectorWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.InvestigationDetailsWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.ngTriangleShape1 = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlInvestigationButtons
			// 
			this.pnlInvestigationButtons.AccessibleName = "pnlInvestigationButtons";
			this.pnlInvestigationButtons.BackColor = System.Drawing.Color.Transparent;
			this.pnlInvestigationButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlInvestigationButtons.Location = new System.Drawing.Point(0, 44);
			this.pnlInvestigationButtons.Name = "pnlInvestigationButtons";
			this.pnlInvestigationButtons.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
			this.pnlInvestigationButtons.Size = new System.Drawing.Size(235, 33);
			this.pnlInvestigationButtons.TabIndex = 6;
			// 
			// splitContainer1
			// 
			this.splitContainer1.AccessibleName = "splitContainer1";
			this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.InvestigationPaneMainWorkspace);
			this.splitContainer1.Panel1.Controls.Add(this.pnlConnectToSite);
			this.splitContainer1.Panel1.Controls.Add(this.pnlInvestigationButtons);
			this.splitContainer1.Panel1.Controls.Add(this.InvestigationModeSelectorWorkspace);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.InvestigationDetailsWorkspace);
			this.splitContainer1.Panel2.Controls.Add(this.panel1);
			this.splitContainer1.Size = new System.Drawing.Size(235, 507);
			this.splitContainer1.SplitterDistance = 369;
			this.splitContainer1.TabIndex = 7;
			// 
			// pnlConnectToSite
			// 
			this.pnlConnectToSite.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlConnectToSite.Location = new System.Drawing.Point(0, 77);
			this.pnlConnectToSite.Name = "pnlConnectToSite";
			this.pnlConnectToSite.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.pnlConnectToSite.Size = new System.Drawing.Size(235, 24);
			this.pnlConnectToSite.TabIndex = 9;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 134);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(235, 0);
			this.panel1.TabIndex = 9;
			this.panel1.Visible = false;
			// 
			// InvestigationPaneMainWorkspace
			// 
			this.InvestigationPaneMainWorkspace.AccessibleName = "InvestigationPaneMainWorkspace";
			this.InvestigationPaneMainWorkspace.BackColor = System.Drawing.Color.Transparent;
			this.InvestigationPaneMainWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InvestigationPaneMainWorkspace.Location = new System.Drawing.Point(0, 101);
			this.InvestigationPaneMainWorkspace.Name = "InvestigationPaneMainWorkspace";
			this.InvestigationPaneMainWorkspace.Size = new System.Drawing.Size(235, 268);
			this.InvestigationPaneMainWorkspace.TabIndex = 7;
			this.InvestigationPaneMainWorkspace.Text = "deckWorkspace1";
			// 
			// InvestigationModeSelectorWorkspace
			// 
			this.InvestigationModeSelectorWorkspace.AccessibleName = "InvestigationModeSelectorWorkspace";
			this.InvestigationModeSelectorWorkspace.Dock = System.Windows.Forms.DockStyle.Top;
			this.InvestigationModeSelectorWorkspace.Location = new System.Drawing.Point(0, 0);
			this.InvestigationModeSelectorWorkspace.Name = "InvestigationModeSelectorWorkspace";
			this.InvestigationModeSelectorWorkspace.Size = new System.Drawing.Size(235, 44);
			this.InvestigationModeSelectorWorkspace.TabIndex = 8;
			this.InvestigationModeSelectorWorkspace.Text = "deckWorkspace1";
			// 
			// InvestigationDetailsWorkspace
			// 
			this.InvestigationDetailsWorkspace.BackColor = System.Drawing.Color.Transparent;
			this.InvestigationDetailsWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InvestigationDetailsWorkspace.Location = new System.Drawing.Point(0, 0);
			this.InvestigationDetailsWorkspace.Name = "InvestigationDetailsWorkspace";
			this.InvestigationDetailsWorkspace.Padding = new System.Windows.Forms.Padding(0, 0, 0, 7);
			this.InvestigationDetailsWorkspace.Size = new System.Drawing.Size(235, 134);
			this.InvestigationDetailsWorkspace.TabIndex = 7;
			this.InvestigationDetailsWorkspace.Text = "deckWorkspace1";
			// 
			// ngTriangleShape1
			// 
			this.ngTriangleShape1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
			this.ngTriangleShape1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ngTriangleShape1.DrawSeparator = false;
			this.ngTriangleShape1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
			this.ngTriangleShape1.ImageLocation = new System.Drawing.Point(170, 40);
			this.ngTriangleShape1.ImageName = "";
			this.ngTriangleShape1.Location = new System.Drawing.Point(0, 507);
			this.ngTriangleShape1.Name = "ngTriangleShape1";
			this.ngTriangleShape1.Padding = new System.Windows.Forms.Padding(11, 3, 11, 1);
			this.ngTriangleShape1.RightHeight = 38;
			this.ngTriangleShape1.SeparatorX = 145;
			this.ngTriangleShape1.Size = new System.Drawing.Size(235, 0);
			this.ngTriangleShape1.TabIndex = 14;
			this.ngTriangleShape1.TriangleWidth = 235;
			this.ngTriangleShape1.Visible = false;
			this.ngTriangleShape1.Click += new System.EventHandler(this.ngTriangleShape1_Click);
			// 
			// InvestigationPaneView
			// 
			this.Name = "InvestigationPaneView";
			this.AccessibleName = "InvestigationPaneView";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.ngTriangleShape1);
			this.Name = "InvestigationPaneView";
			this.Size = new System.Drawing.Size(235, 507);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel pnlInvestigationButtons;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace InvestigationPaneMainWorkspace;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace InvestigationModeSelectorWorkspace;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace InvestigationDetailsWorkspace;
		private Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape ngTriangleShape1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlConnectToSite;
	}
}
