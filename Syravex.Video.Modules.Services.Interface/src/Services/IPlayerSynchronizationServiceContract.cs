/*
 * Declares a WCF contract that synchronizes one player tile with an array of others, undoes that,
 * and reports whether a player is synchronized.
 */
using System;

using System.ServiceModel;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IPlayerSynchronizationServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SynchronizePlayer(PlayerTileInfo player, PlayerTileInfo[] playersToSyncWith);
        
        /// <summary>
        /// This and IsPlayerSynchronized take only the single player, not the group.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void UnSynchronizePlayer(PlayerTileInfo player);
        
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Boolean IsPlayerSynchronized(PlayerTileInfo player);
    }
}
