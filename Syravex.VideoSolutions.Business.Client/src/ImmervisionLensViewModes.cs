using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Full is 0, so it is also the value when no view bit is set. Test it with equality, not
    /// HasFlag.
    /// </summary>
    [ComVisible(true)]
    [Guid("6D0F1D52-83E2-427c-B66F-041D61109610")]
    [Flags]
    public enum ImmervisionLensViewModes
	{
        /// <summary>
        /// Un-dewarped lens view
        /// </summary>
        Full = 0x0,
        /// <summary>
        /// Perimeter lens view
        /// </summary>
        Perimeter = 0x1,
        /// <summary>
        /// 4 user defined dewarping views
        /// </summary>
        Quad = 0x2,
	}

}
