using System;
using System.Collections.Generic;
using System.Data;
using System.Net.NetworkInformation;

using SRCommon;
using SRCommon.Parser;
using Detector.DataManagement;

namespace DetectorLibrary.DetectorHandlers
{
    /// <summary>
    /// Summary description for Security.
    /// </summary>
    public class Security : ParamsExtractorBase
    {
        private const string DiskClass = "Win32_LogicalDisk";
        private const string DiskWhere = @"DriveType='3'";

        /// <summary>
        /// This maps whole access-mask values to names. It is an exact lookup, not a bit test, so
        /// combined values that are not listed translate to an empty string.
        /// </summary>
        private Dictionary<UInt32, string> masksTable = new Dictionary<UInt32, string>();

        public Security(WMITableCache cache, WmiAccess wmiAccess)
            : base(cache, wmiAccess)
        {
            this.wmiAccess = wmiAccess;
            initMaskTable();
        }

        private void initMaskTable()
        {
            //STANDARD RIGHTS
            masksTable.Add(0x00120089, "Read");
            masksTable.Add(0x001200A9, "Read_Execute");
            masksTable.Add(0x001201BF, "Read_Write_Execute");
            // Read_Write_Execute with Delete added gives 0x001301BF.
            masksTable.Add(0x001201BF |  0x00010000, "Read_Write_Execute_Delete");
            masksTable.Add(0x001F01FF, "Full_Control");

            //GENERIC RIGHTS
            masksTable.Add(0x10000000, "GenericAll");

            //FILE RIGHTS
            masksTable.Add(0x00000001, "FileReadData");
            masksTable.Add(0x00000002, "FileWriteData");
            masksTable.Add(0x00000004, "FileAppendData");
            masksTable.Add(0x00000008, "FileReadEA");
            masksTable.Add(0x00000010, "FileWriteEA");
            masksTable.Add(0x00000020, "FileExecute");
            masksTable.Add(0x00000040, "FileDeleteChild");
            masksTable.Add(0x00000080, "FileReadAttributes");
            masksTable.Add(0x00000100, "FileWriteAttributes");

            //STANDARD RIGHTS
            masksTable.Add(0x00010000, "Delete");
            masksTable.Add(0x00020000, "ReadControl");
            masksTable.Add(0x00040000, "WriteDac");
            masksTable.Add(0x00080000, "WriteOwner");
            masksTable.Add(0x00100000, "Synchronize");

            //SPECIAL RIGHTS
            masksTable.Add(0x01000000, "AccessSystemSecurity");
            masksTable.Add(0x02000000, "MaximumAllowed");
        }

        protected override void InitHandlers()
        {
            otherHandler = new GetParametersHandlerDlg(ExtractDiskAccessRights);
        }

        /// <summary>
        /// Extracts the access rights of all local disks
        /// </summary>
        private List<ParamItem> ExtractDiskAccessRights()
        {
            return ItearteTable();
        }

        /// <summary>
        /// Iterate the table, for every Disk runs GetPriviliges in order to get the data.
        /// </summary>
        /// <returns>List of all disks priviliges </returns>
        private List<ParamItem> ItearteTable()
        {
            List<ParamItem> result = new List<ParamItem>();
            Logger.Debug("Running ItearteTable ");
            try
            {

                DataTable dt = cache[new WMITableKey(DiskClass, DiskWhere)];
                // This filters again on DriveType 3 (local fixed disks). If the column is missing,
                // Select throws, which is the case the catch below detects.
                DataRow[] drs = dt.Select("[DriveType] = 3");
                foreach (DataRow dr in drs)
                {
                    string folder = dr["name"].ToString();
                    // The trailing backslash turns "C:" into the root path "C:\".
                    result.AddRange(GetPriviliges(folder + @"\"));
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to ItearteTable ", ex);
                Logger.Debug("Please check wmi connection on that machine");
                if (ex.Message.Contains("Cannot find column [DriveType]"))
                {
                    Logger.Debug("Drives info are missing");
                }
                return result;
            }
        }

        /// <summary>
        /// Iterate table containes all the data related to securiy settings
        /// </summary>
        /// <param name="folder">The current drive we want to get data from</param>
        private List<ParamItem> GetPriviliges(string folder)
        {
            List<ParamItem> result = new List<ParamItem>();
            DataTable dt = wmiAccess.GetDACLTable(folder);

            if (dt == null)
                return result;

            // Sorting by Trustee puts all entries for one trustee next to each other, so they can
            // be merged into a single item.
            DataView view = new DataView(dt);
            view.Sort = "Trustee ASC";

            String lastUser = "";
            String lastValue = "";

            foreach (System.Data.DataRowView rowView in view)
            {
                // An empty trustee name never counts as a match, so empty-name rows start a new
                // group and are never emitted.
                if (lastUser == rowView.Row["Trustee"].ToString() && lastUser.Length != 0)
                {
                    if (lastValue.Length != 0)
                        lastValue += ";";
                    // Masks that are not in the table add an empty part, which gives values such
                    // as "Read;" or ";".
                    lastValue += TranslateMaskToString(UInt32.Parse(rowView.Row["Value"].ToString()));
                }
                else
                {
                    if (lastUser.Length != 0)
                        result.Add(new ParamItem("Access_rights_" + folder.Replace(@"\", "_").Replace(" ", "_").Replace(":", "_"), lastUser, lastValue));
                    lastUser = rowView.Row["Trustee"].ToString();
                    lastValue = TranslateMaskToString(UInt32.Parse(rowView.Row["Value"].ToString()));
                }
            }
            if (lastUser.Length != 0)
                result.Add(new ParamItem("Access_rights_" + folder.Replace(@"\", "_").Replace(" ", "_").Replace(":", "_"), lastUser, lastValue));

            return result;
        }

        /// <summary>
        /// TranslateMaskToString
        /// Translate M$ value to text - M$ have there set of flags and value defines a linear combination of flags 
        /// we should define a subset of most popular flags and check that a value belongs (and translate it into text)
        /// </summary>
        /// <param name="mask"> Value we should translate from </param>
        /// <returns> String - translation from value </returns>
        private String TranslateMaskToString(UInt32 mask)
        {
            if (masksTable.ContainsKey(mask))
                return masksTable[mask].ToString();
            else
                return string.Empty;    
        }
    }
}
