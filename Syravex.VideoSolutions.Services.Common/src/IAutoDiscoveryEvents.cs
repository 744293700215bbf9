namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Wrapper interface for auto discovery state
	/// </summary>
	[EventInterfaceAttribute]
	public interface IAutoDiscoveryEvents
	{
		/// <summary>
		/// Event that publishes the AutoDiscovery state.
		/// </summary>
		/// <param name="state">if set to true auto discovery started.</param>
		[TopicAttribute(
			Path = "/Syravex/VideoSolutions/Services/OnAutoDiscoveryStateChanged",
			Description = "Returns whether the AutoDiscovery system is active or inactive",
			DisplayName = "AutoDiscovery State Changed",
			WorkflowEnabled = false)]
		void OnAutoDiscoveryStateChanged([TopicParamAttribute(
											 Name = "State",
											 Description = "State")]bool state);
	}
}
