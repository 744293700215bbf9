/*
 * Declares a handler signature receiving the raising object and an ExportJobStatusEventArgs
 * payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void ExportJobStatusEventHandler(object sender, ExportJobStatusEventArgs e);
}
