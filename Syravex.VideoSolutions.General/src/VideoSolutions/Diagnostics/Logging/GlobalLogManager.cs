/*
 * Hands out named loggers from one process-wide hierarchy and lets an XML file replace that
 * hierarchy's configuration. The hierarchy is built with default appenders when the class is first
 * used, and each name is wrapped once in an ExtendedLog and cached. ConfigureLogging builds every
 * appender, reads every level and appender reference, and only then resets the hierarchy and
 * applies the new settings. Appender and layout objects are created by reflection from type names,
 * and their properties are set from child elements whose text is converted to each property's
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using Syravex.Logging.Appender;
using Syravex.Logging.Layout;
using Syravex.Logging.Repository;
using Syravex.Logging.Repository.Hierarchy;
using Syravex.Logging.spi;

namespace Syravex.VideoSolutions.Diagnostics.Logging
{
    /// <summary>
    /// Hands out the process's logs. Until configured, every log writes at INFO and above to a
    /// file named after the program beside it and to System.Diagnostics.Trace.
    /// </summary>
    public static class GlobalLogManager
    {
        /// <summary>Name of the default file appender.</summary>
        public const string DefaultFileAppenderName = "DefaultFileOutput";

        /// <summary>Name of the default trace appender.</summary>
        public const string DefaultTraceAppenderName = "TraceOutput";

        /// <summary>
        /// Created by the static initializer, so the default root (INFO, a file appender and a
        /// trace appender) is in place before any logger is handed out; ConfigureLogging changes
        /// this same instance and never replaces it.
        /// </summary>
        private static readonly Hierarchy s_hierarchy = CreateDefaultHierarchy();
        /// <summary>
        /// Cache of wrappers keyed by logger name, so every call with the same name returns the
        /// same object; it is guarded by locking the dictionary itself in GetLogger.
        /// </summary>
        private static readonly Dictionary<string, IExtendedLog> s_logs = new Dictionary<string, IExtendedLog>();

        /// <summary>
        /// The log named after the class whose code calls this (for a field initializer: the class
        /// being initialised).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IExtendedLog GetClassLogger()
        {
            // Frame 0 is GetClassLogger itself and frame 1 is its caller; NoInlining keeps this
            // method as its own frame so that index 1 really is the caller. A field initializer
            // runs inside the constructor or static constructor, whose declaring type is the class
            // being initialised. When no method or no declaring type is found, the name "Unknown"
            // is used.
            MethodBase caller = new StackFrame(1, false).GetMethod();
            Type type = caller == null ? null : caller.DeclaringType;
            return GetLogger(type == null ? "Unknown" : type.FullName);
        }

        /// <summary>The log named after <paramref name="type"/>.</summary>
        public static IExtendedLog GetLogger(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            return GetLogger(type.FullName);
        }

        /// <summary>The log of that name (one instance per name).</summary>
        public static IExtendedLog GetLogger(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            // The lookup and the insertion happen under one lock, so two threads asking for a new
            // name at once cannot both add it; Dictionary.Add would throw on the second one.
            lock (s_logs)
            {
                IExtendedLog log;
                if (!s_logs.TryGetValue(name, out log))
                {
                    log = new ExtendedLog(s_hierarchy.GetLogger(name));
                    s_logs.Add(name, log);
                }
                return log;
            }
        }

        /// <summary>The repository behind every log.</summary>
        public static ILoggerRepository GetLoggerRepository()
        {
            return s_hierarchy;
        }

        /// <summary>Every appender in use.</summary>
        public static IAppender[] GetAppenders()
        {
            return s_hierarchy.GetAppenders();
        }

        /// <summary>
        /// Replaces the configuration by the one in <paramref name="configFile"/>, an XML file
        /// holding (at any depth) elements such as:
        /// <code>
        /// &lt;appender name="File" type="Syravex.Logging.Appender.RollingFileAppender"&gt;
        ///   &lt;file value="log\app.log" /&gt;&lt;maxSizeRollBackups value="5" /&gt;
        ///   &lt;layout type="Syravex.Logging.Layout.PatternLayout"&gt;&lt;conversionPattern value="%d %-5p %c - %m%n" /&gt;&lt;/layout&gt;
        /// &lt;/appender&gt;
        /// &lt;root&gt;&lt;level value="INFO" /&gt;&lt;appender-ref ref="File" /&gt;&lt;/root&gt;
        /// &lt;logger name="Syravex.VideoSolutions"&gt;&lt;level value="DEBUG" /&gt;&lt;/logger&gt;
        /// </code>
        /// Each child element with a value attribute sets the appender's property of that name.
        /// </summary>
        public static void ConfigureLogging(string configFile)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while the file is loaded;
            // a missing file or malformed XML makes Load throw before anything is locked or
            // changed.
            document.XmlResolver = null;
            document.Load(configFile);

            // Holding the hierarchy's lock keeps two concurrent ConfigureLogging calls from
            // interleaving their reset and setup steps.
            lock (s_hierarchy)
            {
                Dictionary<string, IAppender> appenders = new Dictionary<string, IAppender>();
                // GetElementsByTagName finds appender elements at any depth. Each appender is
                // created and activated here, whether or not a logger refers to it, and a later
                // appender with the same name replaces an earlier one in the dictionary.
                foreach (XmlElement element in document.GetElementsByTagName("appender"))
                {
                    IAppender appender = (IAppender)CreateConfigured(element, "Syravex.Logging.Appender.");
                    appender.Name = element.GetAttribute("name");
                    appenders[appender.Name] = appender;
                }

                // Everything is read before anything changes, so a faulty file leaves the current
                // configuration in place.
                List<KeyValuePair<string, XmlElement>> loggers = new List<KeyValuePair<string, XmlElement>>();
                // A root element gets the key null, which later selects the hierarchy's root
                // logger; several root elements would all be applied to that root in document
                // order.
                foreach (XmlElement element in document.GetElementsByTagName("root"))
                    loggers.Add(new KeyValuePair<string, XmlElement>(null, element));
                foreach (XmlElement element in document.GetElementsByTagName("logger"))
                    loggers.Add(new KeyValuePair<string, XmlElement>(element.GetAttribute("name"), element));
                List<KeyValuePair<Level, List<IAppender>>> settings = new List<KeyValuePair<Level, List<IAppender>>>();
                // ReadLogger throws on an unknown level or an unknown appender name, so a bad
                // reference stops the call here, while the old configuration is still active.
                foreach (KeyValuePair<string, XmlElement> logger in loggers)
                    settings.Add(ReadLogger(logger.Value, appenders));

                s_hierarchy.ResetConfiguration();
                // loggers and settings are parallel lists filled in the same order, so index i
                // pairs each logger element with the level and appenders read from it.
                for (int i = 0; i < loggers.Count; i++)
                {
                    Logger logger = loggers[i].Key == null ? s_hierarchy.Root : s_hierarchy.GetLogger(loggers[i].Key);
                    // A null level means the element had no level child, so the logger keeps
                    // whatever level the reset left it with.
                    if (settings[i].Key != null) logger.Level = settings[i].Key;
                    // Appenders are shared objects: one appender referenced from several logger
                    // elements is the same instance on each of those loggers.
                    foreach (IAppender appender in settings[i].Value) logger.AddAppender(appender);
                }
                s_hierarchy.Configured = true;
            }

            // The change notification is raised after the lock is released, so its handlers do not
            // run while the hierarchy's lock is held.
            s_hierarchy.OnConfigurationChanged();
        }

        /// <summary>
        /// Reads only the direct child elements of a root or logger element: the last level child
        /// wins, appender-ref children are collected in document order, and any other child is
        /// ignored.
        /// </summary>
        private static KeyValuePair<Level, List<IAppender>> ReadLogger(XmlElement element, Dictionary<string, IAppender> appenders)
        {
            Level level = null;
            List<IAppender> refs = new List<IAppender>();
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null) continue;
                if (child.Name == "level")
                {
                    level = Level.Parse(child.GetAttribute("value"));
                    if (level == null) throw new FormatException("Unknown logging level: " + child.GetAttribute("value"));
                }
                else if (child.Name == "appender-ref")
                {
                    IAppender appender;
                    if (!appenders.TryGetValue(child.GetAttribute("ref"), out appender))
                        throw new FormatException("Unknown appender: " + child.GetAttribute("ref"));
                    refs.Add(appender);
                }
            }
            return new KeyValuePair<Level, List<IAppender>>(level, refs);
        }

        /// <summary>
        /// Makes the object of the element's type and sets its properties from the child elements.
        /// </summary>
        private static object CreateConfigured(XmlElement element, string defaultNamespace)
        {
            string typeName = element.GetAttribute("type");
            // Tries the name as written first, with Type.GetType and then inside this assembly,
            // before falling back to a short name in the default namespace.
            Type type = Type.GetType(typeName, false) ?? typeof(GlobalLogManager).Assembly.GetType(typeName, false);
            if (type == null)
            {
                // The short name drops any assembly part and any namespace:
                // "Foo.Bar.PatternLayout, SomeAssembly" is cut to "Foo.Bar.PatternLayout" at the
                // comma and then to "PatternLayout" after the last dot, and is then looked up as
                // "Syravex.Logging.Layout.PatternLayout" when the default namespace is that layout
                // namespace.
                string shortName = typeName.Split(',')[0].Trim();
                shortName = shortName.Substring(shortName.LastIndexOf('.') + 1);
                type = typeof(GlobalLogManager).Assembly.GetType(defaultNamespace + shortName, false);
            }
            if (type == null) throw new FormatException("Unknown logging type: " + typeName);

            // The type needs a public parameterless constructor; every child element must then
            // name a writable public property of it.
            object target = Activator.CreateInstance(type);
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null) continue;
                PropertyInfo property = type.GetProperty(child.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite)
                    throw new FormatException(string.Format("{0} has no property {1}", type.Name, child.Name));

                object value;
                // A child element that has its own type attribute, such as <layout
                // type="PatternLayout">, is built recursively as a nested object and assigned as a
                // whole, with the layout namespace as its fallback.
                if (child.HasAttribute("type"))
                    value = CreateConfigured(child, "Syravex.Logging.Layout.");
                else
                    value = ConvertValue(child.GetAttribute("value"), property.PropertyType);
                property.SetValue(target, value, null);
            }

            AppenderSkeleton skeleton = target as AppenderSkeleton;
            // ActivateOptions runs only after every property is set, so an appender starts from
            // its final settings.
            if (skeleton != null) skeleton.ActivateOptions();
            return target;
        }

        /// <summary>
        /// Converts an attribute's text to the property's type: levels by name, encodings by name
        /// (for example "utf-8"), every long through ParseSize, enums by name ignoring case, and
        /// anything else by the type's converter in the invariant culture, so "5" becomes the int
        /// 5.
        /// </summary>
        private static object ConvertValue(string text, Type type)
        {
            if (type == typeof(Level))
            {
                Level level = Level.Parse(text);
                if (level == null) throw new FormatException("Unknown logging level: " + text);
                return level;
            }
            if (type == typeof(Encoding)) return Encoding.GetEncoding(text);
            if (type == typeof(long)) return ParseSize(text);
            if (type.IsEnum) return Enum.Parse(type, text, true);
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        /// <summary>A size in bytes, or with a KB, MB or GB suffix.</summary>
        private static long ParseSize(string text)
        {
            // Examples: "10MB" gives 10 × 1048576 = 10485760, " 512 kb " is trimmed and
            // upper-cased to "512 KB" and gives 512 × 1024 = 524288, and "2048" gives 2048; a
            // plain "B" suffix is not recognised, so long.Parse throws FormatException on it.
            string value = text.Trim().ToUpperInvariant();
            long multiplier = 1;
            if (value.EndsWith("KB")) multiplier = 1024;
            else if (value.EndsWith("MB")) multiplier = 1024 * 1024;
            else if (value.EndsWith("GB")) multiplier = 1024 * 1024 * 1024;
            // Both suffix letters are cut off and the rest is trimmed again, so a space between
            // number and unit is allowed.
            if (multiplier != 1) value = value.Substring(0, value.Length - 2);
            return long.Parse(value.Trim(), CultureInfo.InvariantCulture) * multiplier;
        }

        private static Hierarchy CreateDefaultHierarchy()
        {
            Hierarchy hierarchy = new Hierarchy();
            // The root level is INFO, so until a configuration changes it, DEBUG messages are
            // dropped everywhere.
            hierarchy.Root.Level = Level.INFO;

            string programName = null;
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null) programName = entry.GetName().Name;
            // The entry assembly can be null, for example when managed code is hosted from
            // unmanaged code; the process name is used then, and also when the assembly name is
            // empty.
            if (string.IsNullOrEmpty(programName)) programName = Process.GetCurrentProcess().ProcessName;

            FileAppender file = new FileAppender();
            file.Name = DefaultFileAppenderName;
            // The default log file name is the program name plus ".log", given without a
            // directory.
            file.File = programName + ".log";
            hierarchy.Root.AddAppender(file);

            TraceAppender trace = new TraceAppender();
            trace.Name = DefaultTraceAppenderName;
            hierarchy.Root.AddAppender(trace);
            return hierarchy;
        }
    }
}
