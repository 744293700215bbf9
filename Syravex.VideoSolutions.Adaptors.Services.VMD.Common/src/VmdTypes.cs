using System;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    /// <summary>
    /// The outcome of switching a camera's playback to a monitor
    /// (<see cref="IVMDDecoderService.PlaybackVideo"/>).
    /// </summary>
    public enum CameraSwitchResults
    {
    }

    /// <summary>
    /// The credentials a unit receives in a UDP registration message
    /// (<see cref="IVmdRegistration.ProcessCredentials"/>).
    /// </summary>
    [Serializable]
    public class UDPCredentials
    {
    }

    /// <summary>
    /// An application command received over UDP (<see cref="UDP.CommandReceived"/>).
    /// </summary>
    [Serializable]
    public class AppCommand
    {
    }
}
