/*
 * Modal Yes/No prompt made of a message label, a check box that can be hidden, and two buttons
 * whose DialogResult values are Yes and No, so a ShowDialog call closes with the button that was
 * pressed. The public properties only pass through to the controls, so IsChecked can still be read
 * after the dialog closes to learn the check box state.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class CheckedMessageBox : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label m_Message;
        private System.Windows.Forms.CheckBox m_CheckBox;
        private XPButton m_OkBtn;
        private XPButton m_CancelBtn;

        public CheckedMessageBox()
        {
            // InitializeComponent writes the literal captions "Yes" and "No", so localization has
            // to run after it or the literals would remain.
            InitializeComponent();
            m_OkBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("Yes");
            m_CancelBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("No");
        }

        public string Message
        {
            get { return m_Message.Text; }
            set { m_Message.Text = value; }
        }

        public string CheckBoxMessage
        {
            get { return m_CheckBox.Text; }
            set { m_CheckBox.Text = value; }
        }

        public bool ShowCheckBox
        {
            get { return m_CheckBox.Visible; }
            set { m_CheckBox.Visible = value; }
        }

        public bool IsChecked
        {
            get { return m_CheckBox.Checked; }
            set { m_CheckBox.Checked = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_Message = new System.Windows.Forms.Label();
            this.m_CheckBox = new System.Windows.Forms.CheckBox();
            this.m_OkBtn = new XPButton();
            this.m_CancelBtn = new XPButton();
            this.SuspendLayout();
            //
            // m_Message
            //
            this.m_Message.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_Message.Location = new System.Drawing.Point(32, 32);
            this.m_Message.Name = "m_Message";
            this.m_Message.Size = new System.Drawing.Size(432, 48);
            this.m_Message.TabIndex = 1;
            this.m_Message.Text = "Message";
            //
            // m_CheckBox
            //
            this.m_CheckBox.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_CheckBox.Location = new System.Drawing.Point(24, 88);
            this.m_CheckBox.Name = "m_CheckBox";
            this.m_CheckBox.Size = new System.Drawing.Size(440, 24);
            this.m_CheckBox.TabIndex = 4;
            this.m_CheckBox.Text = "Condition";
            // 
            // m_OkBtn
            // 
            this.m_OkBtn.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.m_OkBtn.AutoFitText = false;
            this.m_OkBtn.BtnShape = emunType.BtnShape.Rectangle;
            this.m_OkBtn.BtnStyle = emunType.XPStyle.Blue;
            this.m_OkBtn.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_OkBtn.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.m_OkBtn.Location = new System.Drawing.Point(350, 120);
            this.m_OkBtn.Name = "m_OkBtn";
            this.m_OkBtn.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_OkBtn.Size = new System.Drawing.Size(64, 23);
            this.m_OkBtn.TabIndex = 5;
            this.m_OkBtn.TabStop = false;
            this.m_OkBtn.Text = "Yes";
            this.m_OkBtn.ToolTip = "";
            // 
            // m_CancelBtn
            // 
            this.m_CancelBtn.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.m_CancelBtn.AutoFitText = false;
            this.m_CancelBtn.BtnShape = emunType.BtnShape.Rectangle;
            this.m_CancelBtn.BtnStyle = emunType.XPStyle.Blue;
            this.m_CancelBtn.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_CancelBtn.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.m_CancelBtn.Location = new System.Drawing.Point(420, 120);
            this.m_CancelBtn.Name = "m_CancelBtn";
            this.m_CancelBtn.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_CancelBtn.Size = new System.Drawing.Size(64, 23);
            this.m_CancelBtn.TabIndex = 6;
            this.m_CancelBtn.TabStop = false;
            this.m_CancelBtn.Text = "No";
            this.m_CancelBtn.ToolTip = "";
            // 
            // ExtendedMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(220)), ((System.Byte)(220)), ((System.Byte)(221)));
            this.ClientSize = new System.Drawing.Size(496, 155);
            this.Controls.Add(this.m_CancelBtn);
            this.Controls.Add(this.m_OkBtn);
            this.Controls.Add(this.m_CheckBox);
            this.Controls.Add(this.m_Message);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExtendedMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
