namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// A lease that keeps an object alive until it expires; the base of the leases the services
	/// hand out (such as a session's lease).
	/// </summary>
	public partial class Lease : ILease
	{
	}
}
