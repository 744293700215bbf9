/*
 * Collects recipients and a message and sends the message by running "net send" commands through a
 * hidden command shell. The static IsAvailable and IsUsable checks report whether the OS version
 * and the Messenger service allow that. Typing in either box re-evaluates whether Send is enabled.
 * Editing the recipient box re-splits it into m_recipients, and the Send handler runs one command
 * per non-blank entry. Errors from the shell or from the process are shown in a message box, and
 * the dialog closes after every send attempt.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using System.ServiceProcess;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class SendUserMessageDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_recipientTextbox;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_sendButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox m_messageTextbox;

        /// <summary>
        /// Kept in step with the recipient box by its TextChanged handler; it may contain empty
        /// entries, which sending skips.
        /// </summary>
        List<string> m_recipients = new List<string>();

        public SendUserMessageDialog()
        {
            this.InitializeComponent();
            this.UpdateSendButtonState();
        }

        public static bool IsAvailable()
        {
            return (Environment.OSVersion.Version.Major < 6); // Net Send is not available on Vista and Windows7/2008 because the msgsvc service was removed 
        }

        public static bool IsUsable()
        {
            try
            {
                // Any failure, such as the service not existing, lands in the empty catch and
                // yields false; only the Running status returns true.
                using (ServiceController msgsvcService = new ServiceController("Messenger")) // msgsvc service
                {
                    if (msgsvcService != null)
                    {
                        msgsvcService.Refresh();

                        if (msgsvcService.Status == ServiceControllerStatus.Running)
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Joins the list with semicolons, e.g. "a" and "b" become "a;b", and an empty list gives
        /// an empty box. Assigning the text raises TextChanged when it changes, which rebuilds
        /// m_recipients from it.
        /// </summary>
        public List<string> Recipients
        {
            set
            {
                string displayString = string.Empty;

                foreach (string item in value)
                {
                    if (displayString != string.Empty)
                    {
                        displayString += ";";
                    }

                    displayString += item;
                }

                m_recipientTextbox.Text = displayString;
            }
        }

        /// <summary>
        /// Send is enabled only when both boxes hold non-whitespace text; otherwise Enter maps to
        /// Cancel rather than to a disabled button.
        /// </summary>
        private void UpdateSendButtonState()
        {
            m_sendButton.Enabled = this.m_recipientTextbox.Text.Trim() != string.Empty && this.m_messageTextbox.Text.Trim() != string.Empty;
            this.AcceptButton = m_sendButton.Enabled ? (IButtonControl)m_sendButton : (IButtonControl)m_cancelButton;
        }

        /// <summary>
        /// Fits text onto one cmd line: CR and LF each become a space, so CRLF gives two spaces,
        /// and each of ^ &amp; | &lt; &gt; ( ) " % gets a caret before it, e.g. a&amp;b becomes
        /// a^&amp;b.
        /// </summary>
        private static string EscapeCommandText(string text)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\r' || c == '\n')
                {
                    escaped.Append(' ');
                    continue;
                }
                if ("^&|<>()\"%".IndexOf(c) >= 0)
                {
                    escaped.Append('^');
                }
                escaped.Append(c);
            }
            return escaped.ToString();
        }

        private void m_sendButton_Click(object sender, EventArgs e)
        { // msgsvc service should be running

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    Process proc = new Process();
                    proc.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                    proc.StartInfo.RedirectStandardInput = true;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.RedirectStandardError = true;
                    proc.StartInfo.FileName = "cmd.exe";
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    proc.Start();
                    // Reading stdout asynchronously keeps its pipe drained while commands are
                    // written, so a full output buffer cannot stall the shell.
                    proc.BeginOutputReadLine();

                    foreach (string item in m_recipients)
                    {
                        if (item.Trim() != string.Empty)
                        {
                            // Recipient and message are escaped separately; the message is the raw
                            // box text and is not trimmed.
                            proc.StandardInput.WriteLine("net send " + EscapeCommandText(item) + " " + EscapeCommandText(this.m_messageTextbox.Text));
                            proc.StandardInput.Flush();
                        }
                    }

                    proc.CancelOutputRead();
                    // Closing stdin ends the shell's input so it can exit, which lets the
                    // ReadToEnd below finish instead of waiting for more commands.
                    proc.StandardInput.Close();

                    if (proc.StandardError.EndOfStream == false)
                    {
                        string netSendError = proc.StandardError.ReadToEnd();
                        if (string.IsNullOrEmpty(netSendError) == false)
                        {
                            SkippableMessageBox.Show(this, netSendError, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    proc.StandardError.Close();
                    proc.Close();
                }
                catch (Exception ex)
                {
                    SkippableMessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;

                // Runs after both success and failure, so the dialog closes even when an error was
                // shown.
                Close();
            }
        }

        private void m_recipientTextbox_TextChanged(object sender, EventArgs e)
        {
            this.UpdateSendButtonState();

            // Split keeps empty pieces, e.g. "a;;b" gives "a", "" and "b"; the pieces are not
            // trimmed here.
            string[] items = this.m_recipientTextbox.Text.Split(new char[] { ';' });
            m_recipients.Clear();
            m_recipients.AddRange(items);
        }

        private void m_messageTextbox_TextChanged(object sender, EventArgs e)
        {
            this.UpdateSendButtonState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendUserMessageDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.m_recipientTextbox = new System.Windows.Forms.TextBox();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_sendButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_messageTextbox = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_recipientTextbox
            // 
            resources.ApplyResources(this.m_recipientTextbox, "m_recipientTextbox");
            this.m_recipientTextbox.Name = "m_recipientTextbox";
            this.m_recipientTextbox.TextChanged += new System.EventHandler(this.m_recipientTextbox_TextChanged);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_sendButton
            // 
            resources.ApplyResources(this.m_sendButton, "m_sendButton");
            this.m_sendButton.Name = "m_sendButton";
            this.m_sendButton.UseVisualStyleBackColor = true;
            this.m_sendButton.Click += new System.EventHandler(this.m_sendButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_messageTextbox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_messageTextbox
            // 
            resources.ApplyResources(this.m_messageTextbox, "m_messageTextbox");
            this.m_messageTextbox.Name = "m_messageTextbox";
            this.m_messageTextbox.TextChanged += new System.EventHandler(this.m_messageTextbox_TextChanged);
            // 
            // SendUserMessageDialog
            // 
            this.AcceptButton = this.m_sendButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_sendButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_recipientTextbox);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendUserMessageDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
