/*
 * A fixed-size modal login dialog built entirely in code. The constructor keeps the two endpoints
 * and places the labels, text boxes and buttons at absolute positions. OnOkClick connects with the
 * typed credentials, and only a connect call that returns without throwing sets DialogResult to
 * OK, which closes the dialog. Any exception is logged and shown with a message chosen by
 * ErrorText, and the dialog stays open. Cancel and the Escape key close the dialog without
 * connecting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Shell
{
    /// <summary>
    /// Asks for the user name and password and connects the control center to the site (its
    /// client SDK login, then its services by remoting). A refused login is told and the dialog
    /// stays open.
    /// </summary>
    public class LoginForm : Form
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();
        private readonly string m_sdkEndpoint;
        private readonly string m_directoryEndpoint;
        private readonly TextBox m_userNameTextBox = new TextBox { Name = "m_userNameTextBox" };
        private readonly TextBox m_passwordTextBox = new TextBox { Name = "m_passwordTextBox", UseSystemPasswordChar = true };

        /// <summary>The dialog for the site's client SDK at <paramref name="sdkEndpoint"/> and services at <paramref name="directoryEndpoint"/>.</summary>
        public LoginForm(string sdkEndpoint, string directoryEndpoint)
        {
            m_sdkEndpoint = sdkEndpoint;
            m_directoryEndpoint = directoryEndpoint;

            Text = AssemblyStrings.UserInterface.LoginTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            // The controls below use absolute coordinates inside this client area, so resizing it
            // means moving them too.
            ClientSize = new Size(320, 132);

            Label userLabel = new Label { Text = AssemblyStrings.UserInterface.UserNameLabel, Location = new Point(12, 18), AutoSize = true };
            Label passwordLabel = new Label { Text = AssemblyStrings.UserInterface.PasswordLabel, Location = new Point(12, 52), AutoSize = true };
            m_userNameTextBox.SetBounds(110, 14, 196, 22);
            m_passwordTextBox.SetBounds(110, 48, 196, 22);
            Button ok = new Button { Text = AssemblyStrings.UserInterface.Ok, Name = "m_okButton" };
            // Cancel closes the dialog through its own DialogResult and needs no handler. OK has
            // no DialogResult, so the dialog stays open until OnOkClick sets one.
            Button cancel = new Button { Text = AssemblyStrings.UserInterface.Cancel, Name = "m_cancelButton", DialogResult = DialogResult.Cancel };
            ok.SetBounds(150, 94, 75, 26);
            cancel.SetBounds(231, 94, 75, 26);
            ok.Click += OnOkClick;
            // Enter clicks OK, which runs OnOkClick, and Escape clicks Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { userLabel, m_userNameTextBox, passwordLabel, m_passwordTextBox, ok, cancel });
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            try
            {
                // The connect call runs on the UI thread inside this handler. The wait cursor is
                // set before it and cleared on both the failure path and the success path.
                UseWaitCursor = true;
                NextivaSDKConnector.Connect(m_sdkEndpoint, m_directoryEndpoint, m_userNameTextBox.Text, m_passwordTextBox.Text);
            }
            catch (Exception ex)
            {
                UseWaitCursor = false;
                s_logger.Warn("The login of " + m_userNameTextBox.Text + " failed.", ex);
                MessageBox.Show(this, ErrorText(ex), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Selecting the password lets the user retype it at once; the user name is kept.
                m_passwordTextBox.SelectAll();
                m_passwordTextBox.Focus();
                return;
            }
            UseWaitCursor = false;
            // Closes the modal dialog with OK, which tells the caller the connection was made.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only an SDK exception whose HResult is the authentication-failure code gets the short
        /// refusal text. Every other error, including other SDK errors, is shown as an unreachable
        /// server followed by the exception's own message.
        /// </summary>
        private static string ErrorText(Exception error)
        {
            ClientSDKException sdkError = error as ClientSDKException;
            if (sdkError != null && sdkError.HResult == ClientSDKErrors.AuthenticationFailedException)
            {
                return AssemblyStrings.UserInterface.LoginRefused;
            }
            return AssemblyStrings.Error.CouldNotReachServer.Message + Environment.NewLine + error.Message;
        }
    }
}
