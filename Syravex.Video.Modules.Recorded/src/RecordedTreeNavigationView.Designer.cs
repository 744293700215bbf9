namespace Syravex.Video.Modules.Recorded
{
    partial class RecordedTreeNavigationView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_RootHeader
            // 
            this.m_RootHeader.Size = new System.Drawing.Size(193, 25);
            // 
            // extraPanel
            // 
            this.extraPanel.Location = new System.Drawing.Point(0, 25);
            // 
            // panel7
            // 
            this.panel7.Size = new System.Drawing.Size(206, 25);
            // 
            // RecordedTreeNavigationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RecordedTreeNavigationView";
            this.Size = new System.Drawing.Size(206, 53);
            this.panel7.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
