/*
 * Result codes for deleting a quality profile; UNDEFINED is zero and so the default.
 */
using System.CodeDom.Compiler;
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    public enum DeleteQualityProfileReturnType
    {
        UNDEFINED,
        SUCCESSFUL,
        ERROR,
        IN_USE
    }
}
