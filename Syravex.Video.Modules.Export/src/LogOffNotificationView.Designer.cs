namespace Syravex.Video.Modules.Export
{
    partial class LogOffNotificationView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblmsg = new System.Windows.Forms.Label();
            this.btnNow = new System.Windows.Forms.Button();
            this.btnLater = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblmsg
            // 
            this.lblmsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblmsg.Location = new System.Drawing.Point(14, 13);
            this.lblmsg.Name = "lblmsg";
            this.lblmsg.Size = new System.Drawing.Size(360, 45);
            this.lblmsg.TabIndex = 0;
            this.lblmsg.Text = "You must restart your Windows user session to export files from Review. After you log in, peform the export operation again.";
            // 
            // btnNow
            // 
            this.btnNow.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnNow.Location = new System.Drawing.Point(152, 61);
            this.btnNow.Name = "btnNow";
            this.btnNow.Size = new System.Drawing.Size(96, 23);
            this.btnNow.TabIndex = 1;
            this.btnNow.Text = "Restart Now";
            this.btnNow.UseVisualStyleBackColor = true;
            this.btnNow.Click += new System.EventHandler(this.btnNow_Click);
            // 
            // btnLater
            // 
            this.btnLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnLater.Location = new System.Drawing.Point(277, 61);
            this.btnLater.Name = "btnLater";
            this.btnLater.Size = new System.Drawing.Size(97, 23);
            this.btnLater.TabIndex = 2;
            this.btnLater.Text = "Restart Later";
            this.btnLater.UseVisualStyleBackColor = true;
            this.btnLater.Click += new System.EventHandler(this.btnLater_Click);
            // 
            // LogOffNotificationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnLater);
            this.Controls.Add(this.btnNow);
            this.Controls.Add(this.lblmsg);
            this.Name = "LogOffNotificationView";
            this.Size = new System.Drawing.Size(389, 95);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblmsg;
        private System.Windows.Forms.Button btnNow;
        private System.Windows.Forms.Button btnLater;
    }
}
