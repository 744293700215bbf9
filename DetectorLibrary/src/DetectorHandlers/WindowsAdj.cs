/*
 * Collects Windows settings as section, parameter and value items. The sources are the registry,
 * the cached WMI tables, the process environment, the file system and a native licensing call.
 * InitHandlers binds each extraction method to a section and parameter key in tableParamHandling.
 * It also sets one unkeyed otherHandler that gathers page-file and environment items together.
 * Each extractor builds and returns a new list, and several catch and log their own exceptions, so
 * a failure gives a partial or empty list. The WMI-based extractors only read tables by class name
 * from the cache passed to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Detector.DataManagement;
using SRCommon;
using System.IO;
using System.Data;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security;

namespace DetectorLibrary.DetectorHandlers
{
    /// <summary>
    ///  This class handles the WindowsAdj section.
    /// </summary>
    public class WindowsAdj : ParamsExtractorBase
    {
        // windows OS
        private const string EnviromentClass              = "win32_Environment";
        /// <summary>
        /// WMI class names used as keys into the cached tables; the handlers below read the
        /// operating system, time zone, page file and logon session tables this way.
        /// </summary>
        private const string OperatingSystemClass         = "Win32_OperatingSystem";
        private const string TimeZoneClass                = "Win32_TimeZone";
        private const string PageFileClass                = "Win32_PageFileSetting";
        private const string LogonSessonClass             = "Win32_LogonSession";
        private const string ProcessClass                 = "Win32_Process";

        /// <summary>
        /// Result states of the genuine check, numbered 0 to 3 by declaration order; only the first
        /// counts as genuine in IsGenuineWindows, and the last is the starting value before the
        /// native call.
        /// </summary>
        private enum SL_GENUINE_STATE
        {
            SL_GEN_STATE_IS_GENUINE,
            SL_GEN_STATE_INVALID_LICENSE,
            SL_GEN_STATE_TAMPERED,
            SL_GEN_STATE_LAST,
        }

        /// <summary>
        /// A zero return means the call succeeded and genuineState was filled in; any other return
        /// is treated as an error code. If the DLL or entry point cannot be loaded, the runtime
        /// throws at call time, and IsGenuineWindows catches that.
        /// </summary>
        [DllImport("Slwga.dll", BestFitMapping = false, ThrowOnUnmappableChar = false, EntryPoint = "SLIsGenuineLocal")]
        private static extern uint SLIsGenuineLocal(ref Guid slid, [In][Out] ref SL_GENUINE_STATE genuineState, IntPtr val3);

        /// <summary>
        /// Read once when the instance is created and used to build the Oembios.ini path; if the
        /// variable is unset, string.Format turns the null into an empty directory part.
        /// </summary>
        private string WINDIR = Environment.GetEnvironmentVariable("WinDir");
        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="cache"> The components cache. </param>
        /// <param name="wmiAccess"> The WmiAccess. </param>
        public WindowsAdj(WMITableCache cache, WmiAccess wmiAccess) : base(cache, wmiAccess)
        {
            this.wmiAccess = wmiAccess;
        }

        /// <summary>
        /// Get the language according to Locale Identifier
        /// Based on MSDN
        /// </summary>
        private System.Collections.Hashtable GetLanguages()
        {
            // Builds a new table on every call, mapping a decimal locale identifier in text form,
            // such as "1033", to a language name; because keys are strings, the OS language code
            // must be turned into its decimal text before lookup.
            System.Collections.Hashtable t = new System.Collections.Hashtable();
            t.Add("1", "Arabic");
            t.Add("4", "Simplified Chinese China");
            t.Add("9", "English");
            t.Add("1025", "Arabic Saudi Arabia");
            t.Add("1026", "Bulgarian");
            t.Add("1027", "Catalan");
            t.Add("1028", "Traditional Chinese Taiwan");
            t.Add("1029", "Czech");
            t.Add("1030", "Danish");
            t.Add("1031", "German Germany");
            t.Add("1032", "Greek");
            t.Add("1033", "English United States");
            t.Add("1034", "Spanish Traditional Sort");
            t.Add("1035", "Finnish");
            t.Add("1036", "French France");
            t.Add("1037", "Hebrew");
            t.Add("1038", "Hungarian");
            t.Add("1039", "Icelandic");
            t.Add("1040", "Italian Italy");
            t.Add("1041", "Japanese");
            t.Add("1042", "Korean");
            t.Add("1043", "Dutch Netherlands");
            t.Add("1044", "Norwegian Bokmal");
            t.Add("1045", "Polish");
            t.Add("1046", "Portuguese Brazil");
            t.Add("1047", "Rhaeto Romanic");
            t.Add("1048", "Romanian");
            t.Add("1049", "Russian");
            t.Add("1050", "Croatian");
            t.Add("1051", "Slovak");
            t.Add("1052", "Albanian");
            t.Add("1053", "Swedish");
            t.Add("1054", "Thai");
            t.Add("1055", "Turkish");
            t.Add("1056", "Urdu");
            t.Add("1057", "Indonesian");
            t.Add("1058", "Ukrainian");
            t.Add("1059", "Belarusian");
            t.Add("1060", "Slovenian");
            t.Add("1061", "Estonian");
            t.Add("1062", "Latvian");
            t.Add("1063", "Lithuanian");
            t.Add("1065", "Persion");
            t.Add("1066", "Vietnamese");
            t.Add("1069", "Basque");
            t.Add("1070", "Serbian");
            t.Add("1071", "Macedonian FYROM");
            t.Add("1072", "Sutu");
            t.Add("1073", "Tsonga");
            t.Add("1074", "Tswana");
            t.Add("1076", "Xhosa");
            t.Add("1077", "Zulu");
            t.Add("1078", "Afrikaans");
            t.Add("1080", "Faeroese");
            t.Add("1081", "Hindi");
            t.Add("1082", "Maltese");
            t.Add("1084", "Gaelic");
            t.Add("1085", "Yiddish");
            t.Add("1086", "Malay Malaysia");
            t.Add("2049", "Arabic Iraq");
            t.Add("2052", "Chinese PRC");
            t.Add("2055", "German Switzerland");
            t.Add("2057", "English United Kingdom");
            t.Add("2058", "Spanish Mexico");
            t.Add("2060", "French Belgium");
            t.Add("2064", "Italian Switzerland");
            t.Add("2067", "Dutch Belgium");
            t.Add("2068", "Norwegian Nynorsk");
            t.Add("2070", "Portuguese Portugal");
            t.Add("2072", "Romanian Moldova");
            t.Add("2073", "Russian Moldova");
            t.Add("2074", "Serbian Latin");
            t.Add("2077", "Swedish Finland");
            t.Add("3073", "rabic Egypt");
            t.Add("3076", "Chinese Hong Kong SAR");
            t.Add("3079", "German Austria");
            t.Add("3081", "English Australia");
            t.Add("3082", "Spanish International Sort");
            t.Add("3084", "French Canada");
            t.Add("3098", "Serbian Cyrillic");
            t.Add("4097", "Arabic Libya");
            t.Add("4100", "Chinese Singapore");
            t.Add("4103", "German Luxembourg");
            t.Add("4105", "English Canada");
            t.Add("4106", "Spanish Guatemala");
            t.Add("4108", "French Switzerland");
            t.Add("5121", "Arabic Algeria");
            t.Add("5127", "German Liechtenstein");
            t.Add("5129", "English New Zealand");
            t.Add("5130", "Spanish Costa Rica");
            t.Add("5132", "French Luxembourg");
            t.Add("6145", "Arabic Morocco");
            t.Add("6153", "English Ireland");
            t.Add("6154", "Spanish Panama");
            t.Add("7169", "Arabic Tunisia");
            t.Add("7177", "English South Africa");
            t.Add("7178", "Spanish Dominican Republic");
            t.Add("8193", "Arabic Oman");
            t.Add("8201", "English Jamaica");
            t.Add("8202", "Spanish Venezuela");
            t.Add("9217", "Arabic Yemen");
            t.Add("9226", "Spanish Colombia");
            t.Add("10241", "Arabic Syria");
            t.Add("10249", "English Belize");
            t.Add("10250", "Spanish Peru");
            t.Add("11265", "Arabic Jordan");
            t.Add("11273", "English Trinidad");
            t.Add("11274", "Spanish Argentina");
            t.Add("12289", "Arabic Lebanon");
            t.Add("12298", "Spanish Ecuador");
            t.Add("13313", "Arabic Kuwait");
            t.Add("13322", "Spanish Chile");
            t.Add("14337", "Arabic U.A.E");
            t.Add("14346", "Spanish Uruguay");
            t.Add("15361", "Arabic Bahrain");
            t.Add("15370", "Spanish Paraguay");
            t.Add("16385", "Arabic Qatar");
            t.Add("16394", "Spanish Bolivia");
            t.Add("17418", "Spanish El Salvador");
            t.Add("18442", "Spanish Honduras");
            t.Add("19466", "Spanish Nicaragua");
            t.Add("20490", "Spanish Puerto Rico");

            return t;
        }

        /// <summary>
        /// Initialize all handlers that extracts parameters from the WMI.
        /// </summary>
        protected override void InitHandlers()
        {
            // Day Light Saving
            GetParametersHandlerDlg handlerDayLightSavingInfo = new GetParametersHandlerDlg(GetDayLightSaving);
            // Handlers are keyed by a (section, parameter) pair; an extractor may return more
            // items than the one its key names, as the IIS and operating system handlers do.
            tableParamHandling.Add(new DictionaryEntry("WindowsAdj", "DayLightSaving"), handlerDayLightSavingInfo);

            // windows OS
            GetParametersHandlerDlg handlerIisFolderMapingInfo = new GetParametersHandlerDlg(ExtractIISFolderMap);
            tableParamHandling.Add(new DictionaryEntry("WindowsAdj", "IISWEB"), handlerIisFolderMapingInfo);

            GetParametersHandlerDlg winInfoHandler = new GetParametersHandlerDlg(ExtractWindowsAdjInfo);
            tableParamHandling.Add(new DictionaryEntry("WindowsAdj", "Operating System Type"), winInfoHandler);

            GetParametersHandlerDlg licenseUseHandler = new GetParametersHandlerDlg(ExtractLicenseUser);
            tableParamHandling.Add(new DictionaryEntry("WindowsAdj", "LicenseMode"), licenseUseHandler);

            GetParametersHandlerDlg logonSessionHanlder = new GetParametersHandlerDlg(ExtractUserSession);
            tableParamHandling.Add(new DictionaryEntry("WindowsAdj", "IneractiveSessionId"), logonSessionHanlder);

            GetParametersHandlerDlg timeHandler = new GetParametersHandlerDlg(ExtractTime);
            tableParamHandling.Add(new DictionaryEntry("WindowsAdj", "SAVTimeStamp"), timeHandler);

            // TimeZone:
            GetParametersHandlerDlg timeZoneHandler = new GetParametersHandlerDlg(ExtractTimeZone);
            tableParamHandling.Add(new DictionaryEntry("TimeZone", "Bias"), timeZoneHandler);

            GetParametersHandlerDlg handler = new GetParametersHandlerDlg(ExtractOperatingSystem);
            tableParamHandling.Add(new DictionaryEntry("Operating System", "Operating System"), handler);

            // Kept apart from the keyed table; the parameter names this extractor produces vary
            // with the page-file count and the environment contents.
            otherHandler = new GetParametersHandlerDlg(ExtractVirtualMemoryAndEnvitoment);
        }

        /// <summary>
        /// Reads whether automatic daylight-saving adjustment is on. Windows major version 6 and
        /// later store the flag as DynamicDaylightTimeDisabled, and earlier versions as
        /// DisableAutoDaylightTimeSet, both under the same TimeZoneInformation key.
        /// </summary>
        private List<ParamItem> GetDayLightSaving()
        {
            List<ParamItem> ParamsArray = new List<ParamItem>();
            object disableAutoDayLightSaving;

            if (System.Environment.OSVersion.Version.Major >= 6)
                disableAutoDayLightSaving = CommonUtils.GetRegValue("SYSTEM\\CurrentControlSet\\Control\\TimeZoneInformation", "DynamicDaylightTimeDisabled");
            else
                disableAutoDayLightSaving = CommonUtils.GetRegValue("SYSTEM\\CurrentControlSet\\Control\\TimeZoneInformation", "DisableAutoDaylightTimeSet");
            
            string state;
            // The stored flag means "disabled", so the answer is inverted: a stored 1 gives "No",
            // while 0, any other value or a missing (null) value gives "Yes"; exactly one item is
            // returned.
            if (disableAutoDayLightSaving!=null)
            {
                state = (disableAutoDayLightSaving.ToString() == "1") ? "No" : "Yes";
            }
            else
            {
                state = "Yes";
            }
            
            ParamsArray.Add(new ParamItem("WindowsAdj", "DayLightSaving", state));
            return ParamsArray;
        }

        // Extract Iis map folder
	    private List<ParamItem> ExtractIISFolderMap()
	    {
            // Reads five IIS and FTP folder locations from the registry and reports each under
            // WindowsAdj with its own parameter name; every read passes "N/A" as its third
            // argument, and the result is turned into text with ToString.
            List<ParamItem> paramsList = new List<ParamItem>();
            // f. IIS Folders
            string IISWEB = CommonUtils.GetRegValue(
                @"SYSTEM\CurrentControlSet\Control\ContentIndex\Catalogs\web", "Location", "N/A").ToString();
            string FTPDIR = CommonUtils.GetRegValue(
                @"SYSTEM\CurrentControlSet\Services\MSFtpsvc\Parameters\Virtual Roots", "/", "N/A").ToString();
            string WWWDIR = CommonUtils.GetRegValue(
                @"SYSTEM\CurrentControlSet\Services\W3SVC\Parameters\Virtual Roots", "/", "N/A").ToString();
            // The web root, /IISSAMPLES and /SCRIPTS are three value names read from the same
            // W3SVC Virtual Roots key.
            string IISSAMPLES = CommonUtils.GetRegValue(
                @"SYSTEM\CurrentControlSet\Services\W3SVC\Parameters\Virtual Roots", "/IISSAMPLES", "N/A").ToString();
            string SCRIPTS = CommonUtils.GetRegValue(
                @"SYSTEM\CurrentControlSet\Services\W3SVC\Parameters\Virtual Roots", "/SCRIPTS", "N/A").ToString();

            paramsList.Add(new ParamItem("WindowsAdj", "IISWEB", IISWEB));
            paramsList.Add(new ParamItem("WindowsAdj", "FTPDIR", FTPDIR));
            paramsList.Add(new ParamItem("WindowsAdj", "WWWDIR", WWWDIR));
            paramsList.Add(new ParamItem("WindowsAdj", "IISSAMPLES", IISSAMPLES));
            paramsList.Add(new ParamItem("WindowsAdj", "SCRIPTS", SCRIPTS));
            
            return paramsList;
	    }

        /// <summary>
        /// Builds the operating system summary from the Win32_OperatingSystem table in the cache,
        /// reading single-row values and splitting items between the WindowsAdj and OtherWindowsAdj
        /// sections.
        /// </summary>
        private List<ParamItem> ExtractWindowsAdjInfo()
        {
            List<ParamItem> paramsList = new List<ParamItem>();
            DataTable dtOperatingSystem = cache[OperatingSystemClass];

            ParamItem osName = ExtractSingleRowParam("WindowsAdj","Operating System Type",dtOperatingSystem, "Caption");
            ParamItem osServicePack = ExtractSingleRowParam("WindowsAdj", "Service Pack", dtOperatingSystem, "ServicePackMajorVersion");

            paramsList.Add(osName);
            paramsList.Add(osServicePack);
            // The combined value comes from the two items just read; for example, a caption C with
            // ServicePackMajorVersion 2 gives "C SP 2".
            paramsList.Add(new ParamItem("WindowsAdj", "Operating System", string.Format("{0} SP {1}",osName.Value,osServicePack.Value)));
            paramsList.Add(ExtractSingleRowParam("WindowsAdj","Background Process Performance", dtOperatingSystem, "ForegroundApplicationBoost"));
            paramsList.Add(ExtractSingleRowParam("OtherWindowsAdj", "Free Physical Memory", dtOperatingSystem, "FreePhysicalMemory"));
            paramsList.Add(ExtractSingleRowParam("OtherWindowsAdj", "Free Space In Paging Files", dtOperatingSystem, "FreeSpaceInPagingFiles"));
            paramsList.Add(ExtractSingleRowParam("OtherWindowsAdj", "Installation Date", dtOperatingSystem, "installDate"));
            paramsList.Add(ExtractSingleRowParam("OtherWindowsAdj", "Last BootUp Time", dtOperatingSystem, "LastBootUpTime"));
            ParamItem localId = new ParamItem();
            // The numeric OS language code is reported as LanguageID and also used below as the
            // key into GetLanguages; for example, 1033 becomes the text "1033", which maps to
            // "English United States".
            localId = ExtractSingleRowParam("OtherWindowsAdj", "LanguageID", dtOperatingSystem, "OSLanguage");
            paramsList.Add(localId);
            // The indexer returns null for a language ID not in the table, and a null Value is
            // looked up as an empty key; both give an empty language string.
            paramsList.Add(new ParamItem("OtherWindowsAdj", "Language", Convert.ToString(GetLanguages()[Convert.ToString((object)localId.Value)])));
            paramsList.Add(ExtractSingleRowParam("OtherWindowsAdj", "Locale", dtOperatingSystem, "Locale"));
            paramsList.Add(ExtractSingleRowParam("OtherWindowsAdj", "SerialNumber", dtOperatingSystem, "SerialNumber"));
            paramsList.Add(ExtractSingleRowParam("OtherWindowsAdj", "Total Virtual Memory Size", dtOperatingSystem, "TotalVirtualMemorySize"));

            // This item appears only when Oembios.ini exists in the System32 folder of the Windows
            // directory; when the file is absent, no item is added, rather than a False value.
            if (File.Exists(string.Format(@"{0}\System32\Oembios.ini", WINDIR)))
                paramsList.Add(new ParamItem("WindowsAdj", "Embeded Registartion", "True"));
            
            return paramsList;
        }

        /// <summary>
        /// Appends one Environment item for each variable of the current process to the list passed
        /// in, using the variable name as the parameter and its text as the value, and returns that
        /// same list. If enumeration throws, the error is logged and the list is returned with the
        /// items appended before the failure.
        /// </summary>
        private List<ParamItem> ExtractEnvioromentVariables(List<ParamItem> array)
        {
            Logger.Debug("Running ExtractEnvioromentVariables ");
            
            try
            {
                IDictionary environmentVariables = Environment.GetEnvironmentVariables();
                foreach (DictionaryEntry de in environmentVariables)
                {
                    array.Add(new ParamItem("Environment", de.Key.ToString(), de.Value.ToString()));
                }

                return array;
            }
            catch(Exception e)
            {
                Logger.Error("Failed to ExtractEnvioromentVariables", e);
                return array;
            }
        }

        /// <summary>
        /// Combines page-file items and environment items into one list, with page files first. The
        /// two steps are guarded separately, so if the page-file read throws, the list stays the
        /// empty one made here and environment variables are still collected; exceptions in either
        /// step are dropped without logging.
        /// </summary>
        private List<ParamItem> ExtractVirtualMemoryAndEnvitoment()
        {
            List<ParamItem> array = new List<ParamItem>();

            try
            {
                array = ExtractVirtualMemory();
            }
            catch (Exception ex) { }

            try
            {
                array = ExtractEnvioromentVariables(array);  
            }
            catch (Exception ex) { }
            
          
            return array;
        }

        /// <summary>
        /// Reports each configured page file as three items; a null or empty Win32_PageFileSetting
        /// table gives an empty list.
        /// </summary>
        private List<ParamItem> ExtractVirtualMemory()
	    {
            List<ParamItem> array = new List<ParamItem>();
	        DataTable dtPageFile = cache[PageFileClass];
            if (dtPageFile == null || dtPageFile.Rows.Count == 0)
                return array;

	        string index;
            for (int i =0; i < dtPageFile.Rows.Count;i++)
            {
                DataRow dr = dtPageFile.Rows[i];
                // Row index i becomes a 1-based suffix, so the second row (i = 1) yields "Virtual
                // Memory 2", "Virtual Memory Min 2" and "Virtual Memory Max 2", holding Name,
                // InitialSize and MaximumSize.
                index = string.Format("{0}", i + 1);
                array.Add(new ParamItem("WindowsAdj", "Virtual Memory " + index, dr["Name"].ToString()));
                array.Add(new ParamItem("WindowsAdj", "Virtual Memory Min " + index, dr["InitialSize"].ToString()));
                array.Add(new ParamItem("WindowsAdj", "Virtual Memory Max " + index, dr["MaximumSize"].ToString()));
            }
            return array;
	    }

        /// <summary>
        /// Reports the licensing mode and the LocalKey value found under the LicenseInfo\FilePrint
        /// registry key, as two items.
        /// </summary>
        private List<ParamItem> ExtractLicenseUser()
	    {
            List<ParamItem> paramsList = new List<ParamItem>();
	        object licenseModeValue = CommonUtils.GetRegValue(@"SYSTEM\CurrentControlSet\Services\LicenseInfo\FilePrint", "Mode");
	        // Only a stored value whose text is "0" maps to per-seat; any other value, or a
	        // missing one, gives the per-server text.
	        if (licenseModeValue != null && licenseModeValue.ToString()=="0")
	            licenseModeValue = "Per Seat";
	        else
	            licenseModeValue = "Per Sever";
	        
            // The registry value is cast to string rather than converted, and a null result is
            // passed on unchanged as the Users value.
            string Users = (string)CommonUtils.GetRegValue(@"SYSTEM\CurrentControlSet\Services\LicenseInfo\FilePrint", "LocalKey");

	        paramsList.Add(new ParamItem("WindowsAdj", "LicenseMode", licenseModeValue.ToString()));
	        paramsList.Add(new ParamItem("WindowsAdj", "Users", Users));

            return paramsList;
	    }

        /// <summary>
        /// Lists the LogonId of each session with LogonType 2 in the cached Win32_LogonSession
        /// table, one InteractiveSessionID item per match, so several matching sessions give
        /// several items with the same name. Any exception is logged and the items gathered so far
        /// are returned.
        /// </summary>
        private List<ParamItem> ExtractUserSession()
	    {
            List<ParamItem> paramsList = new List<ParamItem>();
            try
            {
                DataTable dtLogicalSession = cache[LogonSessonClass];
                foreach (DataRow dr in dtLogicalSession.Rows)
                {
                    if (dr["LogonType"].ToString() == "2")
                        paramsList.Add(new ParamItem("WindowsAdj", "InteractiveSessionID", dr["LogonId"].ToString()));
                }
            }
            catch(Exception ex)
            {
                Logger.Error("Cannot read user Logon session Exception", ex);
            }
            return paramsList;
	    }

        /// <summary>
        /// Builds a compact local timestamp from six lowercase hex fields in the order year, month,
        /// day, hour, minute, second. The year is stored as years since 1970 and the month as 0 to
        /// 11, while day, hour, minute and second keep their usual values; for example, month 12
        /// becomes 11, written "0b", and hour 9 becomes "09".
        /// </summary>
        private List<ParamItem> ExtractTime()
        {
            List<ParamItem> paramsList = new List<ParamItem>();

            string day    = ConvertToHex((DateTime.Now.Day).ToString());
            string year   = ConvertToHex((DateTime.Now.Year-1970).ToString());
            string month  = ConvertToHex((DateTime.Now.Month-1).ToString());
            string hour   = ConvertToHex(DateTime.Now.Hour.ToString());
            string minute = ConvertToHex(DateTime.Now.Minute.ToString());
            string second = ConvertToHex(DateTime.Now.Second.ToString());

            // Joining without separators keeps each field at a fixed position only while every
            // part is exactly two hex digits, which holds for values from 0 to 255.
            string val = year + month + day + hour + minute + second;
            
            paramsList.Add(new ParamItem("WindowsAdj", "SAVTimeStamp", val));
            
            return paramsList;
        }
        
        /// <summary>
        /// Parses a decimal string and formats it as lowercase hex padded to at least two digits,
        /// so "5" gives "05" and "26" gives "1a". A value outside the UInt32 range, including a
        /// negative number, raises OverflowException, which is logged and turned into an empty
        /// string.
        /// </summary>
        private string ConvertToHex(string st)
        {
            UInt32 value = 0;
            try
            {
                value = Convert.ToUInt32(st);   
            }
            catch (OverflowException e)
            {
                Logger.Error("Error", e);
                return String.Empty;
            }       
            return String.Format("{0:x2}", value).ToString();
        }
        
	    /// <summary>
	    /// Emits a Bias item and a DaylightBias item for each row of the cached Win32_TimeZone
	    /// table; on any exception the error is logged and the items gathered before it are
	    /// returned.
	    /// </summary>
	    private List<ParamItem> ExtractTimeZone()
        {
            List<ParamItem> paramsList = new List<ParamItem>();
            Logger.Debug("Running ExtractTimeZone ");
            try
            {
                DataTable dtTimeZone = cache[TimeZoneClass];
                foreach (DataRow dr in dtTimeZone.Rows)
                {
                    // The literal label goes into the parameter name position and the value from
                    // WMI goes into the value position, as in the other handlers.
                    paramsList.Add(new ParamItem("TimeZone", "Bias", dr["Bias"].ToString()));
                    paramsList.Add(new ParamItem("TimeZone", "DaylightBias", dr["DaylightBias"].ToString()));
                }
                return paramsList;
                
            }
            catch (Exception e)
            {
                Logger.Error("Failed to ExtracttimeZone", e);
                return paramsList;
            }
        }

        /// <summary>
        /// Returns a single Operating System / Genuine item whose value is the text "True" or
        /// "False" from IsGenuineWindows.
        /// </summary>
        private List<ParamItem> ExtractOperatingSystem()
        {
            ParamItem genuineWindows = new ParamItem();
            genuineWindows.Section = "Operating System";
            genuineWindows.Parameter = "Genuine";
            genuineWindows.Value = IsGenuineWindows().ToString();

            List<ParamItem> list = new List<ParamItem>();
            list.Add(genuineWindows);

            return list;
        }

        /// <summary>
        /// Asks the native licensing call whether the product identified by the fixed GUID is
        /// genuine on this machine. The answer is true only when the call returns 0 and sets the
        /// state to SL_GEN_STATE_IS_GENUINE; a nonzero result or any exception is written to the
        /// console and gives false.
        /// </summary>
        private bool IsGenuineWindows()
        {
            bool isGenuine = false;
            Guid SL_ID_GENUINE_OFFICE = new Guid("55c92734-d682-4d71-983e-d6ec3f16059f");
            Guid ownerID = SL_ID_GENUINE_OFFICE;

            try
            {
                // Starting from SL_GEN_STATE_LAST means that a successful call which leaves the
                // state untouched still reads as not genuine.
                SL_GENUINE_STATE genuineState = SL_GENUINE_STATE.SL_GEN_STATE_LAST;
                uint result = SLIsGenuineLocal(ref ownerID, ref genuineState, IntPtr.Zero);
                
                if (result == 0)
                {
                    isGenuine = (genuineState == SL_GENUINE_STATE.SL_GEN_STATE_IS_GENUINE);
                }
                else
                {
                    Console.WriteLine("Error getting information {0}", result.ToString());
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }

            return isGenuine;

        }
    }
}
