using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using emunType = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType;

namespace Syravex.Video.Modules.Ptz
{
    partial class EditPresetView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox m_PresetListBox;
        private XPButton btnRemove;
        private XPButton btnAdd;
        private XPButton btnClose;
        private XPButton btnEdit;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_PresetListBox = new System.Windows.Forms.ListBox();
            this.btnRemove = new XPButton();
            this.btnAdd = new XPButton();
            this.btnClose = new XPButton();
            this.btnEdit = new XPButton();
            this.SuspendLayout();
            // 
            // m_PresetListBox
            // 
            this.m_PresetListBox.FormattingEnabled = true;
            this.m_PresetListBox.Location = new System.Drawing.Point(10, 13);
            this.m_PresetListBox.Name = "m_PresetListBox";
            this.m_PresetListBox.Size = new System.Drawing.Size(137, 212);
            this.m_PresetListBox.TabIndex = 0;
            this.m_PresetListBox.SelectedIndexChanged += new System.EventHandler(this.listBoxPresets_SelectedIndexChanged);
            // 
            // btnRemove
            // 
            this.btnRemove.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemove.AutoFitText = false;
            this.btnRemove.BtnShape = emunType.BtnShape.Rectangle;
            this.btnRemove.BtnStyle = emunType.XPStyle.Blue;
            this.btnRemove.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.btnRemove.Location = new System.Drawing.Point(153, 13);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 49;
            this.btnRemove.Text = "Remove";
            this.btnRemove.ToolTip = "";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEdit.AutoFitText = false;
            this.btnEdit.BtnShape = emunType.BtnShape.Rectangle;
            this.btnEdit.BtnStyle = emunType.XPStyle.Blue;
            this.btnEdit.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.btnEdit.Location = new System.Drawing.Point(153, 71);
            this.btnEdit.Name = "btnUpdate";
            this.btnEdit.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 53;
            this.btnEdit.Text = "Update";
            this.btnEdit.ToolTip = "";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdd.AutoFitText = false;
            this.btnAdd.BtnShape = emunType.BtnShape.Rectangle;
            this.btnAdd.BtnStyle = emunType.XPStyle.Blue;
            this.btnAdd.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.btnAdd.Location = new System.Drawing.Point(153, 42);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 50;
            this.btnAdd.Text = "Add";
            this.btnAdd.ToolTip = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnClose
            // 
            this.btnClose.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.AutoFitText = false;
            this.btnClose.BtnShape = emunType.BtnShape.Rectangle;
            this.btnClose.BtnStyle = emunType.XPStyle.Blue;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(153, 100);
            this.btnClose.Name = "btnClose";
            this.btnClose.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 51;
            this.btnClose.Text = "Close";
            this.btnClose.ToolTip = "";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // EditPresetView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(220, 220, 221);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.m_PresetListBox);
            this.Name = "EditPresetView";
            this.Size = new System.Drawing.Size(234, 233);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
