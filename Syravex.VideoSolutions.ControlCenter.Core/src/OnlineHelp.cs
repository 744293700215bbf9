/*
 * Opens context help in a browser as a file URL built from a localized help folder, the main help
 * file name and a topic id. One eagerly created instance is shared, and its first display call
 * reads the help file name from UI configuration. Each call then looks up the default browser in
 * the registry and falls back to IEXPLORE.EXE if starting it throws. If that also fails, it shows
 * a warning box. A pending flag drops a second request while one is running, and after Dispose
 * every display call throws.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

using Microsoft.Win32;

using Syravex.VideoSolutions.ControlCenter.Shared;

using Syravex.VideoSolutions.ControlCenter.Workspaces;



namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Class that provides access to online help
    /// </summary>
    public sealed class OnlineHelp : IDisposable
    {
        private static readonly OnlineHelp m_instance = new OnlineHelp();

        private static readonly string cHelpCommand = "file:///{0}/{1}#cshid={2}";

        /// <summary>
        /// Set for the length of a display call, so a repeated request made during that time
        /// returns at once.
        /// </summary>
        private bool m_helpPending;
        private bool m_disposed;

        private string m_mainHelpFilePath;

        public static OnlineHelp Instance
        {
            get
            {
                return m_instance;
            }
        }

        #region Ctor / Dtor
        private OnlineHelp()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only marks the object disposed; there are no resources to free.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                m_disposed = true;
            }
        }
        #endregion

        #region Initialization 
        /// <summary>
        /// Reads the setting only once; an empty or missing value falls back to the default file
        /// name, which is then kept.
        /// </summary>
        private void Initialize()
        {
            if (m_mainHelpFilePath == null)
            {
                m_mainHelpFilePath = UIConfigurationManager.GetParameter("HelpSettings", "MainHelpFilePath") as string;
                if (String.IsNullOrEmpty(m_mainHelpFilePath))
                {
                    m_mainHelpFilePath = "ControlCenterHelp.htm";
                }
            }
        }

        private string GetFullPath()
        {
            string helpPath = null;
            // Walks from the current culture up through its parents and stops before the invariant
            // culture; for de-CH it tries the de-CH folder, then the de folder under the startup
            // path, and keeps the first that exists.
            for (CultureInfo ci = Thread.CurrentThread.CurrentCulture; ci != null && ci.LCID != CultureInfo.InvariantCulture.LCID; ci = ci.Parent)
            {
                string candidate = String.Format("{0}/{1}/Help", Application.StartupPath, ci);
                if (Directory.Exists(candidate))
                {
                    helpPath = candidate;
                    break;
                }
            }
            if (helpPath == null)
            {
                string candidate = String.Format("{0}/Help", Application.StartupPath);
                // Without any culture folder, the neutral Help folder is used, or the relative
                // ./Help if even that is absent.
                helpPath = Directory.Exists(candidate) ? candidate : "./Help";
            }
            return helpPath;
        }
        #endregion

        public void DisplayHelpWithNavigation(string topic)
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("Object was disposed.");
            }
            if (m_helpPending)
            {
                return;
            }
            m_helpPending = true;

            Initialize();

            int id;
            // A numeric topic is normalized, so 007 becomes 7; other text is passed on as given.
            if (Int32.TryParse(topic, out id))
            {
                topic = id.ToString();
            }

            try
            {
                string path = GetDefaultBrowserPath();
                string strPath = GetFullPath().Replace("\\", "/");
                strPath = strPath.Replace(" ", "%20");

                string cmdLine = String.Format(cHelpCommand, strPath, m_mainHelpFilePath, topic);
                // A null browser path from the registry lookup makes this throw, which leads to
                // the fallback below.
                Process.Start(path, cmdLine);
            }
            catch
            {
                //if something goes wrong use IE
                try
                {
                    string path = "IEXPLORE.EXE";
                    string strPath = GetFullPath().Replace("\\", "/");
                    strPath = strPath.Replace(" ", "%20");

                    string cmdLine = String.Format(cHelpCommand, strPath, m_mainHelpFilePath, topic);
                    Process.Start(path, cmdLine);
                }
                catch
                {
                    MessageBox.Show(
                        String.Format(AssemblyStrings.UserInterface.NoHelpFileFound, GetFullPath() + "(" + m_mainHelpFilePath + ")"),
                         Application.ProductName,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Warning);
                }
            }

            m_helpPending = false;
        }

        /// <summary>
        /// Takes the text between the first two double quotes of the http open command, so
        /// "C:\Browser\b.exe" -1 "%1" gives C:\Browser\b.exe. A missing key, a missing value or an
        /// unquoted command returns null.
        /// </summary>
        private static string GetDefaultBrowserPath()
        {
            string key = @"http\shell\open\command";

            try
            {
                using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(key, false))
                {
                    // get default value for key
                    return ((string)registryKey.GetValue(null, null)).Split('"')[1];
                }
            }
            catch { }

            return null;
        }
    }
}
