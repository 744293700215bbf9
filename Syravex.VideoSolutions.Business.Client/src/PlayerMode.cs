/*
 * Lists player states NoMode, LiveMode, PlaybackMode and FileMode, numbered 0 to 3, so NoMode is
 * the default value.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.IO;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("8DCE8E05-0753-4D4D-A2CE-0041A39CC1BA")]
    public enum PlayerMode
	{
        NoMode,
        LiveMode,
        PlaybackMode,
        FileMode,
	}

}
