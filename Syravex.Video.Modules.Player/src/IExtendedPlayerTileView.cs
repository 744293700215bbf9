using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Player.Views.PlayerView;

namespace Syravex.Video.Modules.Player
{
	/// <summary>
	/// Tile contract that adds the hosting PlayerView, skin and control setup, frame advance
	/// selection and grid placement to IPlayerTile.
	/// </summary>
	public interface IExtendedPlayerTileView : IPlayerTile
	{
		// Main Player Object for External Access. 
		PlayerView Player { get; }

		#region Methods

		/// <summary>
		/// Adds Player Controls in design format.
		/// </summary>
		void AddPlayerControls();

		/// <summary>
		/// Loads and Prepares the Skin for the Player Controls.
		/// </summary>
		void InitSkin();

		/// <summary>
		/// Occurs when the tile is openned.
		/// </summary>
		void TileOpened();

		/// <summary>
		/// Removes Controls from the Control Collection.
		/// </summary>
		void RemoveControls();

		/// <summary>
		/// Shows or Hides Control Items on the Player.
		/// </summary>
		/// <param name="visible"></param>
		void SetControlVisibility(bool visible);

		#endregion Methods

		#region Properties
		/// <summary>
		/// Gets or Sets Frame Advance. The Playback Speed in Frames.
		/// </summary>
		int FrameAdvance { get; set; }

		/// <summary>
		/// The selected frame advance is kept twice, once for the toolstrip item and once for the
		/// context menu item, so both menus can show it.
		/// </summary>
		NGToolStripMenuItem SelectedFrameAdvanceMenuItem { get; set; }

		ToolStripMenuItem SelectedContextMenuFrameAdvanceMenuItem { get; set; }

		/// <summary>
		/// Sets the Font Color for the Player Buttons
		/// </summary>
		/// <param name="Selected">Player is in Selected State</param>
		/// <param name="UseOverlay">Overlay State Hightlight</param>
		void SetFontColor(bool Selected, bool UseOverlay);

		Cursor TempCursor { get; }

		void ReturnToTileControl(bool show);

		#endregion Properties.
		Cell Location { get; set; }

		string Layout { get; set; }

		void ClearTopBar();

	}
}
