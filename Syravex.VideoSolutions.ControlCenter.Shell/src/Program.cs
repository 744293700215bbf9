using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Shell
{
    /// <summary>
    /// The control center's entry: logs in to the site named by the ServerAddress, ServerPort and
    /// RemotingPort settings, then shows the main window until it is closed, and logs out.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Tells Xlib that more than one thread calls it; Mono's WinForms does (its finalizer thread
        /// frees the off-screen buffers of controls that were not disposed). Called before any window.
        /// </summary>
        [DllImport("libX11.so.6")]
        private static extern int XInitThreads();

        /// <summary>Shows the login dialog; once logged in, runs the main window. Cancelling the login ends the program.</summary>
        [STAThread]
        private static void Main()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                XInitThreads();
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string address = ConfigurationManager.AppSettings["ServerAddress"];
            string sdkEndpoint = string.Format("net.tcp://{0}:{1}/", address, ConfigurationManager.AppSettings["ServerPort"]);
            string directoryEndpoint = string.Format("tcp://{0}:{1}/", address, ConfigurationManager.AppSettings["RemotingPort"]);
            using (LoginForm login = new LoginForm(sdkEndpoint, directoryEndpoint))
            {
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            try
            {
                using (MainForm main = new MainForm())
                {
                    Application.Run(main);
                }
            }
            finally
            {
                NextivaSDKConnector.Disconnect();
            }
        }
    }
}
