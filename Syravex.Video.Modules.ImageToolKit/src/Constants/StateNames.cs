/*
 * Adds one state key, "ImageToolKit", to the inherited state-name constants.
 */
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.ImageToolKit.Constants
{
    public class StateNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.StateNames
    {
        public const string ImageToolKit = "ImageToolKit";
    }
}
