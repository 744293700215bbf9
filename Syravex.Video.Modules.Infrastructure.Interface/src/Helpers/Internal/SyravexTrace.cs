using System.Diagnostics;
using System.IO;
using Syravex.Logging.Appender;
using Syravex.Logging.spi;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers.Internal
{
    /// <summary>
    /// The client's trace file: a rolling file of at most logSize bytes, keeping maxOfLogFiles
    /// older files, that starts with a header. The last one created receives every TRACE call.
    /// </summary>
    public class SyravexTrace
    {
        private static SyravexTrace s_Current;

        private readonly RollingFileAppender m_Appender;

        public SyravexTrace(string logFile, int logSize, int maxOfLogFiles, string header)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(logFile));
            Directory.CreateDirectory(directory);
            if (!File.Exists(logFile) && !string.IsNullOrEmpty(header))
            {
                File.WriteAllText(logFile, header + System.Environment.NewLine);
            }

            m_Appender = new RollingFileAppender();
            m_Appender.File = logFile;
            m_Appender.AppendToFile = true;
            m_Appender.MaxFileSize = logSize;
            m_Appender.MaxSizeRollBackups = maxOfLogFiles;
            m_Appender.ActivateOptions();
            s_Current = this;
        }

        /// <summary>
        /// When set, each line is written under its trace level's name as category.
        /// </summary>
        public bool AddLevelAsCategory { get; set; }

        public static void TRACE(TraceLevel level, string str)
        {
            SyravexTrace tracer = s_Current;
            if (tracer == null || level == TraceLevel.Off)
            {
                return;
            }
            string category = tracer.AddLevelAsCategory ? level.ToString() : "Review";
            tracer.m_Appender.DoAppend(new LoggingEvent(category, ToLevel(level), str, null));
        }

        public static void TRACE(TraceLevel level, string str, params object[] vals)
        {
            TRACE(level, vals == null || vals.Length == 0 ? str : string.Format(str, vals));
        }

        private static Level ToLevel(TraceLevel level)
        {
            switch (level)
            {
                case TraceLevel.Error: return Level.ERROR;
                case TraceLevel.Warning: return Level.WARN;
                case TraceLevel.Info: return Level.INFO;
                default: return Level.DEBUG;
            }
        }
    }
}
