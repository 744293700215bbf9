/*
 * Reads and writes the application's configuration through one shared instance. The static
 * constructor records the current AppDomain's configuration file path, then creates the single
 * instance that Instance returns. GetSyravexAppConfigSection parses that file directly as XML to
 * collect name/value pairs under a node chosen by XPath. The typed getters read appSettings
 * through ConfigurationManager, and the setters open the executable's configuration, replace one
 * key and save it. Errors in the getters and setters are logged through
 * ReviewHelper.Instance.WriteToLog and turned into a default or a false result.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Collections;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public class ReviewSettings
    {
        private static string SyravexAppConfigFile;

        /// <summary>
        /// The path is assigned before the instance is created, and this runs once, before the
        /// first use of Instance.
        /// </summary>
        static ReviewSettings()
        {
            SyravexAppConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            m_Instance = new ReviewSettings();
        }

        private static ReviewSettings m_Instance;

        public static ReviewSettings Instance
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private ReviewSettings()
        {
        }

        /// <summary>
        /// Returns a flat list that alternates name and value for the element children of the node
        /// matched by the XPath in customSetting. For example, children with name A value 1 and
        /// name B value 2 give A, 1, B, 2, so pairs sit at indexes 2k and 2k+1. Returns null when
        /// the file is missing or nothing matches; the file is re-read on every call.
        /// </summary>
        public ArrayList GetSyravexAppConfigSection(string customSetting)
        {

            XmlElement section;
            XmlElement root;
            string sharePath;

            ArrayList temporary = new ArrayList();

            // Protection against file not there
            if (!File.Exists(SyravexAppConfigFile))
            {
                return null;
            }

            XmlDocument document = new XmlDocument();
            // With no resolver, external references such as DTDs are not fetched while loading.
            document.XmlResolver = null;
            document.Load(SyravexAppConfigFile);

            sharePath = customSetting;
            root = (XmlElement)document.SelectSingleNode(sharePath);
            if (root == null)
            {
                return null;
            }

            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                // Only element children count, so comments and text are skipped. Each element
                // needs both name and value attributes, because a missing one makes the indexer
                // return null.
                if (root.ChildNodes[i].NodeType == XmlNodeType.Element)
                {
                    section = (XmlElement)root.ChildNodes[i];
                    string key = section.Attributes["name"].Value;
                    string value = section.Attributes["value"].Value;
                    temporary.Add(key);
                    temporary.Add(value);
                }
            }

            return temporary;
        }


        public string GetString(string key)
        {
            string returnValue = string.Empty;
            try
            {
                // Refreshing first makes the read come from disk, so values saved by SetString or
                // SetBoolean are visible. An absent key returns null, not the empty initial value.
                ConfigurationManager.RefreshSection("appSettings");
                returnValue = ConfigurationManager.AppSettings[key];
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

            return returnValue;
        }

        public int GetInt(string key)
        {
            int returnValue = 0;
            try
            {
                // Reads without refreshing. A missing key gives null, which Convert.ToInt32 turns
                // into 0; text such as "abc" throws, is logged, and also yields 0.
                returnValue = Convert.ToInt32(ConfigurationManager.AppSettings[key]);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return returnValue;
        }

        public int GetInt(string key, int defaultValue)
        {
            try
            {
                // A missing key returns defaultValue, and unparsable text falls back to it after
                // logging.
                if (ConfigurationManager.AppSettings[key] == null)
                {
                    return defaultValue;
                }
                else
                {
                    return Convert.ToInt32(ConfigurationManager.AppSettings[key]);
                }

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return defaultValue;
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            bool returnValue = defaultValue;
            try
            {
                ConfigurationManager.RefreshSection("appSettings");
                string setting = ConfigurationManager.AppSettings[key];
                if (setting != null)
                {
                    // Convert.ToBoolean accepts "true" or "false" in any letter case; other text
                    // such as "1" throws, is logged, and leaves defaultValue.
                    returnValue = Convert.ToBoolean(setting);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return returnValue;
        }

        public bool GetBoolean(string key)
        {
            return GetBoolean(key, false);
        }

        public bool SetBoolean(string key, bool value)
        {
            try
            {
                // Remove then Add replaces any earlier entry under the key. value.ToString()
                // writes "True" or "False", which GetBoolean reads back. If Save fails, the
                // failure is logged and reported as false.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);

                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, value.ToString());

                config.Save();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return false;
            }
            return true;
        }

        public bool SetString(string key, string value)
        {
            try
            {
                // Works like SetBoolean but stores the string as given.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);

                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, value);

                config.Save();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return false;
            }
            return true;
        }


    }
}
