/*
 * Handler signature for the completion of a multi-site operation.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface
{ 
	public delegate void MultiSiteOperationCompletedEventHandler(object sender, MultiSiteOperationCompletedEventArgs e);
}
