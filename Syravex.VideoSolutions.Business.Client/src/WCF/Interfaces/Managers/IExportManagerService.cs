using System;
using System.Collections.Generic;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's export service, as the export manager calls it.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IExportManagerService : ISessionService
	{
		/// <summary>
		/// Starts a job exporting the recording of the camera <paramref name="_cameraID"/> from
		/// <paramref name="_start"/> to <paramref name="_end"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.ExportJobDC CreateExport(int _cameraID, DateTime _start, DateTime _end, string _fileName, ExportOptions _options);

		/// <summary>
		/// The status of each job of <paramref name="_jobIDs"/> the site knows.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.ExportJobStatusDC> GetExportJobStatuses(List<int> _jobIDs);

		/// <summary>
		/// The exported file of the job <paramref name="_jobID"/>, once the site made it ready
		/// (InProgress); the job then succeeds.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		byte[] GetExportFile(int _jobID);

		/// <summary>
		/// Cancels the job <paramref name="_jobID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void CancelExport(int _jobID);

		/// <summary>
		/// Every export job of the site.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.ExportJobDC> GetExportJobs();
	}
}
