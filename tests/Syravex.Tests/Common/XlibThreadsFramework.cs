using System;
using System.Runtime.InteropServices;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("Syravex.Tests.Common.XlibThreadsFramework", "Syravex.Tests")]

namespace Syravex.Tests.Common
{
    /// <summary>
    /// xunit's test framework, once Xlib is told that more than one thread calls it, as the
    /// programs' starts tell it: the windows of every test share this process's Xlib.
    /// </summary>
    public class XlibThreadsFramework : XunitTestFramework
    {
        [DllImport("libX11.so.6")]
        private static extern int XInitThreads();

        public XlibThreadsFramework(IMessageSink messageSink)
            : base(messageSink)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                XInitThreads();
        }
    }
}
