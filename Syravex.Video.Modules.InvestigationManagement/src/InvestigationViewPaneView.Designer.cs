namespace Syravex.Video.Modules.InvestigationManagement
{
    partial class InvestigationViewPaneView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.InvestigationViewPaneViewTopWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.InvestigationViewPaneViewCenterWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.InvestigationNavigationWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel2Inner = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1Inner = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2.SuspendLayout();
            this.panel2Inner.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel1Inner.SuspendLayout();
            this.SuspendLayout();
            // 
            // InvestigationViewPaneViewTopWorkspace
            // 
            this.InvestigationViewPaneViewTopWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.InvestigationViewPaneViewTopWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InvestigationViewPaneViewTopWorkspace.Location = new System.Drawing.Point(0, 0);
            this.InvestigationViewPaneViewTopWorkspace.Name = "InvestigationViewPaneViewTopWorkspace";
            this.InvestigationViewPaneViewTopWorkspace.AccessibleName = "InvestigationViewPaneViewTopWorkspace";
            this.InvestigationViewPaneViewTopWorkspace.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.InvestigationViewPaneViewTopWorkspace.Size = new System.Drawing.Size(231, 160);
            this.InvestigationViewPaneViewTopWorkspace.TabIndex = 13;
            this.InvestigationViewPaneViewTopWorkspace.Click += new System.EventHandler(this.InvestigationViewPaneViewTopWorkspace_Click);
            // 
            // InvestigationViewPaneViewCenterWorkspace
            // 
            this.InvestigationViewPaneViewCenterWorkspace.AutoScroll = true;
            this.InvestigationViewPaneViewCenterWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.InvestigationViewPaneViewCenterWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InvestigationViewPaneViewCenterWorkspace.Location = new System.Drawing.Point(0, 82);
            this.InvestigationViewPaneViewCenterWorkspace.Name = "InvestigationViewPaneViewCenterWorkspace";
            this.InvestigationViewPaneViewCenterWorkspace.AccessibleName = "InvestigationViewPaneViewCenterWorkspace";
            this.InvestigationViewPaneViewCenterWorkspace.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.InvestigationViewPaneViewCenterWorkspace.Size = new System.Drawing.Size(231, 302);
            this.InvestigationViewPaneViewCenterWorkspace.TabIndex = 12;
            // 
            // InvestigationNavigationWorkspace
            // 
            this.InvestigationNavigationWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.InvestigationNavigationWorkspace.Dock = System.Windows.Forms.DockStyle.Top;
            this.InvestigationNavigationWorkspace.Location = new System.Drawing.Point(0, 0);
            this.InvestigationNavigationWorkspace.Name = "InvestigationNavigationWorkspace";
            this.InvestigationNavigationWorkspace.AccessibleName = "InvestigationNavigationWorkspace";
            this.InvestigationNavigationWorkspace.Size = new System.Drawing.Size(231, 82);
            this.InvestigationNavigationWorkspace.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.panel2Inner);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 163);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(231, 384);
            this.panel2.TabIndex = 13;
            // 
            // panel2Inner
            // 
            this.panel2Inner.BackColor = System.Drawing.Color.Transparent;
            this.panel2Inner.Controls.Add(this.InvestigationViewPaneViewCenterWorkspace);
            this.panel2Inner.Controls.Add(this.InvestigationNavigationWorkspace);
            this.panel2Inner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2Inner.Location = new System.Drawing.Point(0, 0);
            this.panel2Inner.Name = "panel2Inner";
            this.panel2Inner.Size = new System.Drawing.Size(231, 384);
            this.panel2Inner.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel1Inner);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(231, 160);
            this.panel1.TabIndex = 0;
            // 
            // panel1Inner
            // 
            this.panel1Inner.BackColor = System.Drawing.Color.Transparent;
            this.panel1Inner.Controls.Add(this.InvestigationViewPaneViewTopWorkspace);
            this.panel1Inner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1Inner.Location = new System.Drawing.Point(0, 0);
            this.panel1Inner.Name = "panel1Inner";
            this.panel1Inner.Size = new System.Drawing.Size(231, 160);
            this.panel1Inner.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 160);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(231, 3);
            this.splitter1.TabIndex = 13;
            this.splitter1.TabStop = false;
            // 
            // InvestigationViewPaneView
            // 
            this.AccessibleName = "InvestigationViewPaneView";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Name = "InvestigationViewPaneView";
            this.Size = new System.Drawing.Size(231, 547);
            this.panel2.ResumeLayout(false);
            this.panel2Inner.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1Inner.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace InvestigationViewPaneViewTopWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace InvestigationNavigationWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace InvestigationViewPaneViewCenterWorkspace;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel2Inner;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel1Inner;
        private System.Windows.Forms.Splitter splitter1;
    }
}
