/*
 * Defines a session-bound WCF contract for deleting, saving and fetching logical categories, with
 * failures sent back as ClientSDKExceptionNutshell faults.
 */
using System;
using System.ServiceModel;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface ILogicalCategoryManagerService : ISessionService
	{
		/// <summary>
		/// IsInitiating is false here and on every operation below, so none of them can open a
		/// session, and SessionMode.Required means the channel's session must already have been
		/// opened by another call.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void DeleteLogicalCategory(WCF.DataObjectDCs.LogicalCategoryDC _logicalCategory);

		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.LogicalCategoryDC SaveLogicalCategory(WCF.DataObjectDCs.LogicalCategoryDC _logicalCategory);

		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.LogicalCategoryDC GetLogicalCategory(Guid _category);
	}
}
