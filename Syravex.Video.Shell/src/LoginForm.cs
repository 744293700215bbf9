using System;
using System.Security;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;

namespace Syravex.Video.Shell
{
    /// <summary>
    /// Asks for the user name and password and logs in to the site through the client SDK. A
    /// refused login is told with the program's own login message and the dialog stays open.
    /// </summary>
    public partial class LoginForm : Form
    {
        private readonly string m_Endpoint;
        private NextivaSite m_Site;

        /// <summary>
        /// The dialog for the site at <paramref name="endpoint"/> ("net.tcp://host:port/").
        /// </summary>
        public LoginForm(string endpoint)
        {
            InitializeComponent();
            m_Endpoint = endpoint;
        }

        /// <summary>
        /// The site logged in to, once the dialog closed with OK.
        /// </summary>
        public NextivaSite Site
        {
            get { return m_Site; }
        }

        /// <summary>
        /// The password the user logged in with, once the dialog closed with OK.
        /// </summary>
        public SecureString Password
        {
            get
            {
                SecureString password = new SecureString();
                foreach (char c in m_PasswordTextBox.Text)
                {
                    password.AppendChar(c);
                }
                password.MakeReadOnly();
                return password;
            }
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            try
            {
                m_Site = NextivaSystem.Login(m_Endpoint, m_UserNameTextBox.Text, m_PasswordTextBox.Text);
            }
            catch (ClientSDKException ex)
            {
                MessageBox.Show(this, ErrorText(ex), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_PasswordTextBox.SelectAll();
                m_PasswordTextBox.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private static string ErrorText(ClientSDKException error)
        {
            if (error.HResult == ClientSDKErrors.AuthenticationFailedException)
            {
                return AuthenticationErrorsHelper.GetAuthenticationErrorText(LoginError.InvalidUserNamePassword);
            }
            if (error is GeneralErrorException)
            {
                return AuthenticationErrorsHelper.GetAuthenticationErrorText(LoginError.SiteCannotBeReached);
            }
            return AuthenticationErrorsHelper.GetAuthenticationErrorText(LoginError.GeneralError);
        }
    }
}
