using System.Drawing;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Service used to manage preview of worksapces
    /// provides services that used to manage preview of multi workspaces
    /// </summary>
    public interface IWorkspacePreviewService
    {
        /// <summary>
        /// initalize tab in gui with given images
        /// </summary>
        /// <param name="images">Images that will be displayed on the preview</param>
        void initializeTab(Image[] images);

        /// <summary>
        /// Show preivew tab 
        /// </summary>
        void ShowPreview();

        /// <summary>
        /// Hide preview tab
        /// </summary>
        void HidePreview();

        /// <summary>
        /// switch images incoming image and index with images in preivew tab
        /// </summary>
        /// <param name="img">Image to switch with</param>
        /// <param name="index">Cell of image that will switch with preview tab</param>
        void SwitchImage(Image img, int index);

        /// <summary>
        /// switch image with given workspace and index with images in preivew tab
        /// </summary>
        /// <param name="img">Image to switch with</param>
        /// <param name="worksapceName">Workspace whose image will switch with preview tab</param>
        void SwitchImage(Image img, string worksapceName);

        /// <summary>
        /// preview next choise of workspace to make
        /// </summary>
        void SelectNext();

        /// <summary>
        /// set given choice to be active in the preview tab
        /// </summary>
        /// <param name="index"></param>
        void SetSelected(int index);

        /// <summary>
        /// Set selected waorkspace will be on active in preview tab
        /// </summary>
        /// <param name="workspaceName"></param>
        void SetSelected(string workspaceName);

        /// <summary>
        /// set new location of preview tab
        /// if center is false than preivew will set to that location 
        /// else center it into to that location
        /// </summary>
        /// <param name="newPoint"></param>
        /// <param name="center"></param>
        void SetLocation(Point newPoint, bool center);

        /// <summary>
        /// Get if a preview button is on or of
        /// </summary>
        bool PreivewBtnOn { get; set; }

        /// <summary>
        /// Get whether it is initialized
        /// </summary>
        bool IsInitialize { get; }

        /// <summary>
        /// get whether is in visible mode
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Get all current images in the preview gallery
        /// </summary>
        Image[] Images { get; }
    }
}
