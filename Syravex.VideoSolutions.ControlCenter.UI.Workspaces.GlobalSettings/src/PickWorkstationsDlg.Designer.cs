namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	partial class PickWorkstationsDlg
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickWorkstationsDlg));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_workstationsListBox = new System.Windows.Forms.CheckedListBox();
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
			// m_workstationsListBox
			// 
			resources.ApplyResources(this.m_workstationsListBox, "m_workstationsListBox");
			this.m_workstationsListBox.CheckOnClick = true;
			this.m_workstationsListBox.FormattingEnabled = true;
			this.m_workstationsListBox.Items.AddRange(new object[] {
			resources.GetString("m_workstationsListBox.Items"),
			resources.GetString("m_workstationsListBox.Items1"),
			resources.GetString("m_workstationsListBox.Items2"),
			resources.GetString("m_workstationsListBox.Items3"),
			resources.GetString("m_workstationsListBox.Items4")});
			this.m_workstationsListBox.Name = "m_workstationsListBox";
			this.m_workstationsListBox.Sorted = true;
			// 
			// m_cancelButton
			// 
			resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.UseVisualStyleBackColor = true;
			// 
			// PickWorkstationsDlg
			// 
			this.AcceptButton = this.m_okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancelButton;
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_workstationsListBox);
			this.Controls.Add(this.m_okButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PickWorkstationsDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.CheckedListBox m_workstationsListBox;
		private System.Windows.Forms.Button m_cancelButton;
	}
}
