namespace Syravex.Video.Modules.Recorded.Constants
{
    /// <summary>
    /// Declares the string actions names in the Recorded module.
    /// </summary>
    public class ActionNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.ActionNames
    {

    }
}
