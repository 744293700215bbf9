/*
 * Small modal form that collects the multi-site server address, port and passkey needed to join.
 * SetInitialData fills each field from the current site's membership, or from a supplied default
 * if the membership has no value. It hides every field it could fill, so the user sees only what
 * is still missing. After OK, the properties read the text boxes back.
 */
#pragma warning disable 1591

using System;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class MultisiteTesterJoinDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public string Address
        {
            get { return m_addressTextBox.Text; }
        }

        public int Port
        {
            // int.Parse throws FormatException on empty or non-numeric text and OverflowException
            // outside the Int32 range; for example, "8080" gives 8080, while "" throws.
            get { return int.Parse(m_portTextBox.Text); }
        }

        public string Passkey
        {
            get { return m_passkeyTextBox.Text; }
        }


        public MultisiteTesterJoinDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// currentSite and its MultiSiteMembership must not be null. The port uses -1 for "not
        /// set", and the strings use null or empty.
        /// </summary>
        public void SetInitialData(Syravex.VideoSolutions.Business.Services.Common.SiteEntity currentSite, string defAddress, int defPort, string defPasskey)
        {
            // The membership value is used before the default: if an address is stored, defAddress
            // is ignored.
            if (currentSite.MultiSiteMembership.ServerAddress != null && currentSite.MultiSiteMembership.ServerAddress != String.Empty)
            {
                m_addressTextBox.Text = currentSite.MultiSiteMembership.ServerAddress;
                m_addressLabel.Visible = false;
                m_addressTextBox.Visible = false;
            }
            else if (defAddress != null && defAddress != String.Empty)
            {
                m_addressTextBox.Text = defAddress;
                m_addressLabel.Visible = false;
                m_addressTextBox.Visible = false;
            }

            // For example, a membership port of -1 with defPort 5000 puts "5000" in the box and
            // hides it; if both are -1, the field stays visible and empty.
            if (currentSite.MultiSiteMembership.ServerPort != -1)
            {
                m_portTextBox.Text = currentSite.MultiSiteMembership.ServerPort.ToString();
                m_portLabel.Visible = false;
                m_portTextBox.Visible = false;
            }
            else if (defPort != -1)
            {
                m_portTextBox.Text = defPort.ToString();
                m_portLabel.Visible = false;
                m_portTextBox.Visible = false;
            }

            if (currentSite.MultiSiteMembership.Passkey != null && currentSite.MultiSiteMembership.Passkey != String.Empty)
            {
                m_passkeyTextBox.Text = currentSite.MultiSiteMembership.Passkey;
                m_passkeyLabel.Visible = false;
                m_passkeyTextBox.Visible = false;
            }
            else if (defPasskey != null && defPasskey != String.Empty)
            {
                m_passkeyTextBox.Text = defPasskey;
                m_passkeyLabel.Visible = false;
                m_passkeyTextBox.Visible = false;
            }

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK carries DialogResult.OK and is the AcceptButton, so Enter closes the form with OK; no
        /// CancelButton is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_passkeyTextBox = new System.Windows.Forms.TextBox();
            this.m_addressLabel = new System.Windows.Forms.Label();
            this.m_portLabel = new System.Windows.Forms.Label();
            this.m_passkeyLabel = new System.Windows.Forms.Label();
            this.m_addressTextBox = new System.Windows.Forms.TextBox();
            this.m_portTextBox = new System.Windows.Forms.TextBox();
            this.m_okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_passkeyTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_addressLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_portLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_passkeyLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_addressTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_portTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_okButton, 1, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(280, 120);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_passkeyTextBox
            // 
            this.m_passkeyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_passkeyTextBox.Location = new System.Drawing.Point(59, 64);
            this.m_passkeyTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_passkeyTextBox.Name = "m_passkeyTextBox";
            this.m_passkeyTextBox.Size = new System.Drawing.Size(218, 20);
            this.m_passkeyTextBox.TabIndex = 5;
            // 
            // m_addressLabel
            // 
            this.m_addressLabel.AutoSize = true;
            this.m_addressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_addressLabel.Location = new System.Drawing.Point(3, 0);
            this.m_addressLabel.Name = "m_addressLabel";
            this.m_addressLabel.Size = new System.Drawing.Size(50, 29);
            this.m_addressLabel.TabIndex = 0;
            this.m_addressLabel.Text = "Address:";
            this.m_addressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_portLabel
            // 
            this.m_portLabel.AutoSize = true;
            this.m_portLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_portLabel.Location = new System.Drawing.Point(3, 29);
            this.m_portLabel.Name = "m_portLabel";
            this.m_portLabel.Size = new System.Drawing.Size(50, 29);
            this.m_portLabel.TabIndex = 2;
            this.m_portLabel.Text = "Port:";
            this.m_portLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_passkeyLabel
            // 
            this.m_passkeyLabel.AutoSize = true;
            this.m_passkeyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_passkeyLabel.Location = new System.Drawing.Point(3, 58);
            this.m_passkeyLabel.Name = "m_passkeyLabel";
            this.m_passkeyLabel.Size = new System.Drawing.Size(50, 29);
            this.m_passkeyLabel.TabIndex = 4;
            this.m_passkeyLabel.Text = "Passkey:";
            this.m_passkeyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_addressTextBox
            // 
            this.m_addressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_addressTextBox.Location = new System.Drawing.Point(59, 6);
            this.m_addressTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_addressTextBox.Name = "m_addressTextBox";
            this.m_addressTextBox.Size = new System.Drawing.Size(218, 20);
            this.m_addressTextBox.TabIndex = 1;
            // 
            // m_portTextBox
            // 
            this.m_portTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_portTextBox.Location = new System.Drawing.Point(59, 35);
            this.m_portTextBox.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_portTextBox.Name = "m_portTextBox";
            this.m_portTextBox.Size = new System.Drawing.Size(218, 20);
            this.m_portTextBox.TabIndex = 3;
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Location = new System.Drawing.Point(219, 90);
            this.m_okButton.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_okButton.Size = new System.Drawing.Size(58, 27);
            this.m_okButton.TabIndex = 6;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            // 
            // MultisiteTesterJoinDialog
            // 
            this.AcceptButton = this.m_okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(287, 129);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(290, 0);
            this.Name = "MultisiteTesterJoinDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Please fill-in missing information to join MSS";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Hidden text boxes still hold the values SetInitialData put in them, and the Address,
        /// Port and Passkey properties read those values.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label m_addressLabel;
        private System.Windows.Forms.Label m_portLabel;
        private System.Windows.Forms.Label m_passkeyLabel;
        private System.Windows.Forms.TextBox m_addressTextBox;
        private System.Windows.Forms.TextBox m_passkeyTextBox;
        private System.Windows.Forms.TextBox m_portTextBox;
        private System.Windows.Forms.Button m_okButton;
    }
}

#pragma warning restore 1591
