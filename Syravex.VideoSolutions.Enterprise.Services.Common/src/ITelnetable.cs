namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Implemented by devices that may expose telnet access and a port for it.
    /// </summary>
    public interface ITelnetable
    {
        // Specifies whether telnet is enabled or not on the device
        bool IsTelnetEnabled();

        // Gets the port on which the telnet can be accessed
        int TelnetPort();
    }
}
