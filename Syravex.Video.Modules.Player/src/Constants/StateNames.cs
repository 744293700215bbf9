/*
 * Extends the shared state names with DigitalPTZTearOff, a string constant whose value is its own
 * name; the constructor does nothing beyond calling the base constructor.
 */
namespace Syravex.Video.Modules.Player.Constants
{
    public class StateNames : Infrastructure.Interface.Constants.StateNames
    {
        /// <summary>
        /// DigitalPTZTearOff
        /// </summary>
        public const string DigitalPTZTearOff = "DigitalPTZTearOff";

        #region Constructors

        /// <summary>
        /// State names constructor
        /// </summary>
        public StateNames()
            : base()
        {

        }

        #endregion Constructors

    }
}
