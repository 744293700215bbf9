using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Business.Services.Common
{
	/// <summary>
	/// Camera, monitor and relay control used by generic workflows.
	/// </summary>
	public interface IIntelliStreamManagerForGenericWorkflow
	{
		/// <summary>
		/// Cameras are addressed by string ID here, but by IntelliStream or database number in the
		/// monitor switch calls.
		/// </summary>
		void RunPattern(string cameraID, int patternID);

		void GotoPreset(string cameraID, int presetID);

		/// <summary>
		/// Switches camera on a monitor. 
		/// </summary>
		void SwitchCameraOnMonitor(int cameraIntelliStreamID, int monitorIntelliStreamID);

		/// <summary>
		/// Switches camera on a monitor using the internal IDs (rather than the IntelliStream monitor/camera Ids)
		/// </summary>
		void SwitchCameraOnMonitorUsingResourceId(int cameraDbID, int monitorDbID);

		/// <summary>
		/// Sets an output relay to the given state.
		/// </summary>
		void UpdateOutputRelayState(string outputRelayID, OutputRelayStates state);
	}
}
