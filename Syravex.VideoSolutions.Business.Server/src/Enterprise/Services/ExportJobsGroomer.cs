/*
 * Removes export jobs older than a configurable age from the export job cache, then deletes
 * top-level folders in the exported-files directory whose last write time is older than the same
 * age. The constructor finds that directory, first from the playback server's ini file and, if
 * that fails, from a registry value. The Configuration setter can change the age, in minutes, from
 * groomer XML. DoWork uses the age for both clean-ups, and GetDiagnostics only reports whether any
 * job has been groomed so far.
 */
using System;
using System.IO;
using System.Xml;
using Syravex.VideoSolutions.Business.Server;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Collections;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Adapters.Services.RecorderManager;
using Microsoft.Win32;

namespace Syravex.VideoSolutions.Enterprise.Services
{

    public class ExportJobsGroomer : IGroomer, IPlugIn
    {
        #region NextivaPlugInAttribute
        /// <summary>
        /// Returns the attribute instance that the constructor fills with this groomer's id, type
        /// and name.
        /// </summary>
        public NextivaPlugInAttribute PlugInAtt
        {
            get
            {
                return m_ExportJobsGroomerAtt;
            }
        }
        #endregion

        #region NextivaPlugInAttribute
        // Constants
        private NextivaPlugInAttribute m_ExportJobsGroomerAtt = new NextivaPlugInAttribute();
        /// <summary>
        /// The four constants below locate and read the playback server ini: a folder and file name
        /// under the install root, and the Export section keys that are combined into the
        /// exported-files path.
        /// </summary>
        private const string PLAYBACKSERVER_DIR = "PlaybackServer";
        private const string PLAYBACKSERVER_INI_FILE = "PlaybackServer.ini";
        private const string EXPORT_SECTION = "Export";
        private const string EXPORT_FILE_MERGE_DIRECTORY_KEY = "ExportFileMergeDirectory";
        private const string VIRTUAL_DIRECTORY_KEY = "VirtualDirectory";
        private const string NAME = "Export job Groomer";
        private const string IDENTIFICATION = "065A8AEC-DF1D-4b21-BC12-21CCA5BD1A8B";

        private static readonly string TYPE = Syravex.VideoSolutions.Enterprise.Services.Common.GroomingConstants.GroomerType;

        /// <summary>
        /// The fallback uses these constants: AppBaseKey names the registry value, and the
        /// upper-case folder texts are swapped in that value to get the exported-files path.
        /// </summary>
        private const string AppBaseKey = "AppBase";
        private const string ExportedFilesFolder = @"EXPORTEDFILES";
        private const string NextivaBinFolder = @"NEXTIVA\BIN";
        #endregion

        #region Members
        /// <summary>
        /// These names describe the XML the Configuration setter parses: ExportJobs elements
        /// holding Property children with name and value attributes, where OlderThanNumberOfMinutes
        /// carries the age limit.
        /// </summary>
        private const string SECTION = "ExportJobs";
        private const string NODE_PROPERTY = "Property";
        private const string ATTR_NAME = "name";
        private const string ATTR_VALUE = "value";
        private const string OLDER_THAN = "OlderThanNumberOfMinutes";
        private static IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(ExportJobsGroomer));
        /// <summary>
        /// Running sum of the counts returned by CleanExportJobsCache; GetDiagnostics only checks
        /// whether it is above zero.
        /// </summary>
        private long m_totalExportJobsGroomed;
        /// <summary>
        /// This initial value is overwritten during construction by InitializeExportedFilesFolder
        /// with the ini-based path, the registry-based path or an empty string.
        /// </summary>
        private string m_exportedFilesFolder = @"d:\Syravex\ExportedFiles";
        private int m_olderThanNumbersOfMinutes = 10080;// Minums in a week.
        #endregion

