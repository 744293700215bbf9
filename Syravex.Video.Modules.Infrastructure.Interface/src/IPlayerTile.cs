/*
 * A tile that plays video: a player with a sync group name and a player display formatter, plus
 * rewind, forward and play-toggle commands.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	public interface IPlayerTile : IPlayer, IExtensibleObject, IWorkspaceTile, ITile
	{
		string SyncGroupName {get;set;}
		IPlayerTileDisplayFormatter Formatter {get;}
		void Rewind();
		void Forward();
		void TogglePlay();

	}
}
