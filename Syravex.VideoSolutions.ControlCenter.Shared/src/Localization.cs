using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// Facts about the language the control center shows.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// True when the user interface's language is written with double-byte characters
        /// (Chinese, Japanese, Korean).
        /// </summary>
        public static bool IsLanguageRequireDoubleBytes()
        {
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return language == "zh" || language == "ja" || language == "ko";
        }
    }

    /// <summary>
    /// Finds the localized texts named "BaseName!Key" (the base name of a resource file of a
    /// loaded assembly, and the text's key in it).
    /// </summary>
    public class StringLocalizer
    {
        /// <summary>The text of <paramref name="key"/> in the user's language; null when no resource holds it.</summary>
        public string Localize(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            int bang = key.IndexOf('!');
            if (bang <= 0)
            {
                return null;
            }
            string baseName = key.Substring(0, bang);
            string name = key.Substring(bang + 1);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || Array.IndexOf(assembly.GetManifestResourceNames(), baseName + ".resources") < 0)
                {
                    continue;
                }
                try
                {
                    string text = new ResourceManager(baseName, assembly).GetString(name, CultureInfo.CurrentUICulture);
                    if (text != null)
                    {
                        return text;
                    }
                }
                catch (MissingManifestResourceException)
                {
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The control center's handling of message texts.
    /// </summary>
    public static class MessageStringExtensions
    {
        /// <summary>
        /// The message's text with its escape sequences (\n, \r, \t) turned into the characters
        /// they stand for.
        /// </summary>
        public static string InterpretEscCharacters(this MessageString message)
        {
            string text = message;
            return text == null ? null : text.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t");
        }
    }
}
