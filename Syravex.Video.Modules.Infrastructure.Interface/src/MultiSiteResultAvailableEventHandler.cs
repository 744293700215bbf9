/*
 * Handler signature for results arriving from a multi-site operation.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface
{
	public delegate void MultiSiteResultAvailableEventHandler(object sender, MultiSiteResultAvailableEventArgs e);
}
