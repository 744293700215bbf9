/*
 * Fetches monitor records from one or many video sites, translates the site-side monitor objects
 * into review-side ones, and reports them per site through a multi-site operation context. Each
 * public multi-site call follows the same steps: it builds a parallel dispatcher over the
 * context's sites, attaches a result handler, a completion handler and a wait handler, registers
 * the context, and then makes the remote call. Per-site replies reach the result handler for
 * asynchronous contexts, or are collected in one pass by the wait handler. The completion handler
 * detaches everything and fires the context's own completion event. A per-site cache of full
 * monitor lists lets GetAllMonitors answer some sites without a remote call, and the
 * service-contract section wraps GetMonitors as a task whose progress goes to a subscription
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Monitors.BusinessEntities;
using Syravex.Video.Modules.Monitors.Translators;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Services.Interface.Data;


namespace Syravex.Video.Modules.Monitors.Services
{
    using Syravex.Video.Modules.Services.Interface.Services;

    /// <summary>
    /// Per-call state lives in the context registered through the inherited AddContext, not in
    /// fields. Each handler recovers that context from the dispatcher that raised the event.
    /// </summary>
    public class MonitorManagerService : BaseManagerService, IMonitorManagerService, IMonitorServiceContract
    {
        /// <summary>
        /// Source of the shared state entries and of the services (translator, subscription
        /// callback, workspace) that this class resolves on demand.
        /// </summary>
        private WorkItem m_WorkItem;
        /// <summary>
        /// Taken from the work item's state in the constructor. It is null if that entry is missing
        /// or of another type. Every site lookup, dispatcher creation and site ID resolution goes
        /// through it.
        /// </summary>
        private MultiSiteHelper m_MultiSiteManager;

        /// <summary>
        /// Full monitor lists keyed by site ID. Only GetAllMonitorsResultAvailable fills it, after
        /// a successful reply, and ClearCache empties it one site at a time. An existing entry is
        /// never replaced.
        /// </summary>
        SynchronizedDictionary<string, IList<IReviewMonitor>> m_MonitorsCache = null;

        /// <summary>
        /// Links each context created by the service-contract GetMonitors to the task returned to
        /// its caller. An entry lives from that call until context_OnOperationCompleted removes it.
        /// </summary>
        private SynchronizedDictionary<IMultiSiteOperationContext, MultiSiteTaskInfo> m_Tasks = new SynchronizedDictionary<IMultiSiteOperationContext, MultiSiteTaskInfo>();

        [InjectionConstructor]
        public MonitorManagerService([ServiceDependency] WorkItem workItem)
        {
            m_WorkItem = workItem;
            // The `as` cast means a state entry of the wrong type leaves the field null instead of
            // throwing here.
            m_MultiSiteManager = this.WorkItem.State["MultiSiteManager"] as MultiSiteHelper;
            // Translators are registered before any operation can run, so every Translate call in
            // this class finds its mapping.
            RegisterTranslator();

            m_MonitorsCache = new SynchronizedDictionary<string, IList<IReviewMonitor>>();
            
        }

        /// <summary>
        /// Registers the five entity translators that this class's Translate calls rely on:
        /// monitors, playback controllers, monitor filters, monitor filter info and monitor info.
        /// </summary>
        private void RegisterTranslator()
        {
            Translator.RegisterEntityTranslator(new MonitorEntityTranslator(m_WorkItem));
            Translator.RegisterEntityTranslator(new PlaybackControllerEntityTranslator(m_WorkItem));
            Translator.RegisterEntityTranslator(new MonitorFilterEntityTranslator());
            Translator.RegisterEntityTranslator(new MonitorFilterInfoEntityTranslator(m_WorkItem));
            Translator.RegisterEntityTranslator(new MonitorInfoEntityTranslator());
        }

        /// <summary>
        /// Resolves the remote monitor manager for one site. It returns null when the site is
        /// unknown or its status is anything other than Connected. Exceptions from the lookup are
        /// logged at Error level and rethrown unchanged.
        /// </summary>
        private IMonitorManager GetMonitorManager(string siteID)
        {
            try
            {
                IMonitorManager monitorManager = null;
                INextivaSite nextivaSite = m_MultiSiteManager.GetNextivaSite(siteID);
                if (nextivaSite != null && nextivaSite.NextivaSiteStatus == NextivaStatus.Connected)
                {

                    // The manager is fetched from the site by a fixed identifier string. The `as`
                    // cast yields null if the returned object is not an IMonitorManager.
                    monitorManager = nextivaSite.GetObject("C4752D2F-BCE9-4994-963F-4ECDD3C5B809") as IMonitorManager;
                }
                return monitorManager;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// Builds a dispatcher that runs the call on every site in context.Sites in parallel. It
        /// stores the dispatcher on the context so later handlers that receive only the context can
        /// reach it. Callers attach their handlers to context.Dispatcher, so this must run before
        /// they subscribe.
        /// </summary>
        private ExecutionDispatcher<IMonitorManager> GetExecutionMonitorManager(MultiSiteOperationContext context)
        {
            ExecutionDispatcher<IMonitorManager> dispatcher = m_MultiSiteManager.CreateExecutionDispatcher<IMonitorManager>(context.Sites, MultiSiteExecutionMode.Parallel);
            context.Dispatcher = dispatcher;
            return dispatcher;
        }

        /// <summary>
        /// Creates an empty filter from the login site's manager and wraps it for the review side.
        /// The login site must be connected, because GetMonitorManager returns null otherwise.
        /// </summary>
        public IReviewMonitorFilter NewMonitorFilter()
        {
            IMonitorManager monitorManager = GetMonitorManager(this.LoginSite.SiteID);

            IMonitorFilter filter = monitorManager.NewMonitorFilter();
            return new ReviewMonitorFilter(filter);
        }

        /// <summary>
        /// Starts a filtered monitor query on all sites of the context and returns at once. Results
        /// are reported through the context by the three handlers attached here.
        /// </summary>
        public void GetMonitors(IMultiSiteOperationContext context, IReviewMonitorFilter filter)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetMonitors");

            MultiSiteOperationContext safeContext = context as MultiSiteOperationContext;
            ExecutionDispatcher<IMonitorManager> dispatcher = GetExecutionMonitorManager(safeContext);
            if (safeContext != null)
            {
                // The handlers are attached before the remote call so that no per-site result is
                // raised before a listener exists.
                safeContext.Dispatcher.OnResultAvailable += GetMonitorsResultAvailable;
                safeContext.Dispatcher.OnOperationCompleted += GetMonitorsOperationCompleted;
                safeContext.OnWaitCompleted += GetMonitorsWaitCompleted;
            }

            // The context must be registered before the proxy call. The handlers look it up by the
            // dispatcher's hash code string and do nothing when that lookup yields no context.
            AddContext(context.Key, context);

            // The review-side filter is translated into the site-side filter type, and that one
            // filter is sent to every site.
            IMonitorFilter machineFilter = Translator.Translate<IMonitorFilter>(filter);
            dispatcher.Proxy.GetMonitors(machineFilter);
        }

        /// <summary>
        /// Handles one site's reply for an asynchronous context, and every reply yields exactly one
        /// result. A failed site gets an empty list plus its exception, so the caller sees one
        /// entry per site. For example, a reply of three monitors from site A adds a result with
        /// three translated monitors and a null exception.
        /// </summary>
        private void GetMonitorsResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;

            if (dispatcher != null)
            {
                // The context is found through the dispatcher's hash code rendered as a string.
                // That string must equal the key the context was registered under, or the reply is
                // dropped.
                MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
                
                // Synchronous contexts are skipped here; GetMonitorsWaitCompleted gathers their
                // results in one pass.
                if (context != null && !context.Synchronous)
                {
                    ExecutionResult<IMonitorManager> executionResult = dispatcher.GetResult(e.ResultIndex);
                    List<IReviewMonitor> machines = new List<IReviewMonitor>();
                    if (executionResult.Exception == null && executionResult.Result != null)
                    {
                        // A result that is not a DataObjectCollection is treated as an empty
                        // reply, not as an error.
                        DataObjectCollection obs = executionResult.Result as DataObjectCollection;
                        if (obs != null)
                        {
                            foreach (IMonitor m in obs)
                            {
                                IReviewMonitor mon = Translator.Translate<IReviewMonitor>(m);
                                machines.Add(mon);
                            }
                        }
                    }
                    // The site ID comes from the instance that produced the result, so it is
                    // filled in for failed sites too.
                    string siteID = m_MultiSiteManager.GetSiteID(executionResult.Instance.NextivaSite);
                    MultiSiteExecutionResult res = new MultiSiteExecutionResult(machines, siteID, executionResult.Exception);

                    context.AddResult(res);
                }
            }
        }

        /// <summary>
        /// Runs once the dispatcher has finished all sites. For an asynchronous context it detaches
        /// all three handlers, unregisters the context and forwards the cancelled flag through the
        /// context's own completion event.
        /// </summary>
        private void GetMonitorsOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;
            if (dispatcher != null)
            {
                MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                if (context != null && !context.Synchronous)
                {
                    // Detaching ends the references the dispatcher and context hold to this
                    // service's handlers once the operation is over.
                    context.Dispatcher.OnResultAvailable -= GetMonitorsResultAvailable;
                    context.Dispatcher.OnOperationCompleted -= GetMonitorsOperationCompleted;
                    context.OnWaitCompleted -= GetMonitorsWaitCompleted;
                    RemoveContext(context.Key);

                    MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
                    context.FireOperationCompleted(context, args);
                }
            }
        }

        /// <summary>
        /// Runs when a wait on the context ends. It reads every result from the dispatcher at once
        /// and adds one converted entry per site, in the order GetResults returns them. The finally
        /// block detaches this handler even if a translation throws.
        /// </summary>
        private void GetMonitorsWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;
            try
            {
                
                ExecutionDispatcher<IMonitorManager> dispatcher = context.Dispatcher as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    ExecutionResult<IMonitorManager>[] results = dispatcher.GetResults();
                    foreach (ExecutionResult<IMonitorManager> result in results)
                    {
                        List<IReviewMonitor> machines = new List<IReviewMonitor>();
                        
                        if (result.Exception == null && result.Result != null)
                        {
                            DataObjectCollection obs = result.Result as DataObjectCollection;
                            if (obs != null)
                            {
                                foreach (IMonitor m in obs)
                                {
                                    IReviewMonitor mon = Translator.Translate<IReviewMonitor>(m);
                                    machines.Add(mon);
                                }
                            }
                        }

                        string siteID = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(machines, siteID, result.Exception);

                        context.AddResult(res);
                    }
                }
            }
            finally
            {
                context.OnWaitCompleted -= GetMonitorsWaitCompleted;
            }
        }

        /// <summary>
        /// Same flow as GetMonitors, but the handlers below reduce each site's reply to the number
        /// of monitors it returned. Each site still sends its full monitor list.
        /// </summary>
        public void GetMonitorsCount(IMultiSiteOperationContext context, IReviewMonitorFilter filter)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetMonitorsCount");

            MultiSiteOperationContext safeContext = context as MultiSiteOperationContext;
            ExecutionDispatcher<IMonitorManager> dispatcher = GetExecutionMonitorManager(safeContext);
            if (safeContext != null)
            {
                safeContext.Dispatcher.OnResultAvailable += GetMonitorsCountResultAvailable;
                safeContext.Dispatcher.OnOperationCompleted += GetMonitorsCountOperationCompleted;
                safeContext.OnWaitCompleted += GetMonitorsCountWaitCompleted;
            }

            AddContext(context.Key, context);

            IMonitorFilter machineFilter = Translator.Translate<IMonitorFilter>(filter);
            dispatcher.Proxy.GetMonitors(machineFilter);
        }

        /// <summary>
        /// Adds one count per site. On success the count is the collection's Count; a failed site,
        /// or one that replied with something other than a DataObjectCollection, gets 0. For
        /// example, sites A and B replying with 4 and 0 monitors give results of 4 and 0, and a
        /// failed site also shows 0 but carries its exception.
        /// </summary>
        private void GetMonitorsCountResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;

            if (dispatcher != null)
            {
                MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                if (context != null && !context.Synchronous)
                {
                    ExecutionResult<IMonitorManager> executionResult = dispatcher.GetResult(e.ResultIndex);
                    int count = 0;
                    if (executionResult.Exception == null && executionResult.Result != null)
                    {
                        DataObjectCollection obs = executionResult.Result as DataObjectCollection;
                        if (obs != null)
                        {
                            count = obs.Count;
                        }
                    }
                    string siteID = m_MultiSiteManager.GetSiteID(executionResult.Instance.NextivaSite);
                    MultiSiteExecutionResult res = new MultiSiteExecutionResult(count, siteID, executionResult.Exception);

                    context.AddResult(res);
                }
            }
        }

        /// <summary>
        /// Mirrors GetMonitorsOperationCompleted for the count operation. The handlers removed here
        /// are the same three that GetMonitorsCount attached.
        /// </summary>
        private void GetMonitorsCountOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;
            if (dispatcher != null)
            {
                MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                if (context != null && !context.Synchronous)
                {
                    context.Dispatcher.OnResultAvailable -= GetMonitorsCountResultAvailable;
                    context.Dispatcher.OnOperationCompleted -= GetMonitorsCountOperationCompleted;
                    context.OnWaitCompleted -= GetMonitorsCountWaitCompleted;

                    RemoveContext(context.Key);

                    MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
                    context.FireOperationCompleted(context, args);
                }
            }
        }

        /// <summary>
        /// Batch counterpart of GetMonitorsCountResultAvailable: it converts all dispatcher results
        /// to counts in one pass and then detaches itself.
        /// </summary>
        private void GetMonitorsCountWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;
            try
            {
                
                ExecutionDispatcher<IMonitorManager> dispatcher = context.Dispatcher as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    ExecutionResult<IMonitorManager>[] results = dispatcher.GetResults();
                    foreach (ExecutionResult<IMonitorManager> result in results)
                    {
                        int count = 0;
                        if (result.Exception == null && result.Result != null)
                        {
                            DataObjectCollection obs = result.Result as DataObjectCollection;
                            if (obs != null)
                            {
                                count = obs.Count;
                            }
                        }
                        string siteID = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(count, siteID, result.Exception);

                        context.AddResult(res);
                    }
                }
            }
            finally
            {
                context.OnWaitCompleted -= GetMonitorsCountWaitCompleted;
            }
        }

        /// <summary>
        /// Returns every monitor of each requested site, serving cached sites at once and querying
        /// only the rest. With sites A, B and C where only A is cached, A's list is added as a
        /// result immediately, Sites is cut down to B and C, and the remote call goes to those two.
        /// Nothing happens when the context is not a MultiSiteOperationContext.
        /// </summary>
        public void GetAllMonitors(IMultiSiteOperationContext context)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetAllMonitors");

                MultiSiteOperationContext safeContext = context as MultiSiteOperationContext;

                List<string> toSearch = new List<string>();

                if (safeContext != null)
                {
                    foreach (string site in safeContext.Sites)
                    {
                        if (m_MonitorsCache.ContainsKey(site))
                        {
                            // Cached lists are handed out through a read-only wrapper so callers
                            // cannot alter the shared cache entry.
                            var cachedResponse = CollectionExtensions.AsReadOnly(m_MonitorsCache[site]);
                            MultiSiteExecutionResult obResult = new MultiSiteExecutionResult(cachedResponse, site, null);
                            safeContext.AddResult(obResult);
                        }
                        else
                        {
                            toSearch.Add(site);
                        }
                    }

                    if (toSearch.Count > 0)
                    {
                        // Sites is overwritten before the dispatcher is built, because
                        // GetExecutionMonitorManager reads context.Sites. After this point the
                        // context lists only the uncached sites.
                        safeContext.Sites = toSearch.ToArray();

                        ExecutionDispatcher<IMonitorManager> dispatcher = GetExecutionMonitorManager(safeContext);

                        safeContext.Dispatcher.OnResultAvailable += GetAllMonitorsResultAvailable;
                        safeContext.Dispatcher.OnOperationCompleted += GetAllMonitorsOperationCompleted;
                        safeContext.OnWaitCompleted += GetAllMonitorsWaitCompleted;

                        AddContext(context.Key, context);

                        // The filter is created through the login site's manager and then sent to
                        // every queried site. It carries no conditions, only an ascending sort on
                        // monitor name.
                        IMonitorManager monitorManager = GetMonitorManager(this.LoginSite.SiteID);


                        IMonitorFilter monitorFilter = monitorManager.NewMonitorFilter();
                        monitorFilter.AddMonitorNameToSorting(Syravex.VideoSolutions.Business.Common.SortingDirections.ASC);

                        dispatcher.Proxy.GetMonitors(monitorFilter);
                    }
                    else
                    {
                        // With nothing to fetch, the context completes inside this call with
                        // cancelled set to false. Only completion handlers attached to the context
                        // before the call receive it.
                        MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(false, safeContext);
                        safeContext.FireOperationCompleted(safeContext, args);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at Error level and rethrown with a bare throw, which keeps the
                // original stack trace; the other catch blocks in this class do the same.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Like GetMonitorsResultAvailable, but it also stores a successful site's list in the
        /// cache. A reply with no exception and a non-null result is cached even when it is not a
        /// DataObjectCollection, and the cached list is then empty. Failed sites are not cached, so
        /// the next GetAllMonitors queries them again.
        /// </summary>
        private void GetAllMonitorsResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            try
            {
                ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;

                if (dispatcher != null)
                {
                    MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                    if (context != null && !context.Synchronous)
                    {
                        ExecutionResult<IMonitorManager> executionResult = dispatcher.GetResult(e.ResultIndex);
                        List<IReviewMonitor> machines = new List<IReviewMonitor>();
                        // The site ID is computed before the success check because it is also the
                        // cache key.
                        string siteID = m_MultiSiteManager.GetSiteID(executionResult.Instance.NextivaSite);

                        if (executionResult.Exception == null && executionResult.Result != null)
                        {
                            DataObjectCollection obs = executionResult.Result as DataObjectCollection;
                            if (obs != null)
                            {
                                foreach (IMonitor m in obs)
                                {
                                    IReviewMonitor mon = Translator.Translate<IReviewMonitor>(m);
                                    machines.Add(mon);
                                }
                            }

                            // The first stored list per site wins. A later reply for the same site
                            // still goes to the caller but leaves the cache entry unchanged.
                            if (!m_MonitorsCache.ContainsKey(siteID))
                                m_MonitorsCache.Add(siteID, machines);
                        }
                        
                        // The list placed in the result is the same instance just cached, so the
                        // caller's result and the cache share one list object.
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(machines, siteID, executionResult.Exception);

                        context.AddResult(res);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Completion for GetAllMonitors. Cached sites served up front are already in the context's
        /// results before this fires.
        /// </summary>
        private void GetAllMonitorsOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            try
            {
                ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                    if (context != null && !context.Synchronous)
                    {
                        context.Dispatcher.OnResultAvailable -= GetAllMonitorsResultAvailable;
                        context.Dispatcher.OnOperationCompleted -= GetAllMonitorsOperationCompleted;
                        context.OnWaitCompleted -= GetAllMonitorsWaitCompleted;
                        RemoveContext(context.Key);

                        MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
                        context.FireOperationCompleted(context, args);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Batch path for GetAllMonitors. It does not fill the cache, so sites fetched this way are
        /// queried again on the next call.
        /// </summary>
        private void GetAllMonitorsWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;
            try
            {                
                ExecutionDispatcher<IMonitorManager> dispatcher = context.Dispatcher as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    ExecutionResult<IMonitorManager>[] results = dispatcher.GetResults();
                    foreach (ExecutionResult<IMonitorManager> result in results)
                    {
                        List<IReviewMonitor> machines = new List<IReviewMonitor>();
                        
                        if (result.Exception == null && result.Result != null)
                        {
                            DataObjectCollection obs = result.Result as DataObjectCollection;
                            if (obs != null)
                            {
                                foreach (IMonitor m in obs)
                                {
                                    IReviewMonitor mon = Translator.Translate<IReviewMonitor>(m);
                                    machines.Add(mon);
                                }
                            }
                        }

                        string siteID = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(machines, siteID, result.Exception);

                        context.AddResult(res);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
            finally
            {
                context.OnWaitCompleted -= GetAllMonitorsWaitCompleted;
            }
        }

        /// <summary>
        /// Looks up one monitor by resource ID on every site of the context. Each site's reply is
        /// treated as a single monitor, not a collection.
        /// </summary>
        public void GetMonitorByResourceID(IMultiSiteOperationContext context, string _monitorResourceID)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetMonitorByResourceID");

                MultiSiteOperationContext safeContext = context as MultiSiteOperationContext;

                ExecutionDispatcher<IMonitorManager> dispatcher = GetExecutionMonitorManager(safeContext);
                if (safeContext != null)
                {
                    safeContext.Dispatcher.OnResultAvailable += GetMonitorByResourceIDResultAvailable;
                    safeContext.Dispatcher.OnOperationCompleted += GetMonitorByResourceIDOperationCompleted;
                    safeContext.OnWaitCompleted += GetMonitorByResourceIDWaitCompleted;
                }

                AddContext(context.Key, context);

                dispatcher.Proxy.GetMonitorByResourceID(_monitorResourceID);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Each site's reply is cast to a single IMonitor. A failed site yields a null monitor
        /// together with its exception.
        /// </summary>
        private void GetMonitorByResourceIDResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            try
            {
                ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;

                if (dispatcher != null)
                {
                    MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                    if (context != null && !context.Synchronous)
                    {
                        ExecutionResult<IMonitorManager> executionResult = dispatcher.GetResult(e.ResultIndex);
                        IReviewMonitor mon = null;
                        if (executionResult.Exception == null && executionResult.Result != null)
                        {
                            // If the reply is not an IMonitor, the cast gives null, and that null
                            // is what gets translated.
                            IMonitor m = executionResult.Result as IMonitor;
                            mon = Translator.Translate<IReviewMonitor>(m);
                        }
                        string siteID = m_MultiSiteManager.GetSiteID(executionResult.Instance.NextivaSite);
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(mon, siteID, executionResult.Exception);

                        context.AddResult(res);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Completion for GetMonitorByResourceID. It runs the same detach, unregister and forward
        /// steps as the other operations.
        /// </summary>
        private void GetMonitorByResourceIDOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            try
            {
                ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                    if (context != null && !context.Synchronous)
                    {
                        context.Dispatcher.OnResultAvailable -= GetMonitorByResourceIDResultAvailable;
                        context.Dispatcher.OnOperationCompleted -= GetMonitorByResourceIDOperationCompleted;
                        context.OnWaitCompleted -= GetMonitorByResourceIDWaitCompleted;
                        RemoveContext(context.Key);

                        MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
                        context.FireOperationCompleted(context, args);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Batch path for GetMonitorByResourceID: one result per site, holding the translated
        /// monitor or null.
        /// </summary>
        private void GetMonitorByResourceIDWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;
            try
            {                
                ExecutionDispatcher<IMonitorManager> dispatcher = context.Dispatcher as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    ExecutionResult<IMonitorManager>[] results = dispatcher.GetResults();
                    foreach (ExecutionResult<IMonitorManager> result in results)
                    {
                        IReviewMonitor mon = null;
                        
                        if (result.Exception == null && result.Result != null)
                        {
                            IMonitor m = result.Result as IMonitor;
                            mon = Translator.Translate<IReviewMonitor>(m);
                        }

                        string siteID = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(mon, siteID, result.Exception);

                        context.AddResult(res);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
            finally
            {
                context.OnWaitCompleted -= GetMonitorByResourceIDWaitCompleted;
            }
        }

        /// <summary>
        /// Name-based variant of GetMonitorByResourceID with the same three-handler flow. The name
        /// is passed to each site unchanged.
        /// </summary>
        public void GetMonitorByName(IMultiSiteOperationContext context, string _monitorName)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Calling: GetMonitorByName");
                MultiSiteOperationContext safeContext = context as MultiSiteOperationContext;

                ExecutionDispatcher<IMonitorManager> dispatcher = GetExecutionMonitorManager(safeContext);
                if (safeContext != null)
                {
                    safeContext.Dispatcher.OnResultAvailable += GetMonitorByNameResultAvailable;
                    safeContext.Dispatcher.OnOperationCompleted += GetMonitorByNameOperationCompleted;
                    safeContext.OnWaitCompleted += GetMonitorByNameWaitCompleted;
                }

                AddContext(context.Key, context);

                dispatcher.Proxy.GetMonitorByName(_monitorName);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Same per-site single-monitor conversion as GetMonitorByResourceIDResultAvailable.
        /// </summary>
        private void GetMonitorByNameResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            try
            {
                ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;

                if (dispatcher != null)
                {
                    MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                    if (context != null && !context.Synchronous)
                    {
                        ExecutionResult<IMonitorManager> executionResult = dispatcher.GetResult(e.ResultIndex);
                        IReviewMonitor mon = null;
                        if (executionResult.Exception == null && executionResult.Result != null)
                        {
                            IMonitor m = executionResult.Result as IMonitor;
                            mon = Translator.Translate<IReviewMonitor>(m);
                        }
                        string siteID = m_MultiSiteManager.GetSiteID(executionResult.Instance.NextivaSite);
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(mon, siteID, executionResult.Exception);

                        context.AddResult(res);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Completion for GetMonitorByName. It detaches the name handlers attached in
        /// GetMonitorByName and then forwards completion.
        /// </summary>
        private void GetMonitorByNameOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            try
            {
                ExecutionDispatcher<IMonitorManager> dispatcher = sender as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    MultiSiteOperationContext context = GetContext(dispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;

                    if (context != null && !context.Synchronous)
                    {
                        context.Dispatcher.OnResultAvailable -= GetMonitorByNameResultAvailable;
                        context.Dispatcher.OnOperationCompleted -= GetMonitorByNameOperationCompleted;
                        context.OnWaitCompleted -= GetMonitorByNameWaitCompleted;
                        RemoveContext(context.Key);

                        MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);
                        context.FireOperationCompleted(context, args);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Batch path for GetMonitorByName. It adds one result per site, holding the translated
        /// monitor or null, then detaches itself in finally.
        /// </summary>
        private void GetMonitorByNameWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;
            try
            {
                ExecutionDispatcher<IMonitorManager> dispatcher = context.Dispatcher as ExecutionDispatcher<IMonitorManager>;
                if (dispatcher != null)
                {
                    ExecutionResult<IMonitorManager>[] results = dispatcher.GetResults();
                    foreach (ExecutionResult<IMonitorManager> result in results)
                    {
                        IReviewMonitor mon = null;
                        if (result.Exception == null && result.Result != null)
                        {
                            IMonitor m = result.Result as IMonitor;
                            mon = Translator.Translate<IReviewMonitor>(m);
                        }

                        string siteID = m_MultiSiteManager.GetSiteID(result.Instance.NextivaSite);
                        MultiSiteExecutionResult res = new MultiSiteExecutionResult(mon, siteID, result.Exception);

                        context.AddResult(res);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
            finally
            {
                context.OnWaitCompleted -= GetMonitorByNameWaitCompleted;
            }
        }

        /// <summary>
        /// Blocking lookup on a single site. GetMonitorManager returns null for an unknown or
        /// disconnected site, so such a site fails on the call below, and that failure is logged
        /// and rethrown like any other.
        /// </summary>
        public IReviewMonitor GetMonitorByResourceID(string siteID, string _monitorResourceID)
        {
            try
            {
                IMonitorManager monitorManager = GetMonitorManager(siteID);

                IMonitor monitor = monitorManager.GetMonitorByResourceID(_monitorResourceID);
                IReviewMonitor mon = Translator.Translate<IReviewMonitor>(monitor);

                return mon;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Blocking lookup by stream number on a single site. It returns null when the site reports
        /// no such monitor, because translation only runs for a non-null monitor.
        /// </summary>
        public IReviewMonitor GetMonitorByIntelliStreamNumber(string siteID, int monitorNumber)
        {
            try
            {
                IReviewMonitor mon = null;

                IMonitorManager monitorManager = GetMonitorManager(siteID);

                IMonitor monitor = monitorManager.GetMonitorByIntelliStreamNumber(monitorNumber);

                if (monitor != null)
                {
                    mon = Translator.Translate<IReviewMonitor>(monitor);
                }

                return mon;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns the cached list for the site, or null when the site has no entry. The returned
        /// list is the cache's own instance, not the read-only wrapper that GetAllMonitors hands
        /// out.
        /// </summary>
        internal IList<IReviewMonitor> GetCachedMonitors(string siteID)
        {
            IList<IReviewMonitor> monitors = null;
            if (m_MonitorsCache.ContainsKey(siteID))
            {
                monitors = m_MonitorsCache[siteID];
            }

            return monitors;
        }

        /// <summary>
        /// Drops a site's cache entry so the next GetAllMonitors queries that site again. Clearing
        /// a site with no entry does nothing.
        /// </summary>
        internal void ClearCache(string siteID)
        {
            if (m_MonitorsCache.ContainsKey(siteID))
            {
                m_MonitorsCache.Remove(siteID);
            }
        }

        private WorkItem WorkItem
        {
            get { return m_WorkItem; }
        }

        /// <summary>
        /// Resolved from the work item's services on every access, not held in a field.
        /// </summary>
        private IEntityTranslatorService Translator
        {
            get { return m_WorkItem.Services.Get<IEntityTranslatorService>(); }
        }

        /// <summary>
        /// Login site read from the work item's state. It is null if the entry is missing or of
        /// another type, and then NewMonitorFilter and GetAllMonitors cannot resolve a manager.
        /// </summary>
        private IReviewSite LoginSite
        {
            get { return WorkItem.State["Site"] as IReviewSite; }
        }

        #region IMonitorServiceContract Members

        /// <summary>
        /// Service-contract entry point: it validates input, starts GetMonitors under a new task,
        /// and returns the task at once with status Working while results flow to the subscription
        /// callback. For example, two sites produce one Working update per site as replies arrive,
        /// then a Completed update carrying both results.
        /// </summary>
        MultiSiteTaskInfo IMonitorServiceContract.GetMonitors(NextivaWS.SiteID[] sites, MonitorFilterInfo filter)
        {
            // A null filter or an empty site list is logged and rejected with a plain Exception
            // before any task is created.
            if (filter == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "MonitorFilterInfo cannot be null");
                throw new Exception("MonitorFilterInfo cannot be null");
            }

            if (sites == null || sites.Length == 0)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Sites cannot be null or empty");
                throw new Exception("Sites cannot be null or empty");
            }

            IReviewMonitorFilter reviewFilter = Translator.Translate<IReviewMonitorFilter>(filter);

            // Each call gets a fresh GUID string as its task resource ID, so two calls over the
            // same sites are tracked separately.
            string taskResourceId = Guid.NewGuid().ToString();

            // The task keeps its own copy of the site list, so later changes to the caller's array
            // do not reach it.
            var task = new MultiSiteTaskInfo(taskResourceId, Syravex.Video.Modules.Services.Interface.Data.TaskStatus.Working, new List<NextivaWS.SiteID>(sites));

            // Only the sites' resource IDs are passed on, and the operation context is built from
            // these strings.
            string[] safeSites = new string[sites.Length];
            for (int i = 0; i < sites.Length; i++)
            {
                safeSites[i] = sites[i].ResourceID;
            }

            var context = ReviewMultiSiteHelper.CreateOperationContext(safeSites) as MultiSiteOperationContext;

            // These context-level events are separate from the dispatcher-level handlers that
            // GetMonitors attaches. They turn per-site results into task notifications.
            context.OnResultAvailable += context_OnResultAvailable;
            context.OnOperationCompleted += context_OnOperationCompleted;
            // The task is registered before GetMonitors starts because the result and completion
            // handlers find it by context.
            m_Tasks.Add(context, task);
            
            GetMonitors(context, reviewFilter);

            return task;
        }

        /// <summary>
        /// Reports a single site's result as a Working update. It depends on the m_Tasks entry
        /// added by the contract GetMonitors.
        /// </summary>
        void context_OnResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            MultiSiteTaskChangedEventInfo info = new MultiSiteTaskChangedEventInfo();

            var task = m_Tasks[e.Context];

            info.ResourceID = task.ResourceID;
            info.TaskStatus = Syravex.Video.Modules.Services.Interface.Data.TaskStatus.Working;
            info.TaskResult = TranslateResult(e.Result);
            info.Task = task;

            this.RaiseTaskChanged(info);
        }

        /// <summary>
        /// Detaches from the context, gathers every result the context holds into one Completed
        /// update, removes the task and notifies the callback. The m_Tasks entry is already gone
        /// when the callback runs.
        /// </summary>
        void context_OnOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            e.Context.OnResultAvailable -= context_OnResultAvailable;
            e.Context.OnOperationCompleted -= context_OnOperationCompleted;


            MultiSiteTaskCompletedEventInfo info = new MultiSiteTaskCompletedEventInfo();

            var task = m_Tasks[e.Context];

            info.ResourceID = task.ResourceID;
            info.TaskStatus = Syravex.Video.Modules.Services.Interface.Data.TaskStatus.Completed;
            info.TaskResults = new List<MultiSiteTaskResultInfo>();

            info.Task = task;

            foreach (IMultiSiteExecutionResult result in e.Context.GetResults())
            {
                var taskResult = TranslateResult(result);
                info.TaskResults.Add(taskResult);
            }

            m_Tasks.Remove(e.Context);

            this.RaiseTaskChanged(info);
        }

        /// <summary>
        /// Converts one site result into the contract shape. A failed site gets its site ID and a
        /// generic FaultException whose message is only "Error", without the original exception. A
        /// success is used only if the result is an IList&lt;IReviewMonitor&gt;; any other result
        /// type leaves Site and Results unset.
        /// </summary>
        private MultiSiteTaskResultInfo TranslateResult(IMultiSiteExecutionResult res)
        {
            var result = new MultiSiteTaskResultInfo();

            if (res.Exception != null)
            {
                result.Site = new NextivaWS.SiteID();
                result.Site.ResourceID = res.SiteID;

                result.Error = new FaultException("Error");
            }
            else
            {
                var machines = res.Result as IList<IReviewMonitor>;

                if (machines != null)
                {
                    result.Site = new NextivaWS.SiteID();
                    result.Site.ResourceID = res.SiteID;
                    result.Results = new List<NextivaWS.ObjectID>();
                    foreach (IReviewMonitor m in machines)
                    {
                        // Each monitor is translated to MonitorInfo and stored in a list typed for
                        // ObjectID.
                        NextivaWS.MonitorInfo mInfo = Translator.Translate<NextivaWS.MonitorInfo>(m);
                        result.Results.Add(mInfo); 
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Resolves the subscription callback from the work item on every call and passes the info
        /// to its monitor task hook. Working and Completed updates both go through this one path.
        /// </summary>
        private void RaiseTaskChanged(TaskChangedEventInfo info)
        {
            Syravex.Video.Modules.Services.Interface.IReviewSubscriptionServiceCallback callback = m_WorkItem.Services.Get<Syravex.Video.Modules.Services.Interface.IReviewSubscriptionServiceCallback>();
            callback.OnMonitorTaskChanged(info);
        }

        /// <summary>
        /// Resolved from the work item's services on every access.
        /// </summary>
        private IWorkSpaceService WorkspaceService
        {
            get { return m_WorkItem.Services.Get<IWorkSpaceService>(); }
        }


        #endregion

    }
}
