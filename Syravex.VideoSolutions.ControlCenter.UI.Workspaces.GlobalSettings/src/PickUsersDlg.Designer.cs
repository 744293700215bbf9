namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	partial class PickUsersDlg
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickUsersDlg));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_usersListBox = new System.Windows.Forms.CheckedListBox();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			resources.ApplyResources(this.m_okButton, "m_okButton");
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.UseVisualStyleBackColor = true;
			// 
			// m_usersListBox
			// 
			resources.ApplyResources(this.m_usersListBox, "m_usersListBox");
			this.m_usersListBox.CheckOnClick = true;
			this.m_usersListBox.FormattingEnabled = true;
			this.m_usersListBox.Items.AddRange(new object[] {
			resources.GetString("m_usersListBox.Items"),
			resources.GetString("m_usersListBox.Items1"),
			resources.GetString("m_usersListBox.Items2"),
			resources.GetString("m_usersListBox.Items3"),
			resources.GetString("m_usersListBox.Items4")});
			this.m_usersListBox.Name = "m_usersListBox";
			this.m_usersListBox.Sorted = true;
			// 
			// m_cancelButton
			// 
			resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.UseVisualStyleBackColor = true;
			// 
			// PickUsersDlg
			// 
			this.AcceptButton = this.m_okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancelButton;
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_usersListBox);
			this.Controls.Add(this.m_okButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PickUsersDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.CheckedListBox m_usersListBox;
		private System.Windows.Forms.Button m_cancelButton;
	}
}
