/*
 * Reuses the infrastructure SmartPartsNames constants under this module's namespace, adding
 * nothing.
 */
namespace Syravex.Video.Modules.WorkSpace.Constants
{
    public class SmartPartsNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.SmartPartsNames
    {
    }
}
