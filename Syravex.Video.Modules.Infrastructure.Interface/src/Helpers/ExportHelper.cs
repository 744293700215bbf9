/*
 * Prepares video exports as AVI files and their destinations: it builds and cleans clip file
 * names, finds a task's exported AVI files (one file or a folder of files, at the destination or
 * in its ExportedMedia subfolder), converts them to standard AVI, adds panomorph headers, and
 * copies codec and autorun files beside them. Temporary export folders share a "Review_Export"
 * prefix and are deleted in the background only when the mutex check finds no other instance.
 * Further helpers query drive types, test write access on network drives, set Winlogon registry
 * values, impersonate the user, map login errors to text and read localized strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Runtime.InteropServices;

using Microsoft.Win32;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.VideoSolutions.Business.Client;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{

    /// <summary>
    /// Stateless apart from three static fields, so every method can be called directly and all
    /// callers share Folder and the most recent convertor.
    /// </summary>
    public static class ExportHelper
    {
        /// <summary>
        /// Serializes GetTempFolderForExport so that two callers in this process cannot both see a
        /// folder name as free before either creates it.
        /// </summary>
        static private object m_Locker = new object();
        /// <summary>
        /// Destination read by CopyAutoRunFiles and CopyCodecFiles when the task is not a CD or DVD
        /// export; it is null until a caller assigns it.
        /// </summary>
        public static string Folder = null;

        /// <summary>
        /// Holds the convertor made by the latest Convert call; each call replaces it.
        /// </summary>
        private static AVIConvertor convertor;

        /// <summary> GetMediaFileName
        /// Get media name with default resolution
        /// </summary>
        /// <param name="camera">IReviewCamera</param>
        /// <param name="st">Start Time</param>
        /// <param name="et">End Time</param>
        /// <param name="preStr">Prex String</param>
        /// <returns>Media Name</returns>
        public static string GetMediaFileName(IReviewCamera camera, DateTime st, DateTime et, string preStr = null)
        {
            // The name is "<description>_<start>_<end>.avi", where each time is
            // month.day.year.hour.minute.second without zero padding. For example, preStr "POS",
            // camera "Lobby/Door" and a start of 9:05:03 on month M, day D, year Y give "POS
            // Lobby-Door_M.D.Y.9.5.3_...avi".
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Export - GetMediaFileName");

            string description = string.Empty;

            // With no camera name and no prefix the description stays empty, so the name starts
            // with "_".
            if (camera != null && !string.IsNullOrEmpty(camera.Name))
            {
                description = camera.Name;
            }
            if (preStr != null)
            {
                description = preStr + " " + description;
            }

            // Only the description passes through the regex, which turns / . \ < > " : | ' and ?
            // into "-". The date parts are numbers, so they never hold these characters.
            description = string.Format("{0}_{1}.{2}.{3}.{4}.{5}.{6}_{7}.{8}.{9}.{10}.{11}.{12}.avi",
               Regex.Replace(description, "[/.\\\\<>\":|'?]", "-"), st.Month, st.Day, st.Year, st.Hour, st.Minute, st.Second,
               et.Month, et.Day, et.Year, et.Hour, et.Minute, et.Second).Trim();

            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Export - GetMediaFileName, description: " + description);
            return description;


        }


        /// <summary> VerifyValidName
        /// Replace invalid file name character with ' '
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string VerifyValidName(string value)
        {
            // Steps run in this order: replace invalid characters with spaces, cut to 120
            // characters, strip trailing dots, then add the extension. For example "a:b.." becomes
            // "a b.avi". Because the extension is added after the cut, the result can be up to 124
            // characters long.
            char[] chArray = Path.GetInvalidFileNameChars();
            foreach (char ch in chArray)
            {
                value = value.Replace(ch, ' ');
            }
            if (value.Length > 120)
                value = value.Substring(0, 120);
            while (value.EndsWith("."))
            {
                value = value.Substring(0, value.Length - 1);
            }
            // Only ".avi" and ".AVI" count as an extension, so "x.Avi" becomes "x.Avi.avi".
            if (!value.EndsWith(".avi") && !value.EndsWith(".AVI"))
                value += ".avi";
            return value;
        }

        /// <summary>
        /// Converts one AVI file. The title is the camera name, followed by " - site" when
        /// showSiteName is set. The date format comes from the date-time service when that service
        /// is registered.
        /// </summary>
        private static void Convert(string fileName, bool showSiteName, string cameraName, string siteName)
        {
            try
            {
                siteName = showSiteName ? (" - " + siteName) : "";
                convertor = new AVIConvertor();
                IDateTimeManagerService dateTimeManagerSrv = ReviewHelper.Instance.WorkItem.Services.Get<IDateTimeManagerService>();
                if (dateTimeManagerSrv != null)
                {
                    convertor.DateTimeFormat = dateTimeManagerSrv.GetCurrentDateAndTimeFormat();
                }
                convertor.Title = cameraName + siteName;
                // Each of the four catches logs the error and fires the global
                // "ConvertExceptionOccured" topic with the same localized message followed by the
                // file path. No exception leaves this block, so the authentication step below
                // always runs.
                convertor.ConvertFile(fileName);

            }
            catch (CannotExportSM4Compression ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                string error = string.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString("Export used Syravex AVI instead of Generic AVI because the video clip was in an unsupported format. The Nextiva codec is required to play file:"), fileName);
                ReviewHelper.Instance.WorkItem.EventTopics["ConvertExceptionOccured"].Fire(error, EventArgs.Empty, ReviewHelper.Instance.WorkItem, PublicationScope.Global);
            }
            catch (CannotExportSJPG_4CIFCompression ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                string error = string.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString("Export used Syravex AVI instead of Generic AVI because the video clip was in an unsupported format. The Nextiva codec is required to play file:"), fileName);
                ReviewHelper.Instance.WorkItem.EventTopics["ConvertExceptionOccured"].Fire(error, EventArgs.Empty, ReviewHelper.Instance.WorkItem, PublicationScope.Global);
            }
            catch (CannotExportMPEG4_4CIFCompression ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                string error = string.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString("Export used Syravex AVI instead of Generic AVI because the video clip was in an unsupported format. The Nextiva codec is required to play file:"), fileName);
                ReviewHelper.Instance.WorkItem.EventTopics["ConvertExceptionOccured"].Fire(error, EventArgs.Empty, ReviewHelper.Instance.WorkItem, PublicationScope.Global);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                string error = string.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString("Export used Syravex AVI instead of Generic AVI because the video clip was in an unsupported format. The Nextiva codec is required to play file:"), fileName);
                ReviewHelper.Instance.WorkItem.EventTopics["ConvertExceptionOccured"].Fire(error, EventArgs.Empty, ReviewHelper.Instance.WorkItem, PublicationScope.Global);
            }
            // Authenticate POS Video AVI file
            IPOSManagerService posManagerService = ReviewHelper.Instance.WorkItem.Services.Get<IPOSManagerService>();
            if (posManagerService != null)
            {
                // The sidecar path swaps the last four characters for ".ass", e.g. "C:\T\cam.avi"
                // becomes "C:\T\cam.ass". This assumes fileName ends in a four-character
                // extension.
                string assFile = fileName.Remove(fileName.Length - 4, 4) + ".ass";
                if (File.Exists(assFile))
                {
                    posManagerService.AuthenticateHTML(assFile, false);
                }
            }
        }

        /// <summary>
        /// Runs only when the StandardAvi option is set. It uses the same destination choice as
        /// GetAviFilesFromTask, TempDestination when set and Destination otherwise, but does not
        /// search the ExportedMedia subfolder. Every error is logged and none is rethrown.
        /// </summary>
        public static void CreateStandardAvi(IReviewVideoExportTask task)
        {
            try
            {
                string siteName = string.Empty;
                ISitesManagerService sitesManagerService = ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
                if (sitesManagerService != null)
                {
                    IReviewSiteInformation siteInfo = sitesManagerService.GetSiteInformationByResourceID(task.SiteID);
                    siteName = siteInfo.Name;
                }
                if ((task.Options & ReviewExportOptions.StandardAvi) == ReviewExportOptions.StandardAvi)
                {
                    bool showSiteName = ((task.Options & ReviewExportOptions.IncludeSiteName) == ReviewExportOptions.IncludeSiteName);
                    string destination = task.TempDestination == null ? task.Destination : task.TempDestination;
                    if (!destination.EndsWith("\\"))
                        destination = destination + "\\";

                    if (Directory.Exists(destination))
                    {
                        string filePath = string.Empty;

                        // These cases are exclusive and tried in order: the exact file, the file
                        // with ".avi" added, a folder named FileName, then a folder named FileName
                        // without ".avi". In the folder cases each file whose name ends in
                        // lower-case ".avi" is converted.
                        if (File.Exists(destination + task.FileName)) //single file to convert
                            filePath = destination + task.FileName;
                        else if (File.Exists(destination + task.FileName + ".avi")) //single file to convert
                            filePath = destination + task.FileName + ".avi";
                        else if (Directory.Exists(destination + task.FileName)) //multi files to convert
                        {
                            foreach (string file in Directory.GetFiles(destination + task.FileName))
                            {
                                if (file.EndsWith(".avi"))
                                {
                                    Convert(file, showSiteName, task.Camera.Name, siteName);
                                }
                            }
                        }
                        else if (task.FileName.EndsWith(".avi") && Directory.Exists(destination + task.FileName.Remove(task.FileName.Length - 4))) //multi files to convert
                        {
                            foreach (string file in Directory.GetFiles(destination + task.FileName.Remove(task.FileName.Length - 4)))
                            {
                                if (file.EndsWith(".avi"))
                                {
                                    Convert(file, showSiteName, task.Camera.Name, siteName);
                                }
                            }
                        }
                        // filePath is set only by the two single-file cases, so a folder match
                        // never leads to this second conversion.
                        if (filePath != string.Empty)
                        {
                            Convert(filePath, showSiteName, task.Camera.Name, siteName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        /// <summary>
        /// Copies autorun.inf and autorun.ico from the CodecInstallation folder under the startup
        /// path when the AutoRun option is set.
        /// </summary>
        public static void CopyAutoRunFiles(IReviewVideoExportTask task)
        {
            try
            {
                if ((task.Options & ReviewExportOptions.AutoRun) == ReviewExportOptions.AutoRun)
                {
                    string autoRuninfPath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\autorun.inf");
                    string autoRunicoPath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\autorun.ico");
                    string destination = task.IsCDorDVD ? task.TempDestination : Folder;
                    // The existence checks join destination and file name by plain concatenation,
                    // so destination is expected to end with a separator. The copy runs only when
                    // neither file exists at the destination and both source files exist.
                    if (!File.Exists(destination + "autorun.inf") &&
                            !File.Exists(destination + "autorun.ico") &&
                                    File.Exists(autoRuninfPath) &&
                                            File.Exists(autoRunicoPath) &&
                                                    Directory.Exists(destination))
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Copying autorun files. Destination is: " + destination + " ; Full destination is:  " + Path.Combine(destination,"autorun.inf"));
                        File.Copy(autoRuninfPath, Path.Combine(destination, "autorun.inf"));
                        File.Copy(autoRunicoPath, Path.Combine(destination, "autorun.ico"));
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        /// <summary>
        /// Takes the first three characters as the root (e.g. "C:\") and asks kernel32 for its
        /// type. The numeric code is cast straight to DriveTypes.
        /// </summary>
        public static DriveTypes GetDriveTypes(string path)
        {
            string szDrive = path.Substring(0, 3);

            if (string.IsNullOrEmpty(szDrive))
                return DriveTypes.Drive_Unknown;

            try
            {
                // DllNotFoundException derives from TypeLoadException, so a missing kernel32 falls
                // into the catch below.
                return (DriveTypes)(int)GetDriveType(szDrive);
            }
            catch (TypeLoadException)
            {
                // Under Mono there is no kernel32: the system's drive types carry the same codes,
                // and a drive the system does not have has no root directory, as GetDriveType says.
                try
                {
                    return (DriveTypes)(int)new DriveInfo(Path.GetPathRoot(path)).DriveType;
                }
                catch (ArgumentException)
                {
                    return DriveTypes.Drive_No_Root_Dir;
                }
            }
        }
        /// <summary>
        /// Mirrors CopyAutoRunFiles for the codec installer .exe and .lnk when the ExportCodec
        /// option is set, joining paths with Path.Combine. Files already present are never
        /// overwritten, and failures are only logged.
        /// </summary>
        public static void CopyCodecFiles(IReviewVideoExportTask task)
        {
            try
            {
                if ((task.Options & ReviewExportOptions.ExportCodec) == ReviewExportOptions.ExportCodec)
                {
                    string exeFilePath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\Files\\SyravexVideoSolutionsCodecs.exe");
                    string lnkFilePath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\Files\\SyravexVideoSolutionsCodecs.lnk");
                    string destination = task.IsCDorDVD ? task.TempDestination : Folder;
                    if (!File.Exists(Path.Combine(destination, "SyravexVideoSolutionsCodecs.exe")) &&
                             !File.Exists(Path.Combine(destination, "SyravexVideoSolutionsCodecs.lnk")) &&
                                     File.Exists(exeFilePath) &&
                                              File.Exists(lnkFilePath) &&
                                                     Directory.Exists(destination))
                    {
                        File.Copy(exeFilePath, Path.Combine(destination, "SyravexVideoSolutionsCodecs.exe"));
                        File.Copy(lnkFilePath, Path.Combine(destination, "SyravexVideoSolutionsCodecs.lnk"));
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Creates and returns a new empty folder, with a trailing backslash, under the system temp
        /// path.
        /// </summary>
        public static string GetTempFolderForExport()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(m_Locker, ref lockTaken);
                string szTempPath = null;
                szTempPath = Path.GetTempPath();
                if (!szTempPath.EndsWith("\\"))
                {
                    szTempPath = szTempPath + "\\";
                }
                // The name comes from the current tick count. While a folder with that name
                // exists, "1" is appended, so "Review_Export_T" becomes "Review_Export_T1", then
                // "Review_Export_T11". The prefix must stay in line with the "Review_Export*"
                // pattern DeleteFoldersAsync uses.
                string guid = string.Format("Review_Export_{0}", DateTime.Now.Ticks);
                string fullTempFolderForExport = string.Format("{0}{1}", szTempPath, guid);
                while (Directory.Exists(fullTempFolderForExport))
                {
                    fullTempFolderForExport = fullTempFolderForExport + "1";
                }
                fullTempFolderForExport = fullTempFolderForExport + "\\";
                Directory.CreateDirectory(fullTempFolderForExport);
                return fullTempFolderForExport;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Locker);
                }
            }
        }

        /// <summary>
        /// Tries to take the named mutexes "ReviewApplication1" up to "ReviewApplicationN", where N
        /// is the MaxNumberOfReviewInstances setting. Each wait lasts 1 ms. It returns false as
        /// soon as one mutex cannot be taken, and true when all can be taken or N is zero or less.
        /// Any exception, including an abandoned mutex or a failed settings read, is logged and
        /// gives false. Mutexes it takes are not released here.
        /// </summary>
        public static bool isOneInstace()
        {
            try
            {
                int maxNumOfInstances = ReviewHelper.Instance.Settings.GetInt("MaxNumberOfReviewInstances");
                string baseMutexName = "ReviewApplication";
                for (int i = 1; i <= maxNumOfInstances; i++)
                {
                    System.Threading.Mutex mMutex = new System.Threading.Mutex(false, baseMutexName + i.ToString());
                    if (!mMutex.WaitOne(TimeSpan.FromMilliseconds(1), false))
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Failed to check Review instances: " + ex.ToString());
                return false;
            }
        }

        public static void DeleteTempFolders()
        {
            // Every "Review_Export*" folder in the shared temp path is deleted, so this runs only
            // when no other instance could be using one.
            if (!isOneInstace())
                return;
            GenericEventHandler genericEventHandler = new GenericEventHandler(DeleteFoldersAsync);
            // BeginInvoke runs DeleteFoldersAsync on a thread-pool thread. The caller does not
            // wait, and no completion is observed.
            genericEventHandler.BeginInvoke(null, null);
        }
        public static void DeleteFoldersAsync() // must be public
        {
            try
            {
                string szTempPath = Path.GetTempPath();
                DirectoryInfo di = new DirectoryInfo(szTempPath);

                // Each folder is deleted recursively inside its own try, so a locked folder is
                // logged and skipped while the rest are still removed.
                foreach (System.IO.DirectoryInfo subDir in di.GetDirectories("Review_Export*"))
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(subDir.FullName) && Directory.Exists(subDir.FullName)) // sub folders if it crashed.
                            Directory.Delete(subDir.FullName, true);
                    }
                    catch (Exception ex)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        
            

        }
        /// <summary>
        /// Check if user has access to the exported media to burn as AVI
        /// </summary>
        /// <param name="destination"></param>
        /// <returns></returns>
        public static bool HasAccessToDirectory(string destination)
        {
            // Only network drives are probed. Any other destination returns true without a check.
            // The first two characters (e.g. "Z:") are matched against the start of each drive's
            // name.
            bool isNetworkDrive = false;
            string strDriveToAccess = destination.Substring(0, 2);
            System.IO.DriveInfo[] driveInfo = System.IO.DriveInfo.GetDrives(); // get all logical drivers in the machine.
            foreach (System.IO.DriveInfo drv in driveInfo) // check if destination is on network drive.
            {
                // Under Mono a drive's name can be one character ("/"), so its start is compared.
                if (drv.Name.StartsWith(strDriveToAccess, StringComparison.Ordinal) && drv.DriveType == System.IO.DriveType.Network)
                {
                    isNetworkDrive = true;
                    break;
                }
            }

            if (isNetworkDrive)
            {
                string autoRunfilePath = ReviewHelper.Instance.ReviewStartupPath + @"\CodecInstallation\autorun.ico"; // this file is small, so its ok that the user has no access to the destination.
                try
                {
                    if (File.Exists(autoRunfilePath) && Directory.Exists(destination))
                    {
                        // Writes access by copying a small file to a random name and deleting it
                        // again. The path is built by concatenation, so destination needs a
                        // trailing separator, e.g. "Z:\Exports\" plus the random name. If the icon
                        // or the folder is missing, no probe runs and true is returned.
                        string probePath = destination + Path.GetRandomFileName();
                        File.Copy(autoRunfilePath, probePath);
                        File.Delete(probePath);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// True only on Windows NT version 5.1.
        /// </summary>
        public static bool IsXPOS()
        {
            OperatingSystem OSInfo = Environment.OSVersion;
            if (OSInfo.Platform == PlatformID.Win32NT)
            {
                if ((OSInfo.Version.Major == 5) && (OSInfo.Version.Minor == 1))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Opens the Winlogon key under HKLM for writing twice and stores the strings "1" in
        /// allocatecdroms and "2" in allocatedasd. This needs write access to HKLM. Any failure,
        /// including a null key when the key cannot be opened, is logged and returns false.
        /// </summary>
        public static bool UpdateRegistryKeysForNonAdminBurn()
        {
            try
            {
                RegistryKey CDRoms = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", true);
                CDRoms.SetValue("allocatecdroms", "1");
                RegistryKey DisableRemovable = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", true);
                DisableRemovable.SetValue("allocatedasd", "2");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return false;
            }

            return true;
        }
        public static bool RegistryAlreadyUpdatedForNonAdminBurn()
        {
            // Nothing here is caught. A missing key makes GetValue throw a
            // NullReferenceException that reaches the caller. A missing value reads as empty.
            RegistryKey CDRoms = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", false);
            // Convert.ToString turns a missing value into an empty string, which fails the
            // comparison below.
            string cdromsValue = System.Convert.ToString(CDRoms.GetValue("allocatecdroms"));
            RegistryKey DisableRemovable = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", false);
            string disableRemovableValue = System.Convert.ToString(DisableRemovable.GetValue("allocatedasd"));

            // Returns true only when both values read exactly as the strings written by
            // UpdateRegistryKeysForNonAdminBurn.
            if (cdromsValue != "1" || disableRemovableValue != "2")
            {
                return false;
            }

            return true;
        }
        public static void LogoffUser()
        {
            // A uFlags value of 0 is EWX_LOGOFF, which logs off the interactive user. The Boolean
            // result is not checked.
            ExitWindowsEx(0, 2);
        }
        /// <summary>
        /// Collects local paths in the order exe, lnk, inf, ico, skipping any file that does not
        /// exist. Autorun files are added only when codecs are also selected. Errors are logged,
        /// and whatever was gathered so far is returned.
        /// </summary>
        public static List<string> GetCodecLocalFilePath(bool exportCodecsSelected, bool exportAutoRunSelected)
        {
            List<string> codecLocalFiles = new List<string>();

            //Codecs
            try
            {
                if (exportCodecsSelected)
                {
                    string exeFilePath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\Files\\SyravexVideoSolutionsCodecs.exe");
                    if (File.Exists(exeFilePath))
                    {
                        codecLocalFiles.Add(exeFilePath);
                    }

                    string lnkFilePath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\Files\\SyravexVideoSolutionsCodecs.lnk");
                    if (File.Exists(lnkFilePath))
                    {
                        codecLocalFiles.Add(lnkFilePath);
                    }

                    //autoRun with codecs.
                    if (exportAutoRunSelected)
                    {
                        string autoRuninfPath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\autorun.inf");
                        string autoRunicoPath = Path.Combine(ReviewHelper.Instance.ReviewStartupPath, "CodecInstallation\\autorun.ico");
                        if (File.Exists(autoRuninfPath))
                        {
                            codecLocalFiles.Add(autoRuninfPath);
                        }

                        if (File.Exists(autoRunicoPath))
                        {
                            codecLocalFiles.Add(autoRunicoPath);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

            return codecLocalFiles;
        }
        public static void AddPanamorphInfoToFile(IReviewVideoExportTask task)
        {
            // Does nothing for non-panomorph cameras. The digital PTZ position is translated once
            // before the loop. A failure there, or in GetAviFilesFromTask, is not caught here.
            if (task.Camera.IsPanomorph)
            {
                AVIAddPanamorphHeader aviAddPanamorphHeader = new AVIAddPanamorphHeader();
                List<string> files = GetAviFilesFromTask(task);
                IEntityTranslatorService entityTranslator = ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();
                Syravex.VideoSolutions.Business.Common.IDigitalPtzPosition ptzPosition = null;
                if (task.DigitalPtzPosition != null)
                {
                    ptzPosition = entityTranslator.Translate<Syravex.VideoSolutions.Business.Common.IDigitalPtzPosition>(task.DigitalPtzPosition);
                }
                foreach (string file in files)
                {
                    try
                    {
                        // With a position, the header also carries its view name, its positions
                        // and the preset name. Without one, only the translated camera is written.
                        // A failure on one file is logged and the loop goes on with the next.
                        if (ptzPosition != null)
                        {
                            aviAddPanamorphHeader.AddHeader(file, entityTranslator.Translate<Syravex.VideoSolutions.Business.Common.ICamera>(task.Camera), ptzPosition.ViewName, ptzPosition.Positions, task.DigitalPresetName);
                        }
                        else
                        {
                            aviAddPanamorphHeader.AddHeader(file, entityTranslator.Translate<Syravex.VideoSolutions.Business.Common.ICamera>(task.Camera));
                        }
                    }
                    catch (Exception e)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, String.Format("Coudln't convert file {0} due to {1}", file, e));
                    }
                }
            }
        }
        /// <summary>
        /// Returns the path as given if that file exists, otherwise the path with ".avi" added if
        /// that exists, otherwise an empty string.
        /// </summary>
        public static string FindFileName(string filePath)
        {
            string fileToExport = string.Empty;
            if (File.Exists(filePath))
            {
                fileToExport = filePath;
            }
            else if (File.Exists(filePath + ".avi"))
            {
                fileToExport = filePath + ".avi";
            }

            return fileToExport;
        }
        /// <summary>
        /// Treats folder + fileName as a directory, or, when fileName ends in ".avi", the same path
        /// without it. For example, folder "C:\T\" with "cam.avi" checks "C:\T\cam.avi", then
        /// "C:\T\cam". It returns that directory's *.avi files, or an empty array if neither
        /// exists.
        /// </summary>
        public static string[] GetMatchingFilesInFolder(string folder, string fileName)
        {
            string[] filesToExport = new string[] { };
            if (Directory.Exists(folder + fileName))//multi files to convert
            {
                filesToExport = Directory.GetFiles(folder + fileName, "*.avi");
            }
            else if (fileName.EndsWith(".avi") && Directory.Exists(folder + fileName.Remove(fileName.Length - 4)))//multi files to convert
            {
                filesToExport = Directory.GetFiles(folder + fileName.Remove(fileName.Length - 4), "*.avi"); 
            }

            return filesToExport;
        }
        /// <summary>
        /// Searches in this order: the single file at the destination, the single file in
        /// ExportedMedia, a matching folder at the destination, then a matching folder in
        /// ExportedMedia. The first match wins, and a single file takes precedence over any folder.
        /// The result is empty when the destination does not exist or nothing matches.
        /// </summary>
        public static List<string> GetAviFilesFromTask(IReviewVideoExportTask task) 
        {
            string destination = task.TempDestination == null ? task.Destination : task.TempDestination;
            if (!destination.EndsWith("\\"))
                destination = destination + "\\";

            List<string> filesToReturn = new List<string>();
            
            if (Directory.Exists(destination))
            {
                string avisFolder = destination + "ExportedMedia" + "\\";
                string fileToExport = FindFileName(destination + task.FileName);
                if (fileToExport == string.Empty)
                    fileToExport = FindFileName(avisFolder + task.FileName);
                if (fileToExport == string.Empty)
                {
                    string[] filesToExport = GetMatchingFilesInFolder(destination, task.FileName);
                    if (filesToExport.Length == 0)
                        filesToExport = GetMatchingFilesInFolder(avisFolder, task.FileName);
                    filesToReturn.AddRange(filesToExport);
                }

                // fileToExport is non-empty only when the folder search above was skipped, so the
                // list holds either this one file or the folder's files.
                if (fileToExport != string.Empty)
                {
                    filesToReturn.Add(fileToExport);
                }
            }

            return filesToReturn;
        }
        //Get DriveInfo.
        [DllImport("kernel32.dll")]
        static extern long GetDriveType(string driveLetter);

        // import the user32 dll to logoff user.
        [DllImport("user32.dll")]
        private static extern bool ExitWindowsEx(uint uFlags, uint dwReason);

    }

    /// <summary>
    /// Impersonates the current Windows user through a token from LogonUser. The token and context
    /// are kept in static fields, so Impersonate and Undo must be paired and are shared by all
    /// callers.
    /// </summary>
    static public class ImpersonationHelper
    {
        /// <summary>
        /// Set by Impersonate; Undo reverts it.
        /// </summary>
        private static System.Security.Principal.WindowsImpersonationContext impersonatedUser;
        /// <summary>
        /// Token from LogonUser, closed by Undo.
        /// </summary>
        private static IntPtr tokenHandle = new IntPtr(0);
        private static IntPtr dupeTokenHandle = new IntPtr(0);


        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LogonUser(string lpszUsername,
                string lpszDomain, string lpszPassword,
                int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);

        [DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool DuplicateToken(IntPtr ExistingTokenHandle,
            int SECURITY_IMPERSONATION_LEVEL, ref IntPtr DuplicateTokenHandle);


        /// <summary>
        /// Logs on with the current user name and domain and a fixed password string, then
        /// impersonates the resulting token. On failure the Win32 error is wrapped in a
        /// Win32Exception, which is caught and written to the console, so no impersonation takes
        /// place and the caller is not told. The attribute demands full trust from callers under
        /// code access security.
        /// </summary>
        [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        public static void Impersonate()
        {
            try
            {
                System.Security.Principal.WindowsIdentity originalIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
                string userName = Environment.UserName;
                string domainName = Environment.UserDomainName;

                tokenHandle = IntPtr.Zero;
                bool logonSuccess = LogonUser(userName, domainName, "<PASSWORD_PLACEHOLDER>",2 /*LOGON32_LOGON_INTERACTIVE*/, 0 /*LOGON32_PROVIDER_DEFAULT*/, ref tokenHandle);
                if (!logonSuccess)
                {
                    int winLogonError = Marshal.GetLastWin32Error();
                    throw new Win32Exception(winLogonError);
                }

                System.Security.Principal.WindowsIdentity winIdentity = new System.Security.Principal.WindowsIdentity(tokenHandle);
                impersonatedUser = winIdentity.Impersonate();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception occurred. " + ex.Message);
            }
        }


        /// <summary>
        /// Reverts the impersonation if one began and closes the logon token if one was opened.
        /// Neither field is reset afterwards.
        /// </summary>
        public static void Undo()
        {
            if (impersonatedUser != null)
                impersonatedUser.Undo();
            if (tokenHandle != IntPtr.Zero)
                CloseHandle(tokenHandle);
            
        }

    }
    /// <summary>
    /// Maps LoginError values to LoginConstants texts. Values without a case, and GeneralError,
    /// give the general login error text.
    /// </summary>
    public static class AuthenticationErrorsHelper
    {
        public static string GetAuthenticationErrorText(LoginError error)
        {
            string errorText = LoginConstants.LoginErrorText;
            switch (error)
            {
                case LoginError.GeneralError: errorText = LoginConstants.LoginErrorText; break;
                case LoginError.InvalidSite: errorText = LoginConstants.InvalidSiteText; break;
                case LoginError.InvalidUserNamePassword: errorText = LoginConstants.UserPasswordInvalidRemoteSiteText; break;
                case LoginError.TimeOut: errorText = LoginConstants.ConnectionTimeoutText; break;
                case LoginError.SiteCannotBeReached: errorText = LoginConstants.SiteNotRespondingText; break;
                case LoginError.AccessDenied: errorText = LoginConstants.UnAuthorized; break;
                case LoginError.TooManyRemoteUsers: errorText = LoginConstants.TooManyRemoteUsersText; break;
                case LoginError.IncompatibleServerVersion: errorText = LoginConstants.IncompatibleServerVersion; break;
                case LoginError.SiteAlreadyExists: errorText = LoginConstants.SiteAlreadyExists; break;
                case LoginError.MaxSiteConnectionsReached: errorText = LoginConstants.MaxSiteConnectionsReached; break;
                case LoginError.IncompatibleVersion: errorText = LoginConstants.IncompatibleVersionText; break;
            }
            return errorText;
        }
    }



    /// <summary>
    /// Manage and render string with the Review language
    /// </summary>
    public class ReviewResourceManager
    {
        /// <summary>
        /// create with fielbased resource manager
        /// </summary>        
        private System.Resources.ResourceManager _ResourceManager;

        /// <summary>	
        /// Initializes a new instance of the <see cref="ReviewResourceManager"/> class.
        /// </summary>
        /// <param name="baseName">resource name</param>
        /// <param name="resourceDir">resource dir</param>
        /// <param name="usingResourceSet">resource sets to use</param>
        public ReviewResourceManager(string baseName, string resourceDir, Type usingResourceSet)
        {
            //create ResourceManager just once
            _ResourceManager = System.Resources.ResourceManager.CreateFileBasedResourceManager
                                    (baseName, resourceDir, usingResourceSet);
        }

        /// <summary>
        /// release all resource held by the resource manager
        /// </summary>
        /// <returns>void</returns>
        public void ReleaseAllResources()
        {
            // Drops the resource sets the manager has cached, so the next lookup reads the
            // resource files again.
            _ResourceManager.ReleaseAllResources();
        }


        public string GetString(string name)
        {
            // Forwards with a null culture.
            return GetString(name, null);
        }
        /// <summary>
        /// Thread safe method to load a primitive resource
        /// </summary>
        /// <param name="name"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public string GetString(string name, System.Globalization.CultureInfo culture)
        {
            // Falls back to the key itself when no resource set is returned, the string is missing
            // or empty, or any exception is thrown.
            string primitiveString;
            try
            {
                System.Resources.ResourceSet resourceSet = _ResourceManager.GetResourceSet(culture, true, true);
                if (resourceSet == null)
                {
                    return name;
                }
                primitiveString = resourceSet.GetString(name);

                if (string.IsNullOrEmpty(primitiveString))
                {
                    return name;
                }
                else
                {
                    return primitiveString;
                }
            }
            catch
            {
                // the string name is not in the resource file.
                return name;
            }
            finally
            {
                // Runs after every lookup, including the early returns, so each call reloads the
                // resource files rather than reusing a cached set.
                ReleaseAllResources();
            }
        }


    }
}
