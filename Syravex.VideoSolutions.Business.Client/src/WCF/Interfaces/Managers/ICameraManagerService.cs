using System.Collections.Generic;
using System.ServiceModel;

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
	/// <summary>
	/// The site's camera service, as the camera manager calls it.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface ICameraManagerService : ISessionService
	{
		/// <summary>
		/// Every camera the session's user may see.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.CameraDC> GetCameras();

		/// <summary>
		/// The cameras of the group <paramref name="_groupID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.CameraDC> GetCamerasOfGroup(int _groupID);

		/// <summary>
		/// Saves the camera's changed properties (its name).
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void SaveCamera(WCF.DataObjectDCs.CameraDC _camera);

		/// <summary>
		/// The camera's still image at <paramref name="_time"/> (null: the latest one), encoded in
		/// <paramref name="_format"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		byte[] GetStillImage(int _cameraID, System.DateTime? _time, Business.Common.ImageFormat _format);
	}

	/// <summary>
	/// The site's camera group service; its operations are those of the server's camera group
	/// manager.
	/// </summary>
	[ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
	internal interface ICameraGroupManagerService : ISessionService
	{
		/// <summary>
		/// The groups that have no parent.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.CameraGroupDC> GetRootCameraGroups();

		/// <summary>
		/// The group with the resource ID <paramref name="_groupID"/>, or null.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		WCF.DataObjectDCs.CameraGroupDC GetCameraGroup(int _groupID);

		/// <summary>
		/// The groups with the name <paramref name="cameraGroupName"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.CameraGroupDC> GetCameraGroupsByName(string cameraGroupName);

		/// <summary>
		/// The groups directly under the group <paramref name="_parentGroupID"/>.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.CameraGroupDC> GetChildCameraGroups(int _parentGroupID);

		/// <summary>
		/// The groups the camera <paramref name="_cameraID"/> belongs to.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		List<WCF.DataObjectDCs.CameraGroupDC> GetAssociatedCameraGroups(int? _cameraID);

		/// <summary>
		/// Adds the cameras <paramref name="_addedCameraIDs"/> to the group <paramref name="_groupID"/>
		/// and removes the cameras <paramref name="_removedCameraIDs"/> from it.
		/// </summary>
		[OperationContract(IsInitiating = false)]
		[FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
		void SaveCameraGroup(int _groupID, List<int> _addedCameraIDs, List<int> _removedCameraIDs);
	}
}
