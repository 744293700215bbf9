/*
 * Gives each media-service component its own rolling log file behind the ILog interface. The
 * constructor asks CreateDynamicLogger for a logger keyed by file name. A static dictionary caches
 * these under a lock, so a second instance with the same name shares the cached logger and resets
 * its level for every holder. Each new logger gets a private hierarchy with one rolling-file
 * appender. That appender copies the configured "MediaServicesFileOutput" appender when the name
 * contains "MediaService" and that appender exists, and uses fixed defaults otherwise. Every ILog
 * call formats the message, then writes it only if the wrapped logger has that level enabled.
 */
namespace Syravex.VideoSolutions.Media.Services.Logging
{
  #region Using Directives

  using System;
  using System.Collections.Generic;
  using System.Text;

  using Syravex.Logging;
  using Syravex.Logging.Appender;
  using Syravex.Logging.Layout;
  using Syravex.Logging.Repository.Hierarchy;
  using Syravex.Logging.spi;
  using Syravex.VideoSolutions.Diagnostics.Logging;
  using Syravex.VideoSolutions.Repository;
  using Syravex.Vms.ServiceSDK.Common.Loggers;

  #endregion

  public class MediaServiceLogger : ILog
  {
    #region Properties

    #region Private

    /// <summary>
    /// This is the cached ILog shared with every other instance created for the same file name, and
    /// all logging and Is*Enabled calls delegate to it.
    /// </summary>
    private ILog CreatedLogger { get; set; }

    #endregion

    #endregion

    #region Constructor

    public MediaServiceLogger(String loggerFileName, LogLevel level)
    {
      CreatedLogger = CreateDynamicLogger(loggerFileName, level);
    }

    #endregion

    #region Private Static

    /// <summary>
    /// The cache is keyed by file name with the default ordinal, case-sensitive string comparison,
    /// so "Foo" and "foo" get separate loggers and files. It is also the lock object; FindLogger
    /// and AddLogger take no lock themselves and are called only inside CreateDynamicLogger's lock.
    /// </summary>
    private static readonly Dictionary<String, ILog> s_logger = new Dictionary<string, ILog>();
    private static ILog FindLogger(String loggerFileName)
    {
      ILog logger;
      if (s_logger.TryGetValue(loggerFileName, out logger))
      {
        return logger;
      }

      return null;
    }

    private static void AddLogger(String loggerFileName, ILog logger)
    {
      // Dictionary.Add throws on a duplicate key, which the caller avoids by checking FindLogger
      // under the same lock first.
      s_logger.Add(loggerFileName, logger);
    }

    private static void SetLevel(ILog logger, Level level)
    {
      // The cast holds for loggers built by GetDynamicLogger, which wraps a DynamicLogger. Both
      // the hierarchy root and the logger receive the level so they filter alike.
      var dynamicLogger = (DynamicLogger)logger.Logger;
      dynamicLogger.Hierarchy.Root.Level = level;
      dynamicLogger.Level = level;
    }

    private static ILog CreateDynamicLogger(String loggerFileName, LogLevel logLevel)
    {
      var logLevelAsLevel = LogLevelHelper.ConvertLogLevelToLevel(logLevel);

      lock (s_logger)
      {
        // On reuse the cached logger's level is overwritten, so constructing ("X", Debug) after
        // ("X", Error) switches every holder of "X" to Debug.
        var existedLogger = FindLogger(loggerFileName);
        if (existedLogger != null)
        {
          SetLevel(existedLogger, logLevelAsLevel);
          return existedLogger;
        }

        RollingFileAppender fileAppender = null;
        // For example, "MediaServiceRtsp" with a template file "D:\logs\ms.log" writes to
        // "D:\logs\MediaServiceRtsp.log". If the template appender is absent, GetFileAppender
        // returns null and the default appender is used.
        if (loggerFileName.Contains("MediaService"))
        {
          fileAppender = GetFileAppender("MediaServicesFileOutput");
        }

        IAppender appender = (fileAppender == null) ? CreateDefaultRollingFileAppender(loggerFileName + ".log") : GetDynamicAppender(loggerFileName + ".log", fileAppender);

        var dynamicLogger = GetDynamicLogger(appender, logLevelAsLevel);
        AddLogger(loggerFileName, dynamicLogger);

        return dynamicLogger;
      }
    }

    #endregion

    #region Private Static

    private static ILog GetDynamicLogger(IAppender appender, Level level)
    {
      // A fresh Hierarchy per logger keeps its appender and level separate from the global
      // configuration and from every other cached logger.
      var dynamicLogger = new DynamicLogger("MS");

      var hierarchy = new Hierarchy();
      hierarchy.Root.AddAppender(appender);
      hierarchy.Root.Level = level;
      hierarchy.Configured = true;

      dynamicLogger.Hierarchy = hierarchy;
      dynamicLogger.Level = level;
      dynamicLogger.AddAppender(appender);

      return new LogImpl(dynamicLogger);
    }

