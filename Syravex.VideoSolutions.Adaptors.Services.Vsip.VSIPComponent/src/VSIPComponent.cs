/*
 * Declares a public callback type that takes a single integer argument.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VSIPComponent
{
    public delegate void VSIPStreamDisconnectEventHandler(int n);
}
