namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Implemented by devices that can be restarted on request.
    /// </summary>
    public interface IRebootable
    {
        // Perform a reboot on the device
        void Reboot();
    }
}
