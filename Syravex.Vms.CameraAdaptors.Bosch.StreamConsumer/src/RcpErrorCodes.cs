using System.Linq;

namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// A list of possible rcp error codes as a result for a rcp command
    /// </summary>
    public enum RcpErrorCodes
    {
        /// <summary>
        /// command executed succesfully
        /// </summary>
        Success = 0,

        /// <summary>
        /// operation failed - command wasn't intended for the module, or failed for an unspecifid reason
        /// </summary>
        UnknownError = 0xFF,

        /// <summary>
        /// RCP+ protocol version mismatch
        /// </summary>
        InvalidVersion = 0x10,

        /// <summary>
        /// Client has not been registered previoulsy
        /// </summary>
        NotRegistered = 0x20,

        /// <summary>
        /// Unable to retrieve clientId, either internaly or from the command parameters
        /// </summary>
        InvalidClientId = 0x21,

        /// <summary>
        /// Invalid authentication method used
        /// </summary>
        InvalidMethod = 0x30,

        /// <summary>
        /// Unsupported operation code
        /// </summary>
        InvalidCmd = 0x40,

        /// <summary>
        /// The requested operation is not applicable for the given address
        /// </summary>
        InvalidAccessType = 0x50,

        /// <summary>
        /// The given data type is not applicable for the address
        /// </summary>
        InvalidDatatType = 0x60,

        /// <summary>
        /// The given data is invalid for the address
        /// </summary>
        WriteError = 0x70,

        /// <summary>
        /// the actual packet length is different than the length specified in the command
        /// </summary>
        PacketSizeError = 0x80,

        /// <summary>
        /// Reading from a write-only address is not supported.
        /// </summary>
        ReadNotSupported = 0x90,

        /// <summary>
        /// The service does not have the required privilieges to execute the command from the current client
        /// </summary>
        InvalidAuthorizationLevel = 0xA0,

        /// <summary>
        /// Invalid sessionId received queried address.
        /// </summary>
        InvalidSessionId = 0xB0,

        /// <summary>
        /// Retry later is sent if the service is still busy with the previous command that arrived using the same sessionId.
        /// </summary>
        RetryLater = 0xC0,


        /// <summary>
        /// client sent a command but the server did not reply within the alloted time frame
        /// </summary>
        ResponseTimeout = 0x100,
        /// <summary>
        /// unable to connect to server - possibly due to connection failure on the network layer
        /// </summary>
        ConnectionError = 0x101,
        /// <summary>
        /// a parameter sent to the client was not in the correct format, was empty, or in some other form prevented the client from properly executed the command 
        /// </summary>
        BadParameter = 0x102,
        /// <summary>
        /// failed to perfom HTTP authentication with the given creditionals
        /// </summary>
        RegistrationFailed = 0x103,

        /// <summary>
        /// Codes from 0x100 upward cannot fit in one byte, so they never clash with the byte-sized
        /// codes 0x00 to 0xFF above. Keep new entries in this range so both sets stay apart.
        /// </summary>
        InvalidAddress = 0x104,

        /// <summary>
        /// Follows InvalidAddress in sequence. Each of these values must stay unique because they
        /// are compared as enum members.
        /// </summary>
        AddressNotFound = 0x105,

        /// <summary>
        /// Like the entries after ResponseTimeout, this value lies outside the single-byte range of
        /// the codes above.
        /// </summary>
        ExtensionMismatch = 0x106,


        /// <summary>
        /// This is the highest value in the list. A new code added after it should take 0x108 or
        /// higher so no existing value is reused.
        /// </summary>
        ConnectionReset = 0x107
    };
}
