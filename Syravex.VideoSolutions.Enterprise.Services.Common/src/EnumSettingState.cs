using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Enum for specifying if a setting is enabled or disabled.
    /// </summary>
    [Serializable]
    public enum EnumSettingState
    {
        /// <summary>
        /// Setting is Enabled.
        /// </summary>
        Enabled = 0,

        /// <summary>
        /// Setting is Disabled.
        /// </summary>
        Disabled = 1,
    }
}
