using System;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataContractImplementations
{
    /// <summary>
    /// The fault detail a CSDK_WCF service sends in place of a client SDK exception: the SDK error
    /// code and its message. The client turns it back into the matching exception.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ClientSDKExceptionNutshell")]
    internal class ClientSDKExceptionNutshell
    {
        /// <summary>
        /// The SDK error code (one of the <see cref="ClientSDKErrors"/> values).
        /// </summary>
        [DataMember]
        public int ErrorCode { get; set; }

        /// <summary>
        /// The error's message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
