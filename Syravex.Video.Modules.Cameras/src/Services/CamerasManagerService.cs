using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using System.ServiceModel;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Cameras.Translators;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Cameras.Services
{
    /// <summary>
    /// Implements both the review-side camera service and the contract interface; several contract
    /// members are implemented explicitly and reach the public members through the same caches and
    /// translator.
    /// </summary>
    public class CamerasManagerService : BaseManagerService, Syravex.Video.Modules.Services.Interface.ICameraServiceContract, ICamerasManagerService
    {
        /// <summary>
        /// Child groups with exactly this name, compared case-sensitively, get their cameras loaded
        /// right after their root group is translated. Other groups load their cameras on demand.
        /// </summary>
        private const string ALL_CAMERAS_GROUP_NAME = "All Cameras";
        /// <summary>
        /// Key passed to a site's GetObject to obtain its camera manager. Every direct manager
        /// lookup in this class uses it, including SaveCamera and the still-image calls.
        /// </summary>
        private const string CAMERA_MANAGER_ID = "730FFF56-0FD7-4AA1-BAC4-32C58E599DDE";
        /// <summary>
        /// Key passed to a site's GetObject to obtain its camera-group manager, used by
        /// GetCameraGroupManager and SaveCameraGroup.
        /// </summary>
        private const string CAMERA_GROUP_MANAGER_ID = "1C8FA405-DCD0-4312-A4A9-E6224205F1D9";

        /// <summary>
        /// Links each context created by the contract GetCameras to the task returned to its
        /// caller, so the context's event handlers can rebuild task events. An entry is added
        /// before the operation starts and removed when it completes.
        /// </summary>
        SynchronizedDictionary<IMultiSiteOperationContext, Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo> m_Tasks = new SynchronizedDictionary<IMultiSiteOperationContext, Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo>();

        #region Variables

        /// <summary>
        /// Per-site events that make a later GetRootCameraGroupsAsync wait while an earlier fetch
        /// for the same site is still running. An event is created unsignalled when a site is sent
        /// out, then set and removed when that site's result arrives or the operation completes.
        /// </summary>
        SynchronizedDictionary<string, AutoResetEvent> m_CameraGroupOperationEvents = new SynchronizedDictionary<string, AutoResetEvent>();
        /// <summary>
        /// One lock object per site list for GetRootCameraGroupsSync, keyed by the site IDs joined
        /// in order. For example, sites {"s1","s2"} use key "s1s2", while {"s2","s1"} get a
        /// different key and do not block each other.
        /// </summary>
        readonly ConcurrentDictionary<string, object> rootCameraGrouplockDict = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Source of the login site state, services, event topics and the root work item that holds
        /// the multi-site helper.
        /// </summary>
        WorkItem m_WorkItem;
        IEntityTranslatorService m_Translator;

        /// <summary>
        /// Guards changes to the cameras cache and several cache-or-fetch paths. It is also held
        /// across blocking remote calls in GetCameraByResourceID(site, id) and
        /// GetCameraGroupByResourceID, so those calls block other users of the lock until they
        /// return.
        /// </summary>
        object m_Lock;

        /// <summary>
        /// Site ID to (group key to group). Code here only reads this cache and clears sites from
        /// it; it is handed to the group translator at registration, which is where entries come
        /// from. GetCameraGroupByResourceID looks groups up by resource ID.
        /// </summary>
        SynchronizedDictionary<string, SynchronizedDictionary<string, IReviewCameraGroup>> m_GroupsCache;
        /// <summary>
        /// Site ID to (camera resource ID to camera). GetReviewCamera is the only writer shown
        /// here, so every camera translated through it is cached, and ClearCache drops a whole
        /// site.
        /// </summary>
        SynchronizedDictionary<string, SynchronizedDictionary<string, IReviewCamera>> m_CamerasCache;

        /// <summary>
        /// Resolves site IDs to site objects, builds dispatchers and maps a result's site object
        /// back to its ID.
        /// </summary>
        MultiSiteHelper m_MultiSiteManager;

        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }

        /// <summary>
        /// Read from the work item state on every access. Callers use its SiteID directly, so the
        /// state must hold an IReviewSite under "Site" before the constructor runs.
        /// </summary>
        IReviewSite LoginSite { get { return WorkItem.State["Site"] as IReviewSite; } }

        /// <summary>
        /// Shared by all GetCamerasCount calls: it is reset and started when a call begins and
        /// stopped when an operation completes, so overlapping calls share one timing.
        /// </summary>
        Stopwatch m_GetCamerasCount = new Stopwatch();

        /// <summary>
        /// Used for every conversion after construction. RegisterTranslators instead registers into
        /// the translator service taken from the work item's services.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService Translator
        {
            get { return m_Translator; }
            set { m_Translator = value; }
        }
        #endregion

        #region .ctor

        /// <summary>
        /// The order matters here: the multi-site helper must be set before GetCameraManager runs.
        /// The login site must already be Ready, because GetCameraManager returns null otherwise
        /// and the subscription below needs an instance.
        /// </summary>
        [InjectionConstructor]
        public CamerasManagerService([ServiceDependency] WorkItem wi)
           : base()
        {
            m_Lock = new object();

            m_WorkItem = wi;
            m_GroupsCache = new SynchronizedDictionary<string, SynchronizedDictionary<string, IReviewCameraGroup>>();
            m_CamerasCache = new SynchronizedDictionary<string, SynchronizedDictionary<string, IReviewCamera>>();
            // Taken from the root work item's state; an entry of another type leaves it null, and
            // every site lookup below depends on it.
            m_MultiSiteManager = m_WorkItem.RootWorkItem.State["MultiSiteManager"] as MultiSiteHelper;

            ICameraManager loginCameraManager = GetCameraManager(LoginSite.SiteID);
            // Only the login site is subscribed at construction; other sites are subscribed as
            // their SiteLoggedIn events arrive.
            loginCameraManager.CameraChanged += OnCameraChanged;

            RegisterTranslators();
        }

        /// <summary>
        /// Returns null when the site is unknown, not Ready, or its object is not an
        /// ICameraManager. Dispatcher-based calls do not go through this method; they resolve sites
        /// through the helper instead.
        /// </summary>
        ICameraManager GetCameraManager(string siteID)
        {
            INextivaSite nsite = m_MultiSiteManager.GetNextivaSite(siteID);

            ICameraManager cameraManager = null;

            if (nsite != null && nsite.NextivaSiteStatus == NextivaStatus.Ready)
                cameraManager = nsite.GetObject(CAMERA_MANAGER_ID) as ICameraManager;
            return cameraManager;
        }

        /// <summary>
        /// Same rules as GetCameraManager, but for the group manager. Callers that dereference the
        /// result throw when the site is not Ready.
        /// </summary>
        ICameraGroupManager GetCameraGroupManager(string siteID)
        {
            INextivaSite nsite = m_MultiSiteManager.GetNextivaSite(siteID);

            ICameraGroupManager x = null;

            if (nsite != null && nsite.NextivaSiteStatus == NextivaStatus.Ready)
                x = nsite.GetObject(CAMERA_GROUP_MANAGER_ID) as ICameraGroupManager;
            return x;
        }

        /// <summary>
        /// Registers five translators. The group translator receives both caches, so translating a
        /// group can reach cached groups and cameras. This must run before any Translate call made
        /// by this class.
        /// </summary>
        void RegisterTranslators()
        {
            IEntityTranslatorService translator = m_WorkItem.Services.Get<IEntityTranslatorService>();

            translator.RegisterEntityTranslator(new CameraGroupEntityTranslator(m_WorkItem,m_GroupsCache,m_CamerasCache));
            translator.RegisterEntityTranslator(new CameraEntityTranslator(m_WorkItem));
            translator.RegisterEntityTranslator(new CameraFilterEntityTranslator());
            translator.RegisterEntityTranslator(new CameraFilterInfoEntityTranslator(m_WorkItem));
            translator.RegisterEntityTranslator(new CameraBasicInfoEntityTranslator());
        }

        /// <summary>
        /// Delivered on the user-interface thread by the event broker; args.Data carries the ID of
        /// the site that logged in.
        /// </summary>
        [EventSubscription("SiteLoggedIn", ThreadOption.UserInterface)]
        public void OnSiteLoggedIn(object sender, EventArgs<string> args)
        {
            // If the sites manager service is missing, or does not list the site, no subscription
            // is made and no error is reported.
            ISitesManagerService siteService = WorkItem.RootWorkItem.Services.Get<ISitesManagerService>();

            string siteID = args.Data;
            if (siteService != null && siteService.ContainsSiteID(siteID))
            {
                ICameraManager cameraManager = GetCameraManager(siteID);

                // ContainsSiteID does not check that the site is Ready, so cameraManager can still
                // be null here. The handler is detached first, so a repeated login for the same
                // site does not subscribe it twice.
                if (cameraManager != null)
                {
                    cameraManager.CameraChanged -= OnCameraChanged;
                    cameraManager.CameraChanged += OnCameraChanged;
                }
            }
        }
        #endregion

        #region MultiSiteOperations

        #region GetCameraGroup

        /// <summary>
        /// Builds a multi-threaded dispatcher over context.Sites at the time of the call and stores
        /// it on the context, so handlers can later reach it through context.Dispatcher. Narrow
        /// Sites before calling this.
        /// </summary>
        ExecutionDispatcher<ICameraGroupManager> GetExecutionGroupManager(MultiSiteOperationContext context)
        {

            ExecutionDispatcher<ICameraGroupManager> dispatcher = m_MultiSiteManager.CreateExecutionDispatcher<ICameraGroupManager>(context.Sites, MultiSiteExecutionMode.MultiThreading);
            context.Dispatcher = dispatcher;

            return dispatcher;
        }
        #endregion

        #region GetCameraManager
        /// <summary>
        /// Camera-manager counterpart of GetExecutionGroupManager; it likewise stores the
        /// dispatcher on the context before returning it.
        /// </summary>
        ExecutionDispatcher<ICameraManager> GetExecutionCameraManager(MultiSiteOperationContext context)
        {

            ExecutionDispatcher<ICameraManager> dispatcher = m_MultiSiteManager.CreateExecutionDispatcher<ICameraManager>(context.Sites, MultiSiteExecutionMode.MultiThreading);
            context.Dispatcher = dispatcher;
            return dispatcher;
        }
        #endregion

        #endregion        

        #region ICameraServiceContract Members
        /// <summary>
        /// Always asks the login site's camera manager for a new filter, whatever sites it will
        /// later be used against, and wraps it for the review side.
        /// </summary>
        public IReviewCameraFilter NewCameraFilter()
        {
            ICameraManager cameraManager = GetCameraManager(LoginSite.SiteID);


            ICameraFilter filter = cameraManager.NewCameraFilter();
            IReviewCameraFilter reviewFilter = new BusinessEntities.ReviewCameraFilter(filter);

            return reviewFilter;
        }

        /// <summary>
        /// True only when the sites manager lists the ID; it does not check whether the site is
        /// Ready.
        /// </summary>
        bool IsSiteConnected(String siteId)
        {
            ISitesManagerService x = WorkItem.Services.Get<ISitesManagerService>();
            return x.ContainsSiteID(siteId);
        }

        #region GetRootCameraGroups

        /// <summary>
        /// Blocking form of the root-group query: returns site ID mapped to a result, or null for
        /// empty input. Sites whose cache holds a group named "Cameras" are answered at once; the
        /// rest are fetched together and translated here. For example, with ["A","B"] where only A
        /// is cached, A comes from the cache and B is fetched.
        /// </summary>
        public IDictionary<string, IMultiSiteExecutionResult> GetRootCameraGroupsSync(string[] sites)
        {
            if (sites == null || sites.Length == 0)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error, sites cannot be null");
                return null;
            }

            // Aggregate joins the IDs with no separator; it is only reached for non-empty arrays,
            // since Aggregate throws on an empty sequence.
            var multisitesKey = sites.Aggregate((i, j) => i + j);

            Dictionary<string, IMultiSiteExecutionResult> results = new Dictionary<string, IMultiSiteExecutionResult>();
            var unavailableSites = new List<string>();
            MultiSiteExecutionResult result = null;
            // Serialises concurrent calls that pass the same site list in the same order;
            // different lists run in parallel.
            lock (rootCameraGrouplockDict.GetOrAdd(multisitesKey, s => new object()))

            {
                foreach (var siteId in sites)
                {
                    // A site is answered from the cache when the cache holds its root group
                    // ("Cameras"); a site whose root has another name is asked again (the
                    // translator hands back the groups it cached).
                    if (m_GroupsCache.ContainsKey(siteId) && m_GroupsCache[siteId].Values.Any(g => g.Name == "Cameras"))
                    {

                        foreach (IReviewCameraGroup grp in m_GroupsCache[siteId].Values)
                        {
                            // On a cache hit, only groups named "Cameras" (case-sensitive) are
                            // returned for the site.
                            if (grp.Name == "Cameras")
                            {
                                // Each matching group becomes its own result under the site key.
                                // Dictionary.Add throws if one site's cache holds two groups named
                                // "Cameras".
                                IList<IReviewCameraGroup> groups = new List<IReviewCameraGroup>();
                                groups.Add(grp);
                                result = new MultiSiteExecutionResult(groups, siteId, null);
                                results.Add(siteId, result);
                            }
                        }
                    }
                    else
                    {
                        unavailableSites.Add(siteId);
                    }
                }

                if (unavailableSites.Count > 0)
                {
                    Stopwatch w = new Stopwatch();
                    w.Start();
                    // The dispatcher covers only the uncached sites and is not attached to a
                    // context, so no handlers run; results are read in order after the wait.
                    ExecutionDispatcher<ICameraGroupManager> dispatcher = m_MultiSiteManager.CreateExecutionDispatcher<ICameraGroupManager>(unavailableSites.ToArray(), MultiSiteExecutionMode.MultiThreading);
                    dispatcher.Proxy.GetRootCameraGroups();
                    // Blocks with no time limit until every queried site has answered or failed.
                    dispatcher.WaitForCompletion(Timeout.Infinite);
                    w.Stop();

                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "GetRootCameraGroups took: " + w.ElapsedMilliseconds);

                    for (int i = 0; i < dispatcher.ResultsCount; i++)
                    {
                        ExecutionResult<ICameraGroupManager> res = dispatcher.GetResult(i);
                        // Each result is mapped back to its site through the site object it ran
                        // on, not by its index.
                        string siteID = m_MultiSiteManager.GetSiteID(res.Instance.NextivaSite);

                        // If any answering site is no longer listed by the sites manager, the
                        // whole call returns null and results already gathered are discarded.
                        if (!IsSiteConnected(siteID))
                        {
                            return null;
                        }

                        List<IReviewCameraGroup> sc = new List<IReviewCameraGroup>();

                        Exception ex = null;

                        // tr is never reset, so each logged per-group figure is the running total
                        // for this site's groups so far. w also resumes from the dispatch time, so
                        // its logged translation time includes the remote wait.
                        Stopwatch tr = new Stopwatch();
                        if (res.Exception == null && res.Result != null)
                        {
                            DataObjectCollection collection = res.Result as DataObjectCollection;

                            if (collection != null)
                            {
                                w.Start();
                                // A failure while translating one group is logged and the loop
                                // moves on; only the last such exception is kept for the site.
                                foreach (ICameraGroup group in collection)
                                {
                                    try
                                    {
                                        tr.Start();
                                        IReviewCameraGroup reviewobj = Translator.Translate<IReviewCameraGroup>(group);
                                        tr.Stop();
                                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, reviewobj.Name + "  " + tr.ElapsedMilliseconds);
                                        if (reviewobj != null)
                                        {
                                            sc.Add(reviewobj);

                                            // The cast needs the concrete ReviewCameraGroup. A
                                            // different implementation throws
                                            // InvalidCastException, which the surrounding catch
                                            // records as the site's exception.
                                            foreach (IReviewCameraGroup g in reviewobj.CameraGroups)
                                            {
                                                if (g.Name == ALL_CAMERAS_GROUP_NAME)
                                                {
                                                    ((ReviewCameraGroup)g).LoadCamerasOnDemand();
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception x)
                                    {
                                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, x.ToString());
                                        ex = x;
                                    }
                                }
                                w.Stop();
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "translation of camera groups took: " + w.ElapsedMilliseconds);
                            }
                        }
                        // The remote exception takes precedence; a translation exception is
                        // reported only when the remote call succeeded. In both cases the groups
                        // translated so far are still returned.
                        if (res.Exception == null && ex != null)
                        {
                            result = new MultiSiteExecutionResult(sc, siteID, ex);
                        }
                        else
                        {
                            result = new MultiSiteExecutionResult(sc, siteID, res.Exception);
                        }
                        results.Add(siteID, result);

                    }

                }
            }
            object value;
            // The per-list lock object is dropped after the call, so the next call with the same
            // list creates a new one.
            rootCameraGrouplockDict.TryRemove(multisitesKey, out value);
            return results;
        }

        /// <summary>
        /// Runs GetRootCameraGroupsAsync on a thread-pool thread through delegate BeginInvoke and
        /// returns at once. The caller sees results only through the context's result and
        /// completion events.
        /// </summary>
        public void GetRootCameraGroups(IMultiSiteOperationContext context)
        {
            GenericEventHandler<IMultiSiteOperationContext> asyncCall = new GenericEventHandler<IMultiSiteOperationContext>(GetRootCameraGroupsAsync);
            asyncCall.BeginInvoke(context, null, null);
        }

        /// <summary>
        /// lock(this) lets only one asynchronous root-group request run its setup at a time. Each
        /// site either waits for an earlier fetch, is answered from the cache, or is queued for a
        /// new fetch.
        /// </summary>
        public void GetRootCameraGroupsAsync(IMultiSiteOperationContext context)
        {
            lock (this)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetRootCameraGroups");

                MultiSiteOperationContext realContext = context as MultiSiteOperationContext;
                List<string> unavailableSites = new List<string>();

                if (realContext != null)
                {
                    foreach (string siteID in realContext.Sites)
                    {
                        // The pending event is read under the dictionary lock, but the wait
                        // happens outside it, because the releasing handler must take that same
                        // lock to set the event.
                        AutoResetEvent pendingEvent = null;
                        lock (m_CameraGroupOperationEvents)
                        {
                            if (m_CameraGroupOperationEvents.ContainsKey(siteID))
                            {
                                pendingEvent = m_CameraGroupOperationEvents[siteID];
                            }
                        }
                        if (pendingEvent != null)
                        {
                            pendingEvent.WaitOne();
                        }

                        // Unlike the synchronous version, any cache entry for the site counts as a
                        // hit. A cached site with no group named "Cameras" therefore gets no
                        // result and is not fetched.
                        if (m_GroupsCache.ContainsKey(siteID))
                        {
                            //Enter Cameras site to results.

                            foreach (IReviewCameraGroup grp in m_GroupsCache[siteID].Values)
                            {
                                if (grp.Name == "Cameras")
                                {
                                    IList<IReviewCameraGroup> groups = new List<IReviewCameraGroup>();
                                    groups.Add(grp);
                                    MultiSiteExecutionResult result = new MultiSiteExecutionResult(groups, siteID, null);
                                    realContext.AddResult(result);
                                }
                            }
                        }
                        else
                        {
                            unavailableSites.Add(siteID);
                        }
                    }

                    if (unavailableSites.Count > 0)
                    {
                        // Sites is narrowed before the dispatcher is built, so only uncached sites
                        // are queried and the completion handler releases events only for them.
                        realContext.Sites = unavailableSites.ToArray();

                        foreach (string siteID in unavailableSites)
                        {
                            // At most one event per site is kept. A site already waiting was
                            // released before reaching this point, so a new event is added for
                            // this fetch.
                            if(!m_CameraGroupOperationEvents.ContainsKey(siteID))
                            {
                                m_CameraGroupOperationEvents.Add(siteID, new AutoResetEvent(false));
                            }
                        }

                        ExecutionDispatcher<ICameraGroupManager> dispatcher = GetExecutionGroupManager(realContext);
                        // Handlers are attached and the context is registered before the proxy
                        // call, because results are delivered through the registered context.
                        realContext.Dispatcher.OnResultAvailable += GetRootCameraGroupsResultAvailable;
                        realContext.Dispatcher.OnOperationCompleted += GetRootCameraGroupsOperationCompleted;

                        AddContext(context.Key, context);
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Start GetRootCameraGroups");
                        dispatcher.Proxy.GetRootCameraGroups();
                    }
                    else
                    {
                        // Every site was answered from the cache, so the operation completes at
                        // once, not cancelled and with no dispatcher.
                        MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(false, realContext);
                        realContext.FireOperationCompleted(realContext, completedArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Handles one site's root groups: translates each group, loads cameras for "All Cameras"
        /// children, adds the site's result to the context, then releases any request waiting on
        /// that site.
        /// </summary>
        void GetRootCameraGroupsResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<ICameraGroupManager> dispatcher = sender as ExecutionDispatcher<ICameraGroupManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
            ExecutionResult<ICameraGroupManager> result = dispatcher.GetResult(e.ResultIndex);

            List<IReviewCameraGroup> groups = new List<IReviewCameraGroup>();
            Exception exception = null;
            if (result.Exception == null && result.Result != null)
            {
                DataObjectCollection collection = result.Result as DataObjectCollection;
                if (collection != null)
                {
                    Stopwatch x = new Stopwatch();
                    x.Start();
                    foreach (ICameraGroup group in collection)
                    {
                        try
                        {
                            IReviewCameraGroup reviewobj = Translator.Translate<IReviewCameraGroup>(group);

                            if (reviewobj != null)
                            {
                                groups.Add(reviewobj);
                                //Load all cameras of the group 'All Cameras' by default.
                                foreach (IReviewCameraGroup g in reviewobj.CameraGroups)
                                {
                                    if (g.Name == ALL_CAMERAS_GROUP_NAME)
                                    {
                                        ((ReviewCameraGroup)g).LoadCamerasOnDemand();
                                    }
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                            exception = ex;
                        }
                    }
                    x.Stop();
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Camera Group Translation took: " + x.ElapsedMilliseconds.ToString());
                }
            }
            // The site ID comes from the result's site object, so results may arrive in any order.
            string siteId = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
            MultiSiteExecutionResult resultGroup = null;

            // As in the synchronous path, a remote exception takes precedence over a translation
            // exception, and the partial group list is always attached.
            if (result.Exception == null && exception != null)
            {
                resultGroup = new MultiSiteExecutionResult(groups, siteId, exception);
            }
            else
            {
                resultGroup = new MultiSiteExecutionResult(groups, siteId, result.Exception);
            }
            context.AddResult(resultGroup);

            //signal async call about resulted siteId which has been resulted
            ReleaseCameraGroupOperationEvent(siteId);
        }

        /// <summary>
        /// Sets and then removes the site's event, so the next fetch of that site creates a fresh
        /// one. An AutoResetEvent lets one waiter through; waiting happens inside
        /// GetRootCameraGroupsAsync under lock(this), so at most one thread waits.
        /// </summary>
        private void ReleaseCameraGroupOperationEvent(string siteId)
        {
            lock (m_CameraGroupOperationEvents)
            {
                if (m_CameraGroupOperationEvents.ContainsKey(siteId))
                {
                    m_CameraGroupOperationEvents[siteId].Set();
                    m_CameraGroupOperationEvents.Remove(siteId);
                }
            }
        }

        /// <summary>
        /// Detaches both handlers so the dispatcher holds no reference back to this service,
        /// unregisters the context and passes the dispatcher's cancellation flag to the caller.
        /// </summary>
        void GetRootCameraGroupsOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<ICameraGroupManager> dispatcher = sender as ExecutionDispatcher<ICameraGroupManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

            context.Dispatcher.OnOperationCompleted -= GetRootCameraGroupsOperationCompleted;
            context.Dispatcher.OnResultAvailable -= GetRootCameraGroupsResultAvailable;

            // Sites that never reported a result are released here, so waiting requests go on.
            foreach (string siteID in context.Sites)
            {
                ReleaseCameraGroupOperationEvent(siteID);
            }

            this.RemoveContext(context.Key);
            MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
            context.FireOperationCompleted(context, completedArgs);
        }
        #endregion GetRootCameraGroups

        #region GetAllCameraGroups

        /// <summary>
        /// Cache-only and synchronous: every requested site gets one result, holding the cached
        /// groups or null when the site is not cached, and the operation completes before the
        /// method returns. Nothing is fetched remotely.
        /// </summary>
        public void GetAllCameraGroups(IMultiSiteOperationContext context)
        {
            MultiSiteOperationContext realContext = context as MultiSiteOperationContext;

            try
            {
                foreach (string siteID in realContext.Sites)
                {
                    MultiSiteExecutionResult result = null;

                    if (m_GroupsCache.ContainsKey(siteID))
                    {
                        IList<IReviewCameraGroup> sc = m_GroupsCache[siteID].Values.AsReadOnly();
                        result = new MultiSiteExecutionResult(sc, siteID, null);
                    }
                    else
                    {
                        result = new MultiSiteExecutionResult(null, siteID, null);
                    }
                    realContext.AddResult(result);
                    // ResultsCount is advanced by hand here because no dispatcher produces these
                    // results.
                    realContext.ResultsCount++;
                }

                MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(false, realContext);
                realContext.FireOperationCompleted(realContext, completedArgs);

            }
            catch (Exception x)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, x.ToString());

                throw;
            }
        }
        #endregion

        #region GetCameras
        
        /// <summary>
        /// Always queries every site in the context; the cache is not consulted first. Asynchronous
        /// contexts get one result per site as it arrives, while synchronous contexts get all
        /// results in one pass from the wait handler.
        /// </summary>
        public void GetCameras(IMultiSiteOperationContext context, IReviewCameraFilter filter)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetCameras");

            MultiSiteOperationContext realContext = context as MultiSiteOperationContext;
            ExecutionDispatcher<ICameraManager> dispatcher = GetExecutionCameraManager(realContext);

            realContext.Dispatcher = dispatcher;
            realContext.Dispatcher.OnResultAvailable += GetCamerasResultAvailable;
            realContext.Dispatcher.OnOperationCompleted += GetCamerasOperationCompleted;

            // Needed only for synchronous contexts; for asynchronous ones the completion handler
            // detaches it.
            realContext.OnWaitCompleted += GetCamerasWaitCompleted;

            AddContext(context.Key, context);

            // Unlike GetCamerasCount, the filter is passed to the translator even when it is null.
            ICameraFilter camFilter = Translator.Translate<ICameraFilter>(filter);
            dispatcher.Proxy.GetCameras(camFilter);
        }

        /// <summary>
        /// Skipped for synchronous contexts, whose results are added by GetCamerasWaitCompleted, so
        /// no site is reported twice.
        /// </summary>
        void GetCamerasResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

            if (context.Synchronous == false)
            {
                ExecutionResult<ICameraManager> result = dispatcher.GetResult(e.ResultIndex);
                List<IReviewCamera> cameras = new List<IReviewCamera>();
                if (result.Exception == null && result.Result != null)
                {
                    DataObjectCollection collection = result.Result as DataObjectCollection;
                    foreach (ICamera camera in collection)
                    {
                        // Passing each camera through GetReviewCamera also stores it in the
                        // cameras cache. Null translations are dropped from the site's list.
                        IReviewCamera reviewCamera = GetReviewCamera(camera);
                        if (reviewCamera != null)
                        {
                            cameras.Add(reviewCamera);
                        }
                    }
                }
                string siteId = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
                MultiSiteExecutionResult resultCamera = new MultiSiteExecutionResult(cameras, siteId, result.Exception);

                context.AddResult(resultCamera);
            }
        }

        /// <summary>
        /// Returns only groups whose cameras are already loaded and that contain the camera, so
        /// calling this never triggers camera loading. Only the camera's own site is searched.
        /// </summary>
        public List<IReviewCameraGroup> GetLoadedCameraGroupsForCamera(IReviewCamera camera)
        {
            List<IReviewCameraGroup> groupsList = new List<IReviewCameraGroup>();
            string siteId = camera.SiteID;
            SynchronizedDictionary<string, IReviewCameraGroup> groups = m_GroupsCache[siteId];

            if (groups != null)
            {
                foreach (IReviewCameraGroup group in groups.Values)
                {
                    if (group.IsCamerasLoaded && group.Cameras.Contains(camera))
                    {
                        groupsList.Add(group);
                    }
                }
            }
            return groupsList;
        }

        /// <summary>
        /// Translates the service camera on every call and stores the result, replacing any earlier
        /// entry with the same resource ID. The translator must keep SiteID and ResourceID equal to
        /// the service identifiers, because the entry is added under the translated keys while the
        /// lookup uses the service keys.
        /// </summary>
        public IReviewCamera GetReviewCamera(ICamera serviceCamera)
        {
            IReviewCamera camera = null;
            lock (m_Lock)
            {
                if (!m_CamerasCache.ContainsKey(serviceCamera.Identifier.SiteID))
                {
                    m_CamerasCache.Add(serviceCamera.Identifier.SiteID, new SynchronizedDictionary<string, IReviewCamera>());
                }

                // Translation runs while m_Lock is held, so a slow translator delays every other
                // cache reader and writer that uses the lock.
                camera = Translator.Translate<IReviewCamera>(serviceCamera);

                if (m_CamerasCache[serviceCamera.Identifier.SiteID].ContainsKey(serviceCamera.ResourceID))
                {
                    m_CamerasCache[serviceCamera.Identifier.SiteID][serviceCamera.ResourceID] = camera;
                }
                else
                {
                    m_CamerasCache[camera.SiteID].Add(camera.ResourceID, camera);
                }
            }
            return camera;
        }
        
        void GetCamerasOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

            // Every context is detached from the dispatcher and unregistered here. Synchronous
            // contexts detach OnWaitCompleted on the wait path.
            context.Dispatcher.OnResultAvailable -= GetCamerasResultAvailable;
            context.Dispatcher.OnOperationCompleted -= GetCamerasOperationCompleted;
            RemoveContext(context.Key);
            // Only asynchronous contexts fire completion here; synchronous callers learn of
            // completion from the wait itself.
            if (context.Synchronous == false)
            {
                context.OnWaitCompleted -= GetCamerasWaitCompleted;

                MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
                context.FireOperationCompleted(context, completedArgs);
            }
        }

        /// <summary>
        /// Runs once a synchronous context's wait finishes and reads all dispatcher results
        /// together. Unlike the asynchronous handler, it adds whatever GetReviewCamera returns
        /// without dropping nulls.
        /// </summary>
        void GetCamerasWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;
            try
            {
                ExecutionDispatcher<ICameraManager> dispatcher = context.Dispatcher as ExecutionDispatcher<ICameraManager>;
                ExecutionResult<ICameraManager>[] results = dispatcher.GetResults();

                foreach (ExecutionResult<ICameraManager> result in results)
                {
                    List<IReviewCamera> sc = new List<IReviewCamera>();

                    if (result.Exception == null && result.Result != null)
                    {
                        DataObjectCollection collection = result.Result as DataObjectCollection;

                        foreach (ICamera camera in collection)
                        {
                            IReviewCamera reviewCamera = GetReviewCamera(camera);
                            sc.Add(reviewCamera);
                        }
                    }
                    string siteId = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);

                    MultiSiteExecutionResult resultCamera = new MultiSiteExecutionResult(sc, siteId, result.Exception);
                    context.AddResult(resultCamera);
                }
            }
            finally
            {
                // Detached in finally so the handler is removed even when a translation throws.
                context.OnWaitCompleted -= GetCamerasWaitCompleted;
            }
        }
        #endregion GetCameras

        #region GetAllCameras

        /// <summary>
        /// Cache-only: each site gets its cached cameras or a null result, and completion fires
        /// before the method returns. Unlike GetAllCameraGroups, ResultsCount is not changed here.
        /// </summary>
        public void GetAllCameras(IMultiSiteOperationContext context)
        {
            MultiSiteOperationContext realContext = context as MultiSiteOperationContext;

            try
            {

                foreach (string siteID in realContext.Sites)
                {
                    // The lock keeps GetReviewCamera from adding to the site's dictionary while
                    // the result is built.
                    lock (m_Lock)
                    {
                        MultiSiteExecutionResult result = null;

                        if (m_CamerasCache.ContainsKey(siteID))
                        {
                            IList<IReviewCamera> sc = m_CamerasCache[siteID].Values.AsReadOnly();
                            result = new MultiSiteExecutionResult(sc, siteID, null);
                        }
                        else
                        {
                            result = new MultiSiteExecutionResult(null, siteID, null);
                        }
                        realContext.AddResult(result);

                    }
                }
                MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(false, realContext);
                realContext.FireOperationCompleted(realContext, completedArgs);
            }
            catch (Exception x)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, x.ToString());

                throw;
            }
        }
        #endregion

        #region GetCameraByIntelliStreamNumber

        /// <summary>
        /// Each site is first scanned in the cache for a camera with this stream number; only sites
        /// with no match are queried. For example, with sites A and B where A's cache holds number
        /// 7 and B is uncached, A is answered at once and only B is asked.
        /// </summary>
        public void GetCameraByIntelliStreamNumber(IMultiSiteOperationContext context, int _cameraIntelliStreamNumber)
        {
            try
            {
                MultiSiteOperationContext realContext = context as MultiSiteOperationContext;
                List<string> requestSites = new List<string>();
                bool isCached = false;

                foreach (string siteID in realContext.Sites)
                {
                    MultiSiteExecutionResult result = null;
                    isCached = false;
                    lock (m_Lock)
                    {
                        if (m_CamerasCache.ContainsKey(siteID))
                        {
                            // Linear scan in which the first matching camera wins; any later
                            // camera with the same number is ignored.
                            foreach (KeyValuePair<string, IReviewCamera> cacheResult in m_CamerasCache[siteID])
                            {
                                IReviewCamera cacheItem = cacheResult.Value;
                                if (cacheItem.IntelliStreamCameraNumber == _cameraIntelliStreamNumber)
                                {
                                    result = new MultiSiteExecutionResult(cacheItem, siteID, null);
                                    realContext.AddResult(result);
                                    isCached = true;
                                    break;
                                }
                            }
                            if (!isCached)
                            {
                                requestSites.Add(siteID);
                            }
                        }
                        else
                        {
                            requestSites.Add(siteID);
                        }
                    }
                }


                if (requestSites.Count > 0)
                {
                    ExecutionDispatcher<ICameraManager> executionDispatcher = m_MultiSiteManager.CreateExecutionDispatcher<ICameraManager>(requestSites.ToArray(), MultiSiteExecutionMode.MultiThreading);
                    realContext.Dispatcher = executionDispatcher;
                    // The resource-ID handlers are reused because this query also returns at most
                    // one ICamera per site.
                    realContext.Dispatcher.OnResultAvailable += GetCameraByResourceIDResultAvailable;
                    realContext.Dispatcher.OnOperationCompleted += GetCameraByResourceIDOperationCompleted;

                    AddContext(context.Key, context);
                    executionDispatcher.Proxy.GetCameraByIntelliStreamNumber(_cameraIntelliStreamNumber);
                }
                else
                {
                    // Every site was found in the cache, so the operation completes without a
                    // dispatcher.
                    MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(false, realContext);
                    realContext.FireOperationCompleted(realContext, completedArgs);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }
        #endregion GetCameraByIntelliStreamNumber

        #region GetCameraByResourceID

        /// <summary>
        /// Same cache-first flow as the stream-number lookup, but with a direct key lookup in each
        /// site's camera dictionary.
        /// </summary>
        public void GetCameraByResourceID(IMultiSiteOperationContext context, string cameraResourceID)
        {
            try
            {
                MultiSiteOperationContext realContext = context as MultiSiteOperationContext;
                List<string> requestSites = new List<string>();

                foreach (string siteID in realContext.Sites)
                {
                    MultiSiteExecutionResult result = null;
                    lock (m_Lock)
                    {
                        if (m_CamerasCache.ContainsKey(siteID) && m_CamerasCache[siteID].ContainsKey(cameraResourceID))
                        {
                            IReviewCamera cacheCamera = m_CamerasCache[siteID][cameraResourceID];
                            result = new MultiSiteExecutionResult(cacheCamera, siteID, null);
                            realContext.AddResult(result);
                        }
                        else
                        {
                            requestSites.Add(siteID);
                        }
                    }
                }

                if (requestSites.Count == 0)
                {
                    MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(false, realContext);
                    realContext.FireOperationCompleted(realContext, completedArgs);
                }
                else
                {
                    ExecutionDispatcher<ICameraManager> binaryExecutionDispatcher = m_MultiSiteManager.CreateExecutionDispatcher<ICameraManager>(requestSites.ToArray(), MultiSiteExecutionMode.MultiThreading);
                    realContext.Dispatcher = binaryExecutionDispatcher;
                    realContext.Dispatcher.OnResultAvailable += GetCameraByResourceIDResultAvailable;
                    realContext.Dispatcher.OnOperationCompleted += GetCameraByResourceIDOperationCompleted;

                    AddContext(context.Key, context);
                    binaryExecutionDispatcher.Proxy.GetCameraByResourceID(cameraResourceID);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }

        /// <summary>
        /// Shared by the resource-ID and stream-number queries. A failed call, or a result that is
        /// not an ICamera, gives a null camera for the site together with any remote exception.
        /// </summary>
        void GetCameraByResourceIDResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
            ExecutionResult<ICameraManager> result = dispatcher.GetResult(e.ResultIndex);

            IReviewCamera reviewCamera = null;
            if (result.Exception == null && result.Result != null)
            {
                ICamera camera = result.Result as ICamera;
                if (camera != null)
                {
                    reviewCamera = GetReviewCamera(camera);
                }
            }
            string siteId = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
            MultiSiteExecutionResult mresult = new MultiSiteExecutionResult(reviewCamera, siteId, result.Exception);

            context.AddResult(mresult);
        }

        /// <summary>
        /// Same cleanup as the other operations: detach, unregister, then fire completion with the
        /// cancellation flag.
        /// </summary>
        void GetCameraByResourceIDOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

            context.Dispatcher.OnResultAvailable -= GetCameraByResourceIDResultAvailable;
            context.Dispatcher.OnOperationCompleted -= GetCameraByResourceIDOperationCompleted;

            RemoveContext(context.Key);
            MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
            context.FireOperationCompleted(context, completedArgs);
        }
        #endregion GetCameraByResourceID

        #region GetCameraByName
        /// <summary>
        /// No cache check here, because the cameras cache is keyed by resource ID rather than name.
        /// Found cameras are still cached by the result handler.
        /// </summary>
        public void GetCameraByName(IMultiSiteOperationContext context, string cameraName)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetCameraByName");

            MultiSiteOperationContext realContext = context as MultiSiteOperationContext;
            ExecutionDispatcher<ICameraManager> dispatcher = GetExecutionCameraManager(realContext);

            realContext.Dispatcher.OnResultAvailable += GetCameraByNameResultAvailable;
            realContext.Dispatcher.OnOperationCompleted += GetCameraByNameOperationCompleted;

            AddContext(context.Key, context);
            dispatcher.Proxy.GetCameraByName(cameraName);
        }

        void GetCameraByNameResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
            ExecutionResult<ICameraManager> result = dispatcher.GetResult(e.ResultIndex);

            IReviewCamera reviewCamera = null;
            if (result.Exception == null && result.Result != null)
            {
                ICamera camera = result.Result as ICamera;
                // A result that is not an ICamera is reported as a null camera for that site.
                if (camera != null)
                {
                    reviewCamera = GetReviewCamera(camera);
                }
            }
            string siteId = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
            MultiSiteExecutionResult mresult = new MultiSiteExecutionResult(reviewCamera, siteId, result.Exception);

            context.AddResult(mresult);
        }

        /// <summary>
        /// Detaches the name handlers, unregisters the context and fires completion with the
        /// dispatcher's cancellation flag.
        /// </summary>
        void GetCameraByNameOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

            context.Dispatcher.OnResultAvailable -= GetCameraByNameResultAvailable;
            context.Dispatcher.OnOperationCompleted -= GetCameraByNameOperationCompleted;

            RemoveContext(context.Key);
            MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
            context.FireOperationCompleted(context, completedArgs);
        }
        #endregion GetCameraByName

        #region GetCamerasCount

        /// <summary>
        /// Counts cameras by asking for basic camera information and counting entries per site. A
        /// null filter is passed on as null, which this method allows.
        /// </summary>
        public void GetCamerasCount(IMultiSiteOperationContext context, IReviewCameraFilter filter)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetCamerasCount");

            MultiSiteOperationContext realContext = context as MultiSiteOperationContext;
            ExecutionDispatcher<ICameraManager> dispatcher = GetExecutionCameraManager(realContext);

            realContext.Dispatcher.OnResultAvailable += GetCamerasCountResultAvailable;
            realContext.Dispatcher.OnOperationCompleted += GetCamerasCountOperationCompleted;
            realContext.OnWaitCompleted += GetCamerasCountWaitCompleted;

            AddContext(context.Key, context);


            ICameraFilter camFilter = null;
            if (filter != null)
            {
                camFilter = Translator.Translate<ICameraFilter>(filter);
            }

            // Restarting the shared stopwatch here means a call that overlaps an earlier one
            // restarts that call's timing.
            m_GetCamerasCount.Reset();
            m_GetCamerasCount.Start();
            dispatcher.Proxy.GetCamerasBasicInformation(camFilter);
        }

        /// <summary>
        /// A failed call or a result that is not a collection yields a count of 0, but the remote
        /// exception is still attached so callers can tell a failure from an empty site.
        /// </summary>
        void GetCamerasCountResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

            if (context.Synchronous == false)
            {
                ExecutionResult<ICameraManager> result = dispatcher.GetResult(e.ResultIndex);

                int count = 0;
                if (result.Exception == null && result.Result != null)
                {
                    DataObjectCollection collection = result.Result as DataObjectCollection;
                    if (collection != null)
                    {
                        count = collection.Count;
                    }
                }
                string siteId = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
                MultiSiteExecutionResult resultCamera = new MultiSiteExecutionResult(count, siteId, result.Exception);

                context.AddResult(resultCamera);
            }
        }

        /// <summary>
        /// Stops the shared stopwatch and logs the time, then does the usual detach and unregister.
        /// Completion fires only for asynchronous contexts.
        /// </summary>
        void GetCamerasCountOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<ICameraManager> dispatcher = sender as ExecutionDispatcher<ICameraManager>;
            MultiSiteOperationContext context = this.GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
            m_GetCamerasCount.Stop();
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "GetCamerasCount took: " + m_GetCamerasCount.ElapsedMilliseconds.ToString());

            context.Dispatcher.OnResultAvailable -= GetCamerasCountResultAvailable;
            context.Dispatcher.OnOperationCompleted -= GetCamerasCountOperationCompleted;
            RemoveContext(context.Key);
            if (context.Synchronous == false)
            {
                context.OnWaitCompleted -= GetCamerasCountWaitCompleted;

                MultiSiteOperationCompletedEventArgs completedArgs = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
                context.FireOperationCompleted(context, completedArgs);
            }
        }

        /// <summary>
        /// Synchronous counterpart of GetCamerasCountResultAvailable: builds one count result per
        /// site from all dispatcher results at once, then detaches itself in finally.
        /// </summary>
        void GetCamerasCountWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;
            try
            {
                ExecutionDispatcher<ICameraManager> dispatcher = context.Dispatcher as ExecutionDispatcher<ICameraManager>;
                ExecutionResult<ICameraManager>[] results = dispatcher.GetResults();

                foreach (ExecutionResult<ICameraManager> result in results)
                {
                    int count = 0;

                    if (result.Exception == null && result.Result != null)
                    {
                        DataObjectCollection collection = result.Result as DataObjectCollection;
                        if (collection != null)
                        {
                            count = collection.Count;
                        }
                    }
                    string siteId = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);

                    MultiSiteExecutionResult resultCamera = new MultiSiteExecutionResult(count, siteId, result.Exception);
                    context.AddResult(resultCamera);
                }
            }
            finally
            {
                context.OnWaitCompleted -= GetCamerasCountWaitCompleted;
            }
        }
        #endregion

        /// <summary>
        /// Saves through the camera's own site, fetched directly rather than through
        /// GetCameraManager and so without its Ready check. CameraChanged fires only after Save
        /// returns; any failure is logged and rethrown.
        /// </summary>
        public void SaveCamera(IReviewCamera camera)
        {
            try
            {
                ICamera savedCamera = Translator.Translate<ICamera>(camera);
                // The name is copied explicitly after translation, so the saved object carries the
                // review camera's current name whatever the translator set.
                savedCamera.Name = camera.Name;
                ICameraManager manager = m_MultiSiteManager.GetNextivaSite(savedCamera.Identifier.SiteID).GetObject(CAMERA_MANAGER_ID) as ICameraManager;
                manager.Save(savedCamera);

                FireCameraChanged(camera);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }

        /// <summary>
        /// Applies the camera list's tracked additions and removals to the translated service
        /// group, using the service camera held in each review camera's extension data, then saves.
        /// If Cameras is not a TrackableChangesList, nothing is saved and no event fires.
        /// </summary>
        public void SaveCameraGroup(IReviewCameraGroup group)
        {
            try
            {
                ICameraGroup sgroup = Translator.Translate<ICameraGroup>(group);

                TrackableChangesList<IReviewCamera> cameraCollection = group.Cameras as TrackableChangesList<IReviewCamera>;

                if (cameraCollection != null)
                {
                    if (cameraCollection.AddedItems != null)
                    {
                        foreach (IReviewCamera camera in cameraCollection.AddedItems)
                        {
                            ICamera s = camera.ExtensionData["NextivaCameraExtenstion"] as ICamera;
                            sgroup.Cameras.Add(s);
                        }
                    }

                    if (cameraCollection.DeletedItems != null)
                    {
                        foreach (IReviewCamera camera in cameraCollection.DeletedItems)
                        {
                            ICamera s = camera.ExtensionData["NextivaCameraExtenstion"] as ICamera;
                            sgroup.Cameras.Remove(s);
                        }
                    }

                    ICameraGroupManager manager = m_MultiSiteManager.GetNextivaSite(sgroup.Identifier.SiteID).GetObject(CAMERA_GROUP_MANAGER_ID) as ICameraGroupManager;

                    manager.Save(sgroup);
                    // Changes are accepted only after Save succeeds, so a failed save leaves them
                    // pending for another attempt.
                    cameraCollection.AcceptChanges();

                    FireCameraGroupChanged(group);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }

        /// <summary>
        /// Maps the review format to the service format by member name, so each ReviewImageFormat
        /// name must exist in ImageFormat or Enum.Parse throws ArgumentException, which is logged
        /// and rethrown.
        /// </summary>
        public IReviewImage GetLatestStillImage(IReviewCamera camera, ReviewImageFormat format)
        {
            try
            {
                ICamera svCamera = Translator.Translate<ICamera>(camera);
                ImageFormat imageFormat = (ImageFormat)Enum.Parse(typeof(ImageFormat), format.ToString());

                ICameraManager manager = m_MultiSiteManager.GetNextivaSite(camera.SiteID).GetObject(CAMERA_MANAGER_ID) as ICameraManager;
                IImage reviewImage = manager.GetLatestStillImage(svCamera, imageFormat);
                IReviewImage image = Translator.Translate<IReviewImage>(reviewImage);

                return image;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }

        /// <summary>
        /// Same as GetLatestStillImage, but asks for the image at the given date; the date is
        /// passed on unchanged.
        /// </summary>
        public IReviewImage GetStillImage(IReviewCamera camera, DateTime date, ReviewImageFormat format)
        {
            try
            {
                ICamera svCamera = Translator.Translate<ICamera>(camera);
                ImageFormat imageFormat = (ImageFormat)Enum.Parse(typeof(ImageFormat), format.ToString());

                ICameraManager manager = m_MultiSiteManager.GetNextivaSite(camera.SiteID).GetObject(CAMERA_MANAGER_ID) as ICameraManager;
                IImage reviewImage = manager.GetStillImage(svCamera, date, imageFormat);
                IReviewImage image = Translator.Translate<IReviewImage>(reviewImage);

                return image;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }

        /// <summary>
        /// Returns the cached group when present. Otherwise it fetches the group synchronously
        /// while holding m_Lock and returns the translation without adding it to the cache here. A
        /// site that is not Ready makes GetCameraGroupManager return null, and the resulting
        /// exception is logged and rethrown.
        /// </summary>
        public IReviewCameraGroup GetCameraGroupByResourceID(string siteID, string groupID)
        {
            lock (m_Lock)
            {
                try
                {
                    if (m_GroupsCache.ContainsKey(siteID) && m_GroupsCache[siteID].ContainsKey(groupID))
                    {
                        return m_GroupsCache[siteID][groupID];
                    }

                    ICameraGroup serviceGroup = GetCameraGroupManager(siteID).GetCameraGroupByResourceID(groupID);
                    IReviewCameraGroup group = Translator.Translate<IReviewCameraGroup>(serviceGroup);

                    return group;
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                    throw;
                }
            }
        }

        /// <summary>
        /// Always queries the site's group manager; the cache is neither read nor written here. The
        /// returned list is a read-only wrapper.
        /// </summary>
        public IList<IReviewCameraGroup> GetCameraGroupsByName(string siteID, string groupName)
        {
            try
            {
                List<IReviewCameraGroup> groupsList = new List<IReviewCameraGroup>();
                ICameraGroupManager manager = GetCameraGroupManager(siteID);

                DataObjectCollection collection = manager.GetCameraGroupsByName(groupName);
                foreach (ICameraGroup group in collection)
                {
                    IReviewCameraGroup reviewGroup = Translator.Translate<IReviewCameraGroup>(group);
                    groupsList.Add(reviewGroup);
                }

                IList<IReviewCameraGroup> returnGroupsList = groupsList.AsReadOnly();

                return returnGroupsList;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }

        #region GetCameraByResourceID
        /// <summary>
        /// The first cache check skips the lock on a hit. The second check under the lock stops two
        /// callers that miss together from both fetching. The fetch blocks while m_Lock is held,
        /// and a remote exception is rethrown. The result is null when there is no result or it is
        /// not an ICamera.
        /// </summary>
        public IReviewCamera GetCameraByResourceID(string siteID, string cameraResourceID)
        {
            try
            {
                IReviewCamera camera = null;
                if (m_CamerasCache.ContainsKey(siteID) && m_CamerasCache[siteID].ContainsKey(cameraResourceID))
                {
                    return m_CamerasCache[siteID][cameraResourceID];
                }
                lock (m_Lock)
                {
                    if (m_CamerasCache.ContainsKey(siteID) && m_CamerasCache[siteID].ContainsKey(cameraResourceID))
                    {
                        return m_CamerasCache[siteID][cameraResourceID];
                    }

                    ExecutionDispatcher<ICameraManager> binaryExecutionDispatcher = m_MultiSiteManager.CreateExecutionDispatcher<ICameraManager>(new string[] { siteID }, MultiSiteExecutionMode.MultiThreading);
                    binaryExecutionDispatcher.Proxy.GetCameraByResourceID(cameraResourceID);

                    binaryExecutionDispatcher.WaitForCompletion(Timeout.Infinite);
                    if (binaryExecutionDispatcher.ResultsCount > 0)
                    {
                        ExecutionResult<ICameraManager> result = binaryExecutionDispatcher.GetResult(0);

                        if (result.Exception != null)
                        {
                            throw result.Exception;
                        }

                        ICamera serviceCamera = result.Result as ICamera;
                        if (serviceCamera != null)
                        {
                            camera = GetReviewCamera(serviceCamera);
                        }
                    }

                    return camera;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }
        #endregion GetCameraByResourceID

        #region GetCameraByName
        /// <summary>
        /// Blocking lookup with no cache check and no lock. A camera that is found still enters the
        /// cameras cache through GetReviewCamera.
        /// </summary>
        public IReviewCamera GetCameraByName(string siteID, string cameraName)
        {
            try
            {
                IReviewCamera camera = null;
                ExecutionDispatcher<ICameraManager> binaryExecutionDispatcher = m_MultiSiteManager.CreateExecutionDispatcher<ICameraManager>(new string[] { siteID }, MultiSiteExecutionMode.MultiThreading);

                binaryExecutionDispatcher.Proxy.GetCameraByName(cameraName);

                binaryExecutionDispatcher.WaitForCompletion(Timeout.Infinite);
                if (binaryExecutionDispatcher.ResultsCount > 0)
                {
                    ExecutionResult<ICameraManager> result = binaryExecutionDispatcher.GetResult(0);

                    if (result.Exception != null)
                    {
                        throw result.Exception;
                    }

                    ICamera serviceCamera = result.Result as ICamera;
                    if (serviceCamera != null)
                    {
                        camera = GetReviewCamera(serviceCamera);
                    }
                }

                return camera;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                throw;
            }
        }
        #endregion GetCameraByName

        /// <summary>
        /// Creates a new events manager on every call. The manager comes from GetCameraManager, so
        /// it is null when the camera's site is not Ready.
        /// </summary>
        public IReviewEventsManager GetEventsManager(IReviewCamera camera)
        {
            ICameraManager manager = GetCameraManager(camera.SiteID);

            CameraEventsManager cameraEventsManager = new CameraEventsManager(m_WorkItem, manager, camera);

            return cameraEventsManager;
        }

        /// <summary>
        /// Monitor.Enter with the ref flag lets finally release the lock only if it was actually
        /// taken. Both caches lose the site, so the next root-group, lookup or cache-only call for
        /// that site fetches again or returns null.
        /// </summary>
        public void ClearCache(string siteID)
        {
            bool lockAcquired = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockAcquired);

                if (m_GroupsCache.ContainsKey(siteID)) { m_GroupsCache.Remove(siteID); }
                if (m_CamerasCache.ContainsKey(siteID)) { m_CamerasCache.Remove(siteID); }
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(m_Lock);
                }
            }
        }

        #region ICameraServicecContaract
        /// <summary>
        /// Validates the input, creates a task with a new GUID in Working state, builds a context
        /// from the sites' resource IDs and starts an asynchronous GetCameras. The task returns at
        /// once; results follow through RaiseTaskChanged.
        /// </summary>
        Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo Syravex.Video.Modules.Services.Interface.ICameraServiceContract.GetCameras(NextivaWS.SiteID[] sites, Syravex.Video.Modules.Services.Interface.Data.CameraFilterInfo filter)
        {
            if (filter == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "CameraFilterInfo cannot be null");
                throw new Exception("CameraFilterInfo cannot be null");
            }

            if (sites == null || sites.Length == 0)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Sites cannot be null or empty");
                throw new Exception("Sites cannot be null or empty");
            }

            IReviewCameraFilter serverFilter1 = Translator.Translate<IReviewCameraFilter>(filter);

            string taskGuid = Guid.NewGuid().ToString();
            var task = new Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo(taskGuid, Syravex.Video.Modules.Services.Interface.Data.TaskStatus.Working, new List<NextivaWS.SiteID>(sites));

            // The context is keyed by the plain resource IDs taken from the contract site objects,
            // in the same order.
            string[] id = new string[sites.Length];
            for (int i = 0; i < sites.Length; i++)
            {
                id[i] = sites[i].ResourceID;
            }

            MultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(id) as MultiSiteOperationContext;

            context.OnResultAvailable += context_OnResultAvailable;
            context.OnOperationCompleted += context_OnOperationCompleted;

            // The task must be registered before GetCameras starts, because the result handler
            // looks it up by context.
            m_Tasks.Add(context, task);


            GetCameras(context, serverFilter1);
            return task;
        }

        /// <summary>
        /// Each site result becomes a Working task event carrying only that site's translated
        /// cameras.
        /// </summary>
        private void context_OnResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            var ev = new Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskChangedEventInfo();
            var task = m_Tasks[e.Context];
            ev.ResourceID = task.ResourceID;
            ev.TaskStatus = Syravex.Video.Modules.Services.Interface.Data.TaskStatus.Working;
            ev.TaskResult = TranslateResult(e.Result);
            ev.Task = task;
            RaiseTaskChanged(ev);
        }

        /// <summary>
        /// Detaches first so no further results arrive, then sends every site's result in one
        /// Completed event. The task is removed before the event is raised, so handlers can no
        /// longer find it afterwards.
        /// </summary>
        private void context_OnOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            e.Context.OnResultAvailable -= context_OnResultAvailable;
            e.Context.OnOperationCompleted -= context_OnOperationCompleted;

            var ev = new Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskCompletedEventInfo();
            var task = m_Tasks[e.Context];
            ev.ResourceID = task.ResourceID;
            ev.TaskStatus = Syravex.Video.Modules.Services.Interface.Data.TaskStatus.Completed;
            ev.TaskResults = new List<Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskResultInfo>();
            ev.Task = task;
            foreach (var item in e.Context.GetResults())
            {
                var r = TranslateResult(item);
                ev.TaskResults.Add(r);
            }

            m_Tasks.Remove(e.Context);

            RaiseTaskChanged(ev);
        }

        /// <summary>
        /// A failed site reports its ID and a generic FaultException with the message "Error",
        /// without the original details. A result that is not a camera list gives an info with no
        /// site and no results.
        /// </summary>
        Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskResultInfo TranslateResult(IMultiSiteExecutionResult res)
        {
            var ev = new Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskResultInfo();

            if (res.Exception != null)
            {
                ev.Site = new NextivaWS.SiteID();
                ev.Site.ResourceID = res.SiteID;
                ev.Error = new FaultException("Error");
            }
            else                
            {
                IList<IReviewCamera> resList = res.Result as IList<IReviewCamera>;
                if (resList != null)
                {
                    ev.Site = new NextivaWS.SiteID();
                    ev.Site.ResourceID = res.SiteID;
                    ev.Results = new List<NextivaWS.ObjectID>();
                    foreach (IReviewCamera item in resList)
                    {
                        // Each camera is reduced to its basic information for the contract caller.
                        var rr = Translator.Translate<NextivaWS.CameraBasicInfo>(item);
                        ev.Results.Add(rr);
                    }
                }
            }
            return ev;
        }

        /// <summary>
        /// The callback service is looked up on every call, so the current subscriber receives each
        /// task event.
        /// </summary>
        void RaiseTaskChanged(Syravex.Video.Modules.Services.Interface.Data.TaskChangedEventInfo info)
        {
            Syravex.Video.Modules.Services.Interface.IReviewSubscriptionServiceCallback client = WorkItem.Services.Get<Syravex.Video.Modules.Services.Interface.IReviewSubscriptionServiceCallback>();
            client.OnCamerasTaskChanged(info);
        }

        /// <summary>
        /// Any failure in the lookup or the translation is logged and turned into a null return, so
        /// callers cannot tell a missing camera from an error.
        /// </summary>
        NextivaWS.CameraBasicInfo Syravex.Video.Modules.Services.Interface.ICameraServiceContract.GetCameraByResourceID(NextivaWS.CameraID cameraId)
        {
            NextivaWS.CameraBasicInfo ret = null;

            try
            {
                IReviewCamera x = GetCameraByResourceID(cameraId.SiteResourceID, cameraId.ResourceID);
                if (x != null)
                {
                    ret = Translator.Translate<NextivaWS.CameraBasicInfo>(x);
                }
            }
            catch (Exception x)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, x.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Unlike the resource-ID variant, the lookup runs outside the try, so its exceptions reach
        /// the caller; only translation failures are logged and swallowed.
        /// </summary>
        NextivaWS.CameraBasicInfo Syravex.Video.Modules.Services.Interface.ICameraServiceContract.GetCameraByName(NextivaWS.SiteID site, string cameraName)
        {
            NextivaWS.CameraBasicInfo ret = null;
            IReviewCamera x = GetCameraByName(site.ResourceID, cameraName);
            try
            {
                if (x != null)
                {
                    ret = Translator.Translate<NextivaWS.CameraBasicInfo>(x);
                }
            }
            catch (Exception xx)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, xx.ToString());
            }
            return ret;
        }


        #endregion

        #region Camera and CameraGroups Change Firings

        /// <summary>
        /// Every change refreshes the cached camera through GetReviewCamera, even when no topic
        /// fires. One change may fire several topics; "Name" and "CameraGroups" together still fire
        /// CameraChanged once.
        /// </summary>
        void OnCameraChanged(object sender, CameraChangedEventArgs e)
        {
            IReviewCamera camera = GetReviewCamera(e.Camera);
            if (e.ChangedProperties.Contains("Name") || e.ChangedProperties.Contains("CameraGroups"))
            {
                FireCameraChanged(camera);
            }
            if (e.ChangedProperties.Contains("ConnectionState"))
            {
                FireCameraConnectionStateChanged(camera);
            }
            if (e.ChangedProperties.Contains("HasAudioAssociated"))
            {
                FireCameraAudioAssociationChanged(camera);
            }
            if (e.ChangedProperties.Contains("IsPtz"))
            {
                FireCameraPtzStateChanged(camera);
            }
        }

        /// <summary>
        /// Each Fire method looks up its named topic on the work item and publishes globally with
        /// this service as the sender and the refreshed camera as data.
        /// </summary>
        void FireCameraPtzStateChanged(IReviewCamera camera)
        {
            EventTopic topic = WorkItem.EventTopics["CameraPtzStateChanged"];
            topic.Fire(this, new EventArgs<IReviewCamera>(camera), null, PublicationScope.Global);
        }

        void FireCameraAudioAssociationChanged(IReviewCamera camera)
        {
            EventTopic topic = WorkItem.EventTopics["CameraAudioAssociationChanged"];
            topic.Fire(this, new EventArgs<IReviewCamera>(camera), null, PublicationScope.Global);
        }

        void FireCameraConnectionStateChanged(IReviewCamera camera)
        {
            EventTopic topic = WorkItem.EventTopics["CameraConnectionStateChanged"];
            topic.Fire(this, new EventArgs<IReviewCamera>(camera), null, PublicationScope.Global);
        }

        /// <summary>
        /// Public so callers outside this class can announce group edits. It always reports
        /// "Cameras" as the only changed property, whatever actually changed.
        /// </summary>
        public void FireCameraGroupChanged(IReviewCameraGroup group)
        {
            EventTopic topic = WorkItem.EventTopics["CameraGroupChanged"];
            IList<string> changedProperties = new List<string>();
            changedProperties.Add("Cameras");
            topic.Fire(this, new PropertiesChangedEventArgs<IReviewCameraGroup>(group, changedProperties), null, PublicationScope.Global);
        }

        void FireCameraChanged(IReviewCamera camera)
        {
            EventTopic topic = WorkItem.EventTopics["CameraChanged"];
            topic.Fire(this, new EventArgs<IReviewCamera>(camera), null, PublicationScope.Global);
        }
        #endregion
    }

    #endregion
}
