/*
 * Adds the name that the toolbar view is registered under among smart parts.
 */
namespace Syravex.Video.Modules.OutputRelays.Constants
{
    class SmartPartsNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.SmartPartsNames
    {
        public const string OutputRelaysToolBarView = "OutputRelaysToolBarView";
    }
}
