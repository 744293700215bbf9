namespace Syravex.Video.Modules.Ptz
{
    partial class AuxiliaryToolbarView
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
            this.m_AuxiliaryNumsListBox = new System.Windows.Forms.ListBox();
            this.btnSetAuxiliary = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnClearAuxiliary = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnClose = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.SuspendLayout();
            // 
            // m_AuxiliaryNumsListBox
            // 
            this.m_AuxiliaryNumsListBox.FormattingEnabled = true;
            this.m_AuxiliaryNumsListBox.Location = new System.Drawing.Point(10, 13);
            this.m_AuxiliaryNumsListBox.Name = "m_AuxiliaryNumsListBox";
            this.m_AuxiliaryNumsListBox.Size = new System.Drawing.Size(137, 212);
            this.m_AuxiliaryNumsListBox.TabIndex = 0;
            this.m_AuxiliaryNumsListBox.SelectedIndexChanged += new System.EventHandler(this.m_AuxiliaryNumsListBox_SelectedIndexChanged);
            // 
            // btnSetAuxiliary
            // 
            this.btnSetAuxiliary.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnSetAuxiliary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetAuxiliary.AutoFitText = false;
            this.btnSetAuxiliary.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnSetAuxiliary.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnSetAuxiliary.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnSetAuxiliary.Location = new System.Drawing.Point(153, 13);
            this.btnSetAuxiliary.Name = "btnSetAuxiliary";
            this.btnSetAuxiliary.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnSetAuxiliary.Size = new System.Drawing.Size(75, 23);
            this.btnSetAuxiliary.TabIndex = 49;
            this.btnSetAuxiliary.Text = "Set";
            this.btnSetAuxiliary.ToolTip = "";
            this.btnSetAuxiliary.UseVisualStyleBackColor = true;
            this.btnSetAuxiliary.Click += new System.EventHandler(this.btnSetAuxiliary_Click);
            // 
            // btnClearAuxiliary
            // 
            this.btnClearAuxiliary.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnClearAuxiliary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearAuxiliary.AutoFitText = false;
            this.btnClearAuxiliary.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnClearAuxiliary.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnClearAuxiliary.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnClearAuxiliary.Location = new System.Drawing.Point(153, 42);
            this.btnClearAuxiliary.Name = "btnClearAuxiliary";
            this.btnClearAuxiliary.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnClearAuxiliary.Size = new System.Drawing.Size(75, 23);
            this.btnClearAuxiliary.TabIndex = 50;
            this.btnClearAuxiliary.Text = "Clear";
            this.btnClearAuxiliary.ToolTip = "";
            this.btnClearAuxiliary.UseVisualStyleBackColor = true;
            this.btnClearAuxiliary.Click += new System.EventHandler(this.btnClearAuxiliary_Click);
            // 
            // btnClose
            // 
            this.btnClose.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoFitText = false;
            this.btnClose.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnClose.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Blue;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnClose.Location = new System.Drawing.Point(153, 71);
            this.btnClose.Name = "btnClose";
            this.btnClose.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 51;
            this.btnClose.Text = "Close";
            this.btnClose.ToolTip = "";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // AuxiliaryToolbarView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnClearAuxiliary);
            this.Controls.Add(this.btnSetAuxiliary);
            this.Controls.Add(this.m_AuxiliaryNumsListBox);
            this.Name = "AuxiliaryToolbarView";
            this.Size = new System.Drawing.Size(234, 233);
            this.ResumeLayout(false);
        }

        #endregion

        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnClose;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnClearAuxiliary;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnSetAuxiliary;
        private System.Windows.Forms.ListBox m_AuxiliaryNumsListBox;
    }
}
