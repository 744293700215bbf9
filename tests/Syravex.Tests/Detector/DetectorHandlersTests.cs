/*
 * Checks the output of each detector handler's ExtractParameters. Each expected value is
 * recomputed from the same WMITableCache rows the handler reads, so the assertions follow whatever
 * this machine reports rather than fixed values. xUnit builds a new class instance for every test,
 * so each test gets its own WmiAccess and cache, shared by the handler and the assertions.
 * Registry-dependent branches are reached by writing HKLM values through RegistryValues.
 * Locale-dependent output is driven by setting LC_ALL around the handler call and restoring it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Detector.DataManagement;
using DetectorLibrary.DetectorHandlers;
using Microsoft.Win32;
using SRCommon;
using SRCommon.Parser;
using Xunit;

namespace Syravex.Tests.Detector
{
    /// <summary>
    /// The handlers' extraction rules, on the answers the WMI stand-in gives from this machine.
    /// Registry values only Windows holds are written into Mono's registry and taken away again.
    /// </summary>
    public class DetectorHandlersTests
    {
        private readonly WmiAccess m_wmi = new WmiAccess();
        private readonly WMITableCache m_cache;

        public DetectorHandlersTests()
        {
            // The cache wraps the same WmiAccess that the handlers receive, so the tests and the
            // handlers see the same WMI answers.
            m_cache = new WMITableCache(m_wmi);
        }

        private static string Value(List<ParamItem> items, string section, string parameter)
        {
            // Single fails when the item is missing or appears twice, so each lookup also checks
            // that the item is unique.
            return items.Single(i => i.Section == section && i.Parameter == parameter).Value;
        }

        /// <summary>Writes HKLM values for the test's length, then deletes the keys it made.</summary>
        private sealed class RegistryValues : IDisposable
        {
            private readonly List<string> m_created = new List<string>();

            public void Set(string key, string name, object value)
            {
                // Set walks the key's prefixes from the root and records only the first one that
                // is missing, since deleting that tree removes everything below it. For example,
                // with key A\B\C where A exists and A\B does not, it records "A\B".
                string[] parts = key.Split('\\');
                for (int i = 1; i <= parts.Length; i++)
                {
                    string path = string.Join("\\", parts, 0, i);
                    if (Registry.LocalMachine.OpenSubKey(path) == null)
                    {
                        m_created.Add(path);
                        break;
                    }
                }
                // CreateSubKey creates every missing level of the path at once before the value is
                // written.
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                    k.SetValue(name, value);
            }

            public void Dispose()
            {
                // The recorded trees are deleted in reverse order of creation.
                for (int i = m_created.Count - 1; i >= 0; i--)
                    Registry.LocalMachine.DeleteSubKeyTree(m_created[i]);
            }
        }

        [Fact]
        public void Network_reports_the_computer_its_accounts_and_numbers_the_physical_adapters()
        {
            List<ParamItem> items = new Network(m_cache, m_wmi).ExtractParameters();

            // The first row of Win32_ComputerSystem describes this machine.
            DataRow computer = m_cache["Win32_ComputerSystem"].Rows[0];
            string name = computer["Name"].ToString();
            Assert.Equal(name, Value(items, "Network", "Computer Name"));
            // The test expects DomainRole 0. For that role the handler reports the computer name
            // as the Domain and "Standalone Workstation" as the role.
            Assert.Equal("0", computer["DomainRole"].ToString());
            Assert.Equal(name, Value(items, "Network", "Domain"));
            Assert.Equal("Standalone Workstation", Value(items, "OtherNetwork", "Domain Role"));

            // The key carries the same class and Domain condition as the handler's query, so the
            // test checks exactly the accounts the handler saw.
            DataTable users = m_cache[new WMITableKey("Win32_UserAccount", "Domain= \"" + name + "\"")];
            Assert.NotEmpty(users.Rows);
            foreach (DataRow user in users.Rows)
            {
                // Each account gives two items: its state ("Disabled" or "Enabled") under its
                // name, and its SID under "<name> SID".
                Assert.Equal(user["Disabled"].ToString() == "True" ? "Disabled" : "Enabled", Value(items, "LocalUsers", user["Name"].ToString()));
                Assert.Equal(user["SID"].ToString(), Value(items, "LocalUsers", user["Name"] + " SID"));
            }
            // The root group is reported as Enabled.
            Assert.Equal("Enabled", Value(items, "LocalGroups", "root"));

            // Only adapters whose PhysicalAdapter is True and whose PNPDeviceID does not start
            // with "ROOT" count. They are numbered from 1 in table order.
            DataRow[] physical = m_cache[new WMITableKey("Win32_NetworkAdapter")].Rows.Cast<DataRow>()
                .Where(a => a["PhysicalAdapter"].ToString() == "True" && !a["PNPDeviceID"].ToString().StartsWith("ROOT")).ToArray();
            Assert.Equal(physical.Length.ToString(), Value(items, "Network", "Number of NIC's"));
            // Network IDs lists each number followed by ';', so two adapters give "1;2;".
            Assert.Equal(string.Concat(physical.Select((a, i) => (i + 1) + ";")), Value(items, "Network", "Network IDs"));
            for (int i = 0; i < physical.Length; i++)
                Assert.Equal(physical[i]["PNPDeviceID"].ToString(), Value(items, "NIC" + (i + 1), "PNPDeviceID"));
            // Adapters whose device id starts with ROOT never show up among the items.
            Assert.DoesNotContain(items, i => i.Parameter == "PNPDeviceID" && i.Value.StartsWith("ROOT"));
        }

        [Fact]
        public void Network_joins_each_bound_configuration_to_its_adapter_by_mac_address()
        {
            // The first physical adapter that has a MAC address is chosen, and its configuration
            // is found by that MAC.
            DataRow adapter = m_cache[new WMITableKey("Win32_NetworkAdapter")].Rows.Cast<DataRow>()
                .First(a => a["PhysicalAdapter"].ToString() == "True" && a["MACAddress"] != DBNull.Value);
            // Both configuration queries, as the handler reads them: in a network namespace the
            // host's adapters are still listed, without their addresses (an empty entry gives no item).
            DataRow config = m_cache[new WMITableKey("Win32_NetworkAdapterConfiguration", "IPEnabled=TRUE")].Rows.Cast<DataRow>()
                .Concat(m_cache[new WMITableKey("Win32_NetworkAdapterConfiguration", "IPEnabled=FALSE")].Rows.Cast<DataRow>())
                .Single(c => c["MACAddress"].ToString() == adapter["MACAddress"].ToString());
            string settingId = config["SettingID"].ToString();
            string pnpId = adapter["PNPDeviceID"].ToString();
            // The same class id is written as the adapter's ClassGUID and used in the
            // Control\Network path, so the handler can get from the adapter to its connection
            // entry.
            const string netClass = "{4D36E972-E325-11CE-BFC1-08002BE10318}";

            List<ParamItem> items;
            using (var registry = new RegistryValues())
            {
                // The NetBT Bind list names the configuration's SettingID, which marks that
                // configuration as bound.
                registry.Set(@"SYSTEM\CurrentControlSet\Services\NetBT\Linkage", "Bind", new[] { @"\Device\NetBT_Tcpip_" + settingId });
                registry.Set(@"SYSTEM\CurrentControlSet\Enum\" + pnpId, "ClassGUID", netClass);
                // The connection entry points back to the adapter's PNP id and gives the
                // connection its name.
                registry.Set(@"SYSTEM\CurrentControlSet\Control\Network\" + netClass + "\\" + settingId + @"\Connection", "PnpInstanceID", pnpId);
                registry.Set(@"SYSTEM\CurrentControlSet\Control\Network\" + netClass + "\\" + settingId + @"\Connection", "Name", "Local Area Connection");
                items = new Network(m_cache, m_wmi).ExtractParameters();
            }

            // With exactly one configuration bound, the count is 1 and the chosen adapter becomes
            // NIC1.
            Assert.Equal("1", Value(items, "Network", "Number of NIC's"));
            Assert.Equal("Local Area Connection", Value(items, "NIC1", "Connection Name"));
            Assert.Equal(adapter["MACAddress"].ToString(), Value(items, "NIC1", "MAC Address"));
            // IPAddress holds a ';'-separated list. The handler adds one IPAddressN item per
            // non-empty entry, numbered from 0, so a list with no addresses gives none.
            string[] addresses = config["IPAddress"].ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(addresses.FirstOrDefault(), items.SingleOrDefault(i => i.Section == "NIC1" && i.Parameter == "IPAddress0")?.Value);
            Assert.Equal(addresses.Length, items.Count(i => i.Section == "NIC1" && i.Parameter.StartsWith("IPAddress")));
            string gateway = config["DefaultIPGateway"].ToString();
            // An empty gateway gives no Default Gateway0 item.
            Assert.Equal(gateway.Length == 0 ? null : gateway, items.SingleOrDefault(i => i.Section == "NIC1" && i.Parameter == "Default Gateway0")?.Value);
            Assert.Equal("2", Value(items, "NIC1", "Active"));
            Assert.Equal("1", Value(items, "NIC1", "Network ID"));
            // The static-IP flag is "True" only when the adapter has at least one address and
            // DHCPEnabled is "False".
            Assert.Equal((addresses.Length > 0 && config["DHCPEnabled"].ToString() == "False").ToString(), Value(items, "Network", "Active NIC with Static IP"));
        }

        [Fact]
        public void Security_merges_the_rights_of_each_trustee_of_a_fixed_disk()
        {
            // The section name carries the mount path, "/" giving "Access_rights_/_". A trustee
            // that holds several entries has their rights joined with ';', owner entry first, so
            // root as owner and as group gives two values.
            List<ParamItem> items = new Security(m_cache, m_wmi).ExtractParameters();

            // The root file system: owner root rwx, group root r-x, others r-x.
            Assert.Equal("Read_Write_Execute;Read_Execute", Value(items, "Access_rights_/_", "root"));
            // The permissions for others are reported under the trustee "Everyone".
            Assert.Equal("Read_Execute", Value(items, "Access_rights_/_", "Everyone"));
        }

        [Fact]
        public void Services_reports_each_service_state_and_start_mode()
        {
            List<ParamItem> items = new Services(m_cache, m_wmi).ExtractParameters();

            DataTable services = m_cache["win32_Service"];
            // The service list must contain an ssh entry.
            Assert.Contains(services.Rows.Cast<DataRow>(), s => s["Name"].ToString() == "ssh");
            // Each service gives exactly two items, its state and its start mode, and the handler
            // adds nothing else.
            Assert.Equal(services.Rows.Count * 2, items.Count);
            foreach (DataRow service in services.Rows)
            {
                // The Started value "True" becomes "Started"; anything else becomes "Stopped".
                Assert.Equal(service["Started"].ToString() == "True" ? "Started" : "Stopped", Value(items, "Services", service["Name"].ToString()));
                Assert.Equal(service["StartMode"].ToString(), Value(items, "Services", service["Name"] + " Start Mode"));
            }
        }

        [Fact]
        public void WindowsAdj_reports_the_system_its_language_time_zone_and_registry_defaults()
        {
            // LC_ALL is saved, then restored in the finally block, so later tests see the original
            // locale even when the handler throws.
            string lcAll = Environment.GetEnvironmentVariable("LC_ALL");
            // With de_DE the handler reports LanguageID 1031 and the name "German Germany".
            Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8");
            List<ParamItem> items;
            try
            {
                items = new WindowsAdj(m_cache, m_wmi).ExtractParameters();
            }
            finally
            {
                Environment.SetEnvironmentVariable("LC_ALL", lcAll);
            }

            DataRow os = m_cache["Win32_OperatingSystem"].Rows[0];
            // The system's caption is reported with " SP 0" appended.
            Assert.Equal(os["Caption"] + " SP 0", Value(items, "WindowsAdj", "Operating System"));
            Assert.Equal("1031", Value(items, "OtherWindowsAdj", "LanguageID"));
            Assert.Equal("German Germany", Value(items, "OtherWindowsAdj", "Language"));
            DataRow zone = m_cache["Win32_TimeZone"].Rows[0];
            // Bias and DaylightBias are copied from the first Win32_TimeZone row.
            Assert.Equal(zone["Bias"].ToString(), Value(items, "TimeZone", "Bias"));
            Assert.Equal(zone["DaylightBias"].ToString(), Value(items, "TimeZone", "DaylightBias"));
            // SAVTimeStamp must be exactly twelve lowercase hex digits.
            Assert.Matches("^[0-9a-f]{12}$", Value(items, "WindowsAdj", "SAVTimeStamp"));
            Assert.Equal("Yes", Value(items, "WindowsAdj", "DayLightSaving"));
            // IISWEB, LicenseMode and Genuine take the fixed values the handler gives on this
            // platform, spelled exactly as the handler writes them.
            Assert.Equal("N/A", Value(items, "WindowsAdj", "IISWEB"));
            Assert.Equal("Per Sever", Value(items, "WindowsAdj", "LicenseMode"));
            Assert.Equal("False", Value(items, "Operating System", "Genuine"));
            // PATH is copied from the process environment.
            Assert.Equal(Environment.GetEnvironmentVariable("PATH"), Value(items, "Environment", "PATH"));
        }

        [Fact]
        public void WindowsAdj_reports_the_system_with_an_empty_language_for_a_language_id_not_in_its_table()
        {
            string lcAll = Environment.GetEnvironmentVariable("LC_ALL");
            // The cy_GB locale gives LanguageID 1106, which has no entry in the handler's language
            // table.
            Environment.SetEnvironmentVariable("LC_ALL", "cy_GB.UTF-8");
            List<ParamItem> items;
            try
            {
                items = new WindowsAdj(m_cache, m_wmi).ExtractParameters();
            }
            finally
            {
                Environment.SetEnvironmentVariable("LC_ALL", lcAll);
            }

            DataRow os = m_cache["Win32_OperatingSystem"].Rows[0];
            Assert.Equal(os["Caption"] + " SP 0", Value(items, "WindowsAdj", "Operating System"));
            Assert.Equal("1106", Value(items, "OtherWindowsAdj", "LanguageID"));
            // A missing table entry still produces the Language item, with an empty string rather
            // than no item.
            Assert.Equal(string.Empty, Value(items, "OtherWindowsAdj", "Language"));
        }

        [Fact]
        public void WindowsComponents_reports_features_by_caption_on_servers_and_by_name_elsewhere()
        {
            DataRow[] features = m_cache["Win32_OptionalFeature"].Rows.Cast<DataRow>().ToArray();
            // The feature must be installed (InstallState "1") and have a caption no other feature
            // shares, so looking it up by caption finds exactly one item.
            DataRow installed = features.First(f => f["InstallState"].ToString() == "1"
                && features.Count(g => g["Caption"].ToString() == f["Caption"].ToString()) == 1);
            List<ParamItem> server, desktop;
            using (var registry = new RegistryValues())
            {
                // The ProductName value decides the report. A server name lists features by
                // caption; a desktop name lists them by Name. Both runs happen inside one registry
                // scope, with the value overwritten between them.
                registry.Set(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "Windows Server 2008 R2");
                server = new WindowsComponents(m_cache, m_wmi).ExtractParameters();
                registry.Set(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "Windows 7 Professional");
                desktop = new WindowsComponents(m_cache, m_wmi).ExtractParameters();
            }

            // On a server every feature appears in WindowsServerFeaturesAndRoles whether installed
            // or not, while Applications lists only the installed ones.
            Assert.Equal(features.Length, server.Count(i => i.Section == "WindowsServerFeaturesAndRoles"));
            Assert.Equal("Yes", Value(server, "WindowsServerFeaturesAndRoles", installed["Caption"].ToString()));
            Assert.Equal("Yes", Value(server, "Applications", installed["Caption"].ToString()));
            Assert.Equal(features.Count(f => f["InstallState"].ToString() == "1"), server.Count(i => i.Section == "Applications"));
            // On a desktop, features are listed by Name under WindowsFeatures, and the server
            // section does not appear.
            Assert.Equal("Yes", Value(desktop, "WindowsFeatures", installed["Name"].ToString()));
            Assert.DoesNotContain(desktop, i => i.Section == "WindowsServerFeaturesAndRoles");
        }
    }
}
