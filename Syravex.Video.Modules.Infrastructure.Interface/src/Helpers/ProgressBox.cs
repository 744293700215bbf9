/*
 * Shows a fixed-layout form with a message label above a progress bar and no control box. The
 * two-argument constructor localizes the message, keeps the caption as given, centres the form on
 * screen and keeps it above other windows. Nothing in this class changes the progress bar's value.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public class ProgressBox : System.Windows.Forms.Form
    {
        public ProgressBox()
        {
            InitializeComponent();

        }
        public ProgressBox(string message, string caption)
        {
            InitializeComponent();

            // The message goes through localization, while the caption on the next line is used
            // exactly as passed.
            lblMessage.Text = ReviewLocalizationManager.Instance.LocalizeString(message);
            this.Text = caption;

            // StartPosition takes effect when the form is first shown, so it must be set here,
            // before any Show call.
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            this.BringToFront();
            TopMost = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBarEx1 = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBarEx1
            // 
            this.progressBarEx1.Location = new System.Drawing.Point(12, 51);
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Size = new System.Drawing.Size(371, 10);
            this.progressBarEx1.TabIndex = 0;
            this.progressBarEx1.Text = "progressBarEx1";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoEllipsis = true;
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(39, 24);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(35, 13);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "label1";
            // 
            // ProgressBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.ClientSize = new System.Drawing.Size(395, 76);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBarEx1);
            this.Name = "ProgressBox";
            this.Text = "ProgressBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBarEx1;
        private System.Windows.Forms.Label lblMessage;

    }
}
