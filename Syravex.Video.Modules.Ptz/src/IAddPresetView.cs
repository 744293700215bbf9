/*
 * Contract for a view that edits a preset's name and number and is told whether it is in update
 * mode.
 */
namespace Syravex.Video.Modules.Ptz
{
    public interface IAddPresetView
    {
        string PresetName
        {
            get; set;
        }
        int PresetNumber
        {
            get; set;
        }
        void IsUpdateChanged(bool isUpdate);
    }
}
