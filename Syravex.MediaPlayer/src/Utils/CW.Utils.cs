/*
 * Callback delegate types for crash handling, restart and load/unload hooks, plus an interface for
 * a queue-processing callback.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.Utils
{
    // unhandled exception wrapper
    public delegate void UnhandledExceptionDelegate(IntPtr exceptionPointer);

    // restart application wrapper
    public delegate void RestartDelegate();

    // create a minidump wrapper
    public delegate void DumpCreatedDelegate([MarshalAs(UnmanagedType.BStr)] string dumpFolder, out bool deleteDump);

    public delegate void InternalLoadDelegate();

    public delegate void InternalUnloadDelegate();

    public interface IAsyncInvokerCallback
    {
        /// <summary>
        /// Both methods take the command list by ref, so an implementation may replace the list
        /// itself, not just its contents.
        /// </summary>
        void PreProcessQueue(ref ArrayList Commands);
        void ProcessQueue(ref ArrayList Commands);
    }
}
