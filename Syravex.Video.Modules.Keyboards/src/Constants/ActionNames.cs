#region System using section

using System;

#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;

#endregion


namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available Action Names that will be Displayed on tool strip item
    /// </summary>  
    public class ActionNames : Infrastructure.Interface.Constants.ActionNames
    {
        /// <summary>
        /// This class adds nothing to the shared ActionNames base and exists so the module has its
        /// own constants type.
        /// </summary>
        public ActionNames()
        {
        }
    }
}
