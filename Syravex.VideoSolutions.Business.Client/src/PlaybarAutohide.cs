/*
 * Two-state playbar auto-hide switch, with Off as 0 and On as 1.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("7183787E-3115-4860-9CD4-4BE38D1627CA")]
    public enum PlaybarAutohide
	{
        Off,
        On,
	}

}
