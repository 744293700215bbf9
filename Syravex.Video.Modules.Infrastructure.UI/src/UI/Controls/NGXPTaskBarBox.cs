using Syncfusion.Windows.Forms.Tools;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
	/// <summary>
	/// The client's collapsible search-criteria box: an XPTaskBarBox that the search views stack in
	/// an XPTaskBar, one per criterion.
	/// </summary>
	public class NGXPTaskBarBox : XPTaskBarBox
	{
	}
}
