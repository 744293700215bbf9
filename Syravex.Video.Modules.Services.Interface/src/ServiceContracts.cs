/*
 * Declares the WCF service contracts of the review application. These are feature contracts for
 * bookmarks, cameras, designation, incidents, live video and maps, an admin contract, and a
 * composite review contract that inherits those and more. Both session contracts require a session
 * that only Login or LoginWithCredentials may open. Every other operation here has IsInitiating
 * set to false, so it fails on a channel with no session yet. Logout on the composite contract
 * ends the session, and that contract also pulls extra serializable types from KnownTypesHelper.
 */
using schemas.syravex.com._2010._04._12.NextivaWS;
using System.ServiceModel;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface
{
	#region Bookmark
	#region IBookmarkServiceContract
    /// <summary>
    /// Display operations come in sets: by ID, by a display info, and by an array returning an
    /// array of tasks, plus the same three with a ReviewWorkspaceID added. The live and map
    /// contracts follow the same pattern.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IBookmarkServiceContract
    {
        /// <summary>
        /// Returns a MultiSiteTaskInfo, a task carrying a list of sites, rather than the bookmarks
        /// themselves; GetCameras and GetMaps use the same shape.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        MultiSiteTaskInfo GetBookmarks(SiteID[] sites, BookmarkFilterInfo filter);
        [OperationContract(IsInitiating = false)]
        DisplayBookmarkTaskInfo DisplayBookmark(BookmarkID bookmark);
        /// <summary>
        /// The operation name is part of the wire contract, so its spelling must match exactly on
        /// client and server.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        DisplayBookmarkTaskInfo DisplaBookmarkByInfo(DisplayBookmarkInfo info);
        [OperationContract(IsInitiating = false)]
        DisplayBookmarkTaskInfo[] DisplayBookmarkMultiple(DisplayBookmarkInfo[] info);

        /// <summary>
        /// The tile is declared as a WorkspaceTileID, so the tile subtypes in that type's KnownType
        /// list can be passed here.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        void AddBookmark(BookmarkBasicInfo bookmarkInfo, WorkspaceTileID tileInfo);
        [OperationContract(IsInitiating = false)]
        void DeleteBookmark(BookmarkBasicInfo bookmarkInfo);

        [OperationContract(IsInitiating = false)]
        DisplayBookmarkTaskInfo DisplayBookmarkByWorkspace(BookmarkID bookmark, ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        DisplayBookmarkTaskInfo DisplaBookmarkByWorkspaceInfo(DisplayBookmarkInfo info, ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        DisplayBookmarkTaskInfo[] DisplayBookmarkMultipleByWorkspace(DisplayBookmarkInfo[] info, ReviewWorkspaceID workspaceID);
    } 
	#endregion
	#endregion
	#region Camera
	#region ICameraServiceContract
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface ICameraServiceContract
    {
        [OperationContract(IsInitiating = false)]
        MultiSiteTaskInfo GetCameras(SiteID[] sites, CameraFilterInfo filter);
        /// <summary>
        /// Looks up one camera directly and returns its basic info, without the multi-site task
        /// that GetCameras returns.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        CameraBasicInfo GetCameraByResourceID(CameraID cameraId);
        [OperationContract(IsInitiating = false)]
        CameraBasicInfo GetCameraByName(SiteID site, string cameraName);
    } 
	#endregion
	#endregion
	#region Designation
	#region IDesignationServiceContract
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IDesignationServiceContract
    {
        /// <summary>
        /// Takes an array of display requests and returns an array of display tasks; the clear flag
        /// is passed through with no meaning fixed by the contract itself.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        DisplayTaskInfo[] ApplyDesignation(DisplayInfo[] info, bool clear);
        [OperationContract(IsInitiating = false)]
        void StopDesignation();

    }
	#endregion
	#endregion
	#region Incident
	#region IIncidentServiceContract
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IIncidentServiceContract
    {
        [OperationContract(IsInitiating = false)]
        void CreateIncidentTabWorkspace(string title, bool isActive);
        [OperationContract(IsInitiating = false)]
        void CloseIncidentTabWorkspace();
    } 
	#endregion
	#endregion
	#region Live
	#region ILiveServiceContract
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface ILiveServiceContract
    {
        [OperationContract(IsInitiating = false)]
        DisplayLiveTaskInfo DisplayLive(CameraID camera);

        [OperationContract(IsInitiating = false)]
        DisplayLiveTaskInfo DisplayLiveByInfo(DisplayLiveInfo info);
        [OperationContract(IsInitiating = false)]
        DisplayLiveTaskInfo[] DisplayLiveMultiple(DisplayLiveInfo[] info);

        [OperationContract(IsInitiating = false)]
        DisplayLiveTaskInfo DisplayLiveByWorkspace(CameraID camera, ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        DisplayLiveTaskInfo DisplayLiveByWorkspaceInfo(DisplayLiveInfo info, ReviewWorkspaceID workspaceID);
        [OperationContract(IsInitiating = false)]
        DisplayLiveTaskInfo[] DisplayLiveMultipleByWorkspace(DisplayLiveInfo[] info, ReviewWorkspaceID workspaceID);
    } 
	#endregion
	#endregion
	#region Map
	#region IMapServiceContract
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IMapServiceContract
    {
        [OperationContract(IsInitiating = false)]
        MultiSiteTaskInfo GetMaps(SiteID[] sites, MapFilterInfo filter);
        [OperationContract(IsInitiating = false)]
        DisplayMapTaskInfo DisplayMap(MapID map);
        [OperationContract(IsInitiating = false)]
        DisplayMapTaskInfo DisplayMapByInfo(DisplayMapInfo info);
        [OperationContract(IsInitiating = false)]
        DisplayMapTaskInfo[] DisplayMapMultiple(DisplayMapInfo[] info);

        [OperationContract(IsInitiating = false)]
        DisplayMapTaskInfo DisplayMapByWorkspace(MapID map, ReviewWorkspaceID workspaceID);
        [OperationContract(IsInitiating = false)]
        DisplayMapTaskInfo DisplayMapByWorkspaceInfo(DisplayMapInfo info, ReviewWorkspaceID workspaceID);
        [OperationContract(IsInitiating = false)]
        DisplayMapTaskInfo[] DisplayMapMultipleByWorkspace(DisplayMapInfo[] info, ReviewWorkspaceID workspaceID);
    } 
	#endregion
	#endregion
    #region ReviewApplicationAdminServiceContract
    /// <summary>
    /// The admin contract lives in its own namespace with its own session. Login opens the session,
    /// while GetApplicationInformation and Exit need it already open. No operation here is marked
    /// terminating, so no call in this contract ends the session.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplicationAdmin/", SessionMode = SessionMode.Required)]
    public interface IReviewApplicationAdminService
    {
        [OperationContract(IsInitiating = true)]
        void Login(string username, string password);

        [OperationContract(IsInitiating = true)]
        void LoginWithCredentials(Credentials credentials);

        [OperationContract(IsInitiating = false)]
        ReviewApplicationInformationData GetApplicationInformation();

        [OperationContract(IsInitiating = false)]
        void Exit();
    }
    #endregion
	#region ReviewApplicationServiceContract
    /// <summary>
    /// Complete Cirrus review application service contract
    /// </summary>
    [ServiceKnownType("GetKnownTypes", typeof(KnownTypesHelper))]
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/", SessionMode = SessionMode.Required)]
    public interface IReviewApplicationService :
        ISiteServiceContract,
        ICameraServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IPtzServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IPtzCommandServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IPtzPresetsServiceContract,
        ILiveServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IRecordedServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IWorkspaceServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IPlayerServiceContract,
        ITourServiceContract,
        IBookmarkServiceContract,
        IMapServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IMonitorServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IIntelliStreamServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IAlarmServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IGuardTourServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IPlayerSynchronizationServiceContract,
        IDesignationServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.ITrackingServiceContract,
        IVideoDisplayServiceContract,
        IIncidentServiceContract,
        Syravex.Video.Modules.Services.Interface.Services.IPOSServiceContract
    {
        // With SessionMode.Required, one of the two logins must come first on each channel. The
        // IsInitiating false flags on the feature operations shown in this file take effect
        // through this contract.
        [OperationContract(IsInitiating = true)]
        void Login(string username, string password);
        [OperationContract(IsInitiating = true)]
        void LoginWithCredentials(Credentials credentials);
        // Ends the session: WCF closes it after this call returns, so a new channel and a new
        // login are needed before any further call.
        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void Logout();

        // These settings are neither initiating nor terminating, so they need an open session and
        // leave it open.
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SetWindowState(Data.WindowStateInfo state);
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SetApplicationLocation(Data.PointInfo location);
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SetShowErrorMessages(bool show);
    }
    #endregion
}
