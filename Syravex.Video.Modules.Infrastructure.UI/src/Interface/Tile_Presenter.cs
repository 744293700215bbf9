namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// The presenter for a tile view, which closes the view when asked.
    /// </summary>
    public class TilePresenter : Presenter<ITile>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Passes straight to CloseView, so whatever that base call does to the view applies here.
        /// </summary>
        public void OnCloseView()
        {
            CloseView();
        }
    }

    /// <summary>
    /// Defines how the tile is displayed 
    /// </summary>
    public enum TileDisplayMode
    {
        Overlay,

        NonOverlay,

        Disabled,

        None,

        /// <summary>
        /// The bars are laid out beside the content, not over it, and the use-overlay setting
        /// switches the tile to overlay or non-overlay.
        /// </summary>
        Inline
    }
}
