using System;
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Marked serializable so the status can be serialized; Deleted is zero, the default.
    /// </summary>
    [Serializable]
    public enum DeleteCustomEventTypeStatus
    {
        Deleted,
        ScenariosStillReferenced,
        ResponsesStillReferenced,
        /// <summary>The name the control center uses for <see cref="Deleted"/>.</summary>
        Success = Deleted
    }


}
