using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class SiteGroupGeneralPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteGroupGeneralPage));
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_siteGroupNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteGroupNameTextBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            this.controlCenterLabel1.Tag = "";
            // 
            // m_siteGroupNameTextBox
            // 
            this.m_siteGroupNameTextBox.AllowEmptyValue = false;
            this.m_siteGroupNameTextBox.Culture = null;
            this.m_siteGroupNameTextBox.DateOnly = false;
            this.m_siteGroupNameTextBox.DecimalOnly = false;
            this.m_siteGroupNameTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_siteGroupNameTextBox, "m_siteGroupNameTextBox");
            this.m_siteGroupNameTextBox.HelpID = null;
            this.m_siteGroupNameTextBox.IPAddrOnly = false;
            this.m_siteGroupNameTextBox.IpOrDns = false;
            this.m_siteGroupNameTextBox.Name = "m_siteGroupNameTextBox";
            this.m_siteGroupNameTextBox.OverflowIndicatorToolTipText = null;
            this.m_siteGroupNameTextBox.PropertyBag = null;
            this.m_siteGroupNameTextBox.PropertyName = "";
            this.m_siteGroupNameTextBox.RegularExpression = "";
            this.m_siteGroupNameTextBox.ShowTipOnFailedValidation = true;
            this.m_siteGroupNameTextBox.UseLocaleDefault = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_siteGroupNameTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // SiteGroupGeneralPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SiteGroupGeneralPage";
            ((System.ComponentModel.ISupportInitialize)(this.m_siteGroupNameTextBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel controlCenterLabel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_siteGroupNameTextBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
