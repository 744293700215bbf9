/*
 * Times operations and reports their duration to the "MediaServicesDiags" logger through an
 * ElapsedTimeLogger set up with 2 s, 1 s and 0.5 s thresholds. Timing is skipped whenever that
 * logger has no level enabled. An instance is used as Start, Stop, then
 * IsElapsedAsReachedThreshold or LogElapsed, which resets the stopwatch for reuse.
 */
namespace Syravex.VideoSolutions.Media.Services.Logging
{
  #region Using Directives

  using System;
  using System.Diagnostics;

  using Syravex.VideoSolutions.Diagnostics.Logging;
  using Syravex.VideoSolutions.Diagnostics.Logging.Helpers;

  #endregion

  internal class MediaServicesDiags
  {
    #region Properties

    public static ISystemLog Logger
    {
      get
      {
        return s_diagslogger;
      }
    }

    #endregion

    #region Private

    private readonly Stopwatch m_watch = new Stopwatch();

    #region Static

    private static readonly TimeSpan s_errorThreshold = TimeSpan.FromSeconds(2);
    private static readonly TimeSpan s_warningThreshold = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan s_infoThreshold = TimeSpan.FromSeconds(0.5);

    private static readonly ISystemLog s_diagslogger = GlobalLogManager.GetLogger("MediaServicesDiags").SystemLogger;
    private static readonly ElapsedTimeLogger s_elapsedTimeLoggerObject = new ElapsedTimeLogger(s_diagslogger, s_errorThreshold, s_warningThreshold, s_infoThreshold);

    #endregion

    #endregion

    #region Internal

    #region Static

    internal static bool IsDiagnosticsActive()
    {
      // This is true when any of the six levels is enabled, and it is evaluated on each call
      // rather than cached.
      if (s_elapsedTimeLoggerObject.Logger.IsAuditEnabled
        || s_elapsedTimeLoggerObject.Logger.IsDebugEnabled
        || s_elapsedTimeLoggerObject.Logger.IsErrorEnabled
        || s_elapsedTimeLoggerObject.Logger.IsFatalEnabled
        || s_elapsedTimeLoggerObject.Logger.IsInfoEnabled
        || s_elapsedTimeLoggerObject.Logger.IsWarnEnabled
        )
      {
        return true;
      }

      return false;
    }

    internal static AutoElapsedTimeLogger CreateAutoElapsedTimeLogger(AutoElapsedTimeLogger.Func<String> getOperationDescDelegate)
    {
      if (IsDiagnosticsActive())
      {
        // The factory returns null when diagnostics are off, so callers must tolerate null.
        return new AutoElapsedTimeLogger(s_elapsedTimeLoggerObject, getOperationDescDelegate);
      }

      return null;
    }

    #endregion

    internal void Start()
    {
      if (IsDiagnosticsActive())
      {
        m_watch.Start();
      }
    }

    internal void Stop()
    {
      if (IsDiagnosticsActive())
      {
        m_watch.Stop();
      }
    }

    internal bool IsElapsedAsReachedThreshold()
    {
      // The three branches all return true, so the result is true once elapsed reaches 0.5 s: 0.7
      // s gives true and 0.4 s gives false. If diagnostics were off at Start, the stopwatch never
      // ran and elapsed stays zero.
      if (IsDiagnosticsActive())
      {
        var elapsed = m_watch.Elapsed;
        if (elapsed >= s_errorThreshold)
        {
          return true;
        }
        else if (elapsed >= s_warningThreshold)
        {
          return true;
        }
        else if (elapsed >= s_infoThreshold)
        {
          return true;
        }
      }

      return false;
    }

    internal void LogElapsed(AutoElapsedTimeLogger.Func<String> getOperationDescDelegate)
    {
      if (IsDiagnosticsActive())
      {
        String operationDesc;
        try
        {
          // A throwing description delegate is caught, so the timing is still logged with the
          // exception message in place of the description.
          operationDesc = getOperationDescDelegate();
        }
        catch (Exception ex)
        {
          operationDesc = "Not able to get operation description. Ex:" + ex.Message;
        }

        s_elapsedTimeLoggerObject.Log(m_watch.Elapsed, operationDesc);
        m_watch.Reset();
      }
    }

    #endregion
  }
}
