using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Opens the Image Toolkit editor on a player's current frame.
    /// </summary>
    public interface IImageToolkitService
    {
        /// <summary>
        /// Saves the player's frame and starts the editor on it.
        /// </summary>
        void ShowImageToolKit(IPlayer player);
    }
}
