using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Shell
{
    /// <summary>
    /// The client's entry: logs in to the site named by the ServerAddress and ServerPort settings,
    /// then runs the shell application with that site.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Tells Xlib that more than one thread calls it; Mono's WinForms does (its finalizer thread
        /// frees the off-screen buffers of controls that were not disposed). Called before any window.
        /// </summary>
        [DllImport("libX11.so.6")]
        private static extern int XInitThreads();

        /// <summary>
        /// Shows the login dialog; once it logs in, runs the shell until its window closes, then
        /// logs out. Cancelling the login ends the program.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                XInitThreads();
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string endpoint = String.Format("net.tcp://{0}:{1}/",
                ConfigurationManager.AppSettings["ServerAddress"], ConfigurationManager.AppSettings["ServerPort"]);
            NextivaSite site;
            System.Security.SecureString password;
            using (LoginForm login = new LoginForm(endpoint))
            {
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                site = login.Site;
                password = login.Password;
            }
            try
            {
                new ShellApplication(site, password).Run();
            }
            finally
            {
                NextivaSystem.Logout();
            }
        }
    }
}
