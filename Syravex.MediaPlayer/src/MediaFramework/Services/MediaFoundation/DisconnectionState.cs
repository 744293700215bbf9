/*
 * Three values, None, Running and NotRunning; the default is None (0).
 */
namespace  Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
    internal enum DisconnectionState
    {
        None,
        Running,
        NotRunning
    }
}
