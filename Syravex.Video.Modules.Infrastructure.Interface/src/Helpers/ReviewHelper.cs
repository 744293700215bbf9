/*
 * Provides one process-wide helper that sets up file logging, reports screen scaling, and offers
 * UI, hotkey and icon utilities to the rest of the shell. The first read of Instance runs the
 * constructor. The constructor reads the display DPI and starts the logger, unless the entry
 * assembly runs from an optical drive. The log file name comes from claiming the first free global
 * named mutex in a numbered series, so several running copies write to separate files.
 * DateTimeManager, HandleHotKey and the logging methods (when logs are enabled) read services or
 * event topics from WorkItem, so the host must set WorkItem before calling them.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Security.Principal;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Win32;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public class ReviewHelper
    {
        //Implement as a singleton
        private static ReviewHelper m_Instance;

        private ReviewMenuColors m_MenuColors;
        private WorkItem m_WorkItem;
        private System.Threading.SynchronizationContext m_UISyncContext;
        private System.Windows.Forms.Control m_UISyncContextControl;

        //Logging Setup
        private  Internal.SyravexTrace m_Tracer;
        /// <summary>
        /// Holds the last named mutex created while searching for a free log slot; while a handle
        /// to it stays open, that slot's name stays taken for other copies of the program.
        /// </summary>
        private System.Threading.Mutex m_LogerNameMutex;
        /// <summary>
        /// Serializes the slot search across copies of the program; it is waited on and released
        /// within GetLogFileName.
        /// </summary>
        private System.Threading.Mutex m_LogerMutex;

        private ProgressBox m_ProgressBox;

        /// <summary>
        /// Log folder chosen by GetLogFileName, ending in a backslash once set; it stays null when
        /// logging is disabled.
        /// </summary>
        private string m_LogDir;

        /// <summary>
        /// Both scale factors are relative to 96 DPI, which is 100% Windows scaling: a value of 1.5
        /// means 144 DPI.
        /// </summary>
        private float m_Dpix;
        private float m_AppliedDPI;

        private System.Security.Principal.IPrincipal m_ApplicationPrincipal;
        /// <summary>
        /// Set when the program runs from an optical drive; every logging method then returns its
        /// text without writing anything.
        /// </summary>
        private bool m_disableLogs = false;
        /// <summary>
        /// Filled on first use by the LoggerService property.
        /// </summary>
        private ILoggerService m_loggerService = null;
        /// <summary>
        /// Fills phIconLarge and phIconSmall with handles to icons taken from lpszFile, starting at
        /// nIconIndex; used by IconFromExtension.
        /// </summary>
        [DllImport("Shell32", CharSet = CharSet.Auto)]
        private static extern int ExtractIconEx([MarshalAs(UnmanagedType.LPTStr)] string lpszFile, int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);

        /// <summary>
        /// Returns the handle of the window with keyboard focus for the calling thread's message
        /// queue; FocusedHandle falls back when this call cannot be made.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern IntPtr GetFocus();

        /// <summary>
        /// Resolved from WorkItem's services on every read, so WorkItem must be set first.
        /// </summary>
        public IDateTimeManagerService DateTimeManager { get { return m_WorkItem.Services.Get<IDateTimeManagerService>(); } }

        private ReviewHelper()
        {
            m_MenuColors = new ReviewMenuColors();

            // CreateSubKey opens the key or creates it, so RK is usable here. A missing or
            // non-integer AppliedDPI value makes the cast throw, which selects the 1.0 fallback.
            // Example: AppliedDPI 120 gives 1.25.
            RegistryKey RK = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop\WindowMetrics\");
            try
            {
                float DPI = (int)RK.GetValue("AppliedDPI");
                m_AppliedDPI = DPI / 96f;
            }
            catch (Exception)
            {
                m_AppliedDPI = 1f;
            }

            // A throwaway control supplies a Graphics for the display, and both are disposed right
            // after DpiX is read. Example: 144 DPI gives 1.5.
            using (var C = new Control())
            using (var G = C.CreateGraphics())
            {
                m_Dpix = G.DpiX / 96f;
            }

            //Store identity info
            m_ApplicationPrincipal = System.Threading.Thread.CurrentPrincipal;
            //Configure logger
            InitLogger();
        }

        /// <summary>
        /// Uses the LogFolder setting when it is non-empty, otherwise a logs folder under the
        /// application's startup directory.
        /// </summary>
        private string GetLogFolderLocation()
        {
            string logFolder = Settings.GetString("LogFolder");
            if (string.IsNullOrEmpty(logFolder))
            {
                logFolder = Path.Combine(Application.StartupPath, @"logs");
            }
            return logFolder;
        }

        /// <summary>
        /// Builds a one-line header naming the executing assembly's first module file and its file
        /// version; any failure yields an empty header rather than stopping logger setup.
        /// </summary>
        private string GetLogFileHeader()
        {

            try
            {
                Module[] modules = System.Reflection.Assembly.GetExecutingAssembly().GetModules(false);
                System.Diagnostics.FileVersionInfo VersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(modules[0].FullyQualifiedName);
                return string.Format("Assembly: {0}\tAssembly Version: {1} ", modules[0].FullyQualifiedName, VersionInfo.FileVersion);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Defaults to 10485760 (10 × 1024 × 1024) when MaxLogFileSize is unset or empty. A
        /// non-numeric value makes Convert.ToInt32 throw, and nothing here catches it, so the
        /// exception leaves InitLogger and the constructor.
        /// </summary>
        private int GetMaxLogFileSize()
        {
            int logFileSize = 10 * 1024 * 1024;
            string value = Settings.GetString("MaxLogFileSize");
            if ((null != value) && (value.Length > 0))
            {
                logFileSize = System.Convert.ToInt32(value);
            }
            return logFileSize;
        }

        /// <summary>
        /// Same pattern as GetMaxLogFileSize, using the MaxNumLogFiles setting and a default of 32.
        /// </summary>
        private int GetMaxNumberOfLogFiles()
        {
            int numOfLogFiles = 32;
            string value = Settings.GetString("MaxNumLogFiles");
            if ((null != value) && (value.Length > 0))
            {
                numOfLogFiles = System.Convert.ToInt32(value);
            }
            return numOfLogFiles;
        }

        /// <summary>
        /// Returns the full path of this instance's log file and tries to make sure its folder
        /// exists. Most failures return null, but an UnauthorizedAccessException is rethrown after
        /// the user is told the folder could not be made.
        /// </summary>
        public string GetLogFileName()
        {
            string sRealLogName;
            try
            {

                // security for mutex part of name
                System.Security.AccessControl.MutexSecurity mutexsecurity = new System.Security.AccessControl.MutexSecurity();
                // Grants Everyone modify and synchronize rights on the slot mutexes, so copies
                // running under other accounts can open them and see the slot as taken.
                mutexsecurity.AddAccessRule(new System.Security.AccessControl.MutexAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                    System.Security.AccessControl.MutexRights.Modify | System.Security.AccessControl.MutexRights.Synchronize,
                    System.Security.AccessControl.AccessControlType.Allow));


                // need to confirm somehow this is a unique log file
                //
                m_LogerMutex = new System.Threading.Mutex(false, "ReviewLog");
                // Blocks until no other copy is inside the slot search; the finally block releases
                // it.
                m_LogerMutex.WaitOne();

                // now confirm unique log name from other instances of this app
                //
                string sLogerNameBase = @"ReviewLog1";

                // Worked trace for entry assembly App.exe, single-digit slots. With no other copy
                // running, Global\ReviewLog1 is created new, counter becomes 1 and the file is
                // App.log. If another copy holds ReviewLog1, the first pass fails, the second pass
                // creates ReviewLog2, counter becomes 2 and the file is App2.log.
                int counter = 0;
                bool bUnique = false;
                string sPrefix = System.IO.Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().Location);
                // Drops the last four characters, the ".exe" of the entry assembly's file name, so
                // "App.exe" becomes "App".
                string sCleanPrefix = sPrefix.Remove(sPrefix.Length - 4); // remove extension for demanded Mutex name scheme
                while (!bUnique)
                {
                    // bUnique is true only when this call created the mutex; an existing name
                    // means another copy already owns that slot, so the loop tries the next
                    // number.
                    m_LogerNameMutex = new System.Threading.Mutex(false, String.Format(@"Global\{0}", sLogerNameBase), out bUnique, mutexsecurity);
                    counter++;
                    // Replaces the final character with counter + 1, turning ReviewLog1 into
                    // ReviewLog2.
                    sLogerNameBase = sLogerNameBase.Substring(0, sLogerNameBase.Length - 1) + (counter + 1).ToString();
                }

                // Slot 1 keeps the plain name, so a single running copy writes to the same file
                // each time.
                if (counter > 1)
                {
                    sRealLogName = string.Format("{0}{1}.{2}", sCleanPrefix, counter, "log");
                }
                else
                {
                    sRealLogName = string.Format("{0}.{1}", sCleanPrefix, "log");
                }

                // which directory do we need to use
                //
                m_LogDir = GetLogFolderLocation();
                if ((null == m_LogDir) || (0 == m_LogDir.Length))
                {
                    m_LogDir = System.IO.Path.GetDirectoryName(sCleanPrefix);
                }
                // The trailing backslash is needed because the file name is appended by plain
                // concatenation below.
                if (!m_LogDir.EndsWith(@"\"))
                {
                    m_LogDir += @"\";
                }

                // make sure it exists and if not, reate it giving appropriate security access
                //
                if (!System.IO.Directory.Exists(m_LogDir))
                {
                   
                    try
                    {

                        // Everyone is resolved to its localized account name because the
                        // FileSystemAccessRule below takes an account name string.
                        SecurityIdentifier everyoneSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                        NTAccount account2 = (NTAccount)everyoneSID.Translate(typeof(NTAccount));
                        string everyoneuser = account2.ToString();
                        System.IO.Directory.CreateDirectory(m_LogDir);
                        System.Security.AccessControl.DirectorySecurity dirsecurity = new System.Security.AccessControl.DirectorySecurity(m_LogDir, System.Security.AccessControl.AccessControlSections.Access);
                        // ObjectInherit with InheritOnly makes the full-control rule apply to
                        // files created in the folder, not to the folder itself.
                        System.Security.AccessControl.FileSystemAccessRule filesecurity = new System.Security.AccessControl.FileSystemAccessRule(everyoneuser,
                            System.Security.AccessControl.FileSystemRights.FullControl,
                            System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                            System.Security.AccessControl.PropagationFlags.InheritOnly,
                            System.Security.AccessControl.AccessControlType.Allow);
                        dirsecurity.AddAccessRule(filesecurity);
                        System.IO.Directory.SetAccessControl(m_LogDir, dirsecurity);
                    }
                    catch (PlatformNotSupportedException)
                    {
                        // Where access rules are not supported (Mono), the folder is made without them.
                        System.IO.Directory.CreateDirectory(m_LogDir);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // The exception is rethrown, passes unchanged through the outer catch and
                        // leaves the constructor, so reading Instance fails.
                        MessageBox.Show(ReviewLocalizationManager.Instance.LocalizeString("Unable to run Review. Please run Review from a writable drive."), "Review", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        throw;
                    }
                    catch (Exception exCreate)
                    {
                        // Other creation errors are only shown; the path is still returned even
                        // though the folder may not exist.
                        MessageBox.Show(exCreate.Message.ToString(), "Review", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                if (!m_LogDir.EndsWith(@"\"))
                {
                    m_LogDir += @"\";
                }

                // fully qualify and return
                //
                return m_LogDir + sRealLogName;

            }
            catch (UnauthorizedAccessException)
            {
                throw;
            }
            catch(Exception)
            {
                // Any other failure yields null, which InitLogger passes on to the tracer as the
                // log file name.
                return null;
            }
            finally
            {
                // Runs on every exit path, including the rethrow, so a failed start does not leave
                // other copies blocked.
                m_LogerMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Compares the first three characters, e.g. "D:\", with each drive's root name. A UNC path
        /// matches no drive and gives false, and a path shorter than three characters makes
        /// Substring throw.
        /// </summary>
        private bool IsCDorDVDDrive(string location)
        {
            string driveLetter = location.Substring(0, 3);

            if (driveLetter != null && driveLetter.Length > 0)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo d in drives)
                {
                    if (driveLetter == d.Name)
                    {
                        if (d.DriveType == DriveType.CDRom)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The optical-drive check comes first because logging is skipped there entirely; otherwise
        /// the file name, header and size limits feed the tracer.
        /// </summary>
        private void InitLogger()
        {
            if (IsCDorDVDDrive(Assembly.GetEntryAssembly().Location))
            {
                m_disableLogs = true;
                return;
            }

            string logFile = GetLogFileName();
            string header = GetLogFileHeader();
            int logSize = GetMaxLogFileSize();
            int maxOfLogFiles = GetMaxNumberOfLogFiles();

            m_Tracer = new Internal.SyravexTrace(logFile, logSize, maxOfLogFiles, header);
            m_Tracer.AddLevelAsCategory = true;
        }

        //Singleton behaviors
        public static ReviewHelper Instance
        {
            get
            {
                // Created on first access. The constructor also captures the current thread's
                // principal and starts logging, so the first caller's thread decides
                // ApplicationPrincipal.
                if (m_Instance == null)
                {
                    m_Instance = new ReviewHelper();
                }
                return m_Instance;
            }
        }


        /// <summary>
        /// Merges two JSON object texts by dropping json1's closing brace and json2's opening
        /// brace. Example: {"a":1} and {"b":2} give {"a":1,"b":2}. With json1 "{}", only "{" is
        /// left, so no comma is added and the result is {"b":2}. If either input is null or empty,
        /// the other is returned unchanged.
        /// </summary>
        public string ConcatinateJSON(string json1, string json2)
        {
            if (string.IsNullOrEmpty(json1))
            {
                return json2;
            }

            if(string.IsNullOrEmpty(json2))
            {
                return json1;
            }
            return json1.Substring(0, json1.Length - 1) + (json1.Substring(0, json1.Length - 1).Trim() == "{" ? "" : ",") + json2.Substring(1, json2.Length - 1);
        }

        public float Dpix { get { return m_Dpix; } }
       
        public float AppliedDPI { get { return m_AppliedDPI; } }
        /// <summary>
        /// Picks a language code for which Xsl\prefix.code.Investigation.xsl exists under the
        /// startup folder. It tries loc itself, then the current thread culture's two-letter code,
        /// and otherwise returns "en-US" without checking for that file. Example: loc "de-DE" with
        /// no such file, a German culture and a prefix.de file present returns "de".
        /// </summary>
        public string GetLocalByLanguage(string loc, string prefix)
        {
            string stylePath = Application.StartupPath + "\\Xsl\\" + prefix + "." + loc + ".Investigation.xsl";
            if (File.Exists(stylePath))
                return loc;
            else
            {
                string lang2Let = System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
                stylePath = Application.StartupPath + "\\Xsl\\" + prefix + "." + lang2Let + ".Investigation.xsl";
                if (File.Exists(stylePath))
                    return lang2Let;
            }
            return "en-US";
        }
        #region UI Methods

        /// <summary>
        /// The resource name is resolved against WorkItemController's assembly and namespace, with
        /// "Images." placed before imageName.
        /// </summary>
        public Image GetImage(string imageName)
        {
            return new Bitmap(typeof(WorkItemController), "Images." + imageName);
        }

        public Icon GetIcon(string iconName)
        {
            return new Icon(typeof(WorkItemController), "Images." + iconName);
        }

        public delegate void ShowProgresBoxDelegate(string message, string caption);
        /// <summary>
        /// Off the UI thread, the method re-enters itself on UISyncContextControl's thread through
        /// Invoke. Invoke waits, so the caller stays blocked until the dialog closes. With no
        /// UISyncContextControl set, the dialog is shown on the calling thread.
        /// </summary>
        public void ShowProgressBox(string message, string caption)
        {
            if ((UISyncContextControl != null) && (UISyncContextControl.InvokeRequired))
            {
                ShowProgresBoxDelegate del = new ShowProgresBoxDelegate(ShowProgressBox);
                UISyncContextControl.Invoke(del, new object[] { message, caption });
                return;
            }
            // ShowDialog blocks until CloseProgressBox runs or the user closes the box; only the
            // most recent box is kept for closing.
            m_ProgressBox = new ProgressBox(message, caption);
            m_ProgressBox.ShowDialog();
        }

        public delegate void CloseProgresBoxDelegate();
        /// <summary>
        /// Marshals to the UI thread the same way; the open box's modal loop processes the Invoke,
        /// which lets a worker thread close it. Does nothing if no box was ever shown.
        /// </summary>
        public void CloseProgressBox()
        {
            if ((UISyncContextControl != null) && (UISyncContextControl.InvokeRequired))
            {
                CloseProgresBoxDelegate del = new CloseProgresBoxDelegate(CloseProgressBox);
                UISyncContextControl.Invoke(del, new object[] { });
                return;
            }

            if (m_ProgressBox != null)
            {
                m_ProgressBox.Close();
            }
        }
        #endregion	

        /// <summary>
        /// Returns its input unchanged so the call can be used inline, e.g. as an exception
        /// message. Writes to the local trace and to the logger service's client log, which needs
        /// WorkItem set.
        /// </summary>
        public string WriteToClientLog(TraceLevel tracelevel, string str)
        {
            if (m_disableLogs)
            {
                return str;
            }

            Internal.SyravexTrace.TRACE(tracelevel, str);
            LoggerService.LogClientMessage(str, tracelevel);

            return str;
        }

        public string WriteToClientLog(TraceLevel tracelevel, string str, params object[] vals)
        {
            if (m_disableLogs)
            {
                return str;
            }

            // The format values go only to the local trace; the logger service receives the
            // unformatted template.
            Internal.SyravexTrace.TRACE(tracelevel, str, vals);
            LoggerService.LogClientMessage(str, tracelevel);

            return str;
        }

        /// <summary>
        /// Like WriteToClientLog, but sends to the logger service's general message log instead of
        /// the client log.
        /// </summary>
        public string WriteToLog(TraceLevel tracelevel, string str)
        {
            if (m_disableLogs)
            {
                return str;
            }

            Internal.SyravexTrace.TRACE(tracelevel, str);
            LoggerService.LogMessage(str, tracelevel);

            return str;
        }

        public string WriteToLog(TraceLevel tracelevel, string str, params object[] vals)
        {
            if (m_disableLogs)
            {
                return str;
            }

            Internal.SyravexTrace.TRACE(tracelevel, str, vals);
            LoggerService.LogMessage(str, tracelevel);
            return str;
        }

        public ReviewSettings Settings { get { return ReviewSettings.Instance; } }

        public ReviewMenuColors MenuColors { get { return m_MenuColors; } }

        public string StartUpApplicationType { get; set; }
        /// <summary>
        /// Major version 6 or higher covers Vista and every later Windows release.
        /// </summary>
        private bool ISOSVista()
        {
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            return osInfo.Version.Major >= 6;
        }

        /// <summary>
        /// Follows a registry chain. The extension key's default value names a program class, whose
        /// CurVer subkey may name a newer class, whose DefaultIcon value holds "file,index".
        /// Example: "x.exe,2" extracts icon 2 from x.exe, and a value without a comma extracts icon
        /// 0. A missing key or value, or an empty extension, throws inside the try and ends in a
        /// logged error and null.
        /// </summary>
        public System.Drawing.Icon IconFromExtension(string extension, bool largeIcon)
        {
            try
            {
                SystemIconSize size = largeIcon ? SystemIconSize.Large : SystemIconSize.Small;


                // Extension keys under the classes root start with a dot, so "txt" becomes ".txt".
                if (extension[0] != '.')
                {
                    extension = '.' + extension;
                }

                RegistryKey regclass = Registry.ClassesRoot;
                RegistryKey regext = regclass.OpenSubKey(extension);
                regext.GetValueNames();

                // get the program it belongs to and then try to pull out the icon associated with it
                RegistryKey regApp = regclass.OpenSubKey(regext.GetValue("").ToString());
                RegistryKey regAppCurVer = null; // we may need a later version of it
                try
                {
                    // A missing CurVer subkey throws here and is ignored, which keeps the class
                    // named by the extension key.
                    regAppCurVer = regclass.OpenSubKey(regApp.OpenSubKey("CurVer").GetValue("").ToString());
                }
                catch (Exception) { }
                if (regAppCurVer != null)
                {
                    regApp = regAppCurVer;
                }

                string icon = regApp.OpenSubKey("DefaultIcon").GetValue("").ToString();

                string[] split = icon.Split(',');
                IntPtr[] large = null;
                IntPtr[] small = null;
                int counter = 0;
                if (split.Length > 1)
                {
                    counter = 1;
                }
                else
                {
                    counter = 0;
                }

                //esnure the value in that index of the split array exsist 
                if (split[counter] == null)
                    split[counter] = "0";
                large = new IntPtr[1];
                small = new IntPtr[1];
                if (counter > 0)
                {
                    //extract the counter'th (second) -place element of the last split.
                    ExtractIconEx(split[0], Convert.ToInt16(split[counter]), large, small, 1);
                }
                else
                {
                    //extract the first element of the last split.
                    ExtractIconEx(split[0], Convert.ToInt16(0), large, small, 1);
                }

                // One icon is extracted into each array, and the requested size picks which handle
                // becomes the Icon.
                return size == SystemIconSize.Large ? Icon.FromHandle(large[0]) : Icon.FromHandle(small[0]);
            }
            catch (Exception)
            {
                Instance.WriteToLog(TraceLevel.Error, "Unable to find icon for this extenstion");
                return null;
            }
        }

        /// <summary>
        /// %ALLUSERSPROFILE% points to a different kind of folder on Vista and later than on
        /// earlier Windows, so the relative part of the path differs.
        /// </summary>
        public string ReviewFilesFolder
        {
            get
            {
                if (ISOSVista())
                {
                    return System.Environment.ExpandEnvironmentVariables(@"%ALLUSERSPROFILE%\Review\");
                }
                else
                {
                    return System.Environment.ExpandEnvironmentVariables(@"%ALLUSERSPROFILE%\Application Data\Review\");
                }
            }
        }

        public string NGFontName
        {
            get
            {
                if (ISOSVista())
                {
                    return "Segoe UI";
                }
                return "Microsoft Sans Serif";
            }
        }

        public string ReviewLogFolder
        {
            get { return m_LogDir; }
        }

        public string ReviewStartupPath
        {
            get { return Application.StartupPath; }
        }

        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }

        public System.Threading.SynchronizationContext UISyncContext
        {
            get { return this.m_UISyncContext; }
            set { this.m_UISyncContext = value; }
        }

        /// <summary>
        /// Control whose thread owns the UI; ShowProgressBox and CloseProgressBox marshal through
        /// it when it is set.
        /// </summary>
        public System.Windows.Forms.Control UISyncContextControl
        {
            get { return this.m_UISyncContextControl; }
            set { this.m_UISyncContextControl = value; }
        }

        /// <summary>
        /// Principal of the thread that first created the instance.
        /// </summary>
        public System.Security.Principal.IPrincipal ApplicationPrincipal { get { return m_ApplicationPrincipal; } }

        /// <summary>
        /// The window that has the keyboard focus. Where user32 is missing (Mono off Windows) it is
        /// found through the active form's active controls.
        /// </summary>
        private static IntPtr FocusedHandle()
        {
            try
            {
                return GetFocus();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                Control focused = Form.ActiveForm;
                // Walks nested containers down to the innermost active control, which stands in
                // for the focused window.
                while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                {
                    focused = ((ContainerControl)focused).ActiveControl;
                }
                return focused == null ? IntPtr.Zero : focused.Handle;
            }
        }

        /// <summary>
        /// Returns true only when the keys match a registered shortcut, after firing
        /// HotKeyRequestedEvent. Space in a text box, and arrow keys in text, combo, tree, image
        /// list or date picker controls, return false with no event so those controls handle them.
        /// Every other key fires KeyRequestedEvent and still returns false; errors from firing it
        /// are logged, not thrown.
        /// </summary>
        public bool HandleHotKey(KeyEventArgs e)
        {
            Shortcut s = Shortcut.None;
            // Read before any check because the Space and arrow tests both inspect the focused
            // window.
            IntPtr hWnd = FocusedHandle();
            if (ShortCutHelper.Contains(e.KeyData, out s))
            {
                EventArgs<Shortcut> eva = new EventArgs<Shortcut>(s);
                Instance.WriteToLog(TraceLevel.Verbose, "Shortcut was pressed " + s.ToString());
                WorkItem.EventTopics["HotKeyRequestedEvent"].Fire(this, eva, WorkItem, PublicationScope.Global);
                return true;
            }
            if (e.KeyData == Keys.Space)
            {
                if (ShortCutHelper.TextBoxSelected(hWnd))
                {
                    return false;
                }
            }
            if (e.KeyData == Keys.Right || e.KeyData == Keys.Left || e.KeyData == Keys.Up || e.KeyData == Keys.Down)
            {
                if (ShortCutHelper.TextBoxSelected(hWnd) || ShortCutHelper.ComboBoxSelected(hWnd)
                    || ShortCutHelper.TreeViewSelected(hWnd) || ShortCutHelper.ImageListBoxSelected(hWnd)
                    || ShortCutHelper.DateTimePickerBoxSelected(hWnd))
                {
                    return false;
                }
            }
            try
            {
                EventArgs<Keys> eva = new EventArgs<Keys>(e.KeyData);
                Instance.WriteToLog(TraceLevel.Verbose, "key combination was pressed " + e.KeyData.ToString());
                WorkItem.EventTopics["KeyRequestedEvent"].Fire(this, eva, WorkItem, PublicationScope.Global);
                return false;
            }
            catch (Exception ex)
            {
                Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return false;

        }

        /// <summary>
        /// Resolved once from WorkItem's services and then cached; WorkItem must be set before the
        /// first logging call when logs are enabled.
        /// </summary>
        private ILoggerService LoggerService 
        {
            get
            {
                if (m_loggerService == null)
                {
                    m_loggerService= m_WorkItem.Services.Get<ILoggerService>();
                }
                return m_loggerService; 
            }
        }

        public bool ShellLoaded { get; set; }
    }
}
