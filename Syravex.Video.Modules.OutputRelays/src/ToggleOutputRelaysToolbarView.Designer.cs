namespace Syravex.Video.Modules.OutputRelays
{
    partial class ToggleOutputRelaysToolbarView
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
            this.m_btnOpenOutputRelay = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.m_btnCloseOutputRelay = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnClose = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.m_outputRelayListView = new System.Windows.Forms.ListView();
            this.Name = new System.Windows.Forms.ColumnHeader();
            this.State = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // m_btnOpenOutputRelay
            // 
            this.m_btnOpenOutputRelay.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.m_btnOpenOutputRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOpenOutputRelay.AutoFitText = false;
            this.m_btnOpenOutputRelay.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.m_btnOpenOutputRelay.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Color;
            this.m_btnOpenOutputRelay.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_btnOpenOutputRelay.Location = new System.Drawing.Point(499, 13);
            this.m_btnOpenOutputRelay.Name = "m_btnOpenOutputRelay";
            this.m_btnOpenOutputRelay.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_btnOpenOutputRelay.Size = new System.Drawing.Size(106, 23);
            this.m_btnOpenOutputRelay.TabIndex = 49;
            this.m_btnOpenOutputRelay.Text = "Open Relay";
            this.m_btnOpenOutputRelay.ToolTip = "";
            this.m_btnOpenOutputRelay.UseVisualStyleBackColor = true;
            this.m_btnOpenOutputRelay.Click += new System.EventHandler(this.btnOpenOutputRelay_Click);
            // 
            // m_btnCloseOutputRelay
            // 
            this.m_btnCloseOutputRelay.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.m_btnCloseOutputRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCloseOutputRelay.AutoFitText = false;
            this.m_btnCloseOutputRelay.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.m_btnCloseOutputRelay.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Color;
            this.m_btnCloseOutputRelay.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_btnCloseOutputRelay.Location = new System.Drawing.Point(499, 42);
            this.m_btnCloseOutputRelay.Name = "m_btnCloseOutputRelay";
            this.m_btnCloseOutputRelay.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_btnCloseOutputRelay.Size = new System.Drawing.Size(106, 23);
            this.m_btnCloseOutputRelay.TabIndex = 50;
            this.m_btnCloseOutputRelay.Text = "Close Relay";
            this.m_btnCloseOutputRelay.ToolTip = "";
            this.m_btnCloseOutputRelay.UseVisualStyleBackColor = true;
            this.m_btnCloseOutputRelay.Click += new System.EventHandler(this.btnCloseOutputRelay_Click);
            // 
            // btnClose
            // 
            this.btnClose.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoFitText = false;
            this.btnClose.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnClose.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Color;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnClose.Location = new System.Drawing.Point(499, 71);
            this.btnClose.Name = "btnClose";
            this.btnClose.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnClose.Size = new System.Drawing.Size(106, 23);
            this.btnClose.TabIndex = 51;
            this.btnClose.Text = "Close";
            this.btnClose.ToolTip = "";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // m_outputRelayListView
            // 
            this.m_outputRelayListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Name,
            this.State});
            this.m_outputRelayListView.FullRowSelect = true;
            this.m_outputRelayListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_outputRelayListView.Location = new System.Drawing.Point(13, 13);
            this.m_outputRelayListView.MultiSelect = false;
            this.m_outputRelayListView.Name = "m_outputRelayListView";
            this.m_outputRelayListView.Size = new System.Drawing.Size(480, 152);
            this.m_outputRelayListView.TabIndex = 52;
            this.m_outputRelayListView.UseCompatibleStateImageBehavior = false;
            this.m_outputRelayListView.View = System.Windows.Forms.View.Details;
            this.m_outputRelayListView.SelectedIndexChanged += new System.EventHandler(this.m_outputRelayListView_SelectedIndexChanged);
            // 
            // Name
            // 
            this.Name.Width = 340;
            // 
            // State
            // 
            this.State.Width = 100;
            // 
            // ToggleOutputRelaysToolbarView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.m_outputRelayListView);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.m_btnCloseOutputRelay);
            this.Controls.Add(this.m_btnOpenOutputRelay);
            this.Size = new System.Drawing.Size(611, 178);
            this.ResumeLayout(false);

        }

        #endregion
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnClose;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton m_btnCloseOutputRelay;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton m_btnOpenOutputRelay;
        private System.Windows.Forms.ListView m_outputRelayListView;
        private System.Windows.Forms.ColumnHeader Name;
        private System.Windows.Forms.ColumnHeader State;
    }
}
