/*
 * Stores per-user interface settings as typed text in an XML file, addressed by a section name and
 * a parameter name. Each call reads the whole file again through Load, then queries or edits the
 * in-memory tree. SetParameter then writes the whole tree back. One static lock wraps every call,
 * so calls in this process never interleave a read with a write. The file has a Configuration root
 * holding Section elements, and each Section holds Parameter elements. A Parameter's type
 * attribute keeps the full type name and its value attribute keeps the invariant-culture text,
 * which lets GetParameter rebuild the value.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// The control center's settings of the user (shown popups, help file...), by section and
    /// name, kept with their type in an XML file of the user's application data.
    /// </summary>
    public static class UIConfigurationManager
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(UIConfigurationManager));
        /// <summary>
        /// Only calls within this process share this lock.
        /// </summary>
        private static readonly object s_lock = new object();

        /// <summary>
        /// The settings file: UIConfiguration.xml in the user's application data (folder
        /// Syravex/ControlCenter), unless set otherwise.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Syravex", "ControlCenter", "UIConfiguration.xml");

        /// <summary>The value of the setting, of the type it was saved with; null when it was never saved.</summary>
        public static object GetParameter(string section, string name)
        {
            lock (s_lock)
            {
                XElement parameter = Find(Load(), section, name);
                if (parameter == null)
                {
                    return null;
                }
                // A missing type attribute means string, and so does a type name that Type.GetType
                // cannot resolve; the raw text is then returned as it is. For example, type
                // System.Int32 with value 42 gives a boxed int 42.
                Type type = Type.GetType((string)parameter.Attribute("type") ?? typeof(string).FullName) ?? typeof(string);
                // This uses the invariant culture, as SetParameter did when writing, so a value
                // saved as 1.5 reads back as 1.5 on a machine that uses comma decimals.
                return Convert.ChangeType((string)parameter.Attribute("value"), type, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Saves the setting; false when the file cannot be written.</summary>
        public static bool SetParameter(string section, string name, object value)
        {
            lock (s_lock)
            {
                try
                {
                    XDocument document = Load();
                    // A missing parameter is created, with its section if needed, before the null
                    // test below. A null value for a never-saved setting is therefore added,
                    // removed at once, and the file is still rewritten.
                    XElement parameter = Find(document, section, name);
                    if (parameter == null)
                    {
                        // Reuses the first section with that name. Find searches every section of
                        // that name, so a parameter held in a later duplicate section is still
                        // found there.
                        XElement sectionElement = document.Root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("name") == section);
                        if (sectionElement == null)
                        {
                            sectionElement = new XElement("Section", new XAttribute("name", section));
                            document.Root.Add(sectionElement);
                        }
                        parameter = new XElement("Parameter", new XAttribute("name", name));
                        sectionElement.Add(parameter);
                    }
                    if (value == null)
                    {
                        // Null deletes the setting, so GetParameter returns null for it again; its
                        // Section element stays, even when left empty.
                        parameter.Remove();
                    }
                    else
                    {
                        // Type.GetType resolves a bare FullName only for types in the calling
                        // assembly or the core library. For any other type, GetParameter returns
                        // the stored text as a string.
                        parameter.SetAttributeValue("type", value.GetType().FullName);
                        parameter.SetAttributeValue("value", Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                    // Creates the folder on the first save; CreateDirectory does nothing when the
                    // folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    document.Save(FilePath);
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure, such as an unwritable folder or file, is logged and reported as
                    // false. Nothing is kept in memory, since every call reloads the file.
                    s_logger.Error("The UI configuration cannot be saved to " + FilePath, ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the parsed file, or an empty Configuration root when the file is absent or
        /// cannot be parsed, so callers can always use Root. An unreadable file is replaced by the
        /// next successful SetParameter.
        /// </summary>
        private static XDocument Load()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    return XDocument.Load(FilePath);
                }
                catch (Exception ex)
                {
                    s_logger.Warn("The UI configuration file " + FilePath + " cannot be read; it starts empty.", ex);
                }
            }
            return new XDocument(new XElement("Configuration"));
        }

        /// <summary>
        /// Returns null when either the section or the parameter is missing. Because attribute
        /// casts are compared with ==, an element without a name attribute matches only a null
        /// argument.
        /// </summary>
        private static XElement Find(XDocument document, string section, string name)
        {
            return document.Root.Elements("Section").Where(s => (string)s.Attribute("name") == section)
                .Elements("Parameter").FirstOrDefault(p => (string)p.Attribute("name") == name);
        }
    }
}
