/*
 * Manages per-camera PTZ managers for the client. CreatePtzCameraManager either reports an
 * existing manager at once or asks the camera's site for one through a single-site execution
 * dispatcher. The completion handler then stores the manager in PtzManagers and fires the
 * PtzCameraManagerCreated topic, or fires PtzCameraManagerCreatedFailure on error. Lock, unlock
 * and status calls get the manager through GetPtzManagerSync and copy the lock flag into the
 * per-camera PtzState entries, which PtzStateService keeps in a dictionary guarded by a lock.
 * Status changes pushed by each site's camera manager are subscribed once per site, translated,
 * copied into PtzState and republished globally. The current user's PTZ priority level is cached
 * per site and refreshed when privilege permissions change. CameraComparer makes cameras equal by
 * UniquID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Ptz.Translators;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Ptz.BusinessEntities;



using System.Linq;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;


namespace Syravex.Video.Modules.Ptz.Services
{
    /// <summary>
    /// Serves both the internal PTZ service interface and the service contract; the contract
    /// members at the end resolve a camera from its resource IDs and delegate to LockPtz, UnLockPtz
    /// and GetPtzStatus.
    /// </summary>
    public class PtzService : PtzServiceBase, IPtzService, IPtzServiceContract
    {
        #region Fields & Constructors

        /// <summary>
        /// Read from the root work item state in the constructor and used to find sites by ID and
        /// to create execution dispatchers; the as-cast leaves it null if that state entry holds
        /// another type.
        /// </summary>
        private MultiSiteHelper                                         m_MultiSiteManager;
        /// <summary>
        /// Dispatcher of the most recent asynchronous manager request; set in
        /// InitializePtzManagerAsync and cleared either by cancellation or by the completion
        /// handler when it still holds the completed dispatcher.
        /// </summary>
        private ExecutionDispatcher<ICameraManager>                     m_Dispatcher;
        /// <summary>
        /// Maps each in-flight dispatcher to the camera it was created for, so the completion
        /// handler finds the right camera even after m_CurrentPtzCamera is overwritten; entries are
        /// removed in the handler's finally block.
        /// </summary>
        private SynchronizedDictionary<ExecutionDispatcher<ICameraManager>, IReviewCamera> m_PendingPtzCameras = new SynchronizedDictionary<ExecutionDispatcher<ICameraManager>, IReviewCamera>();

        /// <summary>
        /// Only the latest asynchronous creation is held here and in m_Dispatcher. Starting a second
        /// one before the first completes overwrites this camera and the dispatcher; each
        /// dispatcher's own camera is kept in m_PendingPtzCameras.
        /// </summary>
        private IReviewCamera                                           m_CurrentPtzCamera		    = null;

        /// <summary>
        /// Site ID to the camera manager whose PtzStatusChanged event has been subscribed, so each
        /// site is subscribed at most once.
        /// </summary>
        private SynchronizedDictionary<string, ICameraManager>          m_RegisterdCameraManagers   = null;
        /// <summary>
        /// Per-site cache of the current user's PTZ priority level; -1 is cached when the site was
        /// offline or the read failed.
        /// </summary>
        private SynchronizedDictionary<string, int>                     m_PtzPriorityLevels         = null;


        /// <summary>
        /// Resource ID of the logged-in user, taken from the sender of the latest status-change
        /// event and passed to the status translator; null until the first such event arrives.
        /// </summary>
        private string                                                  m_LoggedInUserResourceID    = null;

        /// <summary>
        /// Puts a new manager dictionary keyed with CameraComparer into the work item state under
        /// PtzManagersDictionary, replacing any dictionary already there, so cameras are matched by
        /// UniquID rather than by reference.
        /// </summary>
        [InjectionConstructor]
        public PtzService([ServiceDependency]WorkItem _wi) : base()
        {
            m_WorkItem = _wi;
            m_WorkItem.State["PtzManagersDictionary"]   = new SynchronizedDictionary<IReviewCamera, IPtzManager>(new CameraComparer());
 
            m_MultiSiteManager          = m_WorkItem.RootWorkItem.State["MultiSiteManager"] as MultiSiteHelper;
            m_RegisterdCameraManagers   = new SynchronizedDictionary<string, ICameraManager>();
            m_PtzPriorityLevels         = new SynchronizedDictionary<string, int>();
        }

        private void GetLoginSitePriority()
        {
            IReviewSite rSite   = m_WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            m_PtzPriorityLevels.Add(rSite.SiteID, -1);
        }

        #endregion  


        #region  Public Methods      
        /// <summary>
        /// Create PtzManager for new camera 
        /// </summary>
        /// <param name="camera"></param>
        public void CreatePtzCameraManager(IReviewCamera camera)
        {
            // With a manager already stored, the created topic fires at once, so subscribers are
            // notified the same way as after an asynchronous creation, where the event fires later
            // from the completion handler.
            if (PtzManagers.ContainsKey(camera))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - inside CreatePtzCameraManager. Camera exists in array. name = " + camera.Name);
                OnPtzCameraManagerCreated(camera);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - inside CreatePtzCameraManager. Camera didn't exists in array. name = " + camera.Name);
                InitializePtzManagerAsync(camera);
                // Subscribes to the site's status changes at most once; when the site is unknown
                // or offline nothing is recorded, so a later call for that site tries again.
                RegisterToPtzStatusChanged(camera.SiteID);
            }
        }//eof func CreatePtzCameraManager

        /// <summary>
        /// Closing the Ptz camera manager of camera
        /// </summary>
        /// <param name="camera"></param>
        public void ClosePtzCameraManager(IReviewCamera camera)
        {
            try
            {
                // The manager is removed from the dictionary before Close is called, so if Close
                // throws the camera is already gone and a later CreatePtzCameraManager starts a
                // new request.
                if (PtzManagers.ContainsKey(camera))
                {
                    IPtzManager mgr = PtzManagers[camera];
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Removing PTZManager. cam = " + camera.Name);
                    PtzManagers.Remove(camera);
                    mgr.Close();
                }
                else
                {
                    // The camera match is by UniquID, so another instance of the same camera
                    // matches; closing a camera whose request is not the latest one leaves that
                    // request running.
                    if (m_Dispatcher != null && new CameraComparer().Equals(m_CurrentPtzCamera, camera))
                    {
                        // No manager exists yet, so this cancels a creation that may still be
                        // running. Its dispatcher is the one stored in m_Dispatcher, and it
                        // belongs to this camera.
                        CancelPtzCameraManagerCreation();
                    }
                }
            }
            catch (System.Exception stex)
            {
                // The error is logged and rethrown unchanged to the caller.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, stex.ToString());
                throw;
            }
        }//eof func


        /// <summary>
        /// Subscribe to PtzStatusChanged event of the camera manager of the site
        /// </summary>
        /// <param name="siteID"></param>
        private void RegisterToPtzStatusChanged(string siteID)
        {
            if (!m_RegisterdCameraManagers.ContainsKey(siteID))
            {
                //get camera manager of the relevant camera
                INextivaSite site                           = m_MultiSiteManager.GetNextivaSite(siteID);
                // Offline or unknown sites return without an entry in m_RegisterdCameraManagers.
                if ((site == null) || site.NextivaSiteStatus != NextivaStatus.Online )
                    return;

                ICameraManager manager                      = site.GetObject("730FFF56-0FD7-4AA1-BAC4-32C58E599DDE") as ICameraManager;
                manager.PtzStatusChanged                    += new PtzStatusChangedEventHandler(PtzStatusChanged);
                // Recording the site only after the handler is attached keeps later calls for this
                // site from attaching it again.
                m_RegisterdCameraManagers.Add(siteID, manager);
            }

        }//eof func

        /// <summary>
        /// Clearing the field after Cancel means that if the completion handler is raised for this
        /// dispatcher, it finds m_Dispatcher no longer equal to it and leaves the field alone.
        /// </summary>
        private void CancelPtzCameraManagerCreation()
        {
            if (m_Dispatcher != null)
            {
                m_Dispatcher.Cancel();
                m_Dispatcher    = null;
            }
        }//eof func

        /// <summary>
        /// Lock Ptz control to user
        /// </summary>
        /// <param name="camera"></param>
        public void LockPtz(IReviewCamera camera)
        {
            try
            {
                // The lock request goes to the manager first and the local flag is set only if it
                // returns without throwing, so a denied lock leaves PtzState unchanged.
                IPtzManager ptzManger = GetPtzManagerSync(camera);                
                ptzManger.LockPtz();

                // A camera without a stored state entry is still locked on the manager but gets no
                // local flag.
                if (this.PtzState.Contains(camera))
                {
                    this.PtzState[camera].LockState = true;
                }
            }
            catch (ClientSDKException ex)//some exception related to ptz locking
            {
                String errorMsg = ex.Message;

                // For a lock access denial, a permission message with the user name is logged, but
                // the thrown ReviewException still carries the SDK's own message; other SDK errors
                // log the full exception.
                if (ex.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMsg = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz lock", this.UserInformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMsg);
                    errorMsg = ex.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                // SDK failures are wrapped in ReviewException; any other exception type is logged
                // and rethrown as is.
                throw new ReviewException(ex, errorMsg);
            }
            catch (System.Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }//eof func

        /// <summary>
        /// UnLock ptz control, so that other users can take it
        /// </summary>
        /// <param name="camera"></param>
        public void UnLockPtz(IReviewCamera camera)
        {
            try
            {
                // Mirrors LockPtz: the manager is unlocked first and the local flag is cleared
                // only on success; the same access-denied code is checked as for locking.
                IPtzManager ptzManger = GetPtzManagerSync(camera);                
                ptzManger.UnlockPtz();

                if (this.PtzState.Contains(camera))
                {
                    this.PtzState[camera].LockState = false;
                }
            }
            catch (ClientSDKException ex)//some exception related to ptz locking
            {
                String errorMsg = ex.Message;

                if (ex.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMsg = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz unlock", this.UserInformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMsg);
                    errorMsg = ex.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                throw new ReviewException(ex, errorMsg);
            }
            catch (System.Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }//eof func

        /// <summary>
        /// Returns null instead of throwing when no manager is returned, when the manager reports
        /// no status, or when any exception occurs, which is logged.
        /// </summary>
        public IReviewPtzStatus GetPtzStatus(IReviewCamera camera)
        {
            try
            {
                IReviewPtzStatus ptzStatus  = null;
                
                IPtzManager ptzManager      = GetPtzManagerSync(camera);
                if (ptzManager != null)
                {
                    IPtzStatus status   = ptzManager.GetStatus();
                    if (status != null)
                    {
                        if (status != null)
                        {
                            // The translator gets the user resource ID recorded by the latest
                            // status-change event, which is null before any such event has
                            // arrived.
                            ptzStatus       = PtzStatusEntityTranslator.ToReviewPtzStatus(status, m_LoggedInUserResourceID);
                        }
                    }
                }
                return ptzStatus;
            }
            catch(System.Exception stex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, stex.ToString());
                return null;
            }
        }//eof func     	
		
        #endregion


        #region Event Handlers
        /// <summary>
        /// The sender is cast to ICameraManager to read the logged-in user's resource ID, which is
        /// kept for later GetPtzStatus calls and used to translate this status.
        /// </summary>
        private void PtzStatusChanged(object sender, PtzStatusChangedEventArgs e)
        {
            IPtzStatus ptzStatus 		            = e.Status;
            m_LoggedInUserResourceID                = ((ICameraManager)sender).NextivaSite.LoggedInUser.ResourceID;

            IReviewPtzStatus rStatus                = PtzStatusEntityTranslator.ToReviewPtzStatus(ptzStatus, m_LoggedInUserResourceID);
            // The lock flag is copied only for cameras that already have a state entry, but the
            // status is republished even when translation yields null or no camera.
            if (rStatus != null && rStatus.Camera != null)
            {
                if (this.PtzState.Contains(rStatus.Camera))
                {
                    this.PtzState[rStatus.Camera].LockState = rStatus.IsLocked;
                }
            }
            OnPtzStatusChanged(rStatus);
        }//eof func

        private void OnPtzStatusChanged(IReviewPtzStatus status)
        {
            // Republished with global scope on the work item's event topic, carrying the
            // translated status.
            WorkItem.EventTopics["PtzStatusChanged"].Fire(this, new EventArgs<IReviewPtzStatus>(status), WorkItem, PublicationScope.Global);
        }//eof func 

        /// <summary>
        /// Runs on the user-interface thread. Only sites already in the cache are refreshed, so a
        /// site never queried stays absent until GetCurrentUserPtzPriorityLevel is first called for
        /// it.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("UserPrivilegePermissionsChanged", ThreadOption.UserInterface)]
        public void OnUserPrivilegePermissionsChanged(object sender, EventArgs<IReviewSiteInformation> args)
        {
            IReviewSiteInformation siteInfo = args.Data;
            if (m_PtzPriorityLevels.ContainsKey(siteInfo.SiteID))
            {
                m_PtzPriorityLevels[siteInfo.SiteID]   = this.GetPtzPriorityLevel(siteInfo.SiteID);
            }
        }//eof func

        #endregion 


        #region helper method        
        /// <summary>
        /// Creates a parallel dispatcher for the camera's one site, translates the camera to the
        /// SDK camera type and calls GetPtzManager through the dispatcher's proxy; the result
        /// arrives in OnGetPtzManagerOperationCompleted.
        /// </summary>
        private void InitializePtzManagerAsync(IReviewCamera camera)
        {
            m_CurrentPtzCamera      = camera;
            m_Dispatcher            = m_MultiSiteManager.CreateExecutionDispatcher<ICameraManager>(new string[] { camera.SiteID }, MultiSiteExecutionMode.Parallel);

            IEntityTranslatorService entityTranslatorService    = ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();
            ICamera nextivaCamera                               = entityTranslatorService.Translate<ICamera>(camera);

            // The handler and the pending-camera entry are set before the proxy call, so a
            // completion raised during that call still finds its camera.
            m_Dispatcher.OnOperationCompleted   += new OperationCompletedEventHandler(OnGetPtzManagerOperationCompleted);
            m_PendingPtzCameras[m_Dispatcher]   = camera;
            m_Dispatcher.Proxy.GetPtzManager(nextivaCamera);

        }//eof func

        /// <summary>
        /// calls run in main thread. invoke the Ptz opperation completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGetPtzManagerOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            try
            {
                ExecutionDispatcher<ICameraManager> dispatcher  = sender as ExecutionDispatcher<ICameraManager>;

                ExecutionResult<ICameraManager>[] results       = dispatcher.GetResults();
                if (results != null && results.Length > 0)
                {
                    // Only the first result is read, as the dispatcher was created for a single
                    // site.
                    ExecutionResult<ICameraManager> result      = results[0];
                    if (result.Exception != null)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
                        // No manager is stored on failure, so a later CreatePtzCameraManager for
                        // this camera starts a new request.
                        OnPtzCameraManagerCreatedFailure(result.Exception);
                    }
                    else
                    {
                        IPtzManager manager                 = result.Result as IPtzManager;
                        // The camera comes from this dispatcher's own entry, not from
                        // m_CurrentPtzCamera, which a newer request may have replaced.
                        IReviewCamera ptzCamera             = m_PendingPtzCameras[dispatcher];

                        // If a manager for the camera was stored meanwhile, this new manager is
                        // not stored and no created event is fired.
                        if (!PtzManagers.ContainsKey(ptzCamera))
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Adding PTZManager to dictionary. camera = " + ptzCamera.Name);
                            // test the camera again - another thread can add it at the moment.
                            PtzManagers.Add(ptzCamera, manager);
                            OnPtzCameraManagerCreated(ptzCamera);
                        }
                    }
                }
            }
            catch (System.Exception stex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, stex.ToString() + stex.Message);
                // Any exception while handling the result shows a localized error box; the failure
                // topic is not fired on this path.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to get PTZManager"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Acts on the sender. The field is cleared only when it still holds the sender.
                ExecutionDispatcher<ICameraManager> completed = sender as ExecutionDispatcher<ICameraManager>;
                // Detaching, disposing and removing the pending entry run whether the request
                // succeeded, failed or threw, so no finished dispatcher keeps an entry in
                // m_PendingPtzCameras.
                completed.OnOperationCompleted      -= new OperationCompletedEventHandler(OnGetPtzManagerOperationCompleted);
                completed.Dispose();
                m_PendingPtzCameras.Remove(completed);
                if (m_Dispatcher == completed)
                    m_Dispatcher                    = null;
            }
        }//eof func

        /// <summary>
        /// Fires PtzCameraManagerCreated globally with the camera; reached both for an existing
        /// manager and after a new one is stored.
        /// </summary>
        private void OnPtzCameraManagerCreated(IReviewCamera camera)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPtzCameraManagerCreated");

            WorkItem.EventTopics["PtzCameraManagerCreated"].Fire(this, new EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.Global);
        }//eof func

        private void OnPtzCameraManagerCreatedFailure(Exception ex)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPtzCameraManagerCreatedFailure");

            WorkItem.EventTopics["PtzCameraManagerCreatedFailure"].Fire(this, new EventArgs<Exception>(ex), WorkItem, PublicationScope.Global);
        }//eof func

        #endregion


        #region get ptz priority level

        /// <summary>
        /// Reads the level from the site on the first request and caches it, including -1 for an
        /// offline site or a failed read; that cached -1 stays until a permission-change event for
        /// the site refreshes it.
        /// </summary>
        public int GetCurrentUserPtzPriorityLevel(string siteID)
        {
            int pl          = -1;
            if (!m_PtzPriorityLevels.ContainsKey(siteID))
            {
                pl          = this.GetPtzPriorityLevel(siteID);
                m_PtzPriorityLevels.Add(siteID, pl);
            }
            else
            {
                pl          = m_PtzPriorityLevels[siteID];
            }
            return pl;
        }//eof func

        /// <summary>
        /// Returns -1 when the site is unknown or offline, or when getting or converting the
        /// privilege value throws; otherwise returns the site privilege manager's PTZ priority
        /// parameter as an int.
        /// </summary>
        private int GetPtzPriorityLevel(string siteID)
        {
            try
            {
                int PriorityLevel   = -1;
                INextivaSite site   = m_MultiSiteManager.GetNextivaSite(siteID);
                if ((site == null) || (site.NextivaSiteStatus != NextivaStatus.Online))
                {
                    return PriorityLevel;
                }

                IPrivilegeManager privilegeManager  = site.GetObject("EE366B43-3A08-47d9-84C1-4A6786F951F9") as IPrivilegeManager;

                // Convert.ToInt32 turns a null value into 0, and a value it cannot convert throws,
                // which ends in the -1 path.
                PriorityLevel   = Convert.ToInt32(privilegeManager.GetPrivilegeParameterValue(PrivilegeParameterTypes.PtzControl.PriorityLevel));
                return PriorityLevel;                
            }
            catch (System.Exception stex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, stex.ToString());
                return -1;
            }
        }//eof func

        #endregion
    

        #region Extenstion methods
        
        /// <summary>
        /// Hands the camera's stored manager to the PTZ overlay of the player's video control; any
        /// exception, such as a missing or non-matching extension entry, is only logged and leaves
        /// the overlay unchanged.
        /// </summary>
        internal void SetPlayerInternalPtzManager(IPlayer player, IReviewCamera camera)
        {
            try
            {
                NextivaVideoControl videoControl             = player.ExtensionData["NextivaPlayerExtenstion"] as NextivaVideoControl;
                videoControl.PtzOverlay.PtzManager                  = this.PtzManagers[camera];
            }
            catch (System.Exception stex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, stex.ToString());
            }
        }//eof func      
        

        #endregion
      

        /// <summary>
        /// Each of these properties looks the service up in the work item on every access instead
        /// of caching it.
        /// </summary>
        public IPtzMenuService MenuService
        {
            get
            {
                return this.WorkItem.Services.Get<IPtzMenuService>();
            }
        }
        public IPtzCommandsService CommandsService
        {
            get
            {
                return this.WorkItem.Services.Get<IPtzCommandsService>();
            }
        }
        public IPtzPresetsService PresetsService
        {
            get
            {
                return this.WorkItem.Services.Get<IPtzPresetsService>();
            }
        }
        public IPtzPatternsService PatternsService
        {
            get
            {
                return this.WorkItem.Services.Get<IPtzPatternsService>();
            }
        }
        
        private IUserInformationService UserInformationService
        {
            get
            {
                return this.WorkItem.Services.Get<IUserInformationService>();
            }
        }

        #region IPtzServiceContract Members

        /// <summary>
        /// Resolves the service camera ID by site resource ID and resource ID; when no camera
        /// matches, nothing happens.
        /// </summary>
        void Syravex.Video.Modules.Services.Interface.Services.IPtzServiceContract.PtzLock(NextivaWS.CameraID serviceCamera)
		{
			ICamerasManagerService camerasManagerService = this.WorkItem.Services.Get<ICamerasManagerService>();
			IReviewCamera camera = camerasManagerService.GetCameraByResourceID(serviceCamera.SiteResourceID, serviceCamera.ResourceID);
			if (camera != null)
			{
				// Exceptions from LockPtz, including the wrapped ReviewException, reach the
				// contract caller.
				LockPtz(camera);
			}
        }

        void Syravex.Video.Modules.Services.Interface.Services.IPtzServiceContract.PtzUnlock(NextivaWS.CameraID serviceCamera)
		{
			ICamerasManagerService camerasManagerService = this.WorkItem.Services.Get<ICamerasManagerService>();
			IReviewCamera camera = camerasManagerService.GetCameraByResourceID(serviceCamera.SiteResourceID, serviceCamera.ResourceID);
			if (camera != null)
			{
				UnLockPtz(camera);
			}
        }

        /// <summary>
        /// Returns false both for an unknown camera and when status cannot be read, since
        /// GetPtzStatus returns null on failure.
        /// </summary>
        bool Syravex.Video.Modules.Services.Interface.Services.IPtzServiceContract.PtzIsLocked(NextivaWS.CameraID serviceCamera)
		{
			ICamerasManagerService camerasManagerService = this.WorkItem.Services.Get<ICamerasManagerService>();
			IReviewCamera camera =  camerasManagerService.GetCameraByResourceID(serviceCamera.SiteResourceID, serviceCamera.ResourceID);
			if (camera != null)
			{
				IReviewPtzStatus status = GetPtzStatus(camera);
				return status != null && status.IsLocked;
			}
			return false;
		}

		#endregion
    }//eof class
}//eof namespace


namespace Syravex.Video.Modules.Ptz.Services
{
    /// <summary>
    /// Equality and hash code both come from UniquID, which keeps them consistent for dictionary
    /// keys: two camera instances with the same UniquID count as one key.
    /// </summary>
    class CameraComparer : IEqualityComparer<IReviewCamera>
    {
        #region IEqualityComparer<IReviewCamera> Members

        public bool Equals(IReviewCamera camera1, IReviewCamera camera2)
        {
            return camera1.UniquID == camera2.UniquID;
        }

        public int GetHashCode(IReviewCamera camera)
        {
            return camera.UniquID;
        }

        #endregion
    }//eof class
}


namespace Syravex.Video.Modules.Ptz.Services
{
    /// <summary>
    /// Holds one PtzCameraState per camera, with every access locked on the service instance. The
    /// dictionary uses the default equality of IReviewCamera, not CameraComparer, so keys match by
    /// the camera type's own Equals.
    /// </summary>
    public class PtzStateService : IPtzStateService
    {
        #region Fields

        private Dictionary<IReviewCamera, PtzCameraState> m_StateCollection;
     
        #endregion


        #region Constructors

        public PtzStateService() : base()
        {
            m_StateCollection           = new Dictionary<IReviewCamera, PtzCameraState>();
        }//eof func
      
        #endregion


        #region Public Methods

        public void StoreCameraState(IReviewCamera camera)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - StoreCameraState");

            lock(this)
            {
                if (m_StateCollection != null && !m_StateCollection.ContainsKey(camera))
                {
                    // A camera seen for the first time gets a state built from three false
                    // arguments.
                    PtzCameraState state = new PtzCameraState(false, false, false);
                    m_StateCollection.Add(camera, state);
                }
                else
                {
                    // For a known camera the same state object is removed and re-added, so the
                    // stored key becomes the instance passed in.
                    PtzCameraState state = m_StateCollection[camera];

                    m_StateCollection.Remove(camera);
                    m_StateCollection.Add(camera, state);                    
                }
            }
        }//eof func

        public void RemoveCameraState(IReviewCamera camera)
        {
            lock (this)
            {
                // Removing a camera with no entry does nothing.
                if (m_StateCollection != null && m_StateCollection.ContainsKey(camera))
                {
                    PtzCameraState state = m_StateCollection[camera];
                    m_StateCollection.Remove(camera);
                }
            }
            
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns null for a camera with no entry instead of throwing.
        /// </summary>
        public PtzCameraState this[IReviewCamera camera]
        {
            get 
            {
                lock (this)
                {
                    if (m_StateCollection.ContainsKey(camera))
                    {
                        return m_StateCollection[camera];
                    }
                    return null;
                }
            }
        }

        public bool Contains(IReviewCamera camera)
        {
            lock (this)
            {
                return m_StateCollection.ContainsKey(camera);
            }
        }

        #endregion
    }//eof class
}//eof namespace
