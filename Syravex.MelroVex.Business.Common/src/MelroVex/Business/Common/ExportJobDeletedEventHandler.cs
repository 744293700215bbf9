/*
 * Declares a handler signature receiving the raising object and an ExportJobDeletedEventArgs
 * payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void ExportJobDeletedEventHandler(object sender, ExportJobDeletedEventArgs e);
}
