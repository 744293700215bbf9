/*
 * Declares the COM-visible video control consumer contract. Besides connect, disconnect and listen
 * control, it exposes the multicast address and port in use, a connection check and a key frame
 * request. The file also defines the connection states and the handler types that report a state
 * change or an unexpected channel disconnect.
 */
using System;
using System.Runtime.InteropServices;


namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    [Guid("476f0b24-e050-48f4-8f60-6c26181f2354")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVideoControlStreamConsumer
    {
        bool Connect(string providerId);
        bool Disconnect();
        bool StartListen();
        bool StopListen();

        string MulticastConnectionAddress { get; }
        int MulticastConnectionPort { get; }

        bool IsConnected();

        bool UseVirtualPin { set; }
        bool IsListening { get; }

        void RequestKeyframe();
    }
}


namespace Syravex.VideoSolutions.Enterprise.Services.Common.Helpers
{

    [Guid("441F36C8-0BF2-4126-AC3D-048AC04095D9"),
    ComVisible(true)]
    public enum ConnectionState
    {
        Started,
        Stopped,
        Connected,
        Disconnected
    };


    [Guid("28AC0456-472D-44aa-8B33-322A3A82900A"),
    ComVisible(true)]
    public delegate void CommStateChangedHandler(ConnectionState connState);


    [Guid("20B06F64-B424-4ea1-B771-9DE3E16473CD"),
    ComVisible(true)]
    public delegate void ChannelDisconnectedUnexpectedlyHandler();
}
