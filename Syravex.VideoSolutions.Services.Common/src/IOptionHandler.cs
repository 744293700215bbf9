namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// An object configured through its properties, which applies them when told to.
	/// </summary>
	public interface IOptionHandler
	{
		/// <summary>
		/// Applies the options set on the object; called once they are all set.
		/// </summary>
		void ActivateOptions();
	}
}
