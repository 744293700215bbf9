/*
 * Gives the review client access to investigations stored on one or more sites: querying them,
 * building new investigations and attachments in memory, saving, deleting, checking edit rights
 * and downloading attachment files. Queries go through a multi-site execution dispatcher. Each
 * public Get method creates the dispatcher, attaches three handlers, registers the operation
 * context and calls the proxy. The handlers then translate each site's data objects into review
 * entities and add one per-site result to the context. Saves and file downloads instead run as
 * tasks on a per-site manager cached in m_RegisteredManagers; their progress comes back through
 * the manager's FileDownload and TaskChanged events and is matched to the caller through
 * m_Taskdictionary by task resource ID. Outcomes are broadcast on global event topics of the work
 * item.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Client;
using System.Linq;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.InvestigationManagement.Translators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using ReviewInvestigationFilter=Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewInvestigationFilter;

namespace Syravex.Video.Modules.InvestigationManagement.Services
{
    /// <summary>
    /// Service that queries, creates, saves and deletes investigations across sites
    /// </summary>
    public class InvestigationManagerService : BaseManagerService, IInvestigationManagerService
    {
        #region Fields

        /// <summary>
        /// Cache of per-site managers keyed by site ID. Every entry has this service's FileDownload
        /// and TaskChanged handlers attached, and ClearCache detaches them before removing the
        /// entry.
        /// </summary>
        Dictionary<string, IInvestigationManager> m_RegisteredManagers = new Dictionary<string, IInvestigationManager>();
        private WorkItem m_WorkItem;
        /// <summary>
        /// Manager of the site held in the work item state at construction; the filter translator
        /// registered in RegisterTranslators is built with it.
        /// </summary>
        private IInvestigationManager m_InvestigationManager;
        /// <summary>
        /// Multi-site helper taken from the root work item state; used to resolve sites, build
        /// execution dispatchers and map a dispatcher result back to its site ID.
        /// </summary>
        private MultiSiteHelper m_MultiSiteManager;
        private object m_Locker = new object();
        /// <summary>
        /// Tasks started by this service, keyed by task resource ID. File-loading tasks map to the
        /// caller's context, whose Content tells the handlers which attachment type and file path
        /// apply; save tasks map to null. The download and task-changed handlers act only on tasks
        /// found here.
        /// </summary>
        Dictionary<string, IInvestigationFileLoadingOperationContext> m_Taskdictionary = new Dictionary<string, IInvestigationFileLoadingOperationContext>();

        #endregion

        #region Methods
		/// <summary>
		/// Returns the cached manager for the site, or builds one. It resolves the site through the
		/// multi-site helper, asks it for the object registered under a fixed identifier string,
		/// attaches the download and task handlers and caches the result. If the site is unknown
		/// the result is null and nothing is cached, so a later call tries again.
		/// </summary>
		public IInvestigationManager GetManager(string siteID)
        {
            IInvestigationManager mgr = null;
            if (m_RegisteredManagers.ContainsKey(siteID))
            {
                return m_RegisteredManagers[siteID];
            }

            INextivaSite site = m_MultiSiteManager.GetNextivaSite(siteID);

            if (site != null)
            {
                mgr = site.GetObject("6DBDC3EF-DD53-4e50-B5D7-7DA310396CE3") as IInvestigationManager;

                // Handlers are attached only when the manager enters the cache, so each event
                // reaches this service once per cached manager.
                mgr.FileDownload += new InvestigationFileDownloadEventHandler(InvestigationManager_FileDownload);

                mgr.TaskChanged += new TaskChangedEventHandler(manager_SaveInvestigationTaskChanged);



                m_RegisteredManagers.Add(siteID, mgr);
            }

            return mgr;
        }

        internal void ClearCache(string siteID)
        {
            try
            {
                if (m_RegisteredManagers.ContainsKey(siteID))
                {
                    IInvestigationManager mgr = m_RegisteredManagers[siteID];
                    mgr.FileDownload -= InvestigationManager_FileDownload;
                    mgr.TaskChanged -=manager_SaveInvestigationTaskChanged;
                    m_RegisteredManagers.Remove(siteID);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }



        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }

        /// <summary>
        /// Looked up from the work item's services on every access rather than held in a field.
        /// </summary>
        private IEntityTranslatorService Translator
        {
            get { return m_WorkItem.Services.Get<IEntityTranslatorService>(); }
        }

        private IActionCatalogService ActionCatalog
        {
            get { return WorkItem.Services.Get<IActionCatalogService>(); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here: the work item must be set before the multi-site helper is read from
        /// its root, the helper must be set before GetManager resolves the site, and the manager
        /// must exist before RegisterTranslators builds the filter translator with it.
        /// </summary>
        public InvestigationManagerService()
		{
			m_WorkItem = ReviewHelper.Instance.WorkItem;
            m_MultiSiteManager = WorkItem.RootWorkItem.State["MultiSiteManager"] as MultiSiteHelper;


            // If nothing is stored under this state key, the as-cast gives null and reading SiteID
            // on the next line throws a NullReferenceException.
            INextivaSite site = m_WorkItem.State["NextivaSite"] as INextivaSite;
            m_InvestigationManager = GetManager(site.SiteID);
			RegisterTranslators();
		}

		#endregion


		/// <summary>
		/// Registers the translators on the root work item's translator service. Every Translate
		/// call in this class depends on them: investigations, filters, each attachment kind and
		/// revisions.
		/// </summary>
		private void RegisterTranslators()
		{
			IEntityTranslatorService translatorService = m_WorkItem.RootWorkItem.Services.Get<IEntityTranslatorService>();
            translatorService.RegisterEntityTranslator(new InvestigationEntityTranslator());
		    translatorService.RegisterEntityTranslator(new InvestigationFilterTranslator(m_InvestigationManager));
            translatorService.RegisterEntityTranslator(new InvestigationVideoAttachmentEntityTranslator());
            translatorService.RegisterEntityTranslator(new InvestigationAlarmAttachmentEntityTranslator());
            translatorService.RegisterEntityTranslator(new InvestigationFileAttachmentEntityTranslator());
            translatorService.RegisterEntityTranslator(new InvestigationImageAttachmentEntityTranslator());
            translatorService.RegisterEntityTranslator(new InvestigationReceiptAttachmentEntityTranslator());
            translatorService.RegisterEntityTranslator(new InvestigationFaceCropAttachmentEntityTranslator());
			translatorService.RegisterEntityTranslator(new InvestigationRevisionEntityTranslator());
		}
		#region IInvestigationManagerService Members

		/// <summary>
		/// Starts a query across the sites of the context and returns at once; results reach the
		/// caller through the handlers below. The context must be a MultiSiteOperationContext,
		/// since any other implementation becomes null here and fails on the next access.
		/// </summary>
		public void GetAllInvestigations(IMultiSiteOperationContext context)
		{
			ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Calling: GetAllInvestigations");

			var operationContext = context as MultiSiteOperationContext;

			// Creates a dispatcher for the context's sites and stores it on context.Dispatcher,
			// which is what the handlers are attached to next.
			var dispatcher = GetExecutionInvestigationManager(operationContext);

			// Handlers are attached before the proxy call so that no result raised by the call
			// arrives before they exist.
			operationContext.Dispatcher.OnResultAvailable += GetAllInvestigationsResultAvailable;
			operationContext.Dispatcher.OnOperationCompleted += GetAllInvestigationsOperationCompleted;
			operationContext.OnWaitCompleted += GetAllInvestigationsWaitCompleted;

			// The handlers find the context again by the dispatcher's hash code string, so this
			// registration is only found when context.Key equals that string.
			base.AddContext(context.Key, context);

            // The proxy call goes out to each site through the dispatcher; results are delivered
            // to the handlers, not returned here.
            dispatcher.Proxy.GetAllInvestigations();
		}

		/// <summary>
		/// Collects the results of the whole dispatcher once the context's wait completes and adds
		/// one MultiSiteExecutionResult per site. A site that failed or returned nothing still gets
		/// an entry, with an empty list and its exception, so callers see one entry for each site.
		/// </summary>
		private void GetAllInvestigationsWaitCompleted(EventArgs<MultiSiteOperationContext> e)
		{
			MultiSiteOperationContext context = e.Data;

			try
			{
				ExecutionDispatcher<IInvestigationManager> executionDispatcher = context.Dispatcher as ExecutionDispatcher<IInvestigationManager>;

                // GetResults returns every site's result at once, unlike GetResult with an index
                // used by the per-result handler.
                ExecutionResult<IInvestigationManager>[] results = executionDispatcher.GetResults();

				foreach (ExecutionResult<IInvestigationManager> er in results)
				{
                    List<IReviewInvestigation> resultList = new List<IReviewInvestigation>();

					if ((er.Exception == null) && (er.Result != null))
					{
                        DataObjectCollection dataObjectCollection = er.Result as DataObjectCollection;
                        foreach (IInvestigation dataObject in dataObjectCollection)
						{
							var translation = Translator.Translate<IReviewInvestigation>(dataObject);
							resultList.Add(translation);
						}
					}

					// Maps the result's site object back to its ID so the caller can tell which
					// site each list came from.
					var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

					var catalogResult = new MultiSiteExecutionResult(resultList, siteId, er.Exception);

					context.AddResult(catalogResult);
				}
			}
			finally
			{
				context.OnWaitCompleted -= GetInvestigationsWaitCompleted;
			}
		}

		/// <summary>
		/// Completion for asynchronous contexts: detaches handlers, unregisters the context and
		/// raises the context's own completion event with the dispatcher's cancellation flag.
		/// Synchronous contexts are skipped here and get their results through the wait path.
		/// </summary>
		private void GetAllInvestigationsOperationCompleted(object sender, OperationCompletedEventArgs e)
		{
			ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

			MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
			if (!context.Synchronous)
			{
                context.Dispatcher.OnResultAvailable -= GetInvestigationsResultAvailable;
                context.Dispatcher.OnOperationCompleted -= GetInvestigationsOperationCompleted;

				context.OnWaitCompleted -= GetInvestigationsWaitCompleted;

				base.RemoveContext(context.Key);

				MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);

				context.FireOperationCompleted(context, args);
			}
		}

		/// <summary>
		/// Handles one site's result as soon as it arrives, for asynchronous contexts only;
		/// e.ResultIndex selects that result from the dispatcher.
		/// </summary>
		private void GetAllInvestigationsResultAvailable(object sender, ResultAvailableEventArgs e)
		{
			ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

			MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
			if (!context.Synchronous)
			{
                ExecutionResult<IInvestigationManager> er = executionDispatcher.GetResult(e.ResultIndex);

                List<IReviewInvestigation> resultList = new List<IReviewInvestigation>();
				if ((er.Exception == null) && (er.Result != null))
				{
                    DataObjectCollection dataObjectCollection = er.Result as DataObjectCollection;
                    foreach (IInvestigation dataObject in dataObjectCollection)
					{
						var translation = Translator.Translate<IReviewInvestigation>(dataObject);

						resultList.Add(translation);
					}
				}

				var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

				var catalogResult = new MultiSiteExecutionResult(resultList, siteId, er.Exception);

				context.AddResult(catalogResult);
			}
		}

		/// <summary>
		/// Same flow as GetAllInvestigations, except that the review filter is translated into the
		/// service filter before the proxy call.
		/// </summary>
		public void GetInvestigations(IMultiSiteOperationContext context, IReviewInvestigationFilter filter,  bool fillAttachmentsList)
		{
			ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Calling: GetINvestigations");

			var operationContext = context as MultiSiteOperationContext;

			var dispatcher = GetExecutionInvestigationManager(operationContext);

			operationContext.Dispatcher.OnResultAvailable += GetInvestigationsResultAvailable;
			operationContext.Dispatcher.OnOperationCompleted += GetInvestigationsOperationCompleted;
			operationContext.OnWaitCompleted += GetInvestigationsWaitCompleted;

			base.AddContext(context.Key, context);

			// The filter is translated by the InvestigationFilterTranslator built with the default
			// site's manager.
			var translatedfilter = Translator.Translate<IInvestigationFilter>(filter);

            dispatcher.Proxy.GetInvestigations(translatedfilter);
		}

		/// <summary>
		/// Per-site result for asynchronous contexts; translations that come back null are left
		/// out, so the list holds only investigations the translator could convert.
		/// </summary>
		private void GetInvestigationsResultAvailable(object sender, ResultAvailableEventArgs e)
		{
			ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

			MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
			if (!context.Synchronous)
			{
                ExecutionResult<IInvestigationManager> er = executionDispatcher.GetResult(e.ResultIndex);

                List<IReviewInvestigation> resultList = new List<IReviewInvestigation>();
				if ((er.Exception == null) && (er.Result != null))
				{
                    DataObjectCollection dataObjectCollection = er.Result as DataObjectCollection;
                    foreach (IInvestigation dataObject in dataObjectCollection)
					{
						var translation = Translator.Translate<IReviewInvestigation>(dataObject);
						if (translation != null)
						{
							resultList.Add(translation);
						}
					}
				}

				var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

				var catalogResult = new MultiSiteExecutionResult(resultList, siteId, er.Exception);

				context.AddResult(catalogResult);
			}
		}

		/// <summary>
		/// Ends an asynchronous query: detaches all three handlers, unregisters the context from
		/// the base service and then notifies the context's listeners, passing whether the
		/// operation was cancelled.
		/// </summary>
		private void GetInvestigationsOperationCompleted(object sender, OperationCompletedEventArgs e)
		{
			ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

			MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
			if (!context.Synchronous)
			{
                context.Dispatcher.OnResultAvailable -= GetInvestigationsResultAvailable;
				context.Dispatcher.OnOperationCompleted -= GetInvestigationsOperationCompleted;

				context.OnWaitCompleted -= GetInvestigationsWaitCompleted;

				base.RemoveContext(context.Key);

				MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);

				context.FireOperationCompleted(context, args);
			}
		}

		/// <summary>
		/// Wait path for synchronous queries: every site result is translated in one pass and added
		/// to the context, and the wait handler is detached in finally even if a translation
		/// throws.
		/// </summary>
		private void GetInvestigationsWaitCompleted(EventArgs<MultiSiteOperationContext> e)
		{
			MultiSiteOperationContext context = e.Data;

			try
			{
				ExecutionDispatcher<IInvestigationManager> executionDispatcher = context.Dispatcher as ExecutionDispatcher<IInvestigationManager>;

                ExecutionResult<IInvestigationManager>[] results = executionDispatcher.GetResults();

				foreach (ExecutionResult<IInvestigationManager> er in results)
				{
                    List<IReviewInvestigation> resultList = new List<IReviewInvestigation>();

					if ((er.Exception == null) && (er.Result != null))
					{
                        DataObjectCollection dataObjectCollection = er.Result as DataObjectCollection;
                        foreach (IInvestigation dataObject in dataObjectCollection)
						{
							var translation = Translator.Translate<IReviewInvestigation>(dataObject);
							resultList.Add(translation);
						}
					}

					var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

					var catalogResult = new MultiSiteExecutionResult(resultList, siteId, er.Exception);

					context.AddResult(catalogResult);
				}
			}
			finally
			{
				context.OnWaitCompleted -= GetInvestigationsWaitCompleted;
			}
		}

        /// <summary>
        /// Fetches one investigation by resource ID from each site of the context. Each per-site
        /// result carries a single IReviewInvestigation or null instead of a list.
        /// </summary>
        public void GetInvestigationByResourceID(IMultiSiteOperationContext context, string resourceID)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Calling: GetInvestigations");

            var operationContext = context as MultiSiteOperationContext;

            var dispatcher = GetExecutionInvestigationManager(operationContext);

            operationContext.Dispatcher.OnResultAvailable += GetInvestigationByResourceIDResultAvailable;
            operationContext.Dispatcher.OnOperationCompleted += GetInvestigationByResourceIDOperationCompleted;
            operationContext.OnWaitCompleted += GetInvestigationByResourceIDWaitCompleted;

            base.AddContext(context.Key, context);

            dispatcher.Proxy.GetInvestigationByResourceID(resourceID);
        }

        private void GetInvestigationByResourceIDResultAvailable(object sender, ResultAvailableEventArgs e)
        {
            ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

            MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
            if (!context.Synchronous)
            {
                ExecutionResult<IInvestigationManager> er = executionDispatcher.GetResult(e.ResultIndex);

                // Stays null when the site failed or returned nothing; the result still carries
                // the site ID and any exception.
                IReviewInvestigation result = null;
                if ((er.Exception == null) && (er.Result != null))
                {
                    IInvestigation dataObject = er.Result as IInvestigation;
                    result = Translator.Translate<IReviewInvestigation>(dataObject);
                }

                var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

                var catalogResult = new MultiSiteExecutionResult(result, siteId, er.Exception);

                context.AddResult(catalogResult);
            }
        }

        /// <summary>
        /// Completion for asynchronous lookups by resource ID: detaches the three handlers,
        /// unregisters the context and raises its completion event.
        /// </summary>
        private void GetInvestigationByResourceIDOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

            MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
            if (!context.Synchronous)
            {
                context.Dispatcher.OnResultAvailable -= GetInvestigationByResourceIDResultAvailable;
                context.Dispatcher.OnOperationCompleted -= GetInvestigationByResourceIDOperationCompleted;

                context.OnWaitCompleted -= GetInvestigationByResourceIDWaitCompleted;

                base.RemoveContext(context.Key);

                MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);

                context.FireOperationCompleted(context, args);
            }
        }

        /// <summary>
        /// Wait path for synchronous lookups by resource ID; adds one single-item result per site
        /// and detaches itself in finally.
        /// </summary>
        private void GetInvestigationByResourceIDWaitCompleted(EventArgs<MultiSiteOperationContext> e)
        {
            MultiSiteOperationContext context = e.Data;

            try
            {
                ExecutionDispatcher<IInvestigationManager> executionDispatcher = context.Dispatcher as ExecutionDispatcher<IInvestigationManager>;

                ExecutionResult<IInvestigationManager>[] results = executionDispatcher.GetResults();

                foreach (ExecutionResult<IInvestigationManager> er in results)
                {
                    IReviewInvestigation result = null;

                    if ((er.Exception == null) && (er.Result != null))
                    {
                        IInvestigation dataObject = er.Result as IInvestigation;
                        result = Translator.Translate<IReviewInvestigation>(dataObject);
                    }

                    var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

                    var catalogResult = new MultiSiteExecutionResult(result, siteId, er.Exception);

                    context.AddResult(catalogResult);
                }
            }
            finally
            {
                context.OnWaitCompleted -= GetInvestigationByResourceIDWaitCompleted;
            }
        }

		/// <summary>
		/// Requests the revision history of inv. Only ResourceID, SiteID and the service
		/// investigation kept in ExtensionData are copied into a fresh ReviewInvestigation before
		/// translation, so no other field of inv reaches the request.
		/// </summary>
		public void GetInvestigationRevisions(IMultiSiteOperationContext context, IReviewInvestigation inv)
		{
			ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Calling: GetInvestigationRevisions");

			var operationContext = context as MultiSiteOperationContext;

			var dispatcher = GetExecutionInvestigationManager(operationContext);

			operationContext.Dispatcher.OnResultAvailable += GetInvestigationRevisionsResultAvailable;
			operationContext.Dispatcher.OnOperationCompleted += GetInvestigationRevisionsOperationCompleted;
			operationContext.OnWaitCompleted += GetInvestigationRevisionsWaitCompleted;

			base.AddContext(context.Key, context);
			ReviewInvestigation inv2 = new ReviewInvestigation();
			inv2.ResourceID = inv.ResourceID;
			inv2.SiteID = inv.SiteID;
			// The service-side object stored under this extension key travels with the copy; the
			// as-cast stores null when the stored value is not an IInvestigation.
			inv2.ExtensionData["NextivaInvestigationExtenstion"] = inv.ExtensionData["NextivaInvestigationExtenstion"] as IInvestigation;
			var translatedinv = Translator.Translate<IInvestigation>(inv2);
            dispatcher.Proxy.GetRevisionHistory(translatedinv);
		}

		/// <summary>
		/// Like the investigation handler, but items are revisions: null translations are skipped
		/// and each Annotation is passed through the localization manager before the revision is
		/// added.
		/// </summary>
		private void GetInvestigationRevisionsResultAvailable(object sender, ResultAvailableEventArgs e)
		{
			ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

			MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
			if (!context.Synchronous)
			{
                ExecutionResult<IInvestigationManager> er = executionDispatcher.GetResult(e.ResultIndex);

                List<IReviewInvestigationRevision> resultList = new List<IReviewInvestigationRevision>();
				if ((er.Exception == null) && (er.Result != null))
				{
                    DataObjectCollection dataObjectCollection = er.Result as DataObjectCollection;
                    foreach (IInvestigationRevision dataObject in dataObjectCollection)
					{
						var translation = Translator.Translate<IReviewInvestigationRevision>(dataObject);
						if (translation != null)
						{
							// The annotation is replaced by the string LocalizeString returns for
							// it.
							translation.Annotation = ReviewLocalizationManager.Instance.LocalizeString(translation.Annotation);
							resultList.Add(translation);
						}
					}
				}

				var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

				var catalogResult = new MultiSiteExecutionResult(resultList, siteId, er.Exception);

				context.AddResult(catalogResult);
			}
		}

		/// <summary>
		/// Completion for asynchronous revision queries; same teardown order as the other
		/// completion handlers: detach, unregister, then notify.
		/// </summary>
		private void GetInvestigationRevisionsOperationCompleted(object sender, OperationCompletedEventArgs e)
		{
			ExecutionDispatcher<IInvestigationManager> executionDispatcher = sender as ExecutionDispatcher<IInvestigationManager>;

			MultiSiteOperationContext context = GetContext(executionDispatcher.GetHashCode().ToString()) as MultiSiteOperationContext;
			if (!context.Synchronous)
			{
                context.Dispatcher.OnResultAvailable -= GetInvestigationRevisionsResultAvailable;
                context.Dispatcher.OnOperationCompleted -= GetInvestigationRevisionsOperationCompleted;

				context.OnWaitCompleted -= GetInvestigationRevisionsWaitCompleted;

				base.RemoveContext(context.Key);

				MultiSiteOperationCompletedEventArgs args = new MultiSiteOperationCompletedEventArgs(e.IsCancelled, context);

				context.FireOperationCompleted(context, args);
			}
		}

		/// <summary>
		/// Wait path for synchronous revision queries; applies the same null filtering and
		/// annotation localization as the per-result handler.
		/// </summary>
		private void GetInvestigationRevisionsWaitCompleted(EventArgs<MultiSiteOperationContext> e)
		{
			MultiSiteOperationContext context = e.Data;

			try
			{
				ExecutionDispatcher<IInvestigationManager> executionDispatcher = context.Dispatcher as ExecutionDispatcher<IInvestigationManager>;

                ExecutionResult<IInvestigationManager>[] results = executionDispatcher.GetResults();

				foreach (ExecutionResult<IInvestigationManager> er in results)
				{
                    List<IReviewInvestigationRevision> result = new List<IReviewInvestigationRevision>();

					if ((er.Exception == null) && (er.Result != null))
					{
                        DataObjectCollection dataObjectCollection = er.Result as DataObjectCollection;
                        foreach (IInvestigationRevision dataObject in dataObjectCollection)
						{
							var translation = Translator.Translate<IReviewInvestigationRevision>(dataObject);
							if (translation != null)
							{
								translation.Annotation = ReviewLocalizationManager.Instance.LocalizeString(translation.Annotation);
								result.Add(translation);
							}
						}
					}

					var siteId = m_MultiSiteManager.GetSiteID(er.Instance.NextivaSite);

					var catalogResult = new MultiSiteExecutionResult(result, siteId, er.Exception);

					context.AddResult(catalogResult);
				}
			}
			finally
			{
				context.OnWaitCompleted -= GetInvestigationRevisionsWaitCompleted;
			}
		}

        /// <summary>
        /// Creates an in-memory investigation for the site, marked RecordState.Added; this method
        /// sends nothing to a server.
        /// </summary>
        public IReviewInvestigation NewInvestigation(string siteID)
        {
            ReviewInvestigation inv = new ReviewInvestigation();
            inv.SiteID = siteID;
            inv.State = RecordState.Added;
            return inv;
        }

        public IReviewInvestigationFilter NewInvestigationFilter()
        {
            return new ReviewInvestigationFilter();
        }

        /// <summary>
        /// Builds a file attachment in memory. The title becomes Name and the annotation becomes
        /// Description. The file name is set both on the inner File record and on the attachment's
        /// FileName, which later forms part of the download path with the resource ID.
        /// </summary>
        public IReviewInvestigationFileAttachment NewInvestigationFileAttachment(string filename, string title, string annotation, string path, string siteID)
        {
            ReviewInvestigationFileAttachment rf = new ReviewInvestigationFileAttachment();
            rf.Name = title;
            rf.Description = annotation;
            rf.SiteID = siteID;
            IReviewFile file = rf.File;
            file.Path = path;
            file.Name = filename;
            rf.FileName = filename;

            // The creator is recorded as the current user name with an empty first field; every
            // attachment factory below does the same.
            IUserInformationService uis = WorkItem.Services.Get<IUserInformationService>();
            rf.CreatedBy = new ReviewUserData(String.Empty, uis.UserName);
            // A new GUID gives the attachment its resource ID before it is ever saved.
            rf.ResourceID = Guid.NewGuid().ToString();


            return rf; 
        }

        /// <summary>
        /// Builds an image attachment in memory; the image goes into the attachment's Image holder,
        /// while ImagePath and FileName are stored separately.
        /// </summary>
        public IReviewInvestigationImageAttachment NewInvestigationImageAttachment(string name, string description, System.Drawing.Image img, string imagePath, string fileName, string siteID)
        {
            ReviewInvestigationImageAttachment imageAttachment = new ReviewInvestigationImageAttachment();
            imageAttachment.Name = name;
            imageAttachment.Description = description;
            imageAttachment.Image.Image = img;
            imageAttachment.SiteID = siteID;
            imageAttachment.ImagePath = imagePath;
            imageAttachment.FileName = fileName;
            IUserInformationService uis = WorkItem.Services.Get<IUserInformationService>();
            imageAttachment.CreatedBy = new ReviewUserData(String.Empty, uis.UserName);
            imageAttachment.ResourceID = Guid.NewGuid().ToString();

            return imageAttachment;
        }
        /// <summary>
        /// Builds a video attachment covering start to end on the camera, with the optional digital
        /// PTZ position. Its name is the review object's name followed by the start time shown as a
        /// short date and long time.
        /// </summary>
        public IReviewInvestigationVideoAttachment NewInvestigationVideoAttachment(IReviewObject reviewObject, IReviewCamera camera, IReviewDigitalPtzPosition position, DateTime start, DateTime end, string siteID)
        {
            ReviewInvestigationVideoAttachment videoAttachment = new ReviewInvestigationVideoAttachment();
            videoAttachment.Camera = camera;
            videoAttachment.Position = position;
            videoAttachment.Start = start;

            // Start is converted to the local time of the review object's site in cross-zone mode
            // only to build the name; Start itself is stored unconverted.
            DateTime alarmTimestamp = ReviewHelper.Instance.DateTimeManager.ToLocalTime(start, reviewObject.SiteID, ReviewTimeZoneMode.CrossZone);
            videoAttachment.End = end;
            videoAttachment.Name = String.Format("{0} - {1} {2}", reviewObject.Name, ReviewHelper.Instance.DateTimeManager.ToShortDateString(alarmTimestamp),
                                                               ReviewHelper.Instance.DateTimeManager.ToLongTimeString(alarmTimestamp));
            // The attachment's SiteID comes from the siteID parameter, while the time zone of the
            // name comes from reviewObject.SiteID.
            videoAttachment.SiteID = siteID;
            IUserInformationService uis = WorkItem.Services.Get<IUserInformationService>();
            videoAttachment.CreatedBy = new ReviewUserData(String.Empty, uis.UserName);
            videoAttachment.ResourceID = Guid.NewGuid().ToString();

            return videoAttachment;
        }

        /// <summary>
        /// Builds an alarm attachment named from the alarm timestamp converted with
        /// DateTime.ToLocalTime in the current culture's default format, a " - " separator and the
        /// alarm description.
        /// </summary>
        public IReviewInvestigationAlarmAttachment NewInvestigationAlarmAttachment(IReviewAlarm alarm, string siteID)
        {
            ReviewInvestigationAlarmAttachment alarmAttachment = new ReviewInvestigationAlarmAttachment();
            alarmAttachment.Alarm = alarm;
            alarmAttachment.Name = alarm.Timestamp.ToLocalTime() + " - " + alarm.Description;
            alarmAttachment.SiteID = siteID;
            IUserInformationService uis = WorkItem.Services.Get<IUserInformationService>();
            alarmAttachment.CreatedBy = new ReviewUserData(String.Empty, uis.UserName);
            alarmAttachment.ResourceID = Guid.NewGuid().ToString();

            return alarmAttachment;
        }
        /// <summary>
        /// Builds a receipt attachment. filePath is stored as FileName, and every video attachment
        /// in the receipt's Cameras is copied into ReceiptVideoAttachments, so the attachment holds
        /// the clip references the receipt had at creation time.
        /// </summary>
        public IReviewInvestigationReceiptAttachment NewInvestigationReceiptAttachment(IReviewReceipt receipt, string filePath, string siteID)
        {
            ReviewInvestigationReceiptAttachment receiptAttachment = new ReviewInvestigationReceiptAttachment();
            receiptAttachment.receipt = receipt;
            receiptAttachment.Name = receipt.Name;
            receiptAttachment.SiteID = siteID;
            receiptAttachment.FileName = filePath;
            IUserInformationService uis = WorkItem.Services.Get<IUserInformationService>();
            receiptAttachment.CreatedBy = new ReviewUserData(String.Empty, uis.UserName);
            receiptAttachment.ResourceID = Guid.NewGuid().ToString();

            foreach (IReviewReceiptVideoAttachment rvideo in receipt.Cameras)
            {
                receiptAttachment.ReceiptVideoAttachments.Add(rvideo);
            }

            return receiptAttachment;
        }
        /// <summary>
        /// Builds a face crop attachment. The crop image is written to a temporary file by
        /// CreateTempImageFile and that file's name is stored as FileName; faceitem must also be an
        /// IReviewObject for its name to be read.
        /// </summary>
        public IReviewInvestigationFaceCropAttachment NewInvestigationFaceCropAttachment(IReviewFaceCrop faceitem, string siteID)
        {
            ReviewInvestigationFaceCropAttachment faceCropAttachment = new ReviewInvestigationFaceCropAttachment();
            faceCropAttachment.Name = (faceitem as IReviewObject).Name;
            faceCropAttachment.SiteID = siteID;
            faceCropAttachment.FileName = faceitem.CreateTempImageFile();
            IUserInformationService uis = WorkItem.Services.Get<IUserInformationService>();
            faceCropAttachment.CreatedBy = new ReviewUserData(String.Empty, uis.UserName);
            faceCropAttachment.ResourceID = Guid.NewGuid().ToString();

            IContentManagerService cns = WorkItem.Services.Get<IContentManagerService>();

            // The related clip is attached only when one exists and the content manager reports it
            // available for its camera and time range; otherwise the attachment carries no video.
            IReviewFaceCropVideoAttachment faceCropVAttachment = faceitem.RetreiveVideoAttachment();
            if (faceCropVAttachment != null)
            {
                bool result= cns.IsClipAvailable(faceCropVAttachment.Camera, faceCropVAttachment.Start, faceCropVAttachment.End);
                if (result == true)
                {
                    faceCropAttachment.VideoAttachments.Add(faceCropVAttachment);
                } 
            }
            return faceCropAttachment;
        }
        public IReviewInvestigationRevision NewInvestigationRevision()
        {
            return new ReviewInvestigationRevision();
        }

        /// <summary>
        /// Saves through an asynchronous task on the manager of the investigation's site and
        /// returns once the task is started. The outcome arrives in
        /// manager_SaveInvestigationTaskChanged. Errors are shown in a message box and logged,
        /// never rethrown.
        /// </summary>
        public void SaveInvestigation(IReviewInvestigation investigation, String revision)
        {
            try
            {
                // Without the investigation-management privilege on that site, the method returns
                // silently: no task, no event, no message.
                if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, investigation.SiteID, null))
                {
                    return;
                }

                var mgr = GetManager(investigation.SiteID);
	            var translat = Translator.Translate<IInvestigation>(investigation);
				// The revision string is passed with the translated investigation into the save
				// task.
				var task = mgr.CreateSaveTask(translat, revision);

                // The task resource ID is published before the task starts, so listeners know the
                // ID before any task change event for it.
                var e = new EventArgs<String>(task.ResourceID);
	            ReviewHelper.Instance.WorkItem.EventTopics["ExportInvestigationSaveTaskCreated"]
                    .Fire(this, e, WorkItem, PublicationScope.Global);
                
                // A null context marks this as a save task so the task-changed handler recognizes
                // it. If the resource ID is already present, Add throws, the general catch below
                // reports it, and the task is not started.
                m_Taskdictionary.Add(task.ResourceID, null);
	            mgr.StartTask(task);
                

				((ReviewInvestigation)investigation).AcceptChanges();
            }
            catch (ClientSDKException ex)
            {
                // SDK errors are shown with the text LocalizeCode returns for their HResult and
                // message.
                string errorMessage = ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message);
                ExtendedMessageBox.ShowMessage(errorMessage, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());           
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ex.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Handles state changes of every task run by a cached manager. The export topic fires for
        /// every change, but further handling applies only to tasks in m_Taskdictionary and only to
        /// Finished or Failed. A finished task whose result carries an investigation is a save.
        /// Otherwise it is a file download whose data InvestigationManager_FileDownload has already
        /// written to disk.
        /// </summary>
        void manager_SaveInvestigationTaskChanged(object sender, ITaskChangedEventArgs e)
        {

            // Fired before the tracking check, so it covers untracked tasks and every status.
            ReviewHelper.Instance.WorkItem.EventTopics["ExportFileLoadCompleted"].Fire(this, e as EventArgs, WorkItem, PublicationScope.Global);

            if (m_Taskdictionary.ContainsKey(e.ResourceID))
            {
                switch (e.TaskStatus)
                {
                    case NextivaTaskStatus.Finished:
                        {
                           
                            ITaskResultEventArgs res = e as ITaskResultEventArgs;
                            IInvestigationTaskResult data = res.TaskResult as IInvestigationTaskResult;

                            // An investigation in the task result marks a completed save; it is
                            // translated and published on two topics, and a translation failure is
                            // only logged.
                            if (data.Investigation != null)
                            {
                                try
                                {
                                    IReviewInvestigation result = Translator.Translate<IReviewInvestigation>(data.Investigation);

                                    

                                    ReviewHelper.Instance.WorkItem.EventTopics["InvestigationSaveCompletedEvent"].Fire(this, new EventArgs<IReviewInvestigation>(result), WorkItem, PublicationScope.Global);
                                    ReviewHelper.Instance.WorkItem.EventTopics["ExportInvestigationSaveCompleted"].Fire(this, new EventArgs<IReviewInvestigation>(result), WorkItem, PublicationScope.Global);
                                    

                                }
                                catch (Exception ex)
                                {
                                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                                }
                            }
                            else 
                            {
                                // File-load case: the context stored by
                                // GetInvestigationFileAttachmentData tells which attachment type
                                // was loaded and which topic to fire.
                                IInvestigationFileLoadingOperationContext dataObj = m_Taskdictionary[res.Task.ResourceID];
                                if(dataObj.Content is IReviewInvestigationFileAttachment)
                                {
                                    // The path is built the same way the download handler built it
                                    // while appending: temp folder, a backslash, then the task
                                    // resource ID joined directly to the file name. For example,
                                    // ID "abc" with file "report.pdf" gives
                                    // "<temp>\abcreport.pdf".
                                    var fileDataDownLoadedEventArgObject = new InvestigationFileDataDownloadedEventArgs(dataObj, Environment.GetEnvironmentVariable("temp") + "\\" + res.Task.ResourceID + ((IReviewInvestigationFileAttachment)dataObj.Content).FileName);

                                    ReviewHelper.Instance.WorkItem.EventTopics["InvestigationFileLoadCompleted"].Fire(this, fileDataDownLoadedEventArgObject, WorkItem, PublicationScope.Global);
                                }
                                else if (dataObj.Content is IReviewInvestigationImageAttachment)
                                {
                                    // Images and face crops were written under the application
                                    // startup folder; Path.Combine inserts the separator between
                                    // that folder and the ID plus file name.
                                    var fileDataDownLoadedEventArgObject = new InvestigationFileDataDownloadedEventArgs(dataObj, System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath ,res.Task.ResourceID + ((IReviewInvestigationImageAttachment)dataObj.Content).FileName));

                                    ReviewHelper.Instance.WorkItem.EventTopics["InvestigationImageLoadCompleted"].Fire(this, fileDataDownLoadedEventArgObject, WorkItem, PublicationScope.Global);
                                }
                                else if (dataObj.Content is IReviewInvestigationFaceCropAttachment)
                                {
                                    var fileDataDownLoadedEventArgObject = new InvestigationFileDataDownloadedEventArgs(dataObj, System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, res.Task.ResourceID + ((IReviewInvestigationFaceCropAttachment)dataObj.Content).FileName));

                                    ReviewHelper.Instance.WorkItem.EventTopics["InvestigationFaceCropLoadCompleted"].Fire(this, fileDataDownLoadedEventArgObject, WorkItem, PublicationScope.Global);
                                }
                                else
                                {
                                    // Any other content is treated as a receipt and handed to the
                                    // POS service with the player and display flag from the
                                    // context, only when that service is registered; otherwise
                                    // nothing is published.
                                    IPOSManagerService posService = WorkItem.Services.Get<IPOSManagerService>();
                                    if (posService != null)
                                    {
                                        IReviewInvestigationReceiptAttachment receiptObject = (dataObj.Content as IReviewInvestigationReceiptAttachment);
                                        posService.LoadInvestigationReceiptAttachment(receiptObject, 
                                            System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath ,res.Task.ResourceID  + receiptObject.FileName),
                                            dataObj.Player,dataObj.DisplayOnloadFinished);
                                    }
                                }
                            }
                            // The tracked entry is dropped once Finished has been handled.
                            m_Taskdictionary.Remove(e.ResourceID);

                            break;
                        }
                    case NextivaTaskStatus.Failed:
                        {

                            // A failed task is read both as failure args for the explanation and,
                            // when possible, as result args to recover the investigation of a
                            // failed save.
                            ITaskFailedEventArgs res = e as ITaskFailedEventArgs;
                            ITaskResultEventArgs data1 = e as ITaskResultEventArgs;
                            if (data1 != null)
                            {
                                IInvestigationTaskResult data2 = data1.TaskResult as IInvestigationTaskResult;
                                try
                                {
                                    if (data2.Investigation != null)
                                    {
                                        var result = Translator.Translate<IReviewInvestigation>(data2.Investigation);
                                        // A failed save is translated and published on the failure
                                        // topic; a translation error is logged, and the message
                                        // box below still follows.
                                        ReviewHelper.Instance.WorkItem.EventTopics["InvestigationSaveFailedEvent"].Fire(this, new EventArgs<IReviewInvestigation>(result), WorkItem, PublicationScope.Global);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                                }
                            }
                            // A duplicate-name failure gets its own localized warning instead of
                            // the exception text.
                            InvestigationNameAlreadyExistsException InvalidNameException = res.FailureExplanation as InvestigationNameAlreadyExistsException;
                            if (InvalidNameException != null)
                            {
                                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("investigation name already exists. investigation save failed"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                return;
                            }
                            ExtendedMessageBox.ShowMessage(res.FailureExplanation.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Receives downloaded file data in chunks. Each event for a tracked task appends
        /// e.FileData to the target file, so the chunks concatenate in arrival order. File
        /// attachments go to the temp folder, and receipts, face crops and images go to the startup
        /// folder, which are the same locations the task-changed handler uses when the task
        /// finishes.
        /// </summary>
        void InvestigationManager_FileDownload(object sender, InvestigationFileDownloadEventArgs e)
        {
            // Fired for every download event, whether or not the task is tracked here.
            ReviewHelper.Instance.WorkItem.EventTopics["ExportFileLoad"].Fire(this, e, WorkItem, PublicationScope.Global);

            if (m_Taskdictionary.ContainsKey(e.Task.ResourceID))
            {
                IInvestigationFileLoadingOperationContext dataObj = m_Taskdictionary[e.Task.ResourceID];
                String filePath = String.Empty;

                IReviewInvestigationFileAttachment fileAttachment = dataObj.Content as IReviewInvestigationFileAttachment;
                if (fileAttachment != null)
                {
                    filePath = GetAttachmentFilePath(Environment.GetEnvironmentVariable("temp"), e.Task.ResourceID, fileAttachment.FileName);
                }
                else
                {
                    IReviewInvestigationReceiptAttachment receiptAttachment = dataObj.Content as IReviewInvestigationReceiptAttachment;
                    if (receiptAttachment != null)
                    {
                        filePath = GetAttachmentFilePath(System.Windows.Forms.Application.StartupPath, e.Task.ResourceID, receiptAttachment.FileName);
                    }
                    else
                    {
                        IReviewInvestigationFaceCropAttachment faceCropAttachment = dataObj.Content as IReviewInvestigationFaceCropAttachment;
                        if (faceCropAttachment != null)
                        {
                            filePath = GetAttachmentFilePath(System.Windows.Forms.Application.StartupPath, e.Task.ResourceID, faceCropAttachment.FileName);
                        }
                        else
                        {
                            // Content that is not a file, receipt or face crop attachment is cast
                            // to an image attachment; any other type makes this cast throw
                            // InvalidCastException.
                            filePath = GetAttachmentFilePath(System.Windows.Forms.Application.StartupPath, e.Task.ResourceID, ((IReviewInvestigationImageAttachment)dataObj.Content).FileName);
                        }
                    }
                }

                // FileMode.Append creates the file if missing and writes at its end, so the first
                // chunk creates the file and later chunks extend it. A file already at that path
                // is extended, not replaced.
                System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Open(filePath, System.IO.FileMode.Append));
                writer.Write(e.FileData);
                writer.Close();
            }
        }

        /// <summary>
        /// Builds baseFolder, a backslash, then resourceID joined to fileName, and throws
        /// UnauthorizedAccessException unless the full path resolves inside baseFolder. Example:
        /// base "C:\T", ID "42", file "a.jpg" gives "C:\T\42a.jpg" and passes; file "\..\..\b.jpg"
        /// gives "C:\T\42\..\..\b.jpg", which resolves to "C:\b.jpg" and throws.
        /// </summary>
        private static string GetAttachmentFilePath(string baseFolder, string resourceID, string fileName)
        {
            string filePath = baseFolder + "\\" + resourceID + fileName;
            // The trailing separator keeps a sibling folder sharing the prefix, such as "C:\T2",
            // from passing the check; the comparison ignores case.
            string basePath = System.IO.Path.GetFullPath(baseFolder + "\\");
            if (!System.IO.Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Attachment file path is outside of its folder: " + fileName);
            }
            return filePath;
        }


        /// <summary>
        /// Deletes the investigation on its site through that site's manager, then publishes
        /// InvestigationDeleted on this service's work item. Failures are logged and rethrown, and
        /// the topic fires only after the delete call returns.
        /// </summary>
        public void DeleteInvestigation(IReviewInvestigation investigation)
        {
            try
            {
                var mgr = GetManager(investigation.SiteID);

				var translat = Translator.Translate<IInvestigation>(investigation);
				mgr.DeleteInvestigation(translat);

                OnInvestigationDeleted(investigation);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        private void OnInvestigationDeleted(IReviewInvestigation investigation)
        {
            WorkItem.EventTopics["InvestigationDeleted"].Fire(this, new EventArgs<IReviewInvestigation>(investigation), WorkItem, PublicationScope.Global);
        }


        /// <summary>
        /// Returns the edit privileges the site manager reports for the current user. Any failure
        /// yields PermissionDenied; SDK failures are also shown in a localized message box.
        /// </summary>
        public InvestigationUserEditPrivileges CanEditInvestigation(IReviewInvestigation investigation)
        {
            try
            {
                var mgr = GetManager(investigation.SiteID);
                var translat = Translator.Translate<IInvestigation>(investigation);
                mgr.GetUserEditingPrivileges(translat);
                return mgr.GetUserEditingPrivileges(translat);
            }
            catch (ClientSDKException ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                string errorMessage = ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message);
                ExtendedMessageBox.ShowMessage(errorMessage, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return InvestigationUserEditPrivileges.PermissionDenied;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                return InvestigationUserEditPrivileges.PermissionDenied;
            }
        }

        /// <summary>
        /// Starts an asynchronous download of the attachment's file. The content type picks the
        /// translation source: image, receipt and face crop are checked before falling back to a
        /// plain file attachment. Data arrives through InvestigationManager_FileDownload and
        /// completion through manager_SaveInvestigationTaskChanged.
        /// </summary>
        public void GetInvestigationFileAttachmentData(IInvestigationFileLoadingOperationContext context)
        {
            try
            {
                IInvestigationFileAttachment fileAttachment;
                if (context.Content is IReviewInvestigationImageAttachment)
                {
                    fileAttachment = Translator.Translate<IInvestigationFileAttachment>(context.Content as IReviewInvestigationImageAttachment);
                }
                else if (context.Content is IReviewInvestigationReceiptAttachment)
                {
                    fileAttachment = Translator.Translate<IInvestigationFileAttachment>(context.Content as IReviewInvestigationReceiptAttachment);
                }
                else if (context.Content is IReviewInvestigationFaceCropAttachment)
                {
                    fileAttachment = Translator.Translate<IInvestigationFileAttachment>(context.Content as IReviewInvestigationFaceCropAttachment);
                }
                else
                {
                    fileAttachment = Translator.Translate<IInvestigationFileAttachment>(context.Content as IReviewInvestigationFileAttachment);
                }

                // The site comes from the translated attachment's identifier, not from the
                // context.
                var mgr = GetManager(fileAttachment.Identifier.SiteID);

                var task = mgr.CreateGetFileTask(fileAttachment);
                
                // The context is stored before the task starts so that the first download chunk
                // finds it. A duplicate resource ID makes Add throw; the error is logged and
                // rethrown, and the task is not started.
                m_Taskdictionary.Add(task.ResourceID, context);
                mgr.StartTask(task);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Creates a new service-side investigation for one site. It builds a one-site context and
        /// dispatcher, calls the proxy, waits for the dispatcher to finish and returns what the
        /// proxy call returned.
        /// </summary>
        public VideoSolutions.Business.Common.IInvestigation CreateNewServiceInvestigation(string siteID)
        {
            IInvestigation result = null;

            IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { siteID });
            ExecutionDispatcher<IInvestigationManager> dispatcher = GetExecutionInvestigationManager(context as MultiSiteOperationContext);
            base.AddContext(context.Key, context);

            result = dispatcher.Proxy.NewInvestigation();
            // Timeout.Infinite blocks the calling thread until the dispatcher completes, with no
            // time limit.
            dispatcher.WaitForCompletion(System.Threading.Timeout.Infinite);

            return result;
        }
        #endregion

        /// <summary>
        /// Creates a dispatcher over context.Sites in Normal mode and stores it on the context, so
        /// the handlers and wait paths reach it through context.Dispatcher.
        /// </summary>
        private ExecutionDispatcher<IInvestigationManager> GetExecutionInvestigationManager(MultiSiteOperationContext context)
        {
            ExecutionDispatcher<IInvestigationManager> dispatcher = m_MultiSiteManager.CreateExecutionDispatcher<IInvestigationManager>(context.Sites, MultiSiteExecutionMode.Normal);

            context.Dispatcher = dispatcher;

            return dispatcher;
        }

    }
}
