namespace Syravex.Video.Modules.InvestigationManagement
{
    partial class FileAttachmentView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.groupBoxFileAttachment = new System.Windows.Forms.GroupBox();
            this.btnAddFile = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.btnLoadFile = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.txtAttachment = new System.Windows.Forms.TextBox();
            this.lblAnnotation = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblAttachment = new System.Windows.Forms.Label();
            this.txtAnnotation = new System.Windows.Forms.TextBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnFinish = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxFileAttachment.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFileAttachment
            // 
            this.groupBoxFileAttachment.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxFileAttachment.Controls.Add(this.btnAddFile);
            this.groupBoxFileAttachment.Controls.Add(this.lblTitle);
            this.groupBoxFileAttachment.Controls.Add(this.txtTitle);
            this.groupBoxFileAttachment.Controls.Add(this.btnLoadFile);
            this.groupBoxFileAttachment.Controls.Add(this.txtAttachment);
            this.groupBoxFileAttachment.Controls.Add(this.lblAnnotation);
            this.groupBoxFileAttachment.Controls.Add(this.lblFileName);
            this.groupBoxFileAttachment.Controls.Add(this.lblAttachment);
            this.groupBoxFileAttachment.Controls.Add(this.txtAnnotation);
            this.groupBoxFileAttachment.Controls.Add(this.txtFileName);
            this.groupBoxFileAttachment.Controls.Add(this.btnFinish);
            this.groupBoxFileAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFileAttachment.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxFileAttachment.Location = new System.Drawing.Point(0, 0);
            this.groupBoxFileAttachment.Name = "groupBoxFileAttachment";
            this.groupBoxFileAttachment.Size = new System.Drawing.Size(696, 233);
            this.groupBoxFileAttachment.TabIndex = 1;
            this.groupBoxFileAttachment.TabStop = false;
            this.groupBoxFileAttachment.Text = "File Attachment";
            this.groupBoxFileAttachment.Enter += new System.EventHandler(this.groupBoxFileAttachment_Enter);
            // 
            // btnAddFile
            // 
            this.btnAddFile.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAddFile.AutoFitText = false;
            this.btnAddFile.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAddFile.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnAddFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAddFile.Location = new System.Drawing.Point(484, 204);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAddFile.Size = new System.Drawing.Size(75, 23);
            this.btnAddFile.TabIndex = 78;
            this.btnAddFile.Text = "Add";
            this.btnAddFile.ToolTip = "";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(373, 70);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(45, 30);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.BackColor = System.Drawing.Color.White;
            this.txtTitle.Location = new System.Drawing.Point(427, 67);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(245, 23);
            this.txtTitle.TabIndex = 77;
            this.txtTitle.TabStop = false;
            // 
            // btnLoadFile
            // 
            this.btnLoadFile.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnLoadFile.AutoFitText = false;
            this.btnLoadFile.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnLoadFile.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnLoadFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnLoadFile.Location = new System.Drawing.Point(552, 33);
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnLoadFile.Size = new System.Drawing.Size(121, 23);
            this.btnLoadFile.TabIndex = 76;
            this.btnLoadFile.Text = "Load file";
            this.btnLoadFile.ToolTip = "";
            this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
            // 
            // txtAttachment
            // 
            this.txtAttachment.BackColor = System.Drawing.Color.White;
            this.txtAttachment.Location = new System.Drawing.Point(105, 33);
            this.txtAttachment.Name = "txtAttachment";
            this.txtAttachment.Size = new System.Drawing.Size(430, 23);
            this.txtAttachment.TabIndex = 75;
            this.txtAttachment.TabStop = false;
            this.txtAttachment.TextChanged += new System.EventHandler(this.txtAttachment_TextChanged);
            // 
            // lblAnnotation
            // 
            this.lblAnnotation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnnotation.Location = new System.Drawing.Point(18, 106);
            this.lblAnnotation.Name = "lblAnnotation";
            this.lblAnnotation.Size = new System.Drawing.Size(81, 23);
            this.lblAnnotation.TabIndex = 2;
            this.lblAnnotation.Text = "Description:";
            // 
            // lblFileName
            // 
            this.lblFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileName.Location = new System.Drawing.Point(18, 67);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(71, 23);
            this.lblFileName.TabIndex = 1;
            this.lblFileName.Text = "File Name:";
            // 
            // lblAttachment
            // 
            this.lblAttachment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAttachment.Location = new System.Drawing.Point(18, 33);
            this.lblAttachment.Name = "lblAttachment";
            this.lblAttachment.Size = new System.Drawing.Size(81, 23);
            this.lblAttachment.TabIndex = 0;
            this.lblAttachment.Text = "Attachment:";
            // 
            // txtAnnotation
            // 
            this.txtAnnotation.BackColor = System.Drawing.Color.White;
            this.txtAnnotation.Location = new System.Drawing.Point(105, 106);
            this.txtAnnotation.Multiline = true;
            this.txtAnnotation.Name = "txtAnnotation";
            this.txtAnnotation.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtAnnotation.Size = new System.Drawing.Size(568, 74);
            this.txtAnnotation.TabIndex = 41;
            this.txtAnnotation.TabStop = false;
            // 
            // txtFileName
            // 
            this.txtFileName.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtFileName.Location = new System.Drawing.Point(105, 67);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new System.Drawing.Size(263, 23);
            this.txtFileName.TabIndex = 44;
            this.txtFileName.TabStop = false;
            // 
            // btnFinish
            // 
            this.btnFinish.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnFinish.AutoFitText = false;
            this.btnFinish.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnFinish.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnFinish.Location = new System.Drawing.Point(597, 204);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 3;
            this.btnFinish.Text = "Finish";
            this.btnFinish.ToolTip = "";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // FileAttachmentView
            // 
            this.Controls.Add(this.groupBoxFileAttachment);
            this.Name = "FileAttachmentView";
            this.Size = new System.Drawing.Size(696, 233);
            this.VisibleChanged += new System.EventHandler(this.FileAttachmentView_VisibleChanged);
            this.groupBoxFileAttachment.ResumeLayout(false);
            this.groupBoxFileAttachment.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxFileAttachment;
        private System.Windows.Forms.Label lblAnnotation;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblAttachment;
        private System.Windows.Forms.TextBox txtAnnotation;
        private System.Windows.Forms.TextBox txtFileName;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnFinish;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnLoadFile;
        private System.Windows.Forms.TextBox txtAttachment;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnAddFile;
    }
}
