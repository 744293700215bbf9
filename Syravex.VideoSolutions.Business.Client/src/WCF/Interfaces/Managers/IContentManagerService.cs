using System;
using System.ServiceModel;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's recorded content service, as the content manager calls it.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface IContentManagerService : ISessionService
	{
		/// <summary>
		/// The clips of the camera <paramref name="_cameraID"/> between <paramref name="_start"/>
		/// and <paramref name="_end"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.ClipContentDC GetClips(int _cameraID, DateTime _start, DateTime _end);

		/// <summary>
		/// The span the camera <paramref name="_cameraID"/> has recordings for; faults with
		/// NoClipsFound when it has none.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.RecordingsRangeDC GetAvailableRecordingsRange(int _cameraID);
	}
}
