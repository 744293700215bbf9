using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// None is the zero default; Noop is a separate, explicitly chosen value.
    /// </summary>
    public enum DataModification
    {
        None,
        Creation,
        Update,
        Deletion,
        Noop,
        /// <summary>The name the multi-site code uses for <see cref="Creation"/>.</summary>
        Create = Creation,
        /// <summary>The name the multi-site code uses for <see cref="Deletion"/>.</summary>
        Delete = Deletion,
        /// <summary>The name the multi-site code uses for <see cref="Noop"/>.</summary>
        Ignore = Noop
    }
}
