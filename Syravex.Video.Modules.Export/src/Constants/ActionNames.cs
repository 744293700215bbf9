/*
 * Adds no members. Export code reaches the shared action names through this type.
 */
namespace Syravex.Video.Modules.Export.Constants
{
    public class ActionNames : Infrastructure.Interface.Constants.ActionNames
    {
    }
}
