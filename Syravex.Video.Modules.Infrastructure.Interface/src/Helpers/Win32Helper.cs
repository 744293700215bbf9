using System.Drawing;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// Helpers for the values packed in window messages.
    /// </summary>
    public static class Win32Helper
    {
        /// <summary>
        /// The point of a mouse message's lParam: the low word is x, the high word y, each a
        /// signed 16-bit value (screen points left of or above the primary screen are negative).
        /// </summary>
        public static Point LparamToPoint(int lParam)
        {
            return new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
        }
    }
}
