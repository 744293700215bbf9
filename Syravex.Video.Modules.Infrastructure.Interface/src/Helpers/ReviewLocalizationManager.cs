using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Xml;
using System.Reflection;
using System.Xml.Serialization;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// Translates UI strings and supplies per-language layout overrides for controls, through one
    /// shared instance created on first use. Creating that instance parses the thread's culture
    /// name and calls SetCurrentCulture. SetCurrentCulture stores "language-REGION", applies it to
    /// the thread's culture and UI culture, and loads the layout XML from the resources folder
    /// beside the executing assembly. LocalizeString looks up each string in the resource set named
    /// by the ResourceName app setting and falls back to the input on any failure.
    /// GetDynamicLocation and GetDynamicSize return overrides keyed by namespace plus control name,
    /// or the control's own values.
    /// </summary>
    public class ReviewLocalizationManager
    {
        /// <summary>
        /// One entry of the layout XML. ControlName and NameSpace are read as attributes and the
        /// four numbers as elements. A value of -1 means the file gave no number, and the Get
        /// methods later fill that value from the live control.
        /// </summary>
        public class LocalizedControlParams
        {
            private int m_Width = -1;
            private int m_Height = -1;
            private int m_XLocation = -1;
            private int m_YLocation = -1;
            private string m_ControlName;
            private string m_NameSpace;
            [XmlAttribute(AttributeName = "ControlName")]
            public string ControlName
            {
                get { return m_ControlName; }
                set { m_ControlName = value; }
            }
            [XmlAttribute(AttributeName = "NameSpace")]
            public string NameSpace
            {
                get { return m_NameSpace; }
                set { m_NameSpace = value; }
            }
            public int Width
            {
                get { return m_Width; }
                set { m_Width = value; }
            }
            public int Height
            {
                get { return m_Height; }
                set { m_Height = value; }
            }
            public int XLocation
            {
                get { return m_XLocation; }
                set { m_XLocation = value; }
            }
            public int YLocation
            {
                get { return m_YLocation; }
                set { m_YLocation = value; }
            }
        }



        //Singleton
        private static ReviewLocalizationManager m_Instance;

        /// <summary>
        /// The instance is created on the first read, so its constructor sets the culture of
        /// whichever thread reads it first.
        /// </summary>
        public static ReviewLocalizationManager Instance
        {
            get { 
                if (m_Instance == null)
                {
                    m_Instance = new ReviewLocalizationManager();
                }

                return m_Instance;
            }
        }


        #region Members

        /// <summary>
        /// For example "fr-FR". It stays null when no region can be found, as with an empty culture
        /// name, and LocalizeString then returns every input unchanged.
        /// </summary>
        private string m_lang; //language + "-" + region
        private WorkItem m_WorkItem;

        List<LocalizedControlParams> m_list = new List<LocalizedControlParams>();
        Dictionary<string, LocalizedControlParams> m_controlsDictionary = new Dictionary<string, LocalizedControlParams>();

        #endregion

        #region C'tors and Instance
        static ReviewLocalizationManager()
        {
        }

        private ReviewLocalizationManager()
        {
            string language;
            string region;

            ExtractLanguageAndRegion(Thread.CurrentThread.CurrentCulture.Name,out language,out region);

            if (region == null || region == "")
            {
                SetCurrentCulture(language);
            }
            else
            {
                SetCurrentCulture(language, region);
            }
        }

        #endregion
        #region Public Methods
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }

        public string CurrentCulture
        {
            get { return m_lang; }
        }


        /// <summary>
        /// The value is localized before parsing, so this is true only when the translated text is
        /// a whole number.
        /// </summary>
        bool IsInt(string value)
        {
            int result;

            return Int32.TryParse(LocalizeString(value), out result);
        }



        /// <summary>
        /// For code 5 with no resource entry, "5" comes back unchanged and is numeric, so str is
        /// localized instead. If the resources map "5" to text, that translated text is returned.
        /// </summary>
        public string LocalizeCode(int code,string str)
        {
            return IsInt(code.ToString()) ? LocalizeString(str) : LocalizeString(code.ToString());
        }

        /// <summary>
        /// Each call builds its own resource manager and releases it in the finally block. Every
        /// failure path returns the original string.
        /// </summary>
        public string LocalizeString(string str)
        {
            if (str == null)
            {
                return "";
            }
            
            if (this.m_lang == "" || this.m_lang == null)
            {
                return str;
            }

            
            String resourcesPath;
            try
            {
                resourcesPath = GetResourcesPath();
            }
            catch (Exception x)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error,"Could not retrieve resource path during localization due to this error: " + x.Message);
                return str;
            }

            
            String resourceName;
            try
            {
                resourceName = GetResourceName();
            }
            catch (Exception x)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not retrieve resource name during localization due to this error: " + x.Message);
                return str;
            }

            ReviewResourceManager resourceManager = new ReviewResourceManager(resourceName, resourcesPath, null);
         
            CultureInfo resourceCulture = new CultureInfo(this.m_lang);


            string Key, Result;
            try
            {
                // The lookup key is lowercased and trimmed, so " Save" and "save" share one entry.
                Key = str.ToLower().Trim();
                Result = resourceManager.GetString(Key, resourceCulture);

                // A missing entry, or an entry that only echoes the lowercased key, keeps the
                // caller's original casing; "Save" stays "Save" rather than "save".
                if (string.IsNullOrEmpty(Result) || Result == Key)
                {
                    return str;
                }

                return Result;
            }
            catch (Exception x)
            {
                return str;
            }
            finally
            {
                resourceManager.ReleaseAllResources();
            }
        }

        
        /// <summary>
        /// Sets both outputs to "" first. "zh-Hans-CN" gives "zh" and "CN", skipping the script
        /// part. "es-419" fails the first pattern because the region must be letters, then gives
        /// "es" with an empty region. Returns false only when no two lowercase letters appear at
        /// all.
        /// </summary>
        public bool ExtractLanguageAndRegion(string strToParse, out string language, out string region)
        {
            language = "";
            region = "";

            if (strToParse != null && !String.IsNullOrEmpty(strToParse))
            {
                Regex langRegionRxpr = new Regex(@"\b([a-z][a-z])(?:-[A-Z][a-z]{3})?-([A-Z][A-Z])\b");
                Regex languageRxpt = new Regex(@"([a-z][a-z])");

                Match regResult = langRegionRxpr.Match(strToParse);

                if (regResult.Success)
                {
                    language = regResult.Groups[1].Value;
                    region = regResult.Groups[2].Value; 
                    return true;
                }

                regResult = languageRxpt.Match(strToParse);
                if (regResult.Success)
                {
                    language = regResult.Groups[1].Value;
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// The key joins nameSpace and the control name with no separator; for example "Dlg." and
        /// "btnOk" give "Dlg.btnOk". A missing coordinate is filled from the control's current
        /// position and written back into the stored entry, so later calls return that first-seen
        /// position even if the control has moved.
        /// </summary>
        public Point GetDynamicLocation(Control control, string nameSpace)
        {
            //In case the control does not exist in the xml file
            if (!m_controlsDictionary.ContainsKey(nameSpace + control.Name))
            {
                return control.Location;
            }
            try
            {
                LocalizedControlParams localItem = m_controlsDictionary[nameSpace + control.Name];

                if (localItem.XLocation < 0)
                {
                    localItem.XLocation = control.Location.X;
                }

                if (localItem.YLocation < 0)
                {
                    localItem.YLocation = control.Location.Y;
                }

                return new Point(localItem.XLocation, localItem.YLocation);
            }
            catch (Exception x)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning,  "Failed To localize control: " + control.Name);
                return control.Location;
            }
        }

        /// <summary>
        /// Missing values are filled from the control and stored, then both are scaled by Dpix;
        /// location is not scaled. With a stored width of -1, a control width of 80 and Dpix 1.25,
        /// 80 is stored and 100 is returned.
        /// </summary>
        public Size GetDynamicSize(Control control, string nameSpace)
        {
            //In case the control does not exist in the xml file
            if (!m_controlsDictionary.ContainsKey(nameSpace + control.Name))
            {
                return control.Size;
            }
            try
            {
                LocalizedControlParams localItem = m_controlsDictionary[nameSpace + control.Name];
                
                if (localItem.Height < 0)
                {
                    localItem.Height = control.Height;
                }

                if (localItem.Width < 0)
                {
                    localItem.Width = control.Width;
                }
                return new System.Drawing.Size((int)(localItem.Width * ReviewHelper.Instance.Dpix), (int)(localItem.Height * ReviewHelper.Instance.Dpix));
            }
            catch (Exception x)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Failed To localize control: " + control.Name);
                return control.Size;
            }
        }

        /// <summary>
        /// Maps a bare language to a default region: "fr" gives "fr-FR", "pt" gives "pt-BR" and
        /// "en" gives "en-US". In the default case both language and region are re-read from the
        /// thread culture, so "ja" on an "en-US" thread sets "en-US". An empty region leaves the
        /// culture unchanged.
        /// </summary>
        public void SetCurrentCulture(string language)
        {
            string region = "";

            switch (language)
            {
                case "en":
                    region = "US";
                    break;
                
                case "fr":
                case "de":
                case "it":
                case "es":
                    region = language.ToUpper();
                    break;

                case "pt":
                    region = "BR";
                    break;

                case "zh":
                    region = "CN";
                    break;

                case "ro":
                    region = "RO";
                    break;

                case "cs":
                    region = "CZ";
                    break;

                default:
                    ExtractLanguageAndRegion(Thread.CurrentThread.CurrentCulture.Name, out language,out region);
                    break;
            }

            //not supported
            if (!region.Equals(""))
            {
                SetCurrentCulture(language, region);
            }

        }

        /// <summary>
        /// m_lang is assigned before the CultureInfo is built. A name that .NET rejects therefore
        /// throws with m_lang already changed, and the layout is not reloaded.
        /// </summary>
        public void SetCurrentCulture(string language, string region)
        {
            m_lang = language + "-" + region;

            Thread.CurrentThread.CurrentCulture = new CultureInfo(m_lang);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(m_lang);
            // The layout overrides are reloaded on every culture change.
            LoadControlsXml();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Load the xml file representing the controls and their properties for the current language
        /// </summary>
        private void LoadControlsXml()
        {
            try
            {

                // For "fr-FR" this searches for "fr*.xml". Zero or several matches, or any
                // exception, keep the previously loaded list and dictionary.
                DirectoryInfo dir = new DirectoryInfo(GetResourcesPath());
                //Language - without region
                string lang = m_lang.Substring(0, 2);
                //Files with the same language
                FileInfo[] files = dir.GetFiles(lang + "*.xml");

                if (files.Length == 0 || files.Length > 1)
                {
                    return;
                }

                Type type = m_list.GetType();
                XmlSerializer s = new XmlSerializer(type);
                XmlTextReader reader = new XmlTextReader(GetResourcesPath() + "\\" + files[0].Name);
                // With a null resolver, external entities such as DTDs referenced by the file are
                // not fetched.
                reader.XmlResolver = null;

                // XmlSerializer expects the default root for this list type,
                // ArrayOfLocalizedControlParams.
                m_list = (List<LocalizedControlParams>)s.Deserialize(reader);

                reader.Close();

                m_controlsDictionary.Clear();

                // Duplicate keys are logged and skipped, so the first entry wins; the dictionary
                // is cleared first, so entries from an earlier load do not remain.
                foreach (LocalizedControlParams localItem in m_list)
                {
                    try
                    {
                        m_controlsDictionary.Add(localItem.NameSpace + localItem.ControlName, localItem);
                    }
                    catch (Exception ex)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, ex.Message);
                    }
                }
            }
            catch (Exception e)
            {
                return;
            }
        }

        private string GetResourceName()
        {
            string resourceName = System.Configuration.ConfigurationSettings.AppSettings["ResourceName"];

            return resourceName;
        }

        /// <summary>
        /// An assembly at ...\bin\X.dll gives ...\bin\resources\. A path with no backslash makes
        /// Remove throw; LocalizeString logs that and LoadControlsXml ignores it.
        /// </summary>
        private string GetResourcesPath()
        {
            string path = Assembly.GetExecutingAssembly().Location;

            int lastSlash = path.LastIndexOf("\\");

            path = path.Remove(lastSlash, path.Length - lastSlash);

            return path + "\\resources\\";
        }
        #endregion
    }
}
