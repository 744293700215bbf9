#region System using section


#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;

#endregion

namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available verbs (Commands) that will be Displayed on main menu
    /// </summary>
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
        /// <summary>
        /// This class adds nothing to the shared CommandNames base and only gives the module its
        /// own type.
        /// </summary>
        public CommandNames()
        {
        }
    }
}
