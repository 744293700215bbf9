namespace Syravex.Video.Modules.Export
{
    /// <summary>
    /// View contract of the log-off-during-export notice (LogOffNotificationView), driven by its presenter.
    /// </summary>
    public interface ILogOffNotificationView
    {
    }
}
