/*
 * Reports which optional Windows components or features are installed, choosing one extraction
 * method by OS major version and product name. Before version 6 the state comes from per-component
 * registry flags. From version 6 on it comes from the cached Win32_OptionalFeature table, and
 * server editions use a caption-first name and their own section. Besides its own section, each
 * installed mapped component or feature also gets an Applications item. Each extractor catches and
 * logs exceptions and returns the items gathered so far.
 */
using System;
using System.Collections.Generic;
using Detector.DataManagement;
using SRCommon;
using Microsoft.Win32;
using System.Data;

namespace DetectorLibrary.DetectorHandlers
{
    /// <summary>
    /// This class handles the WindowsComponents section
    /// </summary>
    public class WindowsComponents : ParamsExtractorBase
    {
        /// <summary>
        /// WMI class whose cached table supplies the feature rows on version 6 and later.
        /// </summary>
        private const string OptionalFeatureClass = "Win32_OptionalFeature";

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="cache"> The components cache. </param>
        /// <param name="wmiAccess"> The WmiAccess. </param>
        public WindowsComponents(WMITableCache cache, WmiAccess wmiAccess)
            : base(cache, wmiAccess)
        {
            this.wmiAccess = wmiAccess;
        }

        #region IParamsExtractor Members

        /// <summary>
        /// Registers no keyed handlers and only chooses the single otherHandler. The edition test
        /// is a plain substring check, so any ProductName containing "Server" selects the server
        /// extractor on version 6 and later.
        /// </summary>
        protected override void InitHandlers()
        {
            string strProductName = CommonUtils.GetRegValue(
                @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName").ToString();
            int major = System.Environment.OSVersion.Version.Major;
            if(major < 6)
                otherHandler = new GetParametersHandlerDlg(ExtractComps);
            else
            {
                if (strProductName.Contains("Server"))
                    otherHandler = new GetParametersHandlerDlg(ExtractWindowsServerFeaturesAndRoles);
                else
                    otherHandler = new GetParametersHandlerDlg(ExtractVistaWin7Features);
            }
        }

        /// <summary>
        /// Reads one registry value and maps it to a component state: the text "1" gives "On", and
        /// anything else, including the empty string passed as the third argument, gives "Off". Any
        /// exception is logged and turned into a null return, which callers must check.
        /// </summary>
        private ParamItem CreateCompIntr(string regBigKey, string regKey, string param, string section)
        {
            try
            {   
                Logger.Debug("Running CreateCompIntr");
                object reg = CommonUtils.GetRegValue(regBigKey, regKey, "");
                string value = (reg.ToString() == "1") ? "On" : "Off";
                return new ParamItem(section, param, value);
            }
            catch (Exception e)
            {
                Logger.Error("Failed to CreateCompIntr ", e);
                return null;
            }
        }

        /// <summary>
        /// Reads a component flag stored as a value, named by the subcomponent, under the OC
        /// Manager Subcomponents key.
        /// </summary>
        private ParamItem CreateComp(string regKey, string param, string section)
        {
            return CreateCompIntr(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\OC Manager\Subcomponents", regKey, param, section);
        }

        private List<ParamItem> ExtractComps()
        {
            Logger.Debug("Running ExtractComps");
            List<ParamItem> array = new List<ParamItem>();
            try
            {
                // Maps each reported component name to the registry value name of its subcomponent
                // flag; the reported name becomes the parameter of each item.
                Dictionary<string, string> map = new Dictionary<string, string>();
                map.Add("Hyper Terminal", "hypertrm");
                map.Add("Active Server Pages", "iis_asp");
                map.Add("IESecurityConfAdmin", "iehardenadmin");
                map.Add("IESecurityConfUser", "iehardenuser");
                
                map.Add("MSMQ Active Directory Integration", "msmq_adintegrated");

                map.Add("Network COM+ Access", "complusnetwork");

                map.Add("Terminal Server", "terminalserver");
                map.Add("Internet Information Services (IIS)", "iis_common");
                map.Add("File Transfer Protocol (FTP) Server", "iis_ftp");
                map.Add("World Wide Web Server", "iis_www");
                map.Add("SMTP Service", "iis_smtp");
                map.Add("ASP.Net", "aspnet");
                map.Add("Terminal Services", "tsenable");
                map.Add("Licensing Service", "licenseserver");
                map.Add("MSMQ", "msmq_core");
                map.Add("Indexing Service", "indexsrv_system");
                map.Add("Simple Network Management Protocol", "snmp");
                map.Add("Windows Media Services", "wms_server");  
                map.Add("Terminal Services Client Creator", "tswebclient");
                map.Add("Network Monitoring Tools", "netmontools");
                map.Add("Windows Internet Name Service(WINS)", "wins");
                map.Add("Domain Name System (DNS)", "dns");
                map.Add("WMI Windows Installer Provider", "wbemmsi");

                ParamItem compsParamItem;
                foreach (string key in map.Keys)
                {
                    compsParamItem = CreateComp(map[key], key, "WindowsComp");
                    // A null item means the read failed and is skipped; a component that is On is
                    // also added to Applications under the same name.
                    if(compsParamItem != null)
                    {
                        array.Add(compsParamItem);
                        if (compsParamItem.Value == "On")
                            array.Add(new ParamItem("Applications", key, "On"));
                    }
                        
                }

                // Application mode is read from TSAppCompat under the Terminal Server key and is
                // added only to WindowsComp, not to Applications.
                array.Add(CreateCompIntr(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Terminal Server",
                                         "TSAppCompat", "Application mode", "WindowsComp")); //Prog039	Application mode
               
                return array;
            }
            catch (Exception e)
            {
                Logger.Error("ExtractComps Exception", e);
                return array;
            }
        }

        /// <summary>
        /// Scans the cached optional-feature table and reports each feature under
        /// WindowsServerFeaturesAndRoles; installed ones are also listed under Applications.
        /// </summary>
        private List<ParamItem> ExtractWindowsServerFeaturesAndRoles()
        {
            Logger.Debug("Running ExtractWindowsServerFeaturesAndRoles");
            List<ParamItem> array = new List<ParamItem>();
            try
            {
                DataTable dtOptionalFeatures = cache[OptionalFeatureClass];
                string name;
                foreach (DataRow dr in dtOptionalFeatures.Rows)
                {
                    // Caption is preferred as the display name, and Name is used when Caption is
                    // empty.
                    name = (!String.IsNullOrEmpty(dr["Caption"].ToString())) ? dr["Caption"].ToString() : dr["Name"].ToString();
                    // Only InstallState 1 counts as installed; every other state is reported as
                    // "No" and does not appear under Applications.
                    if (dr["InstallState"].ToString() == "1")
                    {
                        array.Add(new ParamItem("Applications", name, "Yes"));
                        array.Add(new ParamItem("WindowsServerFeaturesAndRoles", name, "Yes"));
                    }   
                    else
                        array.Add(new ParamItem("WindowsServerFeaturesAndRoles", name, "No"));
                }
                return array;
            }
            catch (Exception e)
            {
                Logger.Error("ExtractWindowsServerFeaturesAndRoles Exception", e);
                return array;
            }
        }

        /// <summary>
        /// Same scan as the server variant, but each feature is named only by Name and reported
        /// under WindowsFeatures.
        /// </summary>
        private List<ParamItem> ExtractVistaWin7Features()
        {
            Logger.Debug("Running ExtractVistaWindows7Features");
            List<ParamItem> array = new List<ParamItem>();
            try
            {
                DataTable dtOptionalFeatures = cache[OptionalFeatureClass];
                foreach (DataRow dr in dtOptionalFeatures.Rows)
                {
                    if (dr["InstallState"].ToString() == "1")
                    {
                        array.Add(new ParamItem("Applications", dr["Name"].ToString(), "Yes"));
                        array.Add(new ParamItem("WindowsFeatures", dr["Name"].ToString(), "Yes"));
                    }
                    else
                        array.Add(new ParamItem("WindowsFeatures", dr["Name"].ToString(), "No"));
                }
                return array;
            }
            catch (Exception e)
            {
                Logger.Error("Extract2008Features Exception", e);
                return array;
            }
        }
        #endregion
    }
}
