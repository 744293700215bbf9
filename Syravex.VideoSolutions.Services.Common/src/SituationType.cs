namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Values are implicit, 0 to 2; reordering them changes stored values.
	/// </summary>
	public enum SituationType {

        Simple, // Each command for separate

        Complex, // All commands simultaneously

        Activity, // Each command for separate + continues actions

    }
}
