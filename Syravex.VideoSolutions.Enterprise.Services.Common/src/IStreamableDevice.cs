namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Implemented by devices whose open streams can be closed on demand.
    /// </summary>
    public interface IStreamableDevice
    {
        // Closes the existing streams on the device.
        void CloseExistingStreams();
    }
}
