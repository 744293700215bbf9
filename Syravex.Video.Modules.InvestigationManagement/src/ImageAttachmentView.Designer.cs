namespace Syravex.Video.Modules.InvestigationManagement
{
    partial class ImageAttachmentView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxImageAttachment;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtDescription;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnFinish;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnLoadImage;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.OpenFileDialog openImgFileDialog;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnAddImage;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxImageAttachment = new System.Windows.Forms.GroupBox();
            this.btnAddImage = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnLoadImage = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.btnFinish = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.openImgFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxImageAttachment.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxImageAttachment
            // 
            this.groupBoxImageAttachment.AutoSize = true;
            this.groupBoxImageAttachment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxImageAttachment.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxImageAttachment.Controls.Add(this.btnAddImage);
            this.groupBoxImageAttachment.Controls.Add(this.btnLoadImage);
            this.groupBoxImageAttachment.Controls.Add(this.txtTitle);
            this.groupBoxImageAttachment.Controls.Add(this.lblDescription);
            this.groupBoxImageAttachment.Controls.Add(this.lblTitle);
            this.groupBoxImageAttachment.Controls.Add(this.txtDescription);
            this.groupBoxImageAttachment.Controls.Add(this.btnFinish);
            this.groupBoxImageAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxImageAttachment.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxImageAttachment.Location = new System.Drawing.Point(0, 0);
            this.groupBoxImageAttachment.Name = "groupBoxImageAttachment";
            this.groupBoxImageAttachment.Size = new System.Drawing.Size(679, 243);
            this.groupBoxImageAttachment.TabIndex = 1;
            this.groupBoxImageAttachment.TabStop = false;
            this.groupBoxImageAttachment.Text = "Picture/Image Attachment";
            this.groupBoxImageAttachment.Enter += new System.EventHandler(this.groupBoxImageAttachment_Enter);
            // 
            // btnAddImage
            // 
            this.btnAddImage.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAddImage.AutoFitText = false;
            this.btnAddImage.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAddImage.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnAddImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAddImage.Location = new System.Drawing.Point(477, 195);
            this.btnAddImage.Name = "btnAddImage";
            this.btnAddImage.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAddImage.Size = new System.Drawing.Size(75, 23);
            this.btnAddImage.TabIndex = 77;
            this.btnAddImage.Text = "Add";
            this.btnAddImage.ToolTip = "";
            this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnLoadImage.AutoFitText = false;
            this.btnLoadImage.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnLoadImage.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnLoadImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnLoadImage.Location = new System.Drawing.Point(552, 33);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnLoadImage.Size = new System.Drawing.Size(121, 23);
            this.btnLoadImage.TabIndex = 76;
            this.btnLoadImage.Text = "Load Image";
            this.btnLoadImage.ToolTip = "";
            this.btnLoadImage.Click += new System.EventHandler(this.btnLoadImage_Click);
            // 
            // txtTitle
            // 
            this.txtTitle.BackColor = System.Drawing.Color.White;
            this.txtTitle.Location = new System.Drawing.Point(105, 33);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(430, 26);
            this.txtTitle.TabIndex = 75;
            this.txtTitle.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(18, 71);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(81, 23);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description:";
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(18, 33);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(81, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Title:";
            // 
            // txtDescription
            // 
            this.txtDescription.BackColor = System.Drawing.Color.White;
            this.txtDescription.Location = new System.Drawing.Point(105, 71);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtDescription.Size = new System.Drawing.Size(568, 100);
            this.txtDescription.TabIndex = 41;
            this.txtDescription.TabStop = false;
            // 
            // btnFinish
            // 
            this.btnFinish.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnFinish.AutoFitText = false;
            this.btnFinish.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnFinish.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnFinish.Location = new System.Drawing.Point(598, 195);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 3;
            this.btnFinish.Text = "Finish";
            this.btnFinish.ToolTip = "";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // ImageAttachmentView
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBoxImageAttachment);
            this.Name = "ImageAttachmentView";
            this.Size = new System.Drawing.Size(679, 243);
            this.VisibleChanged += new System.EventHandler(this.ImageAttachmentView_VisibleChanged);
            this.groupBoxImageAttachment.ResumeLayout(false);
            this.groupBoxImageAttachment.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
