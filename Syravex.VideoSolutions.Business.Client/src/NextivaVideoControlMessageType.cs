/*
 * Lists the message kinds Error, Information and Warning, numbered 0, 1 and 2 by declaration
 * order.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("30A9A6C2-B2D6-41ff-9535-A9C12A4E6793")]
    public enum NextivaVideoControlMessageType
	{
        Error,
        Information,
        Warning,
	}

}
