/*
 * Collects a machine's network parameters from cached WMI tables and the registry and returns them
 * as ParamItem section/name/value entries. ExtractAll is the registered handler. It first gathers
 * computer details: name, DNS host name, domain, domain role, local users, local groups and DNS
 * suffixes. It then gathers per-adapter details in three passes. The first pass numbers qualifying
 * Win32_NetworkAdapter rows and indexes them by MAC address. The second matches configuration rows
 * by MAC and stores their settings by SettingID, and the third walks the NetBT binding order from
 * the registry to emit one NIC section per bound interface. Each extraction method catches and
 * logs its own exceptions, so a failure shortens the result instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Net;

using SRCommon;
using SRCommon.Parser;
using Detector.DataManagement;

namespace DetectorLibrary.DetectorHandlers
{
    /// <summary>
    /// Summary description for Network.
    /// </summary>
    public class Network : ParamsExtractorBase
    {
        /// <summary>
        /// WMI class names used as WMITableCache keys, either alone or paired with a WQL where
        /// clause through WMITableKey.
        /// </summary>
        private const string ComputerSystemClass = "Win32_ComputerSystem";
        private const string UserAccountsClass = "Win32_UserAccount";
        private const string GroupsClass = "Win32_Group";
        private const string NetworkAdaptersClass = "Win32_NetworkAdapter";
        private const string EtherNet = "Ethernet 802.3";
        private const string PhysicalAdapter = "PhysicalAdapter";
        private const string NetworkAdapterConfigurationClass = "Win32_NetworkAdapterConfiguration";
        /// <summary>
        /// Maps Win32_ComputerSystem.DomainRole values 0 to 5 to display text. A role outside that
        /// range makes the lookup in ExtractCompDetails throw KeyNotFoundException, which the outer
        /// catch there logs, so the user, group and suffix items are lost too.
        /// </summary>
        private Dictionary<int, string> domainRolesTable = new Dictionary<int, string>();

        public Network(WMITableCache cache, WmiAccess wmiAccess)
            : base(cache, wmiAccess)
        {
            this.wmiAccess = wmiAccess;
            InitDomainRolesTable();
        }

        protected override void InitHandlers()
        {
            // Registers ExtractAll as the delegate this extractor exposes; WorkerThread invokes
            // such delegates and appends their results to a shared list.
            otherHandler = new GetParametersHandlerDlg(ExtractAll);
        }

        private void InitDomainRolesTable()
        {
            domainRolesTable.Add(0, "Standalone Workstation");
            domainRolesTable.Add(1, "Member Workstation");
            domainRolesTable.Add(2, "Standalone Server");
            domainRolesTable.Add(3, "Member Server");
            domainRolesTable.Add(4, "Backup Domain Controller");
            domainRolesTable.Add(5, "Primery Domain Controller");
        }

        /// <summary>
        /// Extracts all network stuff and toggles
        /// between stuff
        /// </summary>
        private List<ParamItem> ExtractAll()
        {
            List<ParamItem> result = new List<ParamItem>();

            // Computer-level items always come before the NIC items in the returned list.
            result.AddRange(ExtractCompDetails());
            result.AddRange(ExtractNetworkInterfaces());

            return result;
        }

        /// <summary>
        /// Extract computer details
        /// </summary>
        private List<ParamItem> ExtractCompDetails()
        {


            List<ParamItem> result = new List<ParamItem>();

            try
            {

                // Indexing by class name alone yields the whole table with no where clause.
                DataTable winManagmentDataTable = cache[ComputerSystemClass];
                int domainRole = -1;
                string userName = "";
                string compName = "";
                string DNSname = "";

                // Win32_ComputerSystem usually has one instance. If there were several, each row
                // adds its own items, and the variables used after the loop hold the last row's
                // values. With no rows, domainRole stays -1 and compName stays empty, so users and
                // groups are queried with Domain="".
                foreach (DataRow winManagmentRow in winManagmentDataTable.Rows)
                {

                    userName = winManagmentRow["UserName"].ToString();
                    compName = winManagmentRow["Name"].ToString();

                    result.Add(new ParamItem("Network", "Computer Name", compName));
                    result.Add(new ParamItem("OtherNetwork", "User Name", userName));

                    // This try is separate so that a table without a DNSHostName column drops only
                    // that item. The DataRow indexer throws ArgumentException for an unknown
                    // column.
                    try
                    {
                        DNSname = winManagmentRow["DNSHostName"].ToString();
                        result.Add(new ParamItem("Network", "DNSHostName", DNSname)); 
                    }
                    catch 
                    { 
                    }
                    //fix Domein if domein role id 0 or 2 domein name = comp name
                    domainRole = Int32.Parse(winManagmentRow["DomainRole"].ToString());

                    // Roles 0 and 2 are standalone machines, so the computer name is reported as
                    // Domain instead of the row's Domain property.
                    if (domainRole == 0 || domainRole == 2)
                    {
                        result.Add(new ParamItem("Network", "Domain", winManagmentRow["Name"].ToString()));
                    }
                    else
                    {
                        result.Add(new ParamItem("Network", "Domain", winManagmentRow["Domain"].ToString()));
                    }
                    result.Add(new ParamItem("OtherNetwork", "Domain Role", domainRolesTable[domainRole].ToString()));
                    
                }

                int indeX = userName.IndexOf('\\');

                string domain = compName;
                // Only domain-controller roles (4 and 5) switch to the user's domain. Example:
                // role 4 with userName "CORP\alice" gives domain "CORP". Role 4 with a user name
                // that has no backslash falls back to compName, and roles 0 to 3 always query
                // accounts under compName.
                if (domainRole > 3)
                {
                    domain = (indeX == -1) ? compName : userName.Substring(0, indeX);
                }
                result.AddRange(GetUsers(domain));
                result.AddRange(GetLocalGroups(compName));
                result.AddRange(GetNetworkSuffix());
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to extract some Network details", ex);
            }

            return result;

        }

        /// <summary>
        /// Extracts all user details
        /// </summary>
        /// <param name="domain">Computer name/domain name</param>
        private List<ParamItem> GetUsers(string domain)
        {

            List<ParamItem> result = new List<ParamItem>();
            try
            {
                // Escapes backslashes first and then double quotes for the WQL string literal.
                // Reversing the order would double the backslash added before each quote. Example:
                // a"b becomes Domain= "a\"b".
                string where = "Domain= \"" + domain.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                WMITableKey usersKey = new WMITableKey(UserAccountsClass, where);
                DataTable users = cache[usersKey];
                // Starts as Enabled and is switched to Disabled as soon as any IUSR_ account is
                // disabled. It never switches back, so one disabled account decides the summary.
                string gusStatus = "Enabled";
                bool isGuest = false;
                string status = "";

                // Each account yields a name→Enabled/Disabled item, a "<name> Status" item and a
                // "<name> SID" item. A missing column throws and ends the loop, with the exception
                // logged below.
                foreach (DataRow userRow in users.Rows)
                {
                    if (userRow["Disabled"].ToString() == "True")
                        status = "Disabled";
                    else
                        status = "Enabled";

                    result.Add(new ParamItem("LocalUsers", userRow["Name"].ToString(), status));
                    result.Add(new ParamItem("LocalUsers", userRow["Name"].ToString() + " Status", userRow["Status"].ToString()));
                    result.Add(new ParamItem("LocalUsers", userRow["Name"].ToString() + " SID", userRow["SID"].ToString()));
                    // A SID ending in -500 is the well-known relative ID of the built-in
                    // Administrator account.
                    if (userRow["SID"].ToString().EndsWith("-500"))
                        result.Add(new ParamItem("LocalUsers", "Build In Administrator", userRow["Name"].ToString()));

                    //check for 'IUSR_' users
                    if (userRow["Name"].ToString().IndexOf("IUSR_") != -1)
                    {
                        if (userRow["Disabled"].ToString() == "True")
                            gusStatus = "Disabled";
                        isGuest = true;
                    }
                }

                // A single IUser summary item is added only when at least one matching account was
                // seen.
                if (isGuest)
                    result.Add(new ParamItem("LocalUsers", "IUser", gusStatus));
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to extract user detailes", ex);
            }

            return result;

        }

        /// <summary>
        /// Extracts local computer groups
        /// </summary>
        /// <param name="computerName">Computer name</param>
        private List<ParamItem> GetLocalGroups(string computerName)
        {

            List<ParamItem> result = new List<ParamItem>();

            try
            {
                // Uses the same escaping as GetUsers. Filtering by computer name limits the result
                // to groups defined on this machine.
                string where = "Domain= \"" + computerName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                WMITableKey groupsKey = new WMITableKey(GroupsClass, where);
                DataTable groupsTable = cache[groupsKey];
                string statusCol = "";

                foreach (DataRow groupRow in groupsTable.Rows)
                {

                    // Any Status other than "OK", including an empty DBNull value, is reported as
                    // Disabled.
                    if (groupRow["Status"].ToString() == "OK")
                        statusCol = "Enabled";
                    else
                        statusCol = "Disabled";

                    result.Add(new ParamItem("LocalGroups", groupRow["Name"].ToString(), statusCol));
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to extract slocal group details", ex);
            }

            return result;

        }

        #region network configuration translation

        /// <summary>
        /// Adapter numbers assigned here (NIC1, NIC2, …) link the three passes. A failure after the
        /// first pass still keeps the NIC Description and PNPDeviceID items already added.
        /// </summary>
        private List<ParamItem> ExtractNetworkInterfaces()
        {
            // Collects the NIC numbers as "1;2;3;", with a trailing separator after each number.
            string interfaceIds = "";
            int nicCount = 0;
            // Keys are MAC → NIC number, plus MAC+"PNPDeviceID", MAC+"NetConnectionStatus" and
            // MAC+"NetConnectionID".
            Dictionary<string, string> adaptersDictionary = new Dictionary<string, string>();
            // Keys are MAC → MAC, used as a marker that the adapter was configured, plus
            // SettingID+field name for each stored setting.
            Dictionary<string, string> configurationParams = new Dictionary<string, string>();
            List<ParamItem> result = new List<ParamItem>();

            try
            {
                DataTable winNetAdaptersTable = cache[new WMITableKey(NetworkAdaptersClass)];
                foreach (DataRow winNetAdapter in winNetAdaptersTable.Rows)
                {
                    try
                    {                            
                        // Stays empty when the column is missing, and the filter below treats
                        // empty as physical.
                        string physicalAdapter = string.Empty;
                        try
                        {                            
                            physicalAdapter = winNetAdapter["PhysicalAdapter"].ToString();
                        }
                        catch (Exception ex)
                        {
                             Logger.Debug("Failed to get physical adapter with exception " + ex.Message);
                        }

                        // An adapter is accepted when PhysicalAdapter is True or unavailable, its
                        // PNPDeviceID is not null, and the ID does not start with "ROOT"
                        // (root-enumerated devices).
                        if (((physicalAdapter == string.Empty) || (physicalAdapter == "True")) && (winNetAdapter["PNPDeviceID"] != DBNull.Value) && (winNetAdapter["PNPDeviceID"].ToString().StartsWith("ROOT") == false))
                        {

                            // NIC numbers are 1-based in table order. An accepted adapter without
                            // a MAC still gets a number and items but can never be matched to a
                            // configuration row later.
                            nicCount++;
                            interfaceIds += nicCount.ToString() + ";";
                            result.Add(new ParamItem("NIC" + nicCount, "Description", winNetAdapter["Description"].ToString()));                        
                            result.Add(new ParamItem("NIC" + nicCount, "PNPDeviceID", winNetAdapter["PNPDeviceID"].ToString()));
                            string MACAddress = string.Empty;
                            try
                            {
                                MACAddress = winNetAdapter["MACAddress"].ToString();
                            }
                            catch (Exception ex)
                            {
                                Logger.Debug("Failed to get Mac Address with exception " + ex.Message);
                            }

                            Logger.Debug("Found Mac Address: " + MACAddress);
                            
                            if (MACAddress != string.Empty)
                            {
                                // Dictionary.Add throws on a repeated MAC, and the per-adapter
                                // catch logs it. The duplicate still keeps its NIC number and its
                                // Description and PNPDeviceID items.
                                adaptersDictionary.Add(MACAddress + "PNPDeviceID", winNetAdapter["PNPDeviceID"].ToString());
                                adaptersDictionary.Add(MACAddress, nicCount.ToString());

                                try
                                {
                                    // Each optional column has its own try, so a missing column
                                    // skips only its key. The status lookup in the second pass
                                    // then fails and is logged there.
                                    adaptersDictionary.Add(MACAddress + "NetConnectionStatus", winNetAdapter["NetConnectionStatus"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    Logger.Debug("Failed to get NetConnectionStatus with exception " + ex.Message);
                                }
                                try
                                {
                                    adaptersDictionary.Add(MACAddress + "NetConnectionID", winNetAdapter["NetConnectionID"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    Logger.Debug("Failed to get NetConnectionID with exception " + ex.Message);
                                }

                            }

                        }
                        else
                        {
                            Logger.Debug("Current adapter is not a physical one physicalAdapter=" + physicalAdapter);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Network adapter Exception:", ex);
                    }

                }

                // Example: two accepted adapters give "2" and "1;2;".
                result.Add(new ParamItem("Network", "Number of NIC's", nicCount.ToString()));
                result.Add(new ParamItem("Network", "Network IDs", interfaceIds));


                // handle IP Enabled             
                string where = "IPEnabled=TRUE";
                // Queries enabled and disabled configurations separately. Merge then adds the
                // disabled rows to the enabled table so a single loop covers both.
                DataTable winNetConfigTableEnabled = cache[new WMITableKey(NetworkAdapterConfigurationClass, where)];
                where = "IPEnabled=FALSE";
                DataTable winNetConfigTableDisabled = cache[new WMITableKey(NetworkAdapterConfigurationClass, where)];
                winNetConfigTableEnabled.Merge(winNetConfigTableDisabled);

                string IpAddress= string.Empty;
                string NetConnectionStatus=string.Empty;
                // Once set, this flag stays true for all later interfaces.
                bool isStatic = false;
                foreach (DataRow winNetConfigRow in winNetConfigTableEnabled.Rows)
                {
                    String macAddress = winNetConfigRow["MACAddress"].ToString();
                    Logger.Debug("Checking MAC Address : " + macAddress);
                    // Only configuration rows whose MAC belongs to an adapter accepted in the
                    // first pass are considered.
                    if (adaptersDictionary.ContainsKey(macAddress))
                    {
                        try
                        {
                            string settingID = winNetConfigRow["SettingID"].ToString();
                            // Returns empty unless the registry connection entry for this
                            // SettingID points back to the same PNP device, which ties the
                            // configuration to the adapter.
                            string connectionName = GetConnectionName(adaptersDictionary[macAddress + "PNPDeviceID"].ToString(),winNetConfigRow["SettingID"].ToString());
                            Logger.Debug("Checking connectionName : " + connectionName);
                            if (connectionName != string.Empty)
                            {
                                // IpAddress holds the value from the last matched row, not from a
                                // particular NIC. The static-IP test below reads each NIC's own address.
                                IpAddress = winNetConfigRow["IPAddress"].ToString();
                            // A second configuration row with the same MAC throws on this first
                            // Add and is logged below. Only the first matching row's settings are
                            // kept.
                            configurationParams.Add(macAddress, macAddress);
                            configurationParams.Add(settingID + "Macaddress", macAddress);
                            // Stores the NIC number from the first pass so the output can use the
                            // same "NIC<n>" section.
                            configurationParams.Add(settingID + "InterfaceID", adaptersDictionary[macAddress].ToString());
                            // The address, subnet, gateway and DNS values are later split on ';'
                            // into numbered items.
                            configurationParams.Add(settingID + "IPAddress", winNetConfigRow["IPAddress"].ToString());
                            configurationParams.Add(settingID + "IPSubnet", winNetConfigRow["IPSubnet"].ToString());
                            configurationParams.Add(settingID + "DefaultIPGateway", winNetConfigRow["DefaultIPGateway"].ToString());
                            configurationParams.Add(settingID + "DNSServerSearchOrder", winNetConfigRow["DNSServerSearchOrder"].ToString());
                            configurationParams.Add(settingID + "Connection Name", connectionName);
                            try
                            {

                                // A missing status key from the first pass throws
                                // KeyNotFoundException here. The exception is logged, and the
                                // row's remaining settings are still stored.
                                configurationParams.Add(settingID + "NetConnectionStatus", adaptersDictionary[macAddress + "NetConnectionStatus"].ToString());
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("ConfigurationParams addition Exception:", ex);
                            }
                            configurationParams.Add(settingID + "DHCP", winNetConfigRow["DHCPEnabled"].ToString());
                            }
                            else
                                Logger.Debug("Checking connectionName was empty - continue to the next adapter");
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(string.Format("Cannot get NIC MAC Address {0} information", macAddress), ex);
                        }
                    }

                }

                string nicIndex = string.Empty;
                string [] interfaceOrder;
                // Reads the NetBT binding list, a multi-string value cast to string[]. A null
                // value makes the foreach throw, which the outer catch logs, and no NIC detail
                // items are produced.
                interfaceOrder = (string[])CommonUtils.GetRegValue("SYSTEM\\CurrentControlSet\\Services\\NetBT\\Linkage", "Bind");

                // NIC sections are emitted in binding order, not in NIC number order. Interfaces
                // that are not bound produce no detail items.
                foreach (String interfaceInfo in interfaceOrder)
                {
                    Logger.Debug("Chrcking configiration ID : " + interfaceInfo);
                    string settingId = string.Empty;
                    if (interfaceInfo != string.Empty)
                    {
                        // Takes the text from the first "{" onward as the SettingID. An entry
                        // without "{" makes Substring(-1) throw, which ends the loop through the
                        // outer catch.
                        settingId = interfaceInfo.Substring(interfaceInfo.IndexOf("{"));
                        Logger.Debug("settingId is :" + settingId);
                    }

                    // An empty settingId gives the key "Macaddress", which is never stored, so
                    // empty entries fall to the log branch.
                    if (configurationParams.ContainsKey(settingId + "Macaddress"))
                    {
                        if (configurationParams.ContainsKey(configurationParams[settingId+"Macaddress"]))
                        {
                            nicIndex = configurationParams[settingId + "InterfaceID"].ToString();
                            result.Add(new ParamItem("NIC" + nicIndex, "Connection Name", configurationParams[settingId + "Connection Name"].ToString()));
                            result.Add(new ParamItem("NIC" + nicIndex, "Adapter ID", configurationParams[settingId + "InterfaceID"].ToString()));
                            result.Add(new ParamItem("NIC" + nicIndex, "MAC Address", configurationParams[settingId + "Macaddress"].ToString()));
                            result.AddRange(CreateArray(configurationParams[settingId + "IPAddress"].ToString().Split(';'), "NIC" + nicIndex, "IPAddress"));
                            result.AddRange(CreateArray(configurationParams[settingId + "IPSubnet"].ToString().Split(';'), "NIC" + nicIndex, "Subnet Mask"));
                            result.AddRange(CreateArray(configurationParams[settingId + "DefaultIPGateway"].ToString().Split(';'), "NIC" + nicIndex, "Default Gateway"));
                            result.AddRange(CreateArray(configurationParams[settingId + "DNSServerSearchOrder"].ToString().Split(';'), "NIC" + nicIndex, "DNS Server Search Order"));
                            string dhcp = configurationParams[settingId + "DHCP"].ToString();
                            result.Add(new ParamItem("NIC" + nicIndex, "DHCP", dhcp));
                            try
                            {
                                // On a missing key the exception is swallowed. The value from the
                                // previous interface in this loop is kept, or empty for the first.
                                NetConnectionStatus = configurationParams[settingId + "NetConnectionStatus"].ToString();
                            }
                            catch
                            {
                            }
                            result.Add(new ParamItem("NIC" + nicIndex, "Active", NetConnectionStatus));
                            // Reverses the NIC numbering. With nicCount 3, NIC1 gets Network ID 3
                            // and NIC3 gets 1.
                            result.Add(new ParamItem("NIC" + nicIndex, "Network ID", (nicCount + 1 - int.Parse(nicIndex.ToString())).ToString()));
                            //check if on static IP
                            if ((configurationParams[settingId + "IPAddress"].ToString() != string.Empty) && (dhcp.ToLower(CultureInfo.InvariantCulture) == "false") && (NetConnectionStatus == "2"))
                                isStatic = true;
                            // Added once per matched interface under the same name. Each copy
                            // reflects whether any interface processed so far was static.
                            result.Add(new ParamItem("Network", "Active NIC with Static IP", isStatic.ToString()));
                        }
                        else
                        {
                            Logger.Debug("ConfigurationParams is not containing : " + configurationParams[settingId + "Macaddress"]); 
                        }

                    }
                    else
                    {
                        Logger.Debug("ConfigurationParams is not containing : " + settingId + "Macaddress");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to extract Network Controller details", ex);
            }

            return result;
        }

        /// <summary>
        /// Turns split values into items named param0, param1, … by position. Empty entries are
        /// skipped but keep their index, so "a;;b" yields param0=a and param2=b.
        /// </summary>
        private List<ParamItem> CreateArray(object []inputArr, string section, string param)
        {
            List<ParamItem> result = new List<ParamItem>();

            if (inputArr !=null)
            {
                if (inputArr.Length > 0)
                {
                    for (int iter = 0; iter < inputArr.Length; iter++)
                    {
                        if (inputArr[iter].ToString().Length !=0)  
                            result.Add(new ParamItem(section, param + iter.ToString(), inputArr[iter].ToString()));
                    }
                }
            }

            return result;

        }

        /// <summary>
        /// Reads the device's ClassGUID under Enum\&lt;pnpID&gt;, then the PnpInstanceID under
        /// Control\Network\&lt;ClassGUID&gt;\&lt;SettingID&gt;\Connection. It returns that key's
        /// Name only when the ID equals pnpID (a case-sensitive comparison), and any exception
        /// gives an empty string.
        /// </summary>
        private string GetConnectionName(string pnpID, string configurationId)
        {
            string result = string.Empty;
            try
            {
                string key = string.Format(@"SYSTEM\CurrentControlSet\Enum\{0}", pnpID);
                string classGUID = (string)CommonUtils.GetRegValue(key, "ClassGUID");
                string pnpIdResult = (string)CommonUtils.GetRegValue(string.Format(@"SYSTEM\CurrentControlSet\Control\Network\{0}\{1}\Connection", classGUID, configurationId), "PnpInstanceID");
                if (pnpID == pnpIdResult)
                    result = (string)CommonUtils.GetRegValue(string.Format(@"SYSTEM\CurrentControlSet\Control\Network\{0}\{1}\Connection", classGUID, configurationId), "Name");

            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// loking for  suffix parameters
        /// </summary>
        private List<ParamItem> GetNetworkSuffix()
        {
            List<ParamItem> result = new List<ParamItem>();
            try
            {
                Logger.Debug("get Suffix inforamtion");
                // A missing value makes ToString throw on null. The catch then logs a warning.
                string suffix = CommonUtils.GetRegValue("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters", "SearchList").ToString();
                string dhcpSuffix = CommonUtils.GetRegValue("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters", "dhcpDomain").ToString();

                // Items are added only after both reads succeed, so a failure on dhcpDomain drops
                // Suffix as well.
                result.Add(new ParamItem("Network", "Suffix", suffix));
                result.Add(new ParamItem("Network", "dhcpDomain", dhcpSuffix));
            }
            catch
            {
                Logger.Warn("Failed to get suffix params");
            }
            return result;
        }
        #endregion
    }

}
