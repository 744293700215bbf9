using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// What a COM client sees of a client SDK event: who raised it, what kind of object and event
    /// it is, the site it comes from and the wrapped event arguments.
    /// </summary>
    [ComVisible(true)]
    [Guid("8C1F4A27-6E39-4B50-A1D2-93E7F05B2C84")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IClientSDKEventArgs
    {
        /// <summary>The object that raised the event.</summary>
        object Sender { get; }

        /// <summary>The SDK object type name of the sender.</summary>
        string SenderType { get; }

        /// <summary>The event's name.</summary>
        string EventType { get; }

        /// <summary>The run-time type of the sender.</summary>
        Type SenderTypeValue { get; }

        /// <summary>Resource id of the site the event comes from.</summary>
        string SiteResourceID { get; }

        /// <summary>The wrapped event arguments.</summary>
        object Arguments { get; }
    }
}
