namespace Syravex.Video.Modules.Keyboards
{
    partial class AddNewKeyboardView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNewKeyboardView));
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.listSupportedKeyboards = new System.Windows.Forms.ListBox();
            this.listActiveKeyboard = new System.Windows.Forms.ListBox();
            this.lblSupportedKeyboards = new System.Windows.Forms.Label();
            this.lblInstalledKeyboard = new System.Windows.Forms.Label();
            this.picKeyboard = new System.Windows.Forms.PictureBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picKeyboard)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRight
            // 
            this.btnRight.Location = new System.Drawing.Point(169, 118);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(75, 23);
            this.btnRight.TabIndex = 0;
            this.btnRight.Text = "-->";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Location = new System.Drawing.Point(169, 147);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(75, 23);
            this.btnLeft.TabIndex = 1;
            this.btnLeft.Text = "<--";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(314, 185);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // listSupportedKeyboards
            // 
            this.listSupportedKeyboards.FormattingEnabled = true;
            this.listSupportedKeyboards.Location = new System.Drawing.Point(16, 49);
            this.listSupportedKeyboards.Name = "listSupportedKeyboards";
            this.listSupportedKeyboards.Size = new System.Drawing.Size(127, 121);
            this.listSupportedKeyboards.TabIndex = 3;
            this.listSupportedKeyboards.SelectedIndexChanged += new System.EventHandler(this.listSupportedKeyboards_SelectedIndexChanged);
            this.listSupportedKeyboards.Enter += new System.EventHandler(this.listActiveKeyboard_Enter);
            // 
            // listActiveKeyboard
            // 
            this.listActiveKeyboard.FormattingEnabled = true;
            this.listActiveKeyboard.Location = new System.Drawing.Point(269, 49);
            this.listActiveKeyboard.Name = "listActiveKeyboard";
            this.listActiveKeyboard.Size = new System.Drawing.Size(120, 121);
            this.listActiveKeyboard.TabIndex = 4;
            this.listActiveKeyboard.Enter += new System.EventHandler(this.listActiveKeyboard_Enter);
            // 
            // lblSupportedKeyboards
            // 
            this.lblSupportedKeyboards.AutoSize = true;
            this.lblSupportedKeyboards.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblSupportedKeyboards.Location = new System.Drawing.Point(16, 30);
            this.lblSupportedKeyboards.Name = "lblSupportedKeyboards";
            this.lblSupportedKeyboards.Size = new System.Drawing.Size(127, 13);
            this.lblSupportedKeyboards.TabIndex = 5;
            this.lblSupportedKeyboards.Text = "Supported keyboards";
            // 
            // lblInstalledKeyboard
            // 
            this.lblInstalledKeyboard.AutoSize = true;
            this.lblInstalledKeyboard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblInstalledKeyboard.Location = new System.Drawing.Point(266, 30);
            this.lblInstalledKeyboard.Name = "lblInstalledKeyboard";
            this.lblInstalledKeyboard.Size = new System.Drawing.Size(99, 13);
            this.lblInstalledKeyboard.TabIndex = 6;
            this.lblInstalledKeyboard.Text = "Active keyboard";
            // 
            // picKeyboard
            // 
            this.picKeyboard.Location = new System.Drawing.Point(150, 49);
            this.picKeyboard.Name = "picKeyboard";
            this.picKeyboard.Size = new System.Drawing.Size(113, 63);
            this.picKeyboard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picKeyboard.TabIndex = 7;
            this.picKeyboard.TabStop = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Axis295.JPG");
            this.imageList.Images.SetKeyName(1, "dranetia300.JPG");
            // 
            // AddNewKeyboardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picKeyboard);
            this.Controls.Add(this.lblInstalledKeyboard);
            this.Controls.Add(this.lblSupportedKeyboards);
            this.Controls.Add(this.listActiveKeyboard);
            this.Controls.Add(this.listSupportedKeyboards);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnRight);
            this.Name = "AddNewKeyboardView";
            this.Size = new System.Drawing.Size(418, 227);
            ((System.ComponentModel.ISupportInitialize)(this.picKeyboard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListBox listSupportedKeyboards;
        private System.Windows.Forms.ListBox listActiveKeyboard;
        private System.Windows.Forms.Label lblSupportedKeyboards;
        private System.Windows.Forms.Label lblInstalledKeyboard;
        private System.Windows.Forms.PictureBox picKeyboard;
        private System.Windows.Forms.ImageList imageList;
        private AddNewKeyboardViewPresenter _presenter; 
    }
}
