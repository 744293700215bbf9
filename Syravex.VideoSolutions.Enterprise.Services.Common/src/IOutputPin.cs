namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// External result/error classification used by event alerts
    /// </summary>
    public enum PinErrorCodes
    {
        /// <summary>
        /// These values are part of an external classification used by event alerts, so their order
        /// and meaning must stay fixed.
        /// </summary>
        Ok,                    /// No error, success
        Error,                 /// General error, no further info
        SocketError,           /// CCO input directly across a socket connection (remote peripheral, or remote tcp acr)
        Pending,               /// Asynchronous in progress
        WrongState             /// Pin wrong state
    }

    /// <summary>
    /// Interface for outputpin related video sources / devices to expose an IOutputpin driver
    /// </summary>
    public interface IOutputPin
    {
        // Set the 'pin' state on that device
        bool SetOutputPinState(string state);             

        // Set the state of some attached device
        bool SetAttachedDeviceState(string state);        
    }
}
