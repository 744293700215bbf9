namespace Syravex.Video.Modules.Live
{
    partial class LiveFilterView
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_Filter = new Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl.ListFilterControl();
            this.SuspendLayout();
            // 
            // m_Filter
            // 
            this.m_Filter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Filter.Location = new System.Drawing.Point(0, 0);
            this.m_Filter.Name = "m_Filter";
            this.m_Filter.Size = new System.Drawing.Size(179, 26);
            this.m_Filter.TabIndex = 0;
            // 
            // LiveFilterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Filter);
            this.Name = "LiveFilterView";
            this.Size = new System.Drawing.Size(179, 26);
            this.ResumeLayout(false);
        }

        #endregion

        private Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl.ListFilterControl m_Filter;
    }
}
