/*
 * Lists the playbar display modes None, Always and Autohide, valued 0, 1 and 2 by order.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("B3E7F474-0D22-4404-85FF-5B3F7632F82A")]
    public enum PlaybarModes
	{
        None,
        Always,
        Autohide,
	}

}
