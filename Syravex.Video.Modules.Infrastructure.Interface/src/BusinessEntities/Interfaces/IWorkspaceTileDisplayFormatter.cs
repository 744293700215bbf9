namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface describing tile display mechanism. Tiles should implement this interface in order to
    /// provide tile display formatting capabilities.
    /// </summary>
    public interface IWorkspaceTileDisplayFormatter:ITileDisplayFormatter
    {
        /// <summary>
        /// DisplayClose
        /// </summary>
        bool DisplayClose { get; set; }
        /// <summary>
        /// DisplayTearOff
        /// </summary>
        bool DisplayTearOff { get; set; }
        /// <summary>
        /// IsFullScreen
        /// </summary>
        bool IsFullScreen { get; set; }        
    }
}
