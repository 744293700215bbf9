/*
 * Declares creating players, getting a cached player tile, saving a player image to a path, and
 * digital pan-tilt-zoom with speeds, or stopping it, on a player tile.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPlayerService
    {
        IPlayer GetNewPlayer();
        IPlayerTile GetPlayerTileFromCache();
        void SavePlayerImage( IPlayer player, string path);
        void DigitalPanTiltZoom( IPlayerTile player, int panSpeed, int tiltSpeed, int zoomSpeed);
        void DigitalStopAll(IPlayerTile player);
    }
}
