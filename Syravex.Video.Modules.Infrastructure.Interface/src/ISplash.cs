/*
 * Exposes a settable WorkItem, the CompositeUI container it works within.
 */
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	public interface ISplash
	{
        WorkItem WorkItem { get; set; }
	}
}
