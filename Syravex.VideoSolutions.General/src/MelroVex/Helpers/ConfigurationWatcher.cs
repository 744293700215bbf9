/*
 * Polls config files for changes by comparing their last-write times with FileInfo snapshots taken
 * in the constructor, and raises ConfigurationChanged for each changed file. The constructor
 * records either the one named file or every *.config file in the directory.
 * DetectConfigFileChange then loops forever on the calling thread, checking every ten seconds and
 * replacing a file's snapshot after reporting it. Start and Stop do nothing, so the loop runs
 * until its thread is aborted, which it catches and resets.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using Syravex.MelroVex.ConfigurationSections;
using System.IO;
using System.Security.Authentication;
using System.Security.Principal;
using System.Threading;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

namespace Syravex.MelroVex.Helpers
{
    public class ConfigurationWatcher
    {
        public event ConfigurationEventHandler ConfigurationChanged;

        private const int sleepTime = 10000;

        private string m_directory;
        private string m_filename;
        /// <summary>
        /// Maps a full path to the FileInfo last seen for it. That snapshot's LastWriteTime is the
        /// baseline for detecting a change.
        /// </summary>
        private Hashtable m_files = new Hashtable();

        public ConfigurationWatcher(string directory, string filename)
        {
            // With a missing directory nothing is recorded and both fields stay null.
            if (!Directory.Exists(directory))
                return;

            if ((filename != null) && (filename.Length > 0))
            {
                string fileName = Path.Combine(directory, filename);
                FileInfo fileInfo = new FileInfo(fileName);
                // Refresh loads the file attributes now, so the stored LastWriteTime is the time
                // at construction, not at first access.
                fileInfo.Refresh();
                m_files[fileName] = fileInfo;
            }
            else
            {
                string[] configFiles = Directory.GetFiles(directory, "*.config");

                foreach (string configFile in configFiles)
                {
                    FileInfo fileInfo = new FileInfo(configFile);
                    fileInfo.Refresh();
                    m_files[fileInfo.FullName] = fileInfo;
                }
            }

            m_filename = filename;
            m_directory = directory;
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void DetectConfigFileChange()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        if ((m_filename != null) && (m_filename.Length > 0))
                        {
                            string fileName = Path.Combine(m_directory, m_filename);
                            FileInfo fileInfo = new FileInfo(fileName);
                            FileInfo oldFileInfo = (FileInfo)m_files[fileName];

                            // A new FileInfo reads its attributes on first access, so this
                            // compares the current time against the stored snapshot. A deleted
                            // file reads as a different time and is reported.
                            if (oldFileInfo.LastWriteTime != fileInfo.LastWriteTime)
                            {
                                ConfigurationEventArgs e = new ConfigurationEventArgs(null, fileInfo.FullName);
                                // With no subscriber the change is not reported, but the
                                // snapshot is still updated.
                                ConfigurationChanged?.Invoke(this, e);

                                m_files[fileName] = fileInfo;
                            }
                        }
                        else
                        {
                            string[] configFiles = Directory.GetFiles(m_directory, "*.config");

                            foreach (string configFile in configFiles)
                            {
                                FileInfo fileInfo = new FileInfo(configFile);
                                // Keyed by full path, as the constructor keys them.
                                FileInfo oldFileInfo = (FileInfo)m_files[fileInfo.FullName];

                                // A file absent from the snapshot, such as one added since
                                // construction, counts as changed, is reported once and is tracked
                                // from then on.
                                if ((oldFileInfo == null) || (oldFileInfo.LastWriteTime != fileInfo.LastWriteTime))
                                {
                                    ConfigurationEventArgs e = new ConfigurationEventArgs(null, fileInfo.FullName);
                                    ConfigurationChanged?.Invoke(this, e);

                                    m_files[fileInfo.FullName] = fileInfo;
                                }
                            }
                        }
                    }
                    catch (ThreadAbortException) { }
                    catch (Exception ex) { ExceptionManager.PublishNow(ex); }

                    // Sleeps after a failed pass too, so a persistent failure retries only every
                    // ten seconds.
                    Thread.Sleep(sleepTime);
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the abort, so the thread ends by returning from this method
                // instead of having the abort rethrown.
                Thread.ResetAbort();
            }
            catch (Exception ex) { ExceptionManager.PublishNow(ex); }
        }
    }
}
