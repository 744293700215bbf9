/*
 * Declares a handler signature receiving the raising object and a DataChangedEventArgs payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs oArgs);
}
