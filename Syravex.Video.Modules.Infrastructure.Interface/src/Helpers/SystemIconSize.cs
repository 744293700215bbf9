/*
 * Two icon sizes, with Large stored as 0 and Small as 1.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public enum SystemIconSize
    {
        /// <summary>
        /// Large
        /// </summary>
        Large = 0,
        /// <summary>
        /// Small
        /// </summary>
        Small = 1,
    }
}
