using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's monitor service.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IMonitorManagerService : ISessionService
	{
		/// <summary>
		/// Every monitor the session's user may see.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.MonitorDC> GetMonitors();
	}

	/// <summary>
	/// The site's tour service.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface ITourManagerService : ISessionService
	{
		/// <summary>
		/// Starts the tour <paramref name="_tourID"/> on the monitor <paramref name="_monitorID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void StartTour(int _tourID, int _monitorID);
	}

	/// <summary>
	/// The site's IntelliStream service: what its monitors show, and the playbacks it runs on them.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IIntelliStreamManagerService : ISessionService
	{
		/// <summary>Shows the camera's live video on the monitor.</summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void SwitchCameraOnMonitor(int _cameraID, int _monitorID);

		/// <summary>Plays the camera's recording on the monitor; returns the playback's ID.</summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		Guid StartPlaybackOnMonitor(int _cameraID, int _monitorID, DateTime _start, DateTime _end, DateTime _position);

		/// <summary>Shows the next camera on the monitor.</summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void SwitchToNextCamera(int _monitorID);

		/// <summary>Shows the previous camera on the monitor.</summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void SwitchToPreviousCamera(int _monitorID);

		/// <summary>Clears the monitor.</summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void ClearMonitor(int _monitorID);

		/// <summary>
		/// Applies <paramref name="_command"/> to the playback <paramref name="_playbackID"/>: Play,
		/// Stop, Pause, StepBackward, StepForward, Close, Seek and SetAbsolutePosition (with a
		/// DateTime), SetPosition (an int of seconds), SetRate (a double), or one of the Get
		/// commands, whose value it returns.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		object Playback(Guid _playbackID, string _command, object _value);
	}
}
