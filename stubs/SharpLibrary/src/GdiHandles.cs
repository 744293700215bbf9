// Part of the SharpLibrary stand-in (see WinControls/ImageListEx.cs). GDI handle bookkeeping for
// WindowsAPI.DeleteObject and DrawUtil.GetRegionFromBitmap: on Windows a region is a real GDI
// handle (gdi32); elsewhere (Mono) there is no gdi32, so the region object itself is kept here
// under its handle until DeleteObject releases it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SharpLibrary
{
    /// <summary>
    /// GDI handles made by this library, and the gdi32 call that frees them on Windows.
    /// </summary>
    internal static class GdiHandles
    {
        private static readonly Dictionary<IntPtr, Region> s_Regions = new Dictionary<IntPtr, Region>();

        /// <summary>
        /// Gets whether the real GDI (gdi32) is there to own the handles.
        /// </summary>
        public static bool HasGdi
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// Returns a handle for the region: a new GDI region on Windows (the region object is then
        /// disposed), otherwise the region's own handle, kept alive here until released.
        /// </summary>
        public static IntPtr Register(Region region)
        {
            using (Bitmap probe = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(probe))
            {
                IntPtr handle = region.GetHrgn(g);
                if (HasGdi)
                {
                    region.Dispose();
                }
                else
                {
                    lock (s_Regions)
                    {
                        s_Regions[handle] = region;
                    }
                }
                return handle;
            }
        }

        /// <summary>
        /// Frees a handle; returns false when the handle is not one this machine can free.
        /// </summary>
        public static bool Release(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return false;
            }
            lock (s_Regions)
            {
                Region region;
                if (s_Regions.TryGetValue(handle, out region))
                {
                    s_Regions.Remove(handle);
                    region.Dispose();
                    return true;
                }
            }
            return HasGdi && DeleteObject(handle);
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
