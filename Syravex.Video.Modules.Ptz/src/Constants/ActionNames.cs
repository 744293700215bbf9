/*
 * Module-level holder that adds nothing to the inherited infrastructure action names.
 */
namespace Syravex.Video.Modules.Ptz.Constants
{
    public class ActionNames : Infrastructure.Interface.Constants.ActionNames
    {
        #region Constructors

        #endregion
    }
}
