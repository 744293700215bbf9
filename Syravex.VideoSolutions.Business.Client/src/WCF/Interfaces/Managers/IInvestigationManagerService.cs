using System.Collections.Generic;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's investigation service, as the investigation manager calls it.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IInvestigationManagerService : ISessionService
	{
		/// <summary>
		/// Every investigation the session's user may see.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.InvestigationDC> GetInvestigations();

		/// <summary>
		/// The investigation <paramref name="_investigationID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.InvestigationDC GetInvestigation(int _investigationID);

		/// <summary>
		/// The saved revisions of the investigation <paramref name="_investigationID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.InvestigationRevisionDC> GetRevisionHistory(int _investigationID);

		/// <summary>
		/// What the session's user may do to the investigation <paramref name="_investigationID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		InvestigationUserEditPrivileges GetUserEditingPrivileges(int _investigationID);

		/// <summary>
		/// Deletes the investigation <paramref name="_investigationID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void DeleteInvestigation(int _investigationID);

		/// <summary>
		/// Saves the investigation as a new revision noted <paramref name="_revision"/> and returns
		/// it as saved.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.InvestigationDC SaveInvestigation(WCF.DataObjectDCs.InvestigationDC _investigation, string _revision);

		/// <summary>
		/// The contents of the file attachment <paramref name="_attachmentID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		byte[] GetFile(int _attachmentID);
	}
}
