using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// dataInfo carries per-buffer details that go along with the raw bytes.
    /// </summary>
    public delegate void ReceiveDataHandler(byte[] data, Hashtable dataInfo);

    /// <summary>
    /// This event is used to notify any object that a pin request to have its associated 
    /// pin destroyed.  In most cases, the converter will request that the associated pin 
    /// (if it exists) be destroyed.
    ///</summary>
    ///<remarks>
    /// This event is used to notify any object that a pin request to have its associated 
    /// pin destroyed.  In most cases, the converter will request that the associated pin 
    /// (if it exists) be destroyed.
    ///</remarks>
    public delegate void PinRequestingTerminationHandler(object sender,Guid pinId);
    /// <summary>
    /// Same shape as PinRequestingTerminationHandler, kept as a separate type for forwarding the
    /// request on.
    /// </summary>
    public delegate void PinRequestingTerminationPropagateHandler(object sender,Guid pinId);


    /// <summary>
    /// Before and After pairs bracket each pin operation; None means no step has started yet.
    /// </summary>
    public enum EnumPinState
    {
        None
        , BeforeConnect
        , AfterConnect
        , BeforeStart
        , AfterStart
        , BeforeStop
        , AfterStop
        , BeforeDisconnect
        , AfterDisconnect
    }
}
