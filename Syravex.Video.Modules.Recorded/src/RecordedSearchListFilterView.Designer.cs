using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Recorded
{
    partial class RecordedSearchListFilterView 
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
            this.m_Filter = new Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl.ListFilterControl();
            this.SuspendLayout();
            // 
            // m_Filter
            // 
            this.m_Filter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Filter.Location = new System.Drawing.Point(0, 0);
            this.m_Filter.Name = "m_Filter";
            this.m_Filter.Size = new System.Drawing.Size(179, 26);
            this.m_Filter.TabIndex = 2;
            // 
            // RecordedSearchListFilterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Filter);
            this.Name = "RecordedSearchListFilterView";
            this.Size = new System.Drawing.Size(179, 26);
            this.ResumeLayout(false);

        }

        #endregion

        private Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl.ListFilterControl m_Filter;
    }
}
