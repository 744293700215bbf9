using System.Collections.Generic;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's output relay service, as the output relay manager calls it.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IOutputRelayManagerService : ISessionService
	{
		/// <summary>
		/// The output relays of the camera <paramref name="_cameraID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.OutputRelayDC> GetOutputRelaysByCameraID(int _cameraID);

		/// <summary>
		/// Switches the relay <paramref name="_outputRelayID"/> to <paramref name="_state"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void SetOutputRelayState(int _outputRelayID, OutputRelayStates _state);
	}
}
