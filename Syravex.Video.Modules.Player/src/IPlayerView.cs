/*
 * Adds to IPlayer a read-only Player property that returns the underlying video control, so code
 * that holds only this interface can reach that control directly.
 */
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Player
{
	// Represents an Interface to the PlayerView User Control. 

	public interface IPlayerView : IPlayer
	{
		NextivaVideoControl Player { get; }
	}
}
