/*
 * Declares one COM-visible interface, reached through IUnknown only, whose method fills a caller's
 * ref string.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace InstallDotNetHelper
{
    [Guid("E27601BC-B2B3-4F6C-A989-B9B5929455D7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface NetworkHelpers
    {
        bool GetEnabledNetworkInterfaces(ref string nicIPList);
    }
}
