/*
 * Turns WMI query results into DataTables of text. GetTable and GetDACLTable both choose a source
 * through HasWmi. On Windows NT platforms they query root\cimv2 on the local machine through
 * System.Management. Elsewhere they ask WmiHost.HostWmi for data of the same shape. Both sources
 * yield plain dictionaries or trustee/mask pairs, which the public methods copy into string
 * columns, with ToText flattening arrays and nulls. Nothing is kept between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Management;

namespace SRCommon
{
    /// <summary>
    /// Reads the local machine's WMI (root\cimv2) into DataTables: one row per instance, one
    /// text column per property, array values joined with ';'. Where the machine has no WMI (not
    /// Windows), the same queries are answered by the WMI stand-in, from this machine's facts.
    /// </summary>
    public class WmiAccess
    {
        /// <summary>
        /// QueryWmi and QueryDacl both connect to this namespace; the dot names the local machine.
        /// </summary>
        private const string k_Scope = @"\\.\root\cimv2";

        /// <summary>
        /// Runs "SELECT * FROM <paramref name="className"/> [WHERE <paramref name="where"/>]".
        /// A query that finds nothing gives a table without columns.
        /// </summary>
        public DataTable GetTable(string className, string where)
        {
            // Each dictionary is one instance, mapping property name to raw value; the
            // dictionaries built by QueryWmi compare names without regard to case.
            List<Dictionary<string, object>> rows = HasWmi
                ? QueryWmi(className, where)
                : WmiHost.HostWmi.Query(className, where);

            DataTable table = new DataTable(className);
            table.Locale = CultureInfo.InvariantCulture;
            foreach (Dictionary<string, object> properties in rows)
            {
                // First pass: the columns are the union of every instance's property names, so
                // instances with differing properties still fit. For rows {A,B} and {A,C} the
                // table gets columns A, B and C, and the first row's C stays DBNull.
                foreach (string name in properties.Keys)
                {
                    if (!table.Columns.Contains(name))
                        table.Columns.Add(name, typeof(string));
                }
            }
            foreach (Dictionary<string, object> properties in rows)
            {
                DataRow row = table.NewRow();
                // Only the row's own properties are written; ToText turns a null value into
                // DBNull.
                foreach (KeyValuePair<string, object> property in properties)
                    row[property.Key] = ToText(property.Value);
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// The access entries of a file or folder's security descriptor: one row per entry, its
        /// "Trustee" name and its access mask as "Value". Null when the descriptor can't be read.
        /// </summary>
        /// <param name="folder">The path, e.g. "C:\".</param>
        public DataTable GetDACLTable(string folder)
        {
            List<KeyValuePair<string, uint>> aces;
            // Any exception from reading, from either source, is logged and reported as null
            // instead of being thrown.
            try
            {
                aces = HasWmi ? QueryDacl(folder) : WmiHost.HostWmi.GetDacl(folder);
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("Failed to read the security descriptor of '{0}'", folder), ex);
                return null;
            }
            // QueryDacl returns null when GetSecurityDescriptor gives a non-zero code; an empty
            // DACL instead gives a table with both columns and no rows.
            if (aces == null)
                return null;

            DataTable table = new DataTable("DACL");
            table.Locale = CultureInfo.InvariantCulture;
            table.Columns.Add("Trustee", typeof(string));
            table.Columns.Add("Value", typeof(string));
            foreach (KeyValuePair<string, uint> ace in aces)
                table.Rows.Add(ace.Key, ace.Value.ToString(CultureInfo.InvariantCulture));
            return table;
        }

        private static bool HasWmi
        {
            // Only Win32NT counts; every other platform, Unix included, goes to WmiHost.HostWmi.
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        private static object ToText(object value)
        {
            if (value == null)
                return DBNull.Value;
            // Array values become one string in element order: a uint[] of 1 and 2 gives "1;2", an
            // empty array gives an empty string, and a null element gives an empty item between
            // the separators.
            if (value is Array && !(value is string))
            {
                List<string> items = new List<string>();
                foreach (object item in (IEnumerable)value)
                    items.Add(Convert.ToString(item, CultureInfo.InvariantCulture));
                return String.Join(";", items.ToArray());
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static List<Dictionary<string, object>> QueryWmi(string className, string where)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            // SelectQuery adds a WHERE clause only when a condition is given; the searcher is
            // disposed once every instance has been copied into a dictionary.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(new ManagementScope(k_Scope), new SelectQuery(className, where)))
            {
                foreach (ManagementBaseObject instance in searcher.Get())
                {
                    Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (PropertyData property in instance.Properties)
                        row[property.Name] = property.Value;
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static List<KeyValuePair<string, uint>> QueryDacl(string folder)
        {
            // The folder is placed inside a quoted WMI object path, so backslashes are doubled and
            // single quotes escaped: C:\ becomes Path='C:\\'.
            string path = String.Format("Win32_LogicalFileSecuritySetting.Path='{0}'", folder.Replace("\\", "\\\\").Replace("'", "\\'"));
            using (ManagementObject setting = new ManagementObject(new ManagementScope(k_Scope), new ManagementPath(path), null))
            {
                ManagementBaseObject result = setting.InvokeMethod("GetSecurityDescriptor", null, null);
                // A non-zero return code means the descriptor couldn't be read, and GetDACLTable
                // turns the resulting null into its own null.
                if (Convert.ToUInt32(result["ReturnValue"]) != 0)
                    return null;
                ManagementBaseObject descriptor = (ManagementBaseObject)result["Descriptor"];
                ManagementBaseObject[] dacl = (ManagementBaseObject[])descriptor["DACL"];
                List<KeyValuePair<string, uint>> aces = new List<KeyValuePair<string, uint>>();
                // A descriptor without a DACL array yields an empty list, not null.
                if (dacl != null)
                {
                    foreach (ManagementBaseObject ace in dacl)
                    {
                        ManagementBaseObject trustee = (ManagementBaseObject)ace["Trustee"];
                        aces.Add(new KeyValuePair<string, uint>((string)trustee["Name"], Convert.ToUInt32(ace["AccessMask"])));
                    }
                }
                return aces;
            }
        }
    }
}
