/*
 * Declares the COM-visible contracts for a stream consumer. A dispatch event interface delivers
 * connection state changes and received data: the bytes arrive as a byte safe array, with a
 * Hashtable of details about that data. A consumer interface has Init, which takes an address,
 * port, authority and credentials. After Init, a caller uses Connect to a provider and then
 * StartListen or StopListen.
 */
using System;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common.Helpers
{
    [Guid("87578ABC-60EA-40f9-95E0-263FB93FB4BA"),
      ComVisible(true),
      InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IComStreamConsumerEvents
    {
        [DispId(1)]
        void OnConnectionStateChanged(ConnectionState connState);

        [DispId(2)]
        void OnReceiveData([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] data,
        [MarshalAs(UnmanagedType.Interface)] System.Collections.Hashtable dataInfo);
    }




    [
	Guid("46024645-FE02-45a0-875C-2B024C6A4A66"),
	ComVisible(true),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
    public interface IComStreamConsumer
    {
        bool Init(string dirServAddress, int dirServPort, string authority, string username, string password, bool SynchronizedCall);
        bool Connect(string providerId);
        bool Disconnect();
        bool StartListen();
        bool StopListen();

        string ConnectionStreamType { get; }


        bool UseVirtualPin { set; }
        bool IsListening { get; }

    }
}
