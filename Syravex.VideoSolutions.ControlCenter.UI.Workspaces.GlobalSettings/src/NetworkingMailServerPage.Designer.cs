using System;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	public partial class NetworkingMailServerPage : ControlCenterEditorPage
	{
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingMailServerPage));
            this.labelIPPort = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.labelIPAddress = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.textBoxIPPort = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.textBoxIPAddress = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.textBoxFrom = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.labelFrom = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFrom)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelIPPort
            // 
            resources.ApplyResources(this.labelIPPort, "labelIPPort");
            this.labelIPPort.Name = "labelIPPort";
            // 
            // labelIPAddress
            // 
            resources.ApplyResources(this.labelIPAddress, "labelIPAddress");
            this.labelIPAddress.Name = "labelIPAddress";
            // 
            // textBoxIPPort
            // 
            this.textBoxIPPort.AllowEmptyValue = false;
            resources.ApplyResources(this.textBoxIPPort, "textBoxIPPort");
            this.textBoxIPPort.Culture = null;
            this.textBoxIPPort.DateOnly = false;
            this.textBoxIPPort.DecimalOnly = false;
            this.textBoxIPPort.DigitOnly = false;
            this.textBoxIPPort.HelpID = null;
            this.textBoxIPPort.IPAddrOnly = false;
            this.textBoxIPPort.IpOrDns = false;
            this.textBoxIPPort.Name = "textBoxIPPort";
            this.textBoxIPPort.OverflowIndicatorToolTipText = null;
            this.textBoxIPPort.PropertyBag = null;
            this.textBoxIPPort.PropertyName = "";
            this.textBoxIPPort.RegularExpression = "";
            this.textBoxIPPort.ShowTipOnFailedValidation = true;
            this.textBoxIPPort.UseLocaleDefault = false;
            // 
            // textBoxIPAddress
            // 
            this.textBoxIPAddress.AllowEmptyValue = false;
            resources.ApplyResources(this.textBoxIPAddress, "textBoxIPAddress");
            this.textBoxIPAddress.Culture = null;
            this.textBoxIPAddress.DateOnly = false;
            this.textBoxIPAddress.DecimalOnly = false;
            this.textBoxIPAddress.DigitOnly = false;
            this.textBoxIPAddress.HelpID = null;
            this.textBoxIPAddress.IPAddrOnly = false;
            this.textBoxIPAddress.IpOrDns = false;
            this.textBoxIPAddress.Name = "textBoxIPAddress";
            this.textBoxIPAddress.OverflowIndicatorToolTipText = null;
            this.textBoxIPAddress.PropertyBag = null;
            this.textBoxIPAddress.PropertyName = "";
            this.textBoxIPAddress.RegularExpression = "";
            this.textBoxIPAddress.ShowTipOnFailedValidation = true;
            this.textBoxIPAddress.UseLocaleDefault = false;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.AllowEmptyValue = false;
            resources.ApplyResources(this.textBoxFrom, "textBoxFrom");
            this.textBoxFrom.Culture = null;
            this.textBoxFrom.DateOnly = false;
            this.textBoxFrom.DecimalOnly = false;
            this.textBoxFrom.DigitOnly = false;
            this.textBoxFrom.HelpID = null;
            this.textBoxFrom.IPAddrOnly = false;
            this.textBoxFrom.IpOrDns = false;
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.OverflowIndicatorToolTipText = null;
            this.textBoxFrom.PropertyBag = null;
            this.textBoxFrom.PropertyName = "";
            this.textBoxFrom.RegularExpression = "";
            this.textBoxFrom.ShowTipOnFailedValidation = true;
            this.textBoxFrom.UseLocaleDefault = false;
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.Name = "labelFrom";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.textBoxIPPort, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxFrom, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBoxIPAddress, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelIPPort, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelFrom, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelIPAddress, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // NetworkingMailServerPage
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NetworkingMailServerPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIPAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFrom)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        #region Data Members and Constructors

        private ControlCenterTextBox textBoxIPAddress;
        private ControlCenterLabel labelIPPort;
        private ControlCenterLabel labelIPAddress;
        private ControlCenterTextBox textBoxIPPort;
        private ControlCenterTextBox textBoxFrom;
        private ControlCenterLabel labelFrom;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
    }
}
