// Part of the SharpLibrary stand-in, written from 019's ToggleToolStripButton and
// ExtendedToolStripImageButton, which free the region and bitmap handles they make with
// DeleteObject.
using System;

namespace SharpLibrary.Win32
{
    /// <summary>
    /// Windows API calls.
    /// </summary>
    public static class WindowsAPI
    {
        /// <summary>
        /// Frees a GDI object (a region or bitmap handle). A zero handle, or one this machine has
        /// no GDI to free, gives false.
        /// </summary>
        public static bool DeleteObject(IntPtr hObject)
        {
            return GdiHandles.Release(hObject);
        }
    }
}
