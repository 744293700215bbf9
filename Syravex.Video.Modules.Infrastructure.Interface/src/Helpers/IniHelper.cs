using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// Writes keys of an INI settings file ("[Section]" lines followed by "Key=Value" lines).
    /// </summary>
    public class IniHelper
    {
        private readonly string m_Path;

        /// <summary>
        /// Works on the file at <paramref name="iniPath"/>; the file is created by the first write.
        /// </summary>
        public IniHelper(string iniPath)
        {
            m_Path = iniPath;
        }

        /// <summary>
        /// Sets a key of a section: an existing key (matched without regard to case) is replaced,
        /// a new key goes at the end of its section, and a missing section is added at the end of
        /// the file.
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = File.Exists(m_Path) ? new List<string>(File.ReadAllLines(m_Path)) : new List<string>();
            string entry = key + "=" + value;

            int sectionStart = lines.FindIndex(l => IsSection(l, section));
            if (sectionStart < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            else
            {
                int insertAt = sectionStart + 1;
                int i = sectionStart + 1;
                for (; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
                {
                    int equals = lines[i].IndexOf('=');
                    if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        break;
                    if (lines[i].Trim().Length > 0)
                        insertAt = i + 1;
                }
                if (i < lines.Count && !lines[i].TrimStart().StartsWith("["))
                    lines[i] = entry;
                else
                    lines.Insert(insertAt, entry);
            }
            File.WriteAllLines(m_Path, lines.ToArray(), Encoding.Default);
        }

        private static bool IsSection(string line, string section)
        {
            string trimmed = line.Trim();
            return trimmed.StartsWith("[") && trimmed.EndsWith("]")
                && string.Equals(trimmed.Substring(1, trimmed.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
        }
    }
}
