/*
 * Forwards a severity-plus-message-provider callback to an ILog, routing each of five severities
 * to the matching ILog method.
 */
namespace Syravex.VideoSolutions.Media.Services.Logging
{
  #region Using Directives

  using Syravex.CommonFoundation.LogUtil;
  using Syravex.Logging;

  #endregion

  public class VmsLogging
  {
    public VmsLogging(ILog logger)
    {
      m_logger = logger;
    }

    public void MessageLogger(MessageSeverity messageSeverity, MessageProviderDelegate messageProvider)
    {
      // The provider is invoked only for a recognised severity; any other value is ignored and
      // nothing is logged.
      if (messageSeverity == MessageSeverity.Audit)
      {
        m_logger.Audit(messageProvider());
      }
      else if (messageSeverity == MessageSeverity.Debug)
      {
        m_logger.Debug(messageProvider());
      }
      else if (messageSeverity == MessageSeverity.Info)
      {
        m_logger.Info(messageProvider());
      }
      else if (messageSeverity == MessageSeverity.Warning)
      {
        m_logger.Warn(messageProvider());
      }
      else if (messageSeverity == MessageSeverity.Error)
      {
        m_logger.Error(messageProvider());
      }
    }

    private readonly ILog m_logger;
  }
}