    private static IAppender GetDynamicAppender(String fileName, RollingFileAppender appenderToCopy)
    {
      var appender = new RollingFileAppender();
      appender.Layout = appenderToCopy.Layout;

      // Only the template's directory is kept, meaning everything before the last backslash. The
      // template path must contain a backslash; otherwise LastIndexOf returns -1 and Substring
      // throws ArgumentOutOfRangeException.
      var lastIndexOfBackSlash = appenderToCopy.File.LastIndexOf('\\');
      string subString = appenderToCopy.File.Substring(0, lastIndexOfBackSlash);

      appender.File = subString + "\\" + fileName;
      appender.AppendToFile = appenderToCopy.AppendToFile;
      appender.Encoding = appenderToCopy.Encoding;
      appender.MaxFileSize = appenderToCopy.MaxFileSize;
      appender.StaticLogFileName = appenderToCopy.StaticLogFileName;
      appender.RollingStyle = appenderToCopy.RollingStyle;
      appender.MaxSizeRollBackups = appenderToCopy.MaxSizeRollBackups;
      appender.Persist = appenderToCopy.Persist;

      appender.ActivateOptions();

      return appender;
    }

    private static RollingFileAppender GetFileAppender(String appenderName)
    {
      var appenders = GlobalLogManager.GetAppenders();

      RollingFileAppender fileAppenderResult = null;
      foreach (var appender in appenders)
      {
        if (appender.Name == appenderName)
        {
          // The first appender with a matching name wins. If it is not a RollingFileAppender, the
          // cast throws InvalidCastException.
          fileAppenderResult = (RollingFileAppender)appender;
          break;
        }
      }

      return fileAppenderResult;
    }

    private static RollingFileAppender CreateDefaultRollingFileAppender(String fileName)
    {
      String logFileName = @"log\" + fileName;

      var result = new RollingFileAppender();
      result.File = logFileName;
      result.AppendToFile = true;
      result.Encoding = Encoding.UTF8;
      // The file rolls by size at 10 * 1024 * 1024 = 10,485,760 bytes and keeps five backups. It
      // appends to an existing file and writes UTF-8.
      result.MaxFileSize = 10 * 1024 * 1024;
      result.StaticLogFileName = true;
      result.RollingStyle = RollingFileAppender.RollingMode.Size;
      result.MaxSizeRollBackups = 5;
      result.Persist = true;
      result.Layout = new PatternLayout("%d [%t] %-5p %c{2} - %m%n");
      result.ActivateOptions();

      return result;
    }

    #endregion

    #region ILog

    public Syravex.Logging.spi.ILogger Logger
    {
      get
      {
        return CreatedLogger.Logger;
      }
    }

    public void Debug(object message)
    {
      // C# evaluates FormatLog before InternalLogDebug checks IsDebugEnabled, and the same holds
      // for every method below. As a result, a MessageDelegate is invoked even when its level is
      // disabled.
      InternalLogDebug(CreatedLogger, FormatLog(message));
    }

    public void Debug(object message, Exception t)
    {
      InternalLogDebug(CreatedLogger, FormatLog(message, t));
    }

    public void Info(object message)
    {
      InternalLogInfo(CreatedLogger, FormatLog(message));
    }

    public void Info(object message, Exception t)
    {
      InternalLogInfo(CreatedLogger, FormatLog(message, t));
    }

    public void Warn(object message)
    {
      InternalLogWarning(CreatedLogger, FormatLog(message));
    }

    public void Warn(object message, Exception t)
    {
      InternalLogWarning(CreatedLogger, FormatLog(message, t));
    }

    public void Error(object message)
    {
      InternalLogError(CreatedLogger, FormatLog(message));
    }

    public void Error(object message, Exception t)
    {
      InternalLogError(CreatedLogger, FormatLog(message, t));
    }

    public void Fatal(object message)
    {
      InternalLogFatal(CreatedLogger, FormatLog(message));
    }

    public void Fatal(object message, Exception t)
    {
      InternalLogFatal(CreatedLogger, FormatLog(message, t));
    }

    public void Audit(object message)
    {
      InternalLogAudit(CreatedLogger, FormatLog(message));
    }

    public void Audit(object message, Exception t)
    {
      InternalLogAudit(CreatedLogger, FormatLog(message, t));
    }

    public void Debug(MessageDelegate message)
    {
      InternalLogDebug(CreatedLogger, FormatLog(message));
    }

    public void Debug(MessageDelegate message, Exception t)
    {
      InternalLogDebug(CreatedLogger, FormatLog(message, t));
    }

    public void Info(MessageDelegate message)
    {
      InternalLogInfo(CreatedLogger, FormatLog(message));
    }

    public void Info(MessageDelegate message, Exception t)
    {
      InternalLogInfo(CreatedLogger, FormatLog(message, t));
    }