        #region Constructor
        /// <summary>
        /// The folder lookup runs in the constructor, so it happens once per instance and the
        /// resolved path is reused by every DoWork call.
        /// </summary>
        public ExportJobsGroomer()
        {
            this.m_ExportJobsGroomerAtt.Id = ExportJobsGroomer.IDENTIFICATION;
            this.m_ExportJobsGroomerAtt.Type = ExportJobsGroomer.TYPE;
            this.m_ExportJobsGroomerAtt.Name = ExportJobsGroomer.NAME;
            this.InitializeExportedFilesFolder();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resolves m_exportedFilesFolder. Any failure on the ini route, including a missing file,
        /// is published and followed by the registry route. If that also fails, or a key is absent,
        /// the folder is left empty and cleanup later only logs a warning.
        /// </summary>
        private void InitializeExportedFilesFolder()
        {
            try
            {
                DirectoryInfo binFolder = EnvironmentInfo.GetBaseDirectory();
                // The install root is two levels above the base directory. For a base of
                // D:\Root\Product\Bin, the root is D:\Root and the ini is
                // D:\Root\PlaybackServer\PlaybackServer.ini.
                string videoSolutionsFolder = (binFolder.Parent).Parent.FullName;
                string playbackServerIni = Path.Combine(videoSolutionsFolder, ExportJobsGroomer.PLAYBACKSERVER_DIR);
                playbackServerIni = Path.Combine(playbackServerIni, ExportJobsGroomer.PLAYBACKSERVER_INI_FILE);

                if (!File.Exists(playbackServerIni))
                {
                    throw new FileNotFoundException("Unable to find the " + playbackServerIni + " file.  Could not initialise Export Groomer.");
                }

                IniFile iniFile = new IniFile(playbackServerIni);

                string mergeFileNamingConvention = iniFile.IniReadStringValue(EXPORT_SECTION, ExportJobsGroomer.EXPORT_FILE_MERGE_DIRECTORY_KEY);
                string virtualDirectory = iniFile.IniReadStringValue(EXPORT_SECTION, ExportJobsGroomer.VIRTUAL_DIRECTORY_KEY);
                // Path.Combine keeps the virtual directory as the prefix unless the merge
                // directory value is itself rooted, in which case that value alone is used.
                this.m_exportedFilesFolder = Path.Combine(virtualDirectory, mergeFileNamingConvention);
            }
            catch (Exception ex)
            {
                // The folder is cleared before the fallback so that a failed registry lookup
                // cannot leave a half-resolved path.
                this.m_exportedFilesFolder = string.Empty;
                ExceptionManager.PublishNow(ex);
                // try and find the exported files folder using the registry as an alternative

                try
                {
                    RegistryKey applicationLocalMachineRegKey, applicationRegKey;
                    string nextivaBinFolder = "";
                    applicationLocalMachineRegKey = Registry.LocalMachine.OpenSubKey("Software\\" + EnvironmentInfo.SyravexKey, false);
                    if (applicationLocalMachineRegKey != null)
                    {
                        applicationRegKey = applicationLocalMachineRegKey.OpenSubKey(EnvironmentInfo.NextivaKey, false);
                        if (applicationRegKey != null)
                        {
                            nextivaBinFolder = (string)applicationRegKey.GetValue(ExportJobsGroomer.AppBaseKey);
                            // Upper-casing is needed because string.Replace is case-sensitive and
                            // the folder constants are upper-case. The resulting path is therefore
                            // fully upper-case.
                            nextivaBinFolder = nextivaBinFolder.ToUpper();

                            // Swaps the NextivaBinFolder segment of the AppBase value for
                            // ExportedFilesFolder. If the segment is absent, the AppBase value is
                            // used unchanged.
                            this.m_exportedFilesFolder = nextivaBinFolder.Replace(ExportJobsGroomer.NextivaBinFolder, ExportJobsGroomer.ExportedFilesFolder);
                        }
                    }
                }
                catch (Exception ex1)
                {
                    ExceptionManager.PublishNow(ex1);
                }
            }
        }
        #endregion

        #region IGroomer members
        /// <summary>
        /// Gets or sets the configuration data.
        /// All needed configuration data will come here.
        /// </summary>
        public PropertyBag Configuration
        {
            get
            {
                PropertyBag retVal = new PropertyBag(this);
                // The age is exposed as a string under the OlderThanNumberOfMinutes key.
                retVal.Add(OLDER_THAN, m_olderThanNumbersOfMinutes.ToString());
                
                return retVal;
            }
            set
            {
                // Only an entry named "ConfiguredGroomers" that holds an XmlElement is used; a
                // null value or any other shape leaves the current age unchanged.
                if (value != null && value.ContainsKey("ConfiguredGroomers"))
                {
                    try
                    {
                        XmlElement rootNode = value["ConfiguredGroomers"] as XmlElement;
                        if (rootNode != null)
                        {
                            // For example, <ExportJobs><Property name="OlderThanNumberOfMinutes"
                            // value="1440"/></ExportJobs> sets the age to 1440 minutes, one day.
                            // If several matching properties appear, the last one read wins.
                            XmlNodeList sections = rootNode.SelectNodes(ExportJobsGroomer.SECTION);
                            foreach (XmlNode sectionNode in sections)
                            {
                                XmlNodeList properties = sectionNode.SelectNodes(NODE_PROPERTY);
                                string name = string.Empty;
                                foreach (XmlNode property in properties)
                                {
                                    // A missing attribute or a non-numeric value is published for
                                    // that property alone, and parsing continues with the next
                                    // one.
                                    try
                                    {
                                        name = property.Attributes[ATTR_NAME].Value;
                                        if (name == OLDER_THAN)
                                        {
                                            m_olderThanNumbersOfMinutes = Convert.ToInt32(property.Attributes[ATTR_VALUE].Value);
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        ExceptionManager.PublishNow(exception, string.Format("Exception converting value '{0}' to Int32", name));
                                    }                                    
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        ExceptionManager.PublishNow(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Executes the actual grooming task.
        /// </summary>
        public GroomingWorkResults DoWork()
        {            
            GroomingWorkResults retVal;
            try
            {
                // The minute count is turned into a TimeSpan, so the default 10080 becomes seven
                // days. The same span limits both the job cache and the folder clean-up.
                TimeSpan span = new TimeSpan(0, m_olderThanNumbersOfMinutes, 0);
                int exportJobsGroomed = ExportHelper.CleanExportJobsCache(span);

                // The result reflects only the job cache count. Folders deleted below do not turn
                // NothingWasGroomed into SomethingWasGroomed.
                if (exportJobsGroomed <= 0)
                {
                    retVal = GroomingWorkResults.NothingWasGroomed;
                }
                else
                {
                    retVal = GroomingWorkResults.SomethingWasGroomed;
                }

                m_totalExportJobsGroomed += exportJobsGroomed;

                // Deletes out of date exported file folders
                CleanupOutOfDateExportedFiles(span);
            }
            catch (Exception e)
            {
                retVal = GroomingWorkResults.ErrorOccurred;
                ExceptionManager.PublishNow(e);
            }

            return retVal;
        }

        /// <summary>
        /// Deletes each direct subfolder of the exported-files directory, with its contents, when
        /// the folder's own last write time is older than span. Files placed directly in that
        /// directory are left alone. A failure on one folder is logged, and the loop moves on to
        /// the next.
        /// </summary>
        private void CleanupOutOfDateExportedFiles(TimeSpan span)
        {
            try
            {
                if (String.IsNullOrEmpty(m_exportedFilesFolder))
                {
                    m_logger.SystemLogger.Warn("The Export Groomer contains an empty configuration value for the ExportedFiles folder. Orphan export files created by the PlaybackServer won't be deleted!");
                }
                else
                {
                    // A missing directory is treated as nothing to clean and logs nothing.
                    if (Directory.Exists(m_exportedFilesFolder))
                    {
                        string[] directories = Directory.GetDirectories(m_exportedFilesFolder);
                        foreach (string folder in directories)
                        {
                            try
                            {
                                DateTime lastWriteTime = Directory.GetLastWriteTime(folder);
                                // Deleted only if older than the span; the age test uses local
                                // time against a matching clock.
                                if ((DateTime.Now - lastWriteTime) > span)
                                {
                                    m_logger.SystemLogger.Debug("Deleting out-of-date exported folder: " + folder);
                                    // The comparison is strict: with a seven-day span, a folder
                                    // last written eight days ago is deleted, while one written
                                    // exactly seven days ago is kept.
                                    Directory.Delete(folder, true);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_logger.SystemLogger.Warn(string.Format("Export Groomer was unable to delete the following folder: {0}", folder), ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Warn(string.Format("Export Groomer was unable to groom out of date exported files in the following folder: {0}", m_exportedFilesFolder), ex);
            }
        }

        /// <summary>
        /// Gets the diagnostics information.
        /// </summary>                
        public PropertyBag GetDiagnostics()
        {
            // Reports only a Yes/No flag for whether any export job has been groomed since this
            // instance was created; no counts or timings are shown.
            PropertyBag bag = new PropertyBag(this);

            if (m_totalExportJobsGroomed > 0)
            {
                bag.SetDiagnosticValue("Grooming reached", "Yes", "The grooming is reached");
            }
            else
            {
                bag.SetDiagnosticValue("Grooming reached", "No", "the grooming is not reached");
            }
            return bag;
        }

        #endregion
    }
}
