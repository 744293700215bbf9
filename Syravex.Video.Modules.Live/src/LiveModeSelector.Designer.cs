namespace Syravex.Video.Modules.Live
{
    partial class LiveModeSelector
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
            this.ngShapedPanel1 = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGShapedPanel();
            this.ngToggleButton1 = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGToggleButton();
            this.ngShapedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ngShapedPanel1
            // 
            this.ngShapedPanel1.Angle = 109;
            this.ngShapedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.ngShapedPanel1.Controls.Add(this.ngToggleButton1);
            this.ngShapedPanel1.LeftBottomCornerRounded = true;
            this.ngShapedPanel1.Location = new System.Drawing.Point(11, 2);
            this.ngShapedPanel1.MinSize = new System.Drawing.Size(190, 31);
            this.ngShapedPanel1.Name = "ngShapedPanel1";
            this.ngShapedPanel1.RightBottomCornerRounded = true;
            this.ngShapedPanel1.Size = new System.Drawing.Size(228, 31);
            this.ngShapedPanel1.TabIndex = 0;
            // 
            // ngToggleButton1
            // 
            this.ngToggleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ngToggleButton1.BackColor = System.Drawing.Color.Transparent;
            this.ngToggleButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
            this.ngToggleButton1.LeftString = "View";
            this.ngToggleButton1.Location = new System.Drawing.Point(130, 3);
            this.ngToggleButton1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ngToggleButton1.Name = "ngToggleButton1";
            this.ngToggleButton1.RigthString = "Search";
            this.ngToggleButton1.Size = new System.Drawing.Size(94, 25);
            this.ngToggleButton1.TabIndex = 0;
            this.ngToggleButton1.AccessibleName = "ngToggleButton1";
            // 
            // LiveModeSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ngShapedPanel1);
            this.Name = "LiveModeSelector";
            this.AccessibleName = "LiveModeSelector";
            this.Size = new System.Drawing.Size(235, 35);
            this.ngShapedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGShapedPanel ngShapedPanel1;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGToggleButton ngToggleButton1;
    }
}
