namespace Syravex.Video.Modules.Ptz
{
    partial class AddPresetView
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
            this.labelNextPresetNum = new System.Windows.Forms.Label();
            this.m_PresetNumber = new System.Windows.Forms.NumericUpDown();
            this.m_PresetName = new System.Windows.Forms.TextBox();
            this.labelNewPresetName = new System.Windows.Forms.Label();
            this.btnAdd = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnUpdate = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnCancel = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.checkBoxUpdatePosition = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_PresetNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // labelNextPresetNum
            // 
            this.labelNextPresetNum.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNextPresetNum.Location = new System.Drawing.Point(3, 83);
            this.labelNextPresetNum.Name = "labelNextPresetNum";
            this.labelNextPresetNum.Size = new System.Drawing.Size(104, 16);
            this.labelNextPresetNum.TabIndex = 12;
            this.labelNextPresetNum.Text = "Preset Number:";
            // 
            // m_PresetNumber
            // 
            this.m_PresetNumber.Location = new System.Drawing.Point(107, 79);
            this.m_PresetNumber.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.m_PresetNumber.Name = "m_PresetNumber";
            this.m_PresetNumber.Size = new System.Drawing.Size(48, 20);
            this.m_PresetNumber.TabIndex = 11;
            this.m_PresetNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_PresetName
            // 
            this.m_PresetName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PresetName.Location = new System.Drawing.Point(3, 45);
            this.m_PresetName.MaxLength = 40;
            this.m_PresetName.Name = "m_PresetName";
            this.m_PresetName.Size = new System.Drawing.Size(272, 20);
            this.m_PresetName.TabIndex = 9;
            this.m_PresetName.TextChanged += new System.EventHandler(this.m_PresetName_TextChanged);
            // 
            // labelNewPresetName
            // 
            this.labelNewPresetName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNewPresetName.Location = new System.Drawing.Point(3, 21);
            this.labelNewPresetName.Name = "labelNewPresetName";
            this.labelNewPresetName.Size = new System.Drawing.Size(280, 16);
            this.labelNewPresetName.TabIndex = 8;
            this.labelNewPresetName.Text = "New Preset Name:";
            // 
            // btnAdd
            // 
            this.btnAdd.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.AutoFitText = false;
            this.btnAdd.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAdd.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAdd.Enabled = false;
            this.btnAdd.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnAdd.Location = new System.Drawing.Point(119, 131);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 53;
            this.btnAdd.Text = "Add";
            this.btnAdd.ToolTip = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.AutoFitText = false;
            this.btnUpdate.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnUpdate.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUpdate.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnUpdate.Location = new System.Drawing.Point(119, 131);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 53;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.ToolTip = "";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Visible = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoFitText = false;
            this.btnCancel.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnCancel.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnCancel.Location = new System.Drawing.Point(200, 131);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 54;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTip = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxUpdatePosition
            // 
            this.checkBoxUpdatePosition.AutoSize = true;
            this.checkBoxUpdatePosition.Location = new System.Drawing.Point(6, 111);
            this.checkBoxUpdatePosition.Name = "checkBoxUpdatePosition";
            this.checkBoxUpdatePosition.Size = new System.Drawing.Size(101, 17);
            this.checkBoxUpdatePosition.TabIndex = 55;
            this.checkBoxUpdatePosition.Text = "Update Position";
            this.checkBoxUpdatePosition.UseVisualStyleBackColor = true;
            this.checkBoxUpdatePosition.Visible = false;
            this.checkBoxUpdatePosition.Checked = true;
            this.checkBoxUpdatePosition.Click += new System.EventHandler(this.btn_Click);
            // 
            // AddPresetView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.checkBoxUpdatePosition);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.labelNextPresetNum);
            this.Controls.Add(this.m_PresetNumber);
            this.Controls.Add(this.m_PresetName);
            this.Controls.Add(this.labelNewPresetName);
            this.Name = "AddPresetView";
            this.Size = new System.Drawing.Size(287, 164);
            ((System.ComponentModel.ISupportInitialize)(this.m_PresetNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelNextPresetNum;
        private System.Windows.Forms.NumericUpDown m_PresetNumber;
        private System.Windows.Forms.TextBox m_PresetName;
        private System.Windows.Forms.Label labelNewPresetName;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnAdd;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnUpdate;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnCancel;
        private System.Windows.Forms.CheckBox checkBoxUpdatePosition;
    }
}
