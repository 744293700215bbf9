using System;

namespace SolteLin.Burner
{
    /// <summary>
    /// Start, licensing and end of the burning library; call Initialize and SetLicense before
    /// creating an Engine, and Shutdown last.
    /// </summary>
    public static class Library
    {
        /// <summary>
        /// Starts the library.
        /// </summary>
        /// <returns><c>true</c> if the library started.</returns>
        public static bool Initialize()
        {
            return NativeAPI.Library_initialize();
        }

        /// <summary>
        /// Hands the licence to the library.
        /// </summary>
        /// <param name="license">Licence text.</param>
        /// <returns><c>true</c> if the library accepted the licence.</returns>
        public static bool SetLicense(string license)
        {
            return NativeAPI.Library_setLicense(license);
        }

        /// <summary>
        /// Ends the library.
        /// </summary>
        public static void Shutdown()
        {
            NativeAPI.Library_shutdown();
        }
    }
}
