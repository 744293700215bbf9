namespace Syravex.Video.Shell
{
    partial class LoginForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_UserNameLabel = new System.Windows.Forms.Label();
            this.m_UserNameTextBox = new System.Windows.Forms.TextBox();
            this.m_PasswordLabel = new System.Windows.Forms.Label();
            this.m_PasswordTextBox = new System.Windows.Forms.TextBox();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // m_UserNameLabel
            //
            this.m_UserNameLabel.AutoSize = true;
            this.m_UserNameLabel.Location = new System.Drawing.Point(12, 15);
            this.m_UserNameLabel.Name = "m_UserNameLabel";
            this.m_UserNameLabel.Text = "User name:";
            //
            // m_UserNameTextBox
            //
            this.m_UserNameTextBox.Location = new System.Drawing.Point(90, 12);
            this.m_UserNameTextBox.Name = "m_UserNameTextBox";
            this.m_UserNameTextBox.Size = new System.Drawing.Size(180, 20);
            this.m_UserNameTextBox.TabIndex = 0;
            //
            // m_PasswordLabel
            //
            this.m_PasswordLabel.AutoSize = true;
            this.m_PasswordLabel.Location = new System.Drawing.Point(12, 45);
            this.m_PasswordLabel.Name = "m_PasswordLabel";
            this.m_PasswordLabel.Text = "Password:";
            //
            // m_PasswordTextBox
            //
            this.m_PasswordTextBox.Location = new System.Drawing.Point(90, 42);
            this.m_PasswordTextBox.Name = "m_PasswordTextBox";
            this.m_PasswordTextBox.Size = new System.Drawing.Size(180, 20);
            this.m_PasswordTextBox.TabIndex = 1;
            this.m_PasswordTextBox.UseSystemPasswordChar = true;
            //
            // m_OkButton
            //
            this.m_OkButton.Location = new System.Drawing.Point(114, 76);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 2;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.Click += new System.EventHandler(this.OnOkClick);
            //
            // m_CancelButton
            //
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(195, 76);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 3;
            this.m_CancelButton.Text = "Cancel";
            //
            // LoginForm
            //
            this.AcceptButton = this.m_OkButton;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(284, 111);
            this.Controls.Add(this.m_UserNameLabel);
            this.Controls.Add(this.m_UserNameTextBox);
            this.Controls.Add(this.m_PasswordLabel);
            this.Controls.Add(this.m_PasswordTextBox);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Syravex Review";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_UserNameLabel;
        private System.Windows.Forms.TextBox m_UserNameTextBox;
        private System.Windows.Forms.Label m_PasswordLabel;
        private System.Windows.Forms.TextBox m_PasswordTextBox;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Button m_CancelButton;
    }
}
