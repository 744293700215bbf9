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
        Noop
    }
}
