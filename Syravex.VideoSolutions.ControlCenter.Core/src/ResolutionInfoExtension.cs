/*
 * Supplies a static helper that turns a ResolutionInfo into text by returning its Name; a null
 * argument throws when Name is read.
 */
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Video.Data.DataAccessInterfaces;
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public static class ResolutionInfoExtension
    {
        public static string ToString(this ResolutionInfo res)
        {
            return res.Name;
        }
    }
}