    public void Warn(MessageDelegate message)
    {
      InternalLogWarning(CreatedLogger, FormatLog(message));
    }

    public void Warn(MessageDelegate message, Exception t)
    {
      InternalLogWarning(CreatedLogger, FormatLog(message, t));
    }

    public void Error(MessageDelegate message)
    {
      InternalLogError(CreatedLogger, FormatLog(message));
    }

    public void Error(MessageDelegate message, Exception t)
    {
      InternalLogError(CreatedLogger, FormatLog(message, t));
    }

    public void Fatal(MessageDelegate message)
    {
      InternalLogFatal(CreatedLogger, FormatLog(message));
    }

    public void Fatal(MessageDelegate message, Exception t)
    {
      InternalLogFatal(CreatedLogger, FormatLog(message, t));
    }

    public void Audit(MessageDelegate message)
    {
      InternalLogAudit(CreatedLogger, FormatLog(message));
    }

    public void Audit(MessageDelegate message, Exception t)
    {
      InternalLogAudit(CreatedLogger, FormatLog(message, t));
    }

    public bool IsDebugEnabled
    {
      get
      {
        return CreatedLogger.IsDebugEnabled;
      }
    }

    public bool IsInfoEnabled
    {
      get
      {
        return CreatedLogger.IsInfoEnabled;
      }
    }

    public bool IsWarnEnabled
    {
      get
      {
        return CreatedLogger.IsWarnEnabled;
      }
    }

    public bool IsErrorEnabled
    {
      get
      {
        return CreatedLogger.IsErrorEnabled;
      }
    }

    public bool IsFatalEnabled
    {
      get
      {
        return CreatedLogger.IsFatalEnabled;
      }
    }

    public bool IsAuditEnabled
    {
      get
      {
        return CreatedLogger.IsAuditEnabled;
      }
    }

    /// <summary>
    /// Each InternalLog* helper writes only when its level is enabled and passes a plain string,
    /// because FormatLog has already folded any exception into the text.
    /// </summary>
    private static void InternalLogDebug(ILog logger, string messageToLog)
    {
      if (logger.IsDebugEnabled)
      {
        logger.Debug(messageToLog);
      }
    }

    private static void InternalLogInfo(ILog logger, string messageToLog)
    {
      if (logger.IsInfoEnabled)
      {
        logger.Info(messageToLog);
      }
    }

    private static void InternalLogWarning(ILog logger, string messageToLog)
    {
      if (logger.IsWarnEnabled)
      {
        logger.Warn(messageToLog);
      }
    }

    private static void InternalLogAudit(ILog logger, string messageToLog)
    {
      if (logger.IsAuditEnabled)
      {
        logger.Audit(messageToLog);
      }
    }

    private static void InternalLogError(ILog logger, string messageToLog)
    {
      if (logger.IsErrorEnabled)
      {
        logger.Error(messageToLog);
      }
    }

    private static void InternalLogFatal(ILog logger, string messageToLog)
    {
      if (logger.IsFatalEnabled)
      {
        logger.Fatal(messageToLog);
      }
    }

    /// <summary>
    /// A null delegate, or one returning null or empty, yields "MessageToLog NotSet" so an entry is
    /// still written.
    /// </summary>
    private static string FormatLog(MessageDelegate message)
    {
      string messageToLog = string.Empty;
      if (message != null)
      {
        messageToLog = (string)message.Invoke();
      }

      if (!string.IsNullOrEmpty(messageToLog))
      {
        return messageToLog;
      }
      else
      {
        return "MessageToLog NotSet";
      }
    }

    private static string FormatLog(MessageDelegate message, Exception ex)
    {
      // The exception is appended after a CRLF using its ToString; a null exception adds just the
      // line break.
      return FormatLog(message) + string.Format("\r\n{0}", ex);
    }

    private static string FormatLog(object message)
    {
      string messageToLog = string.Empty;
      // Only string messages are logged as given. Any other object, such as the int 42, is
      // replaced by "MessageToLog NotSet" instead of being passed through ToString.
      if (message != null && message is string)
      {
        messageToLog = (string)message;
      }

      if (!string.IsNullOrEmpty(messageToLog))
      {
        return messageToLog;
      }
      else
      {
        return "MessageToLog NotSet";
      }
    }

    private static string FormatLog(object message, Exception ex)
    {
      return FormatLog(message) + string.Format("\r\n{0}", ex);
    }

    #endregion

    #region internal Class dynamiclogger

    /// <summary>
    /// A simple logger class which is used to create a new logger with new name
    /// </summary>
    private sealed class DynamicLogger : Logger
    {
      #region Class Constructors

      /// <summary>
      /// Initializes a new instance of the DynamicLogger class.
      /// </summary>
      internal DynamicLogger(string name)
        : base(name)
      {
      }

      #endregion
    }

    #endregion
  }
}
