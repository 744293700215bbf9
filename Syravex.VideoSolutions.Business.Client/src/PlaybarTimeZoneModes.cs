/*
 * Chooses between Local and Server time zones for the playbar, valued 0 and 1.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("B40281CF-8725-4bd4-A0A2-F79123FE9614")]
    public enum PlaybarTimeZoneModes
	{
        Local,
        Server,
	}

}
