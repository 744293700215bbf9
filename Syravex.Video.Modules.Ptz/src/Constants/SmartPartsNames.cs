/*
 * Extends the shared smart part name constants with this module's view names; each constant's
 * value matches its own identifier.
 */
namespace Syravex.Video.Modules.Ptz.Constants
{
    internal class SmartPartsNames:Infrastructure.Interface.Constants.SmartPartsNames
    {
        #region Ptz Module Additional SmartParts Names
        public const string PtzToolBarView = "PtzToolBarView";
        public const string EditPresetView = "EditPresetView";
        public const string EditPatternView = "EditPatternView";
        public const string AddPresetView = "AddPresetView";
        public const string SavePatternView = "SavePatternView";
        public const string AuxiliaryToolbarView = "AuxiliaryToolbarView";
        #endregion PTZ Module Additional SmartParts Names
    }
}
