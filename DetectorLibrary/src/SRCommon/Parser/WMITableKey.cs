using System;

namespace SRCommon.Parser
{
    /// <summary>
    /// Names one WMI query, a class and an optional WQL WHERE condition, under which
    /// <see cref="SRCommon.WMITableCache"/> keeps its result.
    /// </summary>
    public class WMITableKey
    {
        private readonly string m_className;
        private readonly string m_where;

        /// <summary>All instances of <paramref name="className"/>.</summary>
        public WMITableKey(string className)
            : this(className, null)
        {
        }

        /// <summary>The instances of <paramref name="className"/> that meet <paramref name="where"/>.</summary>
        public WMITableKey(string className, string where)
        {
            m_className = className;
            m_where = where ?? string.Empty;
        }

        /// <summary>The WMI class queried.</summary>
        public string ClassName
        {
            get { return m_className; }
        }

        /// <summary>The WQL condition, empty for none.</summary>
        public string Where
        {
            get { return m_where; }
        }

        /// <summary>WMI class names are compared without regard to case.</summary>
        public override bool Equals(object obj)
        {
            WMITableKey other = obj as WMITableKey;
            return other != null
                && String.Equals(m_className, other.m_className, StringComparison.OrdinalIgnoreCase)
                && m_where == other.m_where;
        }

        /// <summary>Hash of the class name (any case) and the condition.</summary>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(m_className) ^ m_where.GetHashCode();
        }
    }
}
