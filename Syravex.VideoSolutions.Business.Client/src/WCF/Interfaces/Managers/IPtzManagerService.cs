using System.ServiceModel;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's PTZ service: every command of the PTZ manager goes through one operation.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IPtzManagerService : ISessionService
	{
		/// <summary>
		/// Runs <paramref name="_command"/> on the PTZ camera <paramref name="_cameraID"/> with the
		/// command's <paramref name="_parameters"/> (numbers, flags and names); returns what the
		/// command returns.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.PtzResultDC Invoke(int _cameraID, PtzCommands _command, object[] _parameters);
	}
}
