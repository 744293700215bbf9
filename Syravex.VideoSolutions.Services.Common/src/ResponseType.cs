namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Values are implicit, 0 to 2; reordering them changes any stored or transmitted values.
	/// </summary>
	public enum ResponseType {

		Simple, // Each command for separate

        Complex // All commands simultaneously

        , Activity // Activity queue

    }
}
