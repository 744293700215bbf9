#region System using section


#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;

#endregion

namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available UIExtension site 
    /// </summary>
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        /// <summary>
        /// This class adds nothing to the shared UIExtensionSiteNames base and only gives the
        /// module its own type.
        /// </summary>
        public UIExtensionSiteNames ()
        {
        }

    }
}
