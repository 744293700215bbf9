using System.ServiceModel;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's privilege service, as it applies to the session's user.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IPrivilegeManagerService : ISessionService
	{
		/// <summary>
		/// The session user's value of the privilege parameter <paramref name="_parameterID"/>;
		/// null when the user has none.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		object GetPrivilegeParameterValue(string _parameterID);
	}
}
