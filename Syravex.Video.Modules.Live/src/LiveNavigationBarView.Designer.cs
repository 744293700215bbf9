namespace Syravex.Video.Modules.Live
{
    partial class LiveNavigationBarView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // panel7
            // 
            this.panel7.Size = new System.Drawing.Size(206, 25);
            // 
            // m_RootHeader
            // 
            this.m_RootHeader.Click += new System.EventHandler(this.m_RootHeader_Click);
            // 
            // extraPanel
            // 
            this.extraPanel.Location = new System.Drawing.Point(0, 25);
            // 
            // LiveNavigationBarView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "LiveNavigationBarView";
            this.Size = new System.Drawing.Size(206, 53);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
