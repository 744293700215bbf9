using System.Collections.Generic;
using System.Data;
using SRCommon.Parser;

namespace SRCommon
{
    /// <summary>
    /// Keeps the result of each WMI query, so the handlers that read the same class on their
    /// worker threads ask WMI once. Each read gets its own copy of the table.
    /// </summary>
    public class WMITableCache
    {
        private readonly WmiAccess m_wmiAccess;
        private readonly Dictionary<WMITableKey, DataTable> m_tables = new Dictionary<WMITableKey, DataTable>();

        /// <summary>A cache answering from <paramref name="wmiAccess"/>.</summary>
        public WMITableCache(WmiAccess wmiAccess)
        {
            m_wmiAccess = wmiAccess;
        }

        /// <summary>All instances of a WMI class.</summary>
        public DataTable this[string className]
        {
            get { return this[new WMITableKey(className)]; }
        }

        /// <summary>The instances a query names; asked of WMI the first time only.</summary>
        public DataTable this[WMITableKey key]
        {
            get
            {
                lock (m_tables)
                {
                    DataTable table;
                    if (!m_tables.TryGetValue(key, out table))
                    {
                        table = m_wmiAccess.GetTable(key.ClassName, key.Where.Length == 0 ? null : key.Where);
                        m_tables.Add(key, table);
                    }
                    return table.Copy();
                }
            }
        }
    }
}
