using System;

namespace Syravex.Logging.spi
{
    /// <summary>
    /// A logging level: a name and a rank. A message is written when its level ranks at or above
    /// the level set on its logger.
    /// </summary>
    [Serializable]
    public sealed class Level : IComparable
    {
        /// <summary>Everything is written.</summary>
        public static readonly Level ALL = new Level(int.MinValue, "ALL");
        /// <summary>Debug level.</summary>
        public static readonly Level DEBUG = new Level(30000, "DEBUG");
        /// <summary>Info level.</summary>
        public static readonly Level INFO = new Level(40000, "INFO");
        /// <summary>Audit level: above info, so audits stay written when info is off.</summary>
        public static readonly Level AUDIT = new Level(50000, "AUDIT");
        /// <summary>Warning level.</summary>
        public static readonly Level WARN = new Level(60000, "WARN");
        /// <summary>Error level.</summary>
        public static readonly Level ERROR = new Level(70000, "ERROR");
        /// <summary>Fatal level.</summary>
        public static readonly Level FATAL = new Level(110000, "FATAL");
        /// <summary>Nothing is written.</summary>
        public static readonly Level OFF = new Level(int.MaxValue, "OFF");

        private static readonly Level[] s_levels = { ALL, DEBUG, INFO, AUDIT, WARN, ERROR, FATAL, OFF };

        private readonly int m_value;
        private readonly string m_name;

        /// <summary>
        /// Creates a level of the given rank and name.
        /// </summary>
        public Level(int value, string name)
        {
            m_value = value;
            m_name = name;
        }

        /// <summary>The rank of the level.</summary>
        public int Value { get { return m_value; } }

        /// <summary>The name of the level, as written in log lines.</summary>
        public string Name { get { return m_name; } }

        /// <summary>
        /// Returns the named level (case ignored), or null when the name is unknown.
        /// </summary>
        public static Level Parse(string name)
        {
            foreach (Level level in s_levels)
            {
                if (string.Equals(level.Name, name == null ? null : name.Trim(), StringComparison.OrdinalIgnoreCase))
                    return level;
            }
            return null;
        }

        /// <summary>Returns the name.</summary>
        public override string ToString() { return m_name; }

        /// <summary>Levels are equal when their ranks are.</summary>
        public override bool Equals(object obj)
        {
            Level other = obj as Level;
            return other != null && other.m_value == m_value;
        }

        /// <summary>Hash of the rank.</summary>
        public override int GetHashCode() { return m_value; }

        /// <summary>Compares by rank.</summary>
        public int CompareTo(object obj) { return m_value.CompareTo(((Level)obj).m_value); }

        /// <summary>True when a ranks at or above b.</summary>
        public static bool operator >=(Level a, Level b) { return a.m_value >= b.m_value; }

        /// <summary>True when a ranks at or below b.</summary>
        public static bool operator <=(Level a, Level b) { return a.m_value <= b.m_value; }

        /// <summary>True when a ranks above b.</summary>
        public static bool operator >(Level a, Level b) { return a.m_value > b.m_value; }

        /// <summary>True when a ranks below b.</summary>
        public static bool operator <(Level a, Level b) { return a.m_value < b.m_value; }
    }
}
