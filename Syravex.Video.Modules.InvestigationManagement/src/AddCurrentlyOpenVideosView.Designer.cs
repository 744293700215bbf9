namespace Syravex.Video.Modules.InvestigationManagement
{
    partial class AddCurrentlyOpenVideosView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAddAttachments = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnNext = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.LeftVideoList = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageListBox();
            this.RightVideoList = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageListBox();
            this.btnAdd = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnRemove = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAddAttachments);
            this.groupBox1.Controls.Add(this.btnNext);
            this.groupBox1.Controls.Add(this.LeftVideoList);
            this.groupBox1.Controls.Add(this.RightVideoList);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.btnRemove);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(689, 238);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Currently playing Items";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // btnAddAttachments
            // 
            this.btnAddAttachments.AccessibleName = "btnAddAttachments";
            this.btnAddAttachments.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAddAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddAttachments.AutoFitText = false;
            this.btnAddAttachments.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAddAttachments.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnAddAttachments.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAddAttachments.Location = new System.Drawing.Point(599, 163);
            this.btnAddAttachments.Name = "btnAddAttachments";
            this.btnAddAttachments.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAddAttachments.Size = new System.Drawing.Size(74, 23);
            this.btnAddAttachments.TabIndex = 9;
            this.btnAddAttachments.Text = "Add";
            this.btnAddAttachments.ToolTip = "";
            this.btnAddAttachments.UseVisualStyleBackColor = true;
            this.btnAddAttachments.Click += new System.EventHandler(this.btnAddAttachments_Click);
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "btnNext";
            this.btnNext.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.AutoFitText = false;
            this.btnNext.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnNext.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnNext.Location = new System.Drawing.Point(599, 202);
            this.btnNext.Name = "btnNext";
            this.btnNext.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnNext.Size = new System.Drawing.Size(74, 23);
            this.btnNext.TabIndex = 8;
            this.btnNext.Text = "Finish";
            this.btnNext.ToolTip = "";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // LeftVideoList
            // 
            this.LeftVideoList.AccessibleName = "LeftVideoList";
            this.LeftVideoList.BackColor = System.Drawing.Color.LightSteelBlue;
            this.LeftVideoList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LeftVideoList.ImageList = null;
            this.LeftVideoList.ItemHeight = 17;
            this.LeftVideoList.Location = new System.Drawing.Point(30, 31);
            this.LeftVideoList.Name = "LeftVideoList";
            this.LeftVideoList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LeftVideoList.Size = new System.Drawing.Size(240, 191);
            this.LeftVideoList.TabIndex = 0;
            this.LeftVideoList.Click += new System.EventHandler(this.LeftVideoList_Click);
            // 
            // RightVideoList
            // 
            this.RightVideoList.AccessibleDescription = "RightVideoList";
            this.RightVideoList.BackColor = System.Drawing.Color.LightSteelBlue;
            this.RightVideoList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.RightVideoList.ImageList = null;
            this.RightVideoList.ItemHeight = 17;
            this.RightVideoList.Location = new System.Drawing.Point(339, 31);
            this.RightVideoList.Name = "RightVideoList";
            this.RightVideoList.Size = new System.Drawing.Size(240, 140);
            this.RightVideoList.TabIndex = 1;
            this.RightVideoList.Click += new System.EventHandler(this.RightVideoList_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleName = "btnAdd";
            this.btnAdd.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.AutoFitText = false;
            this.btnAdd.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAdd.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnAdd.Enabled = false;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAdd.Location = new System.Drawing.Point(285, 87);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAdd.Size = new System.Drawing.Size(39, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = ">>";
            this.btnAdd.ToolTip = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.AccessibleName = "btnRemove";
            this.btnRemove.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.AutoFitText = false;
            this.btnRemove.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnRemove.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnRemove.Enabled = false;
            this.btnRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnRemove.Location = new System.Drawing.Point(285, 152);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnRemove.Size = new System.Drawing.Size(39, 23);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "<<";
            this.btnRemove.ToolTip = "";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // AddCurrentlyOpenVideosView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "AddCurrentlyOpenVideosView";
            this.Size = new System.Drawing.Size(689, 238);
            this.VisibleChanged += new System.EventHandler(this.AddCurrentlyOpenVideosView_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageListBox LeftVideoList;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageListBox RightVideoList;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnRemove;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnAdd;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnNext;
        private System.Windows.Forms.GroupBox groupBox1;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnAddAttachments;
    }
}
