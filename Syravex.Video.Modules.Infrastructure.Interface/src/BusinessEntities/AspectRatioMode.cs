/*
 * How video fits a tile; two names alias Maintain and Stretch.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	public enum AspectRatioMode
	{
		None,
		LetterBox,
		Auto,
		Maintain,
		Stretch,
		KeepAspectRatio = Maintain,
		IgnoreAspectRatio = Stretch,
	}
}
