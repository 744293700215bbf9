namespace Syravex.Video.Modules.Export
{
    partial class ValidatingExportsView
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbTitle = new System.Windows.Forms.GroupBox();
            this.lblProdgress = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.gbTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(410, 75);
            this.panel1.TabIndex = 0;
            // 
            // gbTitle
            // 
            this.gbTitle.Controls.Add(this.lblProdgress);
            this.gbTitle.Location = new System.Drawing.Point(3, 3);
            this.gbTitle.Name = "gbTitle";
            this.gbTitle.Size = new System.Drawing.Size(407, 67);
            this.gbTitle.TabIndex = 0;
            this.gbTitle.TabStop = false;
            this.gbTitle.Text = "groupBox1";
            // 
            // lblProdgress
            // 
            this.lblProdgress.AutoSize = true;
            this.lblProdgress.Location = new System.Drawing.Point(6, 30);
            this.lblProdgress.Name = "lblProdgress";
            this.lblProdgress.Size = new System.Drawing.Size(336, 13);
            this.lblProdgress.TabIndex = 0;
            this.lblProdgress.Text = "validating exports, this process might take a few seconds to complete.";
            // 
            // ValidatingExportsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ValidatingExportsView";
            this.Size = new System.Drawing.Size(410, 75);
            this.panel1.ResumeLayout(false);
            this.gbTitle.ResumeLayout(false);
            this.gbTitle.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbTitle;
        private System.Windows.Forms.Label lblProdgress;
    }
}
