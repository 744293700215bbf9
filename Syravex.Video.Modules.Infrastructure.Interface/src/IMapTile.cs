/*
 * A workspace tile that shows map content through its own map display formatter.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	public interface IMapTile : IWorkspaceTile, ITile
	{
		IMapTileDisplayFormatter Formatter {get;}
		IReviewMapContent MapContent {get;}
	}
}
