namespace Syravex.Video.Modules.Live
{
	/// <summary>
	/// The view of the filter box of the live search results, as its presenter knows it; the presenter calls nothing on it
	/// beyond the base presenter's handling.
	/// </summary>
	public interface ILiveSearchListFilterView
	{
	}
}
