/*
 * Routes log output from the native media core library into managed loggers. Init fills a static
 * table that maps each native category to a named logger, then hands native code two function
 * pointers: one it calls to ask whether a category and severity would be printed, and one it calls
 * with the message text. Both callbacks read that same table, so a category missing from it is
 * neither printable nor logged. Init also subscribes to logging configuration changes and forwards
 * each one to UpdateLogSeverities; Close removes that subscription and clears the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Syravex.DirectShow;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Repository;

namespace Syravex.MediaPlayer.Utils
{
    /// <summary>
    /// Bridges log calls from the native media core into managed loggers, one per native category.
    /// Categories without a registered logger are ignored.
    /// </summary>
    public static class ExternalLogger
    {
        /// <summary>
        /// Takes raw function pointers for the print and printability callbacks. Init passes
        /// pointers made from the static delegates, and Close passes IntPtr.Zero for both.
        /// </summary>
        [DllImport("Syravex.MediaCore.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal extern static void SetLogCallback(IntPtr printLog, IntPtr canPrintLog);

        /// <summary>
        /// Called from the configuration change handler.
        /// </summary>
        [DllImport("Syravex.MediaCore.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        internal extern static void UpdateLogSeverities();

        /// <summary>
        /// The marshalling attributes fix the native call shape: category and severity are passed
        /// as 4-byte integers, and the file name and text as wide-character strings.
        /// </summary>
        private delegate void LogPrintDelegate(
            [MarshalAs(UnmanagedType.I4)] MediaCoreLib.LogCategory nCategory,
            [MarshalAs(UnmanagedType.I4)] MediaCoreLib.LogSeverity nSeverity,
            [MarshalAs(UnmanagedType.LPWStr)] string sourceFIleName,
            uint vSourceLineNumber,
            [MarshalAs(UnmanagedType.LPWStr)] string text);

        /// <summary>
        /// The answer comes back through an out parameter marshalled as VARIANT_BOOL, a 16-bit
        /// value where true is -1, rather than as a return value.
        /// </summary>
        private delegate void IsPrintableDelegate(
            [MarshalAs(UnmanagedType.I4)] MediaCoreLib.LogCategory nCategory,
            [MarshalAs(UnmanagedType.I4)] MediaCoreLib.LogSeverity nSeverity,
            [MarshalAs(UnmanagedType.VariantBool)] out bool retVal
        );

        /// <summary>
        /// Keyed by native category. InitCategoriesNames fills it, and after that this class only
        /// reads it, from both callbacks.
        /// </summary>
        private static Dictionary<MediaCoreLib.LogCategory, Syravex.Logging.ILog> m_loggers = new Dictionary<MediaCoreLib.LogCategory, Syravex.Logging.ILog>();
        /// <summary>
        /// Static fields keep the delegates alive for as long as native code holds their function
        /// pointers; if they were collected, the callbacks would call into freed thunks.
        /// </summary>
        private static LogPrintDelegate logPrint = new LogPrintDelegate(LogPrint);
        private static IsPrintableDelegate isPrintable = new IsPrintableDelegate(IsPrintable);

        public static void Init()
        {
            // The dictionary must be filled before the callbacks are registered, because native
            // code may call them as soon as they are set.
            InitCategoriesNames();
            // Init is not idempotent: a second call throws on the duplicate Add keys in
            // InitCategoriesNames.
            try
            {
                // A missing library surfaces here on the first native call. Init then returns
                // before subscribing to configuration changes, so the table stays filled but no
                // callbacks are registered.
                SetLogCallback(Marshal.GetFunctionPointerForDelegate(logPrint), Marshal.GetFunctionPointerForDelegate(isPrintable));
            }
            catch (DllNotFoundException)
            {
                // The native media core is a Windows library; without it there is nothing to bridge.
                return;
            }
            // The subscription comes after registration, so a configuration change cannot reach
            // UpdateLogSeverities before native code has callbacks to query.
            var repo = GlobalLogManager.GetLoggerRepository();
            repo.ConfigurationChangeEvent += repository_ConfigurationChangeEvent;
        }

        /// <summary>
        /// Steps run in the reverse order of Init: first the configuration subscription is removed,
        /// then the native callbacks are cleared. m_loggers keeps its entries, so a later Init
        /// still meets the duplicate keys.
        /// </summary>
        public static void Close()
        {
            try
            {
                var repo = GlobalLogManager.GetLoggerRepository();
                repo.ConfigurationChangeEvent -= repository_ConfigurationChangeEvent;
                // Clears the native callbacks. Any failure during shutdown is deliberately
                // ignored.
                SetLogCallback(IntPtr.Zero, IntPtr.Zero);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The event arguments are not examined. Any configuration change triggers a refresh.
        /// </summary>
        static void repository_ConfigurationChangeEvent(object sender, RepositoryConfigurationChangedEventArgs e)
        {
            // Asks the native side to query IsPrintable again, so level changes in the logging
            // configuration take effect.
            UpdateLogSeverities();
        }

        /// <summary>
        /// Maps the native severity to the matching ILog method. For example, a Warning in category
        /// NetworkingLib goes to Warn on the logger named "NMI_NetworkingLib".
        /// </summary>
        static void LogPrint(MediaCoreLib.LogCategory nCategory, MediaCoreLib.LogSeverity nSeverity, string sourceFIleName, uint vSourceLineNumber, string text)
        {
            // A category with no entry is dropped without any output.
            if (m_loggers.ContainsKey(nCategory))
            {
                var log = m_loggers[nCategory];

                switch (nSeverity)
                {
                    case MediaCoreLib.LogSeverity.Error:
                        log.Error(text);
                        break;
                    case MediaCoreLib.LogSeverity.Info:
                        log.Info(text);
                        break;
                    case MediaCoreLib.LogSeverity.Verbose:
                        log.Debug(text);
                        break;
                    // Verbose and Trace both map to Debug, matching IsPrintable. Unknown
                    // severities are dropped.
                    case MediaCoreLib.LogSeverity.Trace:
                        log.Debug(text);
                        break;
                    case MediaCoreLib.LogSeverity.Warning:
                        log.Warn(text);
                        break;
                }
            }
        }

        /// <summary>
        /// The level mapping matches LogPrint case by case. A severity that passes here is written
        /// by LogPrint at the same level whose flag was checked; for example, Trace checks
        /// IsDebugEnabled and is then logged with Debug.
        /// </summary>
        static void IsPrintable(MediaCoreLib.LogCategory nCategory, MediaCoreLib.LogSeverity nSeverity, out bool retVal)
        {
            // Defaults to not printable, for unknown categories and unknown severities alike.
            retVal = false;

            // Each enabled flag is read from the logger at call time, so the answer follows the
            // current configuration.
            if (m_loggers.ContainsKey(nCategory))
            {
                switch (nSeverity)
                {
                    case MediaCoreLib.LogSeverity.Error:
                        retVal = m_loggers[nCategory].IsErrorEnabled;
                        break;
                    case MediaCoreLib.LogSeverity.Info:
                        retVal = m_loggers[nCategory].IsInfoEnabled;
                        break;
                    case MediaCoreLib.LogSeverity.Verbose:
                        retVal = m_loggers[nCategory].IsDebugEnabled;
                        break;
                    case MediaCoreLib.LogSeverity.Trace:
                        retVal = m_loggers[nCategory].IsDebugEnabled;
                        break;
                    case MediaCoreLib.LogSeverity.Warning:
                        retVal = m_loggers[nCategory].IsWarnEnabled;
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up a named logger through the global log manager and returns its SystemLogger, the
        /// ILog type that the table stores.
        /// </summary>
        static Syravex.Logging.ILog GetLogger(string log)
        {
            // Each call resolves the name once. The ILog returned is kept in m_loggers for the
            // life of the process.
            return VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetLogger(log).SystemLogger;
        }

        /// <summary>
        /// Every category that should reach managed logging needs a line here. For a category left
        /// out, IsPrintable answers false and LogPrint drops its messages.
        /// </summary>
        static void InitCategoriesNames()
        {
            // Logger names are configuration keys and must match the logging configuration exactly
            // as spelled.
            m_loggers.Add(MediaCoreLib.LogCategory.Utilities, GetLogger("NMI_Utilities"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaSourceFilter, GetLogger("NMI_MediaSourceFilter"));
            m_loggers.Add(MediaCoreLib.LogCategory.AudioEnhancementFilter, GetLogger("NMI_AudioEnhancmenetFilter"));
            m_loggers.Add(MediaCoreLib.LogCategory.TimeShifterFilter, GetLogger("NMI_TimeShifterFilter"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaGrabberFilter, GetLogger("NMI_MediaGrabberFilter"));
            m_loggers.Add(MediaCoreLib.LogCategory.BaseMediaControl, GetLogger("NMI_BaseMediaControl"));
            m_loggers.Add(MediaCoreLib.LogCategory.SyncMediaControl, GetLogger("NMI_SyncMediaControl"));
            m_loggers.Add(MediaCoreLib.LogCategory.AsyncMediaControl, GetLogger("NMI_AsyncMediaControl"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaSource, GetLogger("NMI_MediaSource"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaSourceLoader, GetLogger("NMI_MediaSourceLoader"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaStream, GetLogger("NMI_MediaStream"));
            m_loggers.Add(MediaCoreLib.LogCategory.VideoWindow, GetLogger("NMI_VideoWindow"));
            m_loggers.Add(MediaCoreLib.LogCategory.NetworkingLib, GetLogger("NMI_NetworkingLib"));
            m_loggers.Add(MediaCoreLib.LogCategory.RTPMediaReceiver, GetLogger("NMI_RTPMediaReceiver"));
            m_loggers.Add(MediaCoreLib.LogCategory.VulcanStreamConsumer, GetLogger("NMI_VulcanStreamConsumer"));
            m_loggers.Add(MediaCoreLib.LogCategory.Automation, GetLogger("NMI_Automation"));
            m_loggers.Add(MediaCoreLib.LogCategory.NextivaStreamConsumer, GetLogger("NMI_NextivaStreamConsumer"));
            // From here, several logger names differ from their enum member. The configuration has
            // to use the string given in this call, not the category name.
            m_loggers.Add(MediaCoreLib.LogCategory.SourceFilter, GetLogger("NMI_NextivaSourceFilter"));
            m_loggers.Add(MediaCoreLib.LogCategory.VideoRendering, GetLogger("NMI_SyravexVideoRendering"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaDecoders, GetLogger("NMI_NextivaMediaDecoders"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaEncoders, GetLogger("NMI_NextivaMediaEncoders"));
            m_loggers.Add(MediaCoreLib.LogCategory.ResizerFilter, GetLogger("NMI_ResizerFilter"));
            m_loggers.Add(MediaCoreLib.LogCategory.MediaReader, GetLogger("NMI_MediaReader"));
            m_loggers.Add(MediaCoreLib.LogCategory.ToursMediaSource, GetLogger("NMI_ToursMediaSource"));
            m_loggers.Add(MediaCoreLib.LogCategory.GroupMediaSource, GetLogger("NMI_GroupMediaSource"));
            m_loggers.Add(MediaCoreLib.LogCategory.VideoPostProcessorFilter, GetLogger("NMI_VideoPostProcessorFilter"));
            m_loggers.Add(MediaCoreLib.LogCategory.FileMediaSource, GetLogger("NMI_FileMediaSource"));
            m_loggers.Add(MediaCoreLib.LogCategory.NextivaVideoControl, GetLogger("NMI_NextivaVideoControl"));
            m_loggers.Add(MediaCoreLib.LogCategory.NextivaRTSPStreamConsumer, GetLogger("NMI_NextivaRTSPStreamConsumer"));
            m_loggers.Add(MediaCoreLib.LogCategory.NextivaRTSPLib, GetLogger("NMI_NextivaRTSPLib"));
            m_loggers.Add(MediaCoreLib.LogCategory.NextivaRTSPProtocol, GetLogger("NMI_NextivaRTSPProtocol"));
            m_loggers.Add(MediaCoreLib.LogCategory.SyravexActiveXPlayer, GetLogger("NMI_SyravexActiveXPlayer"));
            m_loggers.Add(MediaCoreLib.LogCategory.DiagnosticMessage, GetLogger("NMI_Diagnostics"));
        }
    }
}
