/*
 * Collects Windows message and system command identifiers as named constants, so window procedure
 * overrides can compare Message.Msg against names instead of raw numbers.
 */
#region


#endregion

namespace Syravex.Video.Modules.Infrastructure.UI
{
    public static class Win32Messages
    {
        #region Mouse Window Messages

        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_MOUSEWHEEL = 0x020A;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_RBUTTONUP = 0x0205;

        /// <summary>
        /// SC_RESTORE is a system command value carried in the WParam of WM_SYSCOMMAND, not a
        /// message identifier of its own.
        /// </summary>
        public const int SC_RESTORE = 0xF120;
        public const int WM_SYSCOMMAND = 0x112;
        public const int NC_HITTEST = 0x0084;
        public const int WM_NCMOUSELEAVE = 0x2A2;
        public const int WM_MOUSELEAVE = 0x2A3;
        public const int WM_CAPTURECHANGED = 0x0215;
        /// <summary>
        /// The NC messages report mouse activity in the non-client area of a window, such as the
        /// caption and borders.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int WM_NCMBUTTONDOWN = 0x00A7;
        public const int WM_NCRBUTTONDOWN = 0x00A4;
        public const int WM_NCMBUTTONUP = 0x00A8;
        public const int WM_NCLBUTTONUP = 0x00A2;
        public const int WM_NCRBUTTONUP = 0x00A5;
        public const int WM_NCMOUSEMOVE = 0x00A0;
        public const int WM_NCMBUTTONDBLCLK = 0x00A9;
        public const int WM_NCLBUTTONDBLCLK = 0x00A3;
        public const int WM_NCRBUTTONDBLCLK = 0x00A6;
        public const int WM_SIZE = 0x0005;

        #endregion
    }
}
