/*
 * Extends the shared smart-part name constants with the camera properties and camera groups view
 * names.
 */
namespace Syravex.Video.Modules.Cameras.Constants
{
    public class SmartPartsNames : Infrastructure.Interface.Constants.SmartPartsNames
    {
        public const string CameraPropertiesView = "CameraPropertiesView";
        public const string CameraGroupsView = "CameraGroupsView";
    }
}
