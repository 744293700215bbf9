using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Distinct bits, so several exit gestures can be combined. For example, RightClick |
    /// DoubleClick = 5.
    /// </summary>
    [ComVisible(true)]
    [Guid("FA2E6A84-8E86-4c8e-9590-EE49823D8D37")]
    [Flags]
    public enum ZoomExitOptions
	{
        RightClick = 0x0001,
        EscapeButton = 0x0002,
        DoubleClick = 0x0004,
        /// <summary>A text button shown on the zoomed video exits the zoom.</summary>
        ShowTextButton = 0x0008
	}

}
