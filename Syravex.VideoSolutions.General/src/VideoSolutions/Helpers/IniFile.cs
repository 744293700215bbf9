using System;
using System.IO;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>
    /// Reads the values of an INI file ("[section]" lines, then "key=value" lines; ';' starts a
    /// comment line). Section and key names are compared without case.
    /// </summary>
    public class IniFile
    {
        private readonly string m_path;

        /// <summary>The INI file at <paramref name="path"/>.</summary>
        public IniFile(string path)
        {
            m_path = path;
        }

        /// <summary>
        /// The value of <paramref name="key"/> in <paramref name="section"/>, trimmed; an empty
        /// string when the file has none.
        /// </summary>
        public string IniReadStringValue(string section, string key)
        {
            string current = null;
            foreach (string rawLine in File.ReadAllLines(m_path))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return string.Empty;
        }
    }
}
