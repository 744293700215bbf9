#region System using section


#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;

#endregion

namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available SmartParts Names
    /// </summary>
    public class SmartPartsNames : Infrastructure.Interface.Constants.SmartPartsNames
    {
        /// <summary>
        /// This class adds nothing to the shared SmartPartsNames base and only gives the module its
        /// own type.
        /// </summary>
        public SmartPartsNames()
        {
        }
    }
}
