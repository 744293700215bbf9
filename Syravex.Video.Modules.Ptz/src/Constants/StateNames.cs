/*
 * Adds this module's state key names to the shared state name constants, each value spelled the
 * same as its constant.
 */
namespace Syravex.Video.Modules.Ptz.Constants
{
    public class StateNames : Infrastructure.Interface.Constants.StateNames
    {
        #region Ptz Module Additional StateNames Names
        public const string PtzManagersDictionary = "PtzManagersDictionary";
        public const string PtzButton = "PtzButton";
        public const string PtzButtonTearOff = "PtzButtonTearOff";
        #endregion PTZ Module Additional StateNames Names

        #region Constructors

        #endregion
    }
}
