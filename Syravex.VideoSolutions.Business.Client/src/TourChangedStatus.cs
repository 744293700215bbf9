/*
 * Holds a single status, NoError, with value 0, which is also the enum default.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("B4CAEF74-234B-48EC-AF30-9F05160E7ECC")]
    public enum TourChangedStatus
	{
		NoError
	}

}
