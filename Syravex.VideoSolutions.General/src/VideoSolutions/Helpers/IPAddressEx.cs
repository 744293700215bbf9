using System;
using System.Net;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>
    /// Reads IP addresses as the site's settings store them.
    /// </summary>
    public static class IPAddressEx
    {
        /// <summary>
        /// The address written in <paramref name="text"/> (blanks around it ignored), or null when
        /// none is written.
        /// </summary>
        /// <exception cref="FormatException">The text is no IP address.</exception>
        public static IPAddress Parse(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                return null;
            }
            return IPAddress.Parse(text.Trim());
        }
    }
}
