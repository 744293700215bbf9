// Part of the WMI stand-in (see HostWmi.cs): reads this machine's own facts and shapes them as the
// instances of the Win32_* classes the detector handlers query. Each method says where its facts
// come from; nothing here is a canned value.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace WmiHost
{
    internal static class HostFacts
    {
        private const string NetClassFolder = "/sys/class/net";

        /// <summary>Win32_ComputerSystem: the host's name, its DNS domain and the signed-in user.</summary>
        internal static List<Dictionary<string, object>> ComputerSystem()
        {
            string dnsHostName = Dns.GetHostName();
            string domain = null;
            try
            {
                string fqdn = Dns.GetHostEntry(dnsHostName).HostName;
                if (fqdn.IndexOf('.') > 0)
                    domain = fqdn.Substring(fqdn.IndexOf('.') + 1);
            }
            catch (SocketException)
            {
            }
            // A host joined to a Windows (Kerberos) domain holds a machine keytab: member
            // workstation (1); otherwise it is a standalone workstation (0).
            ushort domainRole = (ushort)(File.Exists("/etc/krb5.keytab") ? 1 : 0);
            return List(Row(
                "Name", Environment.MachineName,
                "DNSHostName", dnsHostName,
                "Domain", domain,
                "DomainRole", domainRole,
                "UserName", Environment.UserDomainName + "\\" + Environment.UserName));
        }

        /// <summary>
        /// Win32_UserAccount: the accounts of /etc/passwd. An account whose password is locked in
        /// /etc/shadow or whose shell refuses logins is disabled (WMI's Status is then Degraded).
        /// SIDs follow the S-1-22-1-uid form used for Unix users.
        /// </summary>
        internal static List<Dictionary<string, object>> UserAccounts()
        {
            Dictionary<string, string> shadow = new Dictionary<string, string>();
            try
            {
                foreach (string[] f in ColonFile("/etc/shadow"))
                    shadow[f[0]] = f.Length > 1 ? f[1] : string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
            }
            var result = new List<Dictionary<string, object>>();
            foreach (string[] f in ColonFile("/etc/passwd"))
            {
                if (f.Length < 7)
                    continue;
                string password;
                bool locked = shadow.TryGetValue(f[0], out password) && password.StartsWith("!");
                bool noLogin = f[6].EndsWith("/nologin") || f[6].EndsWith("/false");
                bool disabled = locked || noLogin;
                result.Add(Row(
                    "Name", f[0],
                    "Domain", Environment.MachineName,
                    "FullName", f[4].Split(',')[0],
                    "SID", "S-1-22-1-" + f[2],
                    "Disabled", disabled,
                    "LocalAccount", true,
                    "Status", disabled ? "Degraded" : "OK"));
            }
            return result;
        }

        /// <summary>Win32_Group: the groups of /etc/group (SIDs in the S-1-22-2-gid form).</summary>
        internal static List<Dictionary<string, object>> Groups()
        {
            return ColonFile("/etc/group").Where(f => f.Length >= 3).Select(f => Row(
                "Name", f[0],
                "Domain", Environment.MachineName,
                "SID", "S-1-22-2-" + f[2],
                "LocalAccount", true,
                "Status", "OK")).ToList();
        }

        /// <summary>
        /// Win32_NetworkAdapter: the interfaces in /sys/class/net. One backed by a device is
        /// physical, its PNP ID made of the device's bus and name; a software interface gets a
        /// ROOT\NET\ ID, as Windows gives its software adapters.
        /// </summary>
        internal static List<Dictionary<string, object>> NetworkAdapters()
        {
            var result = new List<Dictionary<string, object>>();
            foreach (string dir in NetFolders())
            {
                string name = Path.GetFileName(dir);
                string device = Path.Combine(dir, "device");
                bool physical = Directory.Exists(device);
                string pnpId = physical
                    ? Path.GetFileName(Run("readlink", "-f", device + "/subsystem").Trim()).ToUpperInvariant() + "\\" + Path.GetFileName(Run("readlink", "-f", device).Trim())
                    : "ROOT\\NET\\" + name;
                string driver = physical ? Uevent(Path.Combine(device, "uevent"), "DRIVER") : null;
                int flags = Convert.ToInt32(ReadLine(Path.Combine(dir, "flags")) ?? "0", 16);
                // 0 Disconnected (interface down), 2 Connected, 7 Media disconnected (no carrier).
                ushort status = (ushort)((flags & 1) == 0 ? 0 : ReadLine(Path.Combine(dir, "carrier")) == "1" ? 2 : 7);
                result.Add(Row(
                    "Name", driver ?? name,
                    "Description", driver ?? name,
                    "DeviceID", ReadLine(Path.Combine(dir, "ifindex")),
                    "InterfaceIndex", Convert.ToUInt32(ReadLine(Path.Combine(dir, "ifindex"))),
                    "AdapterType", ReadLine(Path.Combine(dir, "type")) == "1" ? "Ethernet 802.3" : null,
                    "MACAddress", Mac(dir),
                    "NetConnectionID", name,
                    "NetConnectionStatus", status,
                    "PhysicalAdapter", physical,
                    "PNPDeviceID", pnpId));
            }
            return result;
        }

        /// <summary>
        /// Win32_NetworkAdapterConfiguration: per interface its IPv4 addresses and masks, IPv6
        /// addresses and prefix lengths (/proc/net/if_inet6), default gateway (/proc/net/route),
        /// the resolvers of /etc/resolv.conf and whether a DHCP client holds a lease for it. The
        /// SettingID is a GUID made from the interface's name and MAC address.
        /// </summary>
        internal static List<Dictionary<string, object>> NetworkAdapterConfigurations()
        {
            string[] resolvers = ReadLines("/etc/resolv.conf")
                .Select(l => l.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length > 1 && f[0] == "nameserver").Select(f => f[1]).ToArray();
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var result = new List<Dictionary<string, object>>();
            foreach (string dir in NetFolders())
            {
                string name = Path.GetFileName(dir);
                string index = ReadLine(Path.Combine(dir, "ifindex"));
                var addresses = new List<string>();
                var subnets = new List<string>();
                NetworkInterface ni = interfaces.FirstOrDefault(n => n.Name == name);
                if (ni != null)
                {
                    foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (a.Address.AddressFamily != AddressFamily.InterNetwork)
                            continue;
                        addresses.Add(a.Address.ToString());
                        subnets.Add(a.IPv4Mask == null ? null : a.IPv4Mask.ToString());
                    }
                }
                foreach (string[] f in ReadLines("/proc/net/if_inet6").Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                {
                    if (f.Length < 6 || f[5] != name)
                        continue;
                    byte[] bytes = Enumerable.Range(0, 16).Select(i => Convert.ToByte(f[0].Substring(i * 2, 2), 16)).ToArray();
                    addresses.Add(new IPAddress(bytes).ToString());
                    subnets.Add(Convert.ToInt32(f[2], 16).ToString(CultureInfo.InvariantCulture));
                }
                string[] gateways = ReadLines("/proc/net/route").Skip(1)
                    .Select(l => l.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .Where(f => f.Length > 2 && f[0] == name && f[1] == "00000000")
                    .Select(f => new IPAddress(Convert.ToUInt32(f[2], 16)).ToString()).ToArray();
                bool ipEnabled = addresses.Count > 0;
                string mac = Mac(dir);
                result.Add(Row(
                    "Index", Convert.ToUInt32(index),
                    "InterfaceIndex", Convert.ToUInt32(index),
                    "Description", name,
                    "MACAddress", mac,
                    "SettingID", "{" + NameGuid(name + "/" + mac).ToString().ToUpperInvariant() + "}",
                    "IPEnabled", ipEnabled,
                    "IPAddress", ipEnabled ? addresses.ToArray() : null,
                    "IPSubnet", ipEnabled ? subnets.ToArray() : null,
                    "DefaultIPGateway", gateways.Length > 0 ? gateways : null,
                    "DNSServerSearchOrder", ipEnabled && resolvers.Length > 0 ? resolvers : null,
                    "DHCPEnabled", HasLease(name, index)));
            }
            return result;
        }

        /// <summary>Win32_LogicalDisk: the mounted file systems, with WMI's drive type numbers.</summary>
        internal static List<Dictionary<string, object>> LogicalDisks()
        {
            var result = new List<Dictionary<string, object>>();
            foreach (DriveInfo d in DriveInfo.GetDrives())
            {
                uint type;
                switch (d.DriveType)
                {
                    case DriveType.NoRootDirectory: type = 1; break;
                    case DriveType.Removable: type = 2; break;
                    case DriveType.Fixed: type = 3; break;
                    case DriveType.Network: type = 4; break;
                    case DriveType.CDRom: type = 5; break;
                    case DriveType.Ram: type = 6; break;
                    default: type = 0; break;
                }
                bool ready = d.IsReady;
                result.Add(Row(
                    "Name", d.Name,
                    "DeviceID", d.Name,
                    "DriveType", type,
                    "FileSystem", ready ? d.DriveFormat : null,
                    "Size", ready ? (object)(ulong)d.TotalSize : null,
                    "FreeSpace", ready ? (object)(ulong)d.TotalFreeSpace : null));
            }
            return result;
        }

        /// <summary>
        /// Win32_Service: the init scripts of /etc/init.d. A service is started when its script's
        /// LSB "status" action exits 0; its start mode comes from the rc*.d links (a start link:
        /// Auto, only stop links: Disabled, none: Manual).
        /// </summary>
        internal static List<Dictionary<string, object>> Services()
        {
            string[] links = Directory.GetDirectories("/etc").Where(d => Path.GetFileName(d).StartsWith("rc") && d.EndsWith(".d"))
                .SelectMany(d => Directory.GetFileSystemEntries(d)).Select(Path.GetFileName).ToArray();
            var result = new List<Dictionary<string, object>>();
            foreach (string script in Directory.GetFiles("/etc/init.d").OrderBy(s => s, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(script);
                if (name == "README" || name == "skeleton" || name == "rc" || name == "rcS" || name.Contains(".dpkg-"))
                    continue;
                int exitCode;
                Run(script, new[] { "status" }, out exitCode);
                bool started = exitCode == 0;
                // Real Win32_Service can also report the Boot and System start modes and pending
                // states such as "Start Pending"; here StartMode is only Auto, Disabled or Manual,
                // taken from rc*.d link names (S20ssh, with "20ssh" cut to "ssh", matches the ssh
                // script), and State is only Running or Stopped, from the status exit code.
                string startMode = links.Any(l => l.StartsWith("S") && l.Substring(3) == name) ? "Auto"
                    : links.Any(l => l.StartsWith("K") && l.Substring(3) == name) ? "Disabled" : "Manual";
                result.Add(Row(
                    "Name", name,
                    "DisplayName", name,
                    "PathName", script,
                    "Started", started,
                    "State", started ? "Running" : "Stopped",
                    "StartMode", startMode));
            }
            return result;
        }

        /// <summary>
        /// Win32_OperatingSystem: /etc/os-release, /proc/meminfo (sizes in KB, as WMI gives them),
        /// the boot time of /proc/stat, the root file system's birth time as the install date, the
        /// system locale and /etc/machine-id as the serial number. Linux has no service packs (0)
        /// and no foreground boost setting (null).
        /// </summary>
        internal static List<Dictionary<string, object>> OperatingSystem()
        {
            string caption = ReadLines("/etc/os-release").Where(l => l.StartsWith("PRETTY_NAME=")).Select(l => l.Substring(12).Trim('"')).FirstOrDefault();
            Dictionary<string, ulong> mem = ReadLines("/proc/meminfo").Select(l => l.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length >= 2).ToDictionary(f => f[0], f => ulong.Parse(f[1], CultureInfo.InvariantCulture));
            string btime = ReadLines("/proc/stat").Where(l => l.StartsWith("btime ")).Select(l => l.Substring(6).Trim()).FirstOrDefault();
            string birth = Run("stat", "-c", "%W", "/").Trim();
            int lcid = SystemLcid();
            return List(Row(
                "Caption", caption,
                "CSName", Environment.MachineName,
                "Version", ReadLine("/proc/sys/kernel/osrelease"),
                "ServicePackMajorVersion", (ushort)0,
                "ForegroundApplicationBoost", null,
                "FreePhysicalMemory", Mem(mem, "MemFree"),
                "TotalVisibleMemorySize", Mem(mem, "MemTotal"),
                "FreeSpaceInPagingFiles", Mem(mem, "SwapFree"),
                "SizeStoredInPagingFiles", Mem(mem, "SwapTotal"),
                "TotalVirtualMemorySize", Mem(mem, "MemTotal") + Mem(mem, "SwapTotal"),
                "InstallDate", birth == string.Empty || birth == "0" || birth == "-" ? null : CimDate(long.Parse(birth, CultureInfo.InvariantCulture)),
                "LastBootUpTime", btime == null ? null : CimDate(long.Parse(btime, CultureInfo.InvariantCulture)),
                "OSLanguage", lcid == 0 ? null : (object)(uint)lcid,
                "Locale", lcid == 0 ? null : lcid.ToString("X4", CultureInfo.InvariantCulture),
                "SerialNumber", ReadLine("/etc/machine-id")));
        }

        /// <summary>Win32_TimeZone: the local time zone; biases in minutes, UTC = local + Bias.</summary>
        internal static List<Dictionary<string, object>> TimeZone()
        {
            TimeZoneInfo zone = TimeZoneInfo.Local;
            TimeZoneInfo.AdjustmentRule rule = zone.GetAdjustmentRules().LastOrDefault(r => r.DateStart <= DateTime.Today) ;
            int daylightBias = zone.SupportsDaylightSavingTime && rule != null ? -(int)rule.DaylightDelta.TotalMinutes : 0;
            // Real Win32_TimeZone also carries the transition fields (DaylightMonth, DaylightDay,
            // StandardHour and the like); this row has none of them, and DaylightBias comes only
            // from the latest adjustment rule already started, so a one-hour DaylightDelta gives
            // -60.
            return List(Row(
                "Caption", zone.DisplayName,
                "StandardName", zone.StandardName,
                "DaylightName", zone.DaylightName,
                "Bias", -(int)zone.BaseUtcOffset.TotalMinutes,
                "StandardBias", 0,
                "DaylightBias", daylightBias));
        }

        /// <summary>Win32_PageFileSetting: the swap areas of /proc/swaps (sizes in MB).</summary>
        internal static List<Dictionary<string, object>> PageFiles()
        {
            return ReadLines("/proc/swaps").Skip(1).Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length >= 3).Select(f => Row(
                    "Name", f[0],
                    "InitialSize", (uint)(ulong.Parse(f[2], CultureInfo.InvariantCulture) / 1024),
                    "MaximumSize", (uint)(ulong.Parse(f[2], CultureInfo.InvariantCulture) / 1024))).ToList();
        }

        /// <summary>
        /// Win32_LogonSession: the logins "who -u" lists, each identified by its login process.
        /// A login from a remote host is RemoteInteractive (10); any other is Interactive (2).
        /// </summary>
        internal static List<Dictionary<string, object>> LogonSessions()
        {
            var result = new List<Dictionary<string, object>>();
            foreach (string line in Run("who", "-u").Split('\n'))
            {
                string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 4)
                    continue;
                string host = f[f.Length - 1].StartsWith("(") ? f[f.Length - 1].Trim('(', ')') : null;
                string pid = f.Reverse().Skip(host == null ? 0 : 1).FirstOrDefault(x => x.All(char.IsDigit));
                bool remote = host != null && !host.StartsWith(":");
                // On Windows LogonId is the session's logon identifier and AuthenticationPackage
                // names a package such as NTLM or Kerberos; here LogonId is the login process's
                // PID from "who -u", and AuthenticationPackage is always null.
                result.Add(Row(
                    "LogonId", pid,
                    "LogonType", (uint)(remote ? 10 : 2),
                    "AuthenticationPackage", null));
            }
            return result;
        }

        /// <summary>
        /// Win32_OptionalFeature: the packages dpkg knows (/var/lib/dpkg/status), InstallState 1
        /// (enabled) when installed, 2 (disabled) when removed with its configuration kept,
        /// 3 (absent) otherwise.
        /// </summary>
        internal static List<Dictionary<string, object>> OptionalFeatures()
        {
            var result = new List<Dictionary<string, object>>();
            string package = null, status = null, description = null;
            foreach (string line in ReadLines("/var/lib/dpkg/status").Concat(new[] { string.Empty }))
            {
                if (line.Length == 0)
                {
                    if (package != null)
                    {
                        uint state = status != null && status.EndsWith(" installed") ? 1u : status != null && status.EndsWith(" config-files") ? 2u : 3u;
                        result.Add(Row("Name", package, "Caption", description, "InstallState", state));
                    }
                    package = status = description = null;
                }
                else if (line.StartsWith("Package: "))
                    package = line.Substring(9).Trim();
                else if (line.StartsWith("Status: "))
                    status = line.Substring(8).Trim();
                else if (line.StartsWith("Description: "))
                    description = line.Substring(13).Trim();
            }
            return result;
        }

        /// <summary>
        /// The access entries of a path from its owner, group and mode bits: the owner, the group
        /// and Everyone, each with the Windows generic file rights matching its r, w and x bits.
        /// </summary>
        internal static List<KeyValuePair<string, uint>> Dacl(string path)
        {
            path = path.TrimEnd('\\');
            if (path.Length == 0)
                path = "/";
            int exitCode;
            string[] f = Run("stat", new[] { "-c", "%U\n%G\n%a", path }, out exitCode).Split('\n');
            if (exitCode != 0 || f.Length < 3)
                return null;
            int mode = Convert.ToInt32(f[2].Trim(), 8);
            var result = new List<KeyValuePair<string, uint>>();
            string[] trustees = { f[0].Trim(), f[1].Trim(), "Everyone" };
            for (int i = 0; i < 3; i++)
            {
                int bits = (mode >> (6 - 3 * i)) & 7;
                // A Windows DACL is the file's own list and may hold deny entries and any number
                // of trustees; here there are at most three allow entries, one per nonzero mode
                // triplet, with r, w and x adding FILE_GENERIC_READ, FILE_GENERIC_WRITE and
                // FILE_GENERIC_EXECUTE. Mode 754 gives owner 0x1201BF, group 0x1200A9 and Everyone
                // 0x120089; a triplet of 0 adds no entry.
                uint mask = ((bits & 4) != 0 ? 0x00120089u : 0) | ((bits & 2) != 0 ? 0x00120116u : 0) | ((bits & 1) != 0 ? 0x001200A0u : 0);
                if (mask != 0)
                    result.Add(new KeyValuePair<string, uint>(trustees[i], mask));
            }
            return result;
        }

        #region helpers

        private static Dictionary<string, object> Row(params object[] pairs)
        {
            var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < pairs.Length; i += 2)
                row[(string)pairs[i]] = pairs[i + 1];
            return row;
        }

        private static List<Dictionary<string, object>> List(Dictionary<string, object> row)
        {
            return new List<Dictionary<string, object>> { row };
        }

        private static IEnumerable<string> NetFolders()
        {
            return Directory.GetFileSystemEntries(NetClassFolder).OrderBy(d => Convert.ToInt32(ReadLine(Path.Combine(d, "ifindex"))));
        }

        /// <summary>The interface's hardware address in WMI's form (upper case), null for none.</summary>
        private static string Mac(string dir)
        {
            string mac = ReadLine(Path.Combine(dir, "address"));
            return string.IsNullOrEmpty(mac) || mac.Trim('0', ':').Length == 0 ? null : mac.ToUpperInvariant();
        }

        private static bool HasLease(string name, string index)
        {
            if (File.Exists(Path.Combine("/run/systemd/netif/leases", index)))
                return true;
            foreach (string folder in new[] { "/var/lib/dhcp", "/var/lib/dhclient", "/var/lib/dhcpcd", "/var/lib/NetworkManager" })
            {
                if (Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => Path.GetFileName(f).Contains(name) && f.Contains("lease")))
                    return true;
            }
            return false;
        }

        /// <summary>The system locale's Windows language ID; the C/POSIX locale speaks US English.</summary>
        private static int SystemLcid()
        {
            string lang = Environment.GetEnvironmentVariable("LC_ALL");
            if (string.IsNullOrEmpty(lang))
                lang = Environment.GetEnvironmentVariable("LANG");
            if (string.IsNullOrEmpty(lang))
                lang = ReadLines("/etc/default/locale").Where(l => l.StartsWith("LANG=")).Select(l => l.Substring(5).Trim('"')).FirstOrDefault();
            string code = (lang ?? string.Empty).Split('.', '@')[0];
            if (code.Length == 0 || code == "C" || code == "POSIX")
                code = "en-US";
            try
            {
                return CultureInfo.GetCultureInfo(code.Replace('_', '-')).LCID;
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        private static ulong Mem(Dictionary<string, ulong> mem, string key)
        {
            ulong value;
            return mem.TryGetValue(key, out value) ? value : 0;
        }

        /// <summary>WMI's CIM_DATETIME text of a Unix time, in local time.</summary>
        private static string CimDate(long unixSeconds)
        {
            DateTime local = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixSeconds).ToLocalTime();
            int offset = (int)TimeZoneInfo.Local.GetUtcOffset(local).TotalMinutes;
            return local.ToString("yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture) + (offset < 0 ? "-" : "+") + Math.Abs(offset).ToString("000", CultureInfo.InvariantCulture);
        }

        private static Guid NameGuid(string name)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
        }

        private static string Uevent(string file, string key)
        {
            return ReadLines(file).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
        }

        private static IEnumerable<string[]> ColonFile(string file)
        {
            return ReadLines(file).Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.Split(':')).ToList();
        }

        private static string[] ReadLines(string file)
        {
            try
            {
                return File.ReadAllLines(file);
            }
            catch (IOException)
            {
                return new string[0];
            }
        }

        private static string ReadLine(string file)
        {
            try
            {
                return File.ReadAllText(file).Trim();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return null;
            }
        }

        private static string Run(string file, params string[] args)
        {
            int exitCode;
            return Run(file, args, out exitCode);
        }

        /// <summary>Runs a program (at most 10 seconds) and gives its standard output.</summary>
        private static string Run(string file, string[] args, out int exitCode)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(10000))
                {
                    process.Kill();
                    exitCode = -1;
                    return string.Empty;
                }
                exitCode = process.ExitCode;
                // A daemon the program left behind may keep the pipe open: take what came.
                return output.Wait(2000) ? output.Result : string.Empty;
            }
        }

        #endregion
    }
}
