namespace Syravex.Video.Modules.Live
{
	/// <summary>
	/// The view of the live pane that holds the view and search panes, as its presenter knows it; the presenter calls nothing on it
	/// beyond the base presenter's handling.
	/// </summary>
	public interface ILivePaneView
	{
	}
}
