/*
 * Holds the Windows Sockets error codes as named constants, plus a plain record for one connected
 * video stream. The record carries the unit, encoder and stream identifiers, the unit's IP
 * address, a signal event, a failure counter and stop-request flags. Neither type has behaviour:
 * the record's settable auto-properties do no locking or validation, so any coordination between
 * threads sharing an instance happens outside it.
 */
using System;
using System.Threading;

namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VSIPComponent
{
    /// <summary>
    /// Each Winsock code is the base 10000 plus an offset, e.g. WSAEINTR is 10000 + 4; as internal
    /// consts the values are compiled into each place that uses them.
    /// </summary>
    class WinSock2
    {
        internal const int WSABASEERR             = 10000;
        internal const int WSAEINTR               = 10004;
        internal const int WSAEBADF               = 10009;
        internal const int WSAEACCES              = 10013;
        internal const int WSAEFAULT              = 10014;
        internal const int WSAEINVAL              = 10022;
        internal const int WSAEMFILE              = 10024;
        /// <summary>
        /// A non-blocking socket reports 10035 when a call cannot finish at once; it marks a
        /// retryable state, not a broken connection.
        /// </summary>
        internal const int WSAEWOULDBLOCK         = 10035;
        internal const int WSAEINPROGRESS         = 10036;
        internal const int WSAEALREADY            = 10037;
        internal const int WSAENOTSOCK            = 10038;
        internal const int WSAEDESTADDRREQ        = 10039;
        internal const int WSAEMSGSIZE            = 10040;
        internal const int WSAEPROTOTYPE          = 10041;
        internal const int WSAENOPROTOOPT         = 10042;
        internal const int WSAEPROTONOSUPPORT     = 10043;
        internal const int WSAESOCKTNOSUPPORT     = 10044;
        internal const int WSAEOPNOTSUPP          = 10045;
        internal const int WSAEPFNOSUPPORT        = 10046;
        internal const int WSAEAFNOSUPPORT        = 10047;
        internal const int WSAEADDRINUSE          = 10048;
        internal const int WSAEADDRNOTAVAIL       = 10049;
        internal const int WSAENETDOWN            = 10050;
        internal const int WSAENETUNREACH         = 10051;
        internal const int WSAENETRESET           = 10052;
        /// <summary>
        /// 10053 is a connection aborted on the local side and 10054 a connection reset by the
        /// remote peer.
        /// </summary>
        internal const int WSAECONNABORTED        = 10053;
        internal const int WSAECONNRESET          = 10054;
        internal const int WSAENOBUFS             = 10055;
        internal const int WSAEISCONN             = 10056;
        internal const int WSAENOTCONN            = 10057;
        internal const int WSAESHUTDOWN           = 10058;
        internal const int WSAETOOMANYREFS        = 10059;
        internal const int WSAETIMEDOUT           = 10060;
        internal const int WSAECONNREFUSED        = 10061;
        internal const int WSAELOOP               = 10062;
        internal const int WSAENAMETOOLONG        = 10063;
        internal const int WSAEHOSTDOWN           = 10064;
        internal const int WSAEHOSTUNREACH        = 10065;
        internal const int WSAENOTEMPTY           = 10066;
        internal const int WSAEPROCLIM            = 10067;
        internal const int WSAEUSERS              = 10068;
        internal const int WSAEDQUOT              = 10069;
        internal const int WSAESTALE              = 10070;
        internal const int WSAEREMOTE             = 10071;
        /// <summary>
        /// Codes 10091 to 10093 concern Winsock startup itself rather than any one socket.
        /// </summary>
        internal const int WSASYSNOTREADY         = 10091;
        internal const int WSAVERNOTSUPPORTED     = 10092;
        internal const int WSANOTINITIALISED      = 10093;
        internal const int WSAEDISCON             = 10101;
        internal const int WSAENOMORE             = 10102;
        internal const int WSAECANCELLED          = 10103;
        internal const int WSAEINVALIDPROCTABLE   = 10104;
        internal const int WSAEINVALIDPROVIDER    = 10105;
        internal const int WSAEPROVIDERFAILEDINIT = 10106;
        internal const int WSASYSCALLFAILURE      = 10107;
        internal const int WSASERVICE_NOT_FOUND   = 10108;
        internal const int WSATYPE_NOT_FOUND      = 10109;
        internal const int WSA_E_NO_MORE          = 10110;
        internal const int WSA_E_CANCELLED        = 10111;
        internal const int WSAEREFUSED            = 10112;
    }
    /// <summary>
    /// Instance of Connected stream that may have more than one requested streams
    /// </summary>
    class ConnectedStreamData
    {
        /// <summary>
        /// Nothing checks these identifiers, so each stays Guid.Empty until assigned.
        /// </summary>
        public Guid UnitGuid { get; set; }
        public Guid EncoderGuid { get; set; }
        public Guid StreamId { get; set; }
        public string UnitIpAddress { get; set; }
        /// <summary>
        /// An AutoResetEvent wakes only one waiting thread per Set and then resets itself; the
        /// property is null until a caller assigns an event.
        /// </summary>
        public AutoResetEvent StoppedEvent { get; set; }
        /// <summary>
        /// Starts at 0; it is a plain int with no bounds or atomic increment here.
        /// </summary>
        public int FailedCount { get; set; }

        public bool CurrentlyStopping { get; set; }
        public bool FlaggedToStop { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue, and nothing ties it to FlaggedToStop, so it keeps its
        /// last value after the flag is cleared.
        /// </summary>
        public DateTime FlaggedToStopAt { get; set; }
    }
}
