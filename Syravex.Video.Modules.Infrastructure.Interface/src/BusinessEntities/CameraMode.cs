/*
 * Whether a camera shows live or recorded video; Live is zero.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	public enum CameraMode
	{
		Live,
		Recorded
	}
}
