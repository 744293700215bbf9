namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	partial class NetworkingMulticastPage
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbMulticast;
		private System.Windows.Forms.RadioButton rbUnicast;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.IpAddressControl ipAddress;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox textBoxMulticastPort;
		private System.Windows.Forms.Label labelMulticastAddress;
		private System.Windows.Forms.Label labelMulticastPort;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox checkBoxMulticast;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox textbox_multicastAddress;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox2;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingMulticastPage));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.ipAddress = new Syravex.VideoSolutions.ControlCenter.UI.Controls.IpAddressControl();
			this.textBoxMulticastPort = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
			this.labelMulticastAddress = new System.Windows.Forms.Label();
			this.labelMulticastPort = new System.Windows.Forms.Label();
			this.rbMulticast = new System.Windows.Forms.RadioButton();
			this.rbUnicast = new System.Windows.Forms.RadioButton();
			this.checkBoxMulticast = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox();
			this.textbox_multicastAddress = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textBoxMulticastPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxMulticast)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textbox_multicastAddress)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.rbMulticast);
			this.groupBox1.Controls.Add(this.rbUnicast);
			this.groupBox1.Controls.Add(this.checkBoxMulticast);
			this.groupBox1.Controls.Add(this.textbox_multicastAddress);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.ipAddress, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.textBoxMulticastPort, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelMulticastAddress, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelMulticastPort, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// ipAddress
			// 
			this.ipAddress.AllowEmpty = false;
			resources.ApplyResources(this.ipAddress, "ipAddress");
			this.ipAddress.Name = "ipAddress";
			this.ipAddress.RegularExpression = null;
			this.ipAddress.IpAddressChangedEvent += new Syravex.VideoSolutions.ControlCenter.UI.Controls.IpAddressControl.IpAddressChangedEventHandler(this.ipAddress_IpAddressChangedEvent);
			// 
			// textBoxMulticastPort
			// 
			this.textBoxMulticastPort.AllowEmptyValue = false;
			this.textBoxMulticastPort.Culture = null;
			this.textBoxMulticastPort.DateOnly = false;
			this.textBoxMulticastPort.DecimalOnly = false;
			this.textBoxMulticastPort.DigitOnly = false;
			this.textBoxMulticastPort.DnsOnly = false;
			this.textBoxMulticastPort.HelpID = null;
			this.textBoxMulticastPort.IPAddrOnly = false;
			this.textBoxMulticastPort.IpOrDns = false;
			resources.ApplyResources(this.textBoxMulticastPort, "textBoxMulticastPort");
			this.textBoxMulticastPort.Name = "textBoxMulticastPort";
			this.textBoxMulticastPort.OverflowIndicatorToolTipText = null;
			this.textBoxMulticastPort.PropertyBag = null;
			this.textBoxMulticastPort.PropertyName = "";
			this.textBoxMulticastPort.RegularExpression = "";
			this.textBoxMulticastPort.ShowTipOnFailedValidation = true;
			this.textBoxMulticastPort.UseLocaleDefault = false;
			// 
			// labelMulticastAddress
			// 
			resources.ApplyResources(this.labelMulticastAddress, "labelMulticastAddress");
			this.labelMulticastAddress.Name = "labelMulticastAddress";
			// 
			// labelMulticastPort
			// 
			resources.ApplyResources(this.labelMulticastPort, "labelMulticastPort");
			this.labelMulticastPort.Name = "labelMulticastPort";
			// 
			// rbMulticast
			// 
			resources.ApplyResources(this.rbMulticast, "rbMulticast");
			this.rbMulticast.Name = "rbMulticast";
			this.rbMulticast.TabStop = true;
			this.rbMulticast.UseVisualStyleBackColor = true;
			this.rbMulticast.CheckedChanged += new System.EventHandler(this.rbMulticast_CheckedChanged);
			// 
			// rbUnicast
			// 
			resources.ApplyResources(this.rbUnicast, "rbUnicast");
			this.rbUnicast.Checked = true;
			this.rbUnicast.Name = "rbUnicast";
			this.rbUnicast.TabStop = true;
			this.rbUnicast.UseVisualStyleBackColor = true;
			this.rbUnicast.CheckedChanged += new System.EventHandler(this.rbUnicast_CheckedChanged);
			// 
			// checkBoxMulticast
			// 
			this.checkBoxMulticast.AutoHeight = true;
			this.checkBoxMulticast.BoolValue = false;
			this.checkBoxMulticast.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.checkBoxMulticast.CheckedInt = 1;
			this.checkBoxMulticast.CheckedString = "Checked";
			this.checkBoxMulticast.DrawFocusRectangle = true;
			this.checkBoxMulticast.GradientEnd = System.Drawing.SystemColors.ControlDark;
			this.checkBoxMulticast.GradientStart = System.Drawing.SystemColors.Control;
			this.checkBoxMulticast.HelpID = null;
			this.checkBoxMulticast.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
			this.checkBoxMulticast.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
			this.checkBoxMulticast.IndeterminateInt = -1;
			this.checkBoxMulticast.IndeterminateString = "Indeterminate";
			resources.ApplyResources(this.checkBoxMulticast, "checkBoxMulticast");
			this.checkBoxMulticast.Name = "checkBoxMulticast";
			this.checkBoxMulticast.PropertyBag = null;
			this.checkBoxMulticast.PropertyName = "";
			this.checkBoxMulticast.ShadowColor = System.Drawing.Color.Black;
			this.checkBoxMulticast.ShadowOffset = new System.Drawing.Point(2, 2);
			this.checkBoxMulticast.StretchImage = false;
			this.checkBoxMulticast.ThemesEnabled = true;
			this.checkBoxMulticast.UncheckedInt = 0;
			this.checkBoxMulticast.UncheckedString = "Unchecked";
			this.checkBoxMulticast.WrapText = true;
			this.checkBoxMulticast.CheckStateChanged += new System.EventHandler(this.checkBoxMulticast_CheckStateChanged);
			// 
			// textbox_multicastAddress
			// 
			this.textbox_multicastAddress.AllowEmptyValue = false;
			this.textbox_multicastAddress.Culture = null;
			this.textbox_multicastAddress.DateOnly = false;
			this.textbox_multicastAddress.DecimalOnly = false;
			this.textbox_multicastAddress.DigitOnly = false;
			this.textbox_multicastAddress.DnsOnly = false;
			this.textbox_multicastAddress.HelpID = null;
			this.textbox_multicastAddress.IPAddrOnly = false;
			this.textbox_multicastAddress.IpOrDns = false;
			resources.ApplyResources(this.textbox_multicastAddress, "textbox_multicastAddress");
			this.textbox_multicastAddress.Name = "textbox_multicastAddress";
			this.textbox_multicastAddress.OverflowIndicatorToolTipText = null;
			this.textbox_multicastAddress.PropertyBag = null;
			this.textbox_multicastAddress.PropertyName = "";
			this.textbox_multicastAddress.RegularExpression = "";
			this.textbox_multicastAddress.ShowTipOnFailedValidation = true;
			this.textbox_multicastAddress.UseLocaleDefault = false;
			this.textbox_multicastAddress.TextChanged += new System.EventHandler(this.textbox_multicastAddress_TextChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// NetworkingMulticastPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "NetworkingMulticastPage";
			this.Load += new System.EventHandler(this.NetworkingMulticastPage_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textBoxMulticastPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxMulticast)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textbox_multicastAddress)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
