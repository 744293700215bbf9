#region System using section


#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;

#endregion

namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available State Names
    /// </summary>
    public class StateNames : Infrastructure.Interface.Constants.StateNames
    {
        /// <summary>
        /// This class adds nothing to the shared StateNames base and only gives the module its own
        /// type.
        /// </summary>
        public StateNames()
        {
        }
    }
}
