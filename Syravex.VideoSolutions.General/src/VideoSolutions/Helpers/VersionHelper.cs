using System;
using System.Reflection;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>The version of the system that runs.</summary>
    public static class VersionHelper
    {
        /// <summary>The version of the system's common library (the version every part of the system is built with).</summary>
        public static Version GetCurrentNextivaVersion()
        {
            return typeof(VersionHelper).Assembly.GetName().Version;
        }
    }
}
