/*
 * Gives this module its own SmartPartsNames type, adding nothing to its base.
 */
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.ImageToolKit.Constants
{
    public class SmartPartsNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.SmartPartsNames
    {
    }
}
