namespace Syravex.Video.Modules.Recorded
{
    partial class RecordedPaneView 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CenterDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.m_TopDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.pnlToolBar = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_CenterDeckWorkspace
            // 
            this.m_CenterDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CenterDeckWorkspace.Location = new System.Drawing.Point(0, 67);
            this.m_CenterDeckWorkspace.Name = "m_CenterDeckWorkspace";
            this.m_CenterDeckWorkspace.Size = new System.Drawing.Size(263, 488);
            this.m_CenterDeckWorkspace.TabIndex = 5;
            // 
            // m_TopDeckWorkspace
            // 
            this.m_TopDeckWorkspace.BackColor = System.Drawing.Color.Lime;
            this.m_TopDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TopDeckWorkspace.Location = new System.Drawing.Point(0, 0);
            this.m_TopDeckWorkspace.Name = "m_TopDeckWorkspace";
            this.m_TopDeckWorkspace.Size = new System.Drawing.Size(263, 39);
            this.m_TopDeckWorkspace.TabIndex = 4;
            // 
            // pnlToolBar
            // 
            this.pnlToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolBar.Location = new System.Drawing.Point(0, 39);
            this.pnlToolBar.Name = "pnlToolBar";
            this.pnlToolBar.Padding = new System.Windows.Forms.Padding(5, 2, 0, 0);
            this.pnlToolBar.Size = new System.Drawing.Size(263, 28);
            this.pnlToolBar.TabIndex = 6;
            // 
            // RecordedPaneView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_CenterDeckWorkspace);
            this.Controls.Add(this.pnlToolBar);
            this.Controls.Add(this.m_TopDeckWorkspace);
            this.Name = "RecordedPaneView";
            this.Size = new System.Drawing.Size(263, 555);
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_CenterDeckWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_TopDeckWorkspace;
        private System.Windows.Forms.Panel pnlToolBar;

    }
}
