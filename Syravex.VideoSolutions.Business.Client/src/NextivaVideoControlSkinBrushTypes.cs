/*
 * Names the skin brushes: active and inactive title bars, the transport bar and its auto-hide
 * form, slider back and progress, and camera name.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("0C9F32D9-7A7C-4c85-BD94-73F9BED7236B")]
    public enum NextivaVideoControlSkinBrushTypes
	{
        ActiveTitleBar,
        InactiveTitleBar,
        TransportBar,
        AutoHideTransportBar,
        SliderBack,
        SliderProgress,
        CameraName,
	}

}
