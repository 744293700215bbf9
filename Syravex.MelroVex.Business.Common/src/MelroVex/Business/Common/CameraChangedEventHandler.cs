/*
 * Declares a handler signature receiving the raising object and a CameraChangedEventArgs payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void CameraChangedEventHandler(object sender, CameraChangedEventArgs e);
}
