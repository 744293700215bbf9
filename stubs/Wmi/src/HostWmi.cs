// Stand-in for the Windows WMI service (namespace root\cimv2), which this machine does not have.
// DetectorLibrary's WmiAccess asks it where no WMI can be asked. It answers the classes the
// detector handlers query with this machine's own facts (host name, network interfaces, user
// accounts and groups, services, disks, memory, time zone, installed packages), read at the time
// of the query; nothing is canned. A property that has no counterpart on this machine is present
// with a null value, as WMI gives an unset property. The WQL WHERE clauses the handlers use
// (Prop = literal, joined by AND) are applied here, as WMI applies them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace WmiHost
{
    /// <summary>
    /// Answers WMI queries and file security descriptors from this machine's own facts.
    /// </summary>
    public static class HostWmi
    {
        private static readonly Dictionary<string, Func<List<Dictionary<string, object>>>> s_classes =
            new Dictionary<string, Func<List<Dictionary<string, object>>>>(StringComparer.OrdinalIgnoreCase)
            {
                { "Win32_ComputerSystem", HostFacts.ComputerSystem },
                { "Win32_UserAccount", HostFacts.UserAccounts },
                { "Win32_Group", HostFacts.Groups },
                { "Win32_NetworkAdapter", HostFacts.NetworkAdapters },
                { "Win32_NetworkAdapterConfiguration", HostFacts.NetworkAdapterConfigurations },
                { "Win32_LogicalDisk", HostFacts.LogicalDisks },
                { "Win32_Service", HostFacts.Services },
                { "Win32_OperatingSystem", HostFacts.OperatingSystem },
                { "Win32_TimeZone", HostFacts.TimeZone },
                { "Win32_PageFileSetting", HostFacts.PageFiles },
                { "Win32_LogonSession", HostFacts.LogonSessions },
                { "Win32_OptionalFeature", HostFacts.OptionalFeatures },
            };

        /// <summary>
        /// Runs "SELECT * FROM <paramref name="className"/> WHERE <paramref name="where"/>": one
        /// property map per instance; array properties are string arrays.
        /// </summary>
        /// <exception cref="ArgumentException">The class is not one this stand-in knows (WMI's "Invalid class").</exception>
        public static List<Dictionary<string, object>> Query(string className, string where)
        {
            Func<List<Dictionary<string, object>>> source;
            if (!s_classes.TryGetValue(className, out source))
                throw new ArgumentException("Invalid class " + className);
            List<KeyValuePair<string, string>> conditions = ParseWhere(where);
            return source().Where(row => conditions.All(c => Matches(row, c))).ToList();
        }

        /// <summary>
        /// The access entries of a file's security descriptor (trustee name and access mask), as
        /// Win32_LogicalFileSecuritySetting.GetSecurityDescriptor gives them; null when the path
        /// can't be read. A Windows-style trailing backslash ("/\") is taken off.
        /// </summary>
        public static List<KeyValuePair<string, uint>> GetDacl(string path)
        {
            return HostFacts.Dacl(path);
        }

        /// <summary>
        /// Splits "A = 'x' AND B=TRUE" into (property, literal) pairs; string literals may be
        /// quoted with ' or " and escape with a backslash.
        /// </summary>
        private static List<KeyValuePair<string, string>> ParseWhere(string where)
        {
            var result = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrWhiteSpace(where))
                return result;
            int pos = 0;
            while (pos < where.Length)
            {
                int eq = where.IndexOf('=', pos);
                if (eq < 0)
                    throw new FormatException("Invalid query: " + where);
                string property = where.Substring(pos, eq - pos).Trim();
                pos = eq + 1;
                while (pos < where.Length && where[pos] == ' ')
                    pos++;
                var literal = new StringBuilder();
                if (pos < where.Length && (where[pos] == '"' || where[pos] == '\''))
                {
                    char quote = where[pos++];
                    while (pos < where.Length && where[pos] != quote)
                    {
                        if (where[pos] == '\\' && pos + 1 < where.Length)
                            pos++;
                        literal.Append(where[pos++]);
                    }
                    pos++;
                }
                else
                {
                    while (pos < where.Length && where[pos] != ' ')
                        literal.Append(where[pos++]);
                }
                result.Add(new KeyValuePair<string, string>(property, literal.ToString()));
                string rest = where.Substring(Math.Min(pos, where.Length)).TrimStart();
                if (rest.Length == 0)
                    break;
                if (!rest.StartsWith("AND ", StringComparison.OrdinalIgnoreCase))
                    throw new FormatException("Invalid query: " + where);
                pos = where.Length - rest.Length + 4;
            }
            return result;
        }

        /// <summary>WQL compares strings and booleans without regard to case.</summary>
        private static bool Matches(Dictionary<string, object> row, KeyValuePair<string, string> condition)
        {
            object value;
            if (!row.TryGetValue(condition.Key, out value) || value == null)
                return false;
            return string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture), condition.Value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
