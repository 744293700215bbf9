using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common.Helpers
{
    /// <summary>
    /// Guid helpers of the services.
    /// </summary>
    public static class GuidExtensions
    {
        /// <summary>
        /// The guid as the upper-case text that service unique ids are written in.
        /// </summary>
        public static string ToUpperInvariant(this Guid guid)
        {
            return guid.ToString().ToUpperInvariant();
        }
    }
}
