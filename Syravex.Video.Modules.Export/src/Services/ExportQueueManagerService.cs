/*
 * Keeps the export queue: a tree view of pending and running exports, each node carrying its
 * IReviewExport in TagObject and, once set, its investigation info in Tag. Callers on any thread
 * add nodes through Insert, update a node's text or bold it, and query the queue; these calls are
 * marshalled to the UI thread and scan Nodes under a lock on Nodes itself. Only one CD/DVD burn
 * runs at a time. StartCDDVDProcess either makes the view the burn owner, tracked under
 * m_BurnLocker, and starts StartProcess off the caller's thread, or puts the view in
 * m_ViewsWaiting. StartProcess prepares the disc task, writes it, and passes any failure to
 * ExportFinished.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Export.Entities;
using resources = Syravex.Video.Modules.Export;
using System.Resources;
using System.Management;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using System.Drawing;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using System.IO;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Threading;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Export.Services
{
	/// <summary>
	/// Manages all export services and holds the model for managing exports
	/// </summary>
	internal partial class ExportQueueManagerService : BaseTreeViewService, IExportQueueService
	{
		/// <summary>
		/// The smart part created in Init; it is both the docked tab content and the tree that
		/// base.Init binds to m_Tree.
		/// </summary>
		private ExportQueueTreeView m_View;
		/// <summary>
		/// Burn requests that arrived while another export owned the burn; filled by
		/// StartCDDVDProcess and scanned for temp folders at application exit.
		/// </summary>
		private SynchronizedListEx<IReviewExport> m_ViewsWaiting = new SynchronizedListEx<IReviewExport>();
		/// <summary>
		/// Guards m_CDBurnOwner; SetBurnOwner, IsInBurnPhase and StartCDDVDProcess all take it, and
		/// Monitor's re-entrancy lets StartCDDVDProcess call the other two while holding it.
		/// </summary>
		private object m_BurnLocker = new object();
		private Font m_DefualtFont = new Font(ReviewHelper.Instance.NGFontName, 8.25f, FontStyle.Regular, GraphicsUnit.Point);
		/// <summary>
		/// Installed as the tree's CustomComparer in Init with ColumnNumber 0.
		/// </summary>
		private ExportQueueTreeIDComparer m_exportQueueTreeIDComparer;

		/// <summary>
		/// The export that currently owns the disc burn
		/// </summary>
		private IReviewExport m_CDBurnOwner;

		/// <summary>
		/// A helper service to manage disc writes
		/// </summary>
		private IDiscWriterManagerService m_DiscWriterManagerService;

		/// <summary>
		/// The layout service is responsible for docking windows on the shell.
		/// </summary>
		private IShellLayoutViewService m_layoutService;

		/// <summary>
		/// Fetched from the global work item on every access rather than cached, unlike
		/// LayoutService and DiscWriterManagerService.
		/// </summary>
		public IExportManagerService ExportService
		{
			get
			{
				return ReviewHelper.Instance.WorkItem.Services.Get<IExportManagerService>();
			}
		}

		/// <summary>
		/// Resolved from this service's WorkItem on first use and cached in m_layoutService.
		/// </summary>
		private IShellLayoutViewService LayoutService
		{
			get
			{
				if (m_layoutService == null)
					m_layoutService = WorkItem.Services.Get<IShellLayoutViewService>();

				return m_layoutService;
			}
		}

		private IExportManagerService exportService;
		/// <summary>
		/// Init the tree view
		/// </summary>
		protected override void Init()
		{
			// The view must exist and be registered before the tab is added and before base.Init
			// binds to it.
			this.m_View = m_WorkItem.SmartParts.AddNew<ExportQueueTreeView>("ExportQueuesTreeView");
			string title = ReviewLocalizationManager.Instance.LocalizeString("Export Queue");
			SmartPartInfo spinfo = new SmartPartInfo(title, title);
			LayoutService.AddNewTab(m_View, title, "ExportQueueTab");
			// Flashes the tab light blue at start-up; Insert later flashes it dodger blue for each
			// new export.
			LayoutService.AddFlashToTab(ReviewLocalizationManager.Instance.LocalizeString("Export Queue"), Color.LightBlue);

			// Called after the view is created, since the m_Tree set-up below depends on it.
			base.Init(this.m_View);
			m_View.SelectionMode = Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeSelectionMode.MultiExtended;
			m_Tree.ShowRootLines = false;
			this.m_View.HelpRequested += new HelpEventHandler(m_View_HelpRequested);
			// Column 0 gets width 0 so it takes no visible space; the ID, File Name and progress
			// columns follow in that order.
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol0 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol0.Text = ReviewLocalizationManager.Instance.LocalizeString("");
			tcol0.Width = 0;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol1 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol1.Text = ReviewLocalizationManager.Instance.LocalizeString("ID");
			tcol1.Width = 25;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol2 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol2.Text = ReviewLocalizationManager.Instance.LocalizeString("File Name");
			tcol2.Width = 340;
			tcol2.SortOrder = SortOrder.Descending;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol3 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol3.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Folder");
			tcol3.Width = 200;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol4 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol4.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Syravex AVI");
			tcol4.Width = 200;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol5 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol5.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Codec installation");
			tcol5.Width = 200;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol6 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol6.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Autorun functionality for Codec");
			tcol6.Width = 200;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol7 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol7.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Site Name");
			tcol7.Width = 200;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol8 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol8.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Review Offline");
			tcol8.Width = 200;
			Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv tcol9 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv();
			tcol9.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Progress");
			tcol9.Width = 200;
			// The "Export Review Offline" column is added only when an
			// IExportedMediaManagerService is registered. Either way, the progress column comes
			// fourth, right after File Name, not in the order the columns were built.
			if (WorkItem.Services.Get<IExportedMediaManagerService>() != null)
				m_Tree.Columns.AddRange(new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv[] { tcol0, tcol1, tcol2, tcol9, tcol3, tcol4, tcol5, tcol6, tcol7, tcol8 });
			else
				m_Tree.Columns.AddRange(new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv[] { tcol0, tcol1, tcol2, tcol9, tcol3, tcol4, tcol5, tcol6, tcol7 });

			// The tree first sorts by the ID column, descending, so with IDs 1, 2 and 3 the export
			// with ID 3 appears at the top.
			this.m_Tree.AutoSortFirstTimeColumn = tcol1;
			this.m_Tree.Sort(SortOrder.Descending);

			m_exportQueueTreeIDComparer = new ExportQueueTreeIDComparer();
			m_exportQueueTreeIDComparer.ColumnNumber = 0;
			this.m_Tree.CustomComparer = m_exportQueueTreeIDComparer;
		}

		/// <summary>
		/// Updates the text of the given export view
		/// </summary>
		/// <param name="view">the export view to update</param>
		/// <param name="text">the text</param>
		public void UpdateText(IReviewExport view, string text)
		{

			try
			{
				// When called off the UI thread, the call is queued with the non-blocking
				// BeginInvoke and returns at once. The queued call re-enters this method on the UI
				// thread, where InvokeRequired is false.
				if (m_Tree.InvokeRequired)
				{
					GenericEventHandler<IReviewExport, string> method = new GenericEventHandler<IReviewExport, string>(this.UpdateText);
					m_Tree.BeginInvoke(method, new object[] { view, text });
				}
				else
				{
					try
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Updating text");
						// A view with no node is logged by FindNodeView and ignored here, so text
						// updates for removed exports do nothing.
						NGTreeNode node = FindNodeView(view);
						if (node != null)
							node.SubItems[3].Text = ReviewLocalizationManager.Instance.LocalizeString(text);
					}
					catch (Exception err)
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.Message);
					}
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.Message);
			}
		}



		/// <summary>
		/// Insert a new tree node
		/// </summary>
		/// <param name="parent">the given parent</param>
		/// <param name="child">the given child</param>
		/// <param name="index">the index</param>
		public override void Insert(NGTreeNode parent, NGTreeNode child, int index)
		{
			try
			{
				// Unlike UpdateText, Insert uses the blocking Invoke, so the node is in Nodes by
				// the time a background caller continues. The shell tells another thread even
				// while the tree, in a tab not shown yet, has no handle (the tab's flash starts
				// its timers on this thread).
				if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
				{
					GenericEventHandler<NGTreeNode, NGTreeNode, int> method = new GenericEventHandler<NGTreeNode, NGTreeNode, int>(this.Insert);
					ReviewHelper.Instance.UISyncContextControl.Invoke(method, new object[] { parent, child, index });
				}
				else
				{
					// A child whose TagObject is not an IReviewExport is rejected before anything
					// is added.
					IReviewExport view = child.TagObject as IReviewExport;
					if (view == null)
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Not adding a new export tree node. the tagobject is not valid.");
						return;
					}

					ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Adding a new export tree node to the tree list: " + view.FileName);
					// The same node instance is never inserted twice; a repeat only logs an error.
					if (!Nodes.Contains(child))
					{
						lock (Nodes)
						{
							// The insert runs under the Nodes lock, which the worker-thread scans
							// in this class also take.
							base.Insert(parent, child, index);
						}

						(child.TagObject as IReviewExport).SetViewVisibility(false);
						this.LayoutService.AddFlashToTab(ReviewLocalizationManager.Instance.LocalizeString("Export Queue"), Color.DodgerBlue);
					}
					else
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Trying to add an existing node");
					}
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.Message);
			}

		}

		/// <summary>
		/// Returns true when another queued export targets the same file name in the same
		/// destination folder; the view itself is skipped by reference. Any exception is logged and
		/// treated as "no duplicate".
		/// </summary>
		public bool FileNameExists(IReviewExport view)
		{
			try
			{
				lock (Nodes)
				{
					foreach (NGTreeNode node in Nodes)
					{
						IReviewExport cur = node.TagObject as IReviewExport;
						if (cur != null && cur.FileName == view.FileName && cur.DestinationFolder == view.DestinationFolder && cur != view)
							return true;
					}
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
				return false;
			}

			return false;
		}

		/// <summary>
		/// Find tree node by view
		/// </summary>
		/// <param name="view">the given tag view</param>
		/// <returns></returns>
		private NGTreeNode FindNodeView(IReviewExport view)
		{
			try
			{

				if (view == null)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Trying to find node by a null view");
					return null;
				}

				lock (Nodes)
				{
					foreach (NGTreeNode node in Nodes)
					{
						if (node.TagObject == view)
							return node;
					}
				}

				ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Couldn't find node for view" + view.FileName);
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
			return null;
		}

		/// <summary>
		/// Find view by tree node
		/// </summary>
		/// <param name="value">the given tree node</param>
		/// <returns></returns>
		private IReviewExport FindViewByNode(NGTreeNode value)
		{
			try
			{

				if (value == null)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Trying to find view by a null node");
					return null;
				}


				lock (Nodes)
				{
					foreach (NGTreeNode node in Nodes)
					{
						if (node == value)
							return node.TagObject as IReviewExport;
					}
				}

				ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Couldn't find view for node " + value.Text);

			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}

			return null;
		}

		/// <summary>
		/// Stores the info in the node's Tag, not TagObject; GetExportTasksInfo later collects
		/// these Tag values.
		/// </summary>
		public void UpdateExportInvestigationInfo(IReviewExport v, ExportInvestigationInfo info)
		{
			IExportInvestigationView view = v as IExportInvestigationView;
			if (v == null)
				throw new ApplicationException("view must be IExportInvestigationView");

			NGTreeNode node = FindNodeView(view);

			if (node != null)
				node.Tag = info;
		}

		/// <summary>
		/// Clear the temp directory
		/// </summary>
		/// <param name="tempdest"></param>
		private void ClearTempDirectory(string tempdest)
		{
			try
			{
				//only do this if TempDestination isn't empty
				if (!String.IsNullOrEmpty(tempdest) && Directory.Exists(tempdest))
					Directory.Delete(tempdest, true);
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// We want to unregister only if view is the last one with the same site ID that is running an export.
		/// </summary>
		/// <param name="view"></param>
		private void UnregisterFromExportEventsIfRequired(IReviewExport view)
		{

			try
			{
				if (view == null)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Trying to unregister a null view");
					return;
				}

				if (view.Task != null)
				{
					string siteID = view.Task.SiteID;
					lock (Nodes)
					{
						foreach (NGTreeNode node in Nodes)
						{
							IReviewExport v = node.TagObject as IReviewExport;

							if (v != view && v.Task != null && v.Task.SiteID == siteID)
								return;
						}
						this.ExportService.UnRegisterToExportEvents(siteID);
					}
				}
				else
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Task is null");


			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// Update export UI dialog
		/// </summary>
		private void UpdateExportUIDialog(IReviewExport view, bool showView)
		{
			try
			{
				if (view != null && !view.IsAutoCloseExport)
				{
					if (showView)
					{
						view.SetHideButtonOff();
						view.SetViewVisibility(true);
					}
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// Cleare view Node
		/// </summary>
		/// <param name="view">the clear given view</param>
		public void CleanViewNode(IReviewExport view)
		{
			NGTreeNode node = FindNodeView(view);
			CleanViewNode(node);
		}

		/// <summary>
		/// Cleare view Node
		/// </summary>
		/// <param name="node">the clear given node</param>
		private void CleanViewNode(NGTreeNode node)
		{
			if (node != null)
			{
				lock (Nodes)
				{
					//remove the node from the tree
					Remove(node);
				}
			}
		}

		/// <summary>
		/// Check if a CD Task is in process
		/// </summary>
		/// <returns></returns>
		private bool IsAdditionalCDTaskInProcess(IReviewExport view)
		{
			lock (Nodes)
			{
				try
				{
					foreach (NGTreeNode node in Nodes)
					{
						IReviewExport v = node.TagObject as IReviewExport;
						if (v != null)
						{
							if (v.Task != null)
							{
								if (v.Task.IsCDorDVD && v != view)
									return true;
							}
							else if (v.ExportInfo != null && v.ExportInfo.IsCDorDVD && v != view)
								return true;
						}
					}
				}
				catch (Exception err)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
				}
			}

			return false;
		}

		/// <summary>
		/// set the Burn Owner.
		/// </summary>
		/// <param name="owner"></param>
		private void SetBurnOwner(IReviewExport owner)
		{
			bool locked = false;
			try
			{
				Monitor.Enter(m_BurnLocker, ref locked);

				//Fail safe - Overriding previous burn if any.
				if (IsInBurnPhase())
				{
					if (owner != null)
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Overrriding Burn Owner. THIS IS VERY BAD!!!");
					else
						ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Removing previos burn Owner: " + m_CDBurnOwner.FileName);
				}

				if (owner != null)
					ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Setting new burn owner: " + owner.FileName);
				else
					ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Reseting burn Owner");

				m_CDBurnOwner = owner;
			}
			finally
			{
				if (locked)
					Monitor.Exit(m_BurnLocker);
			}
		}

		/// <summary>
		/// Check with the m_CDBurnOwner if burning is in burn phase.
		/// </summary>
		/// <returns></returns>
		public bool IsInBurnPhase()
		{
			bool locked = false;
			try
			{
				Monitor.Enter(m_BurnLocker, ref locked);

				return m_CDBurnOwner != null;
			}
			finally
			{
				if (locked)
					Monitor.Exit(m_BurnLocker);
			}
		}

		/// <summary>
		/// Three cases under m_BurnLocker. If nothing owns the burn, this view becomes owner and
		/// StartProcess starts asynchronously. If this view already owns it, the call is ignored.
		/// Otherwise the view is queued once in m_ViewsWaiting.
		/// </summary>
		public void StartCDDVDProcess(IReviewExport view)
		{
			bool locked = false;

			try
			{
				Monitor.Enter(m_BurnLocker, ref locked);

				if (view == null)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "We got a request to start a new job with a view that is null. This is very bad!!!");
					MessageBox.Show("Cannot start a new job with a view that is null");
					return;
				}

				ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "StartCDDVDProcess for view " + view.FileName);

				if (!IsInBurnPhase())
				{
					// The owner is set before StartProcess is started. A second call arriving at
					// once therefore sees the burn phase and queues its view instead of starting a
					// second burn.
					SetBurnOwner(view);
					GenericEventHandler<IReviewExport> method = new GenericEventHandler<IReviewExport>(this.StartProcess);
					// The delegate's BeginInvoke runs StartProcess on a thread-pool thread, so
					// this method releases m_BurnLocker without waiting for the burn.
					method.BeginInvoke(view, null, null);
				}
				else if (m_CDBurnOwner == view)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Trying to start the same job... Ignoring.... This shouldn't happen!!!");
				}
				else
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "CD Burn is in process. queuing ");

					// A view already waiting is not queued a second time.
					if (!m_ViewsWaiting.Contains(view))
						m_ViewsWaiting.Enqueue(view);
					else
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Trying to add a job to a queue while this job supposed to be already in the burn phase!!!: " + view.FileName);
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
			finally
			{
				if (locked)
					Monitor.Exit(m_BurnLocker);
			}
		}
		/// <summary>
		/// Runs on a worker thread. The view prepares its disc write task and then writes to disc.
		/// If preparation fails, the user is told the disc is not ready, and the export goes to
		/// ExportFinished with true, the same flag CancelExport uses.
		/// </summary>
		private void StartProcess(IReviewExport burnProceesView)
		{
			try
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "StartProcess");
				if (burnProceesView != null)
				{
					UpdateText(burnProceesView, "Starting Burn Process");

					if (!burnProceesView.PrepareDiscWriteTask())
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Failed To Create disk write task");
						ExtendedMessageBox.ShowMessage(String.Format("{0}\n", ReviewLocalizationManager.Instance.LocalizeString("cd is not ready.")), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						ExportFinished(burnProceesView, true);
						return;
					}

					burnProceesView.WriteToDisc();
				}
				else
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Cannot start burn process with a view that is null");
					System.Windows.Forms.MessageBox.Show("Cannot start a new job with a view that is null");
				}

			}
			catch (System.IO.IOException err)
			{
				// An IOException lets the user retry. Retry calls this method again with the same
				// view, repeating once per Retry click; Cancel passes the view to ExportFinished.
				DialogResult result = ExtendedMessageBox.ShowMessage(String.Format("Error:\n{0}\n{1}", err.Message, ReviewLocalizationManager.Instance.LocalizeString("Click Retry when ready or cancel the export")), MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk);
				if (result == DialogResult.Retry)
					StartProcess(burnProceesView);
				else
					ExportFinished(burnProceesView, true);
			}

			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
				// Any other exception is logged and the view goes to ExportFinished with true.
				ExportFinished(burnProceesView, true);
			}
		}

		/// <summary>
		/// Null until first read, so the setting is loaded only once.
		/// </summary>
		private bool? m_ExportPandingQueueEnabled = null;
		public bool ExportPandingQueueEnabled
		{
			get
			{
				if (!m_ExportPandingQueueEnabled.HasValue)
				{
					// The setting is read lazily and defaults to true when not set.
					m_ExportPandingQueueEnabled = ReviewHelper.Instance.Settings.GetBoolean("ExportPandingQueueEnabled", true);
				}
				// Once loaded, HasValue is always true, so the result is just the stored setting.
				return m_ExportPandingQueueEnabled.GetValueOrDefault() && m_ExportPandingQueueEnabled.HasValue;
			}
		}

		/// <summary>
		/// Check if enough Space for the operation
		/// </summary>
		/// <returns></returns>
		private bool CheckForEnoughSpace(IReviewExport view)
		{
			try
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "CheckEnoughSpace");
				string exception = view.CheckEnoughSpace();
				ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "CheckEnoughSpace result =" + ((String.IsNullOrEmpty(exception)) ? "true" : exception.ToString()));

				if (!String.IsNullOrEmpty(exception))
				{
					// The view is made visible before the message box so the user can see which
					// export is short of space.
					view.SetViewVisibility(true);

					DialogResult result = DialogResult.Yes;
					result = ExtendedMessageBox.ShowMessage(String.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString(exception), ReviewLocalizationManager.Instance.LocalizeString("Click Retry when ready or cancel the export")), MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk);
					if (result == DialogResult.Retry)
						return CheckForEnoughSpace(view);
					else
					{
						//cut the export
						view.CloseDialogWithNoQuestions = true;
						view.EnableControls(true, false);
						// The close/cancel buttons are re-enabled only when the pending queue
						// setting is on and the view has the matching interface.
						if (ExportPandingQueueEnabled)
						{
							IExportInvestigationView iview = view as IExportInvestigationView;
							if (iview != null)
							{
								iview.SetEnabledCloseCancelButton(true);

							}

							IExportMediaView mview = view as IExportMediaView;
							if (mview != null)
								mview.SetEnabledCloseCancelButton(true);
						}

						return false;
					}
				}

				return true;
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
				// A failed check counts as not enough space.
				return false;
			}
		}

		/// <summary>
		/// Unregister from export events
		/// </summary>
		/// <param name="siteId">the siteId task</param>
		private void FireUnregisterFromEvents(string siteId)
		{
			// Raises the global "ExportQueueCleared" topic with the site ID as its argument.
			this.m_WorkItem.EventTopics["ExportQueueCleared"].Fire(this, new EventArgs<string>(siteId), this.m_WorkItem, PublicationScope.Global);
		}

		/// <summary>
		/// Cancel a Export task
		/// </summary>
		/// <param name="view">the given view to cencel</param>
		public void CancelExport(IReviewExport view)
		{
			// Cancelling goes through the same ExportFinished path as a failed burn, with true as
			// the second argument.
			ExportFinished(view, true);
		}

		/// <summary>
		/// Shows the export view of the node the user double clicked
		/// </summary>
		/// <param name="node">the clicked node</param>
		protected override void OnItemDoubleClicked(NGTreeNode node)
		{
			try
			{
				// The as/is pair is only a type test, so the export's view is shown only when
				// TagObject is an IReviewExport.
				if ((node.TagObject as IReviewExport) is IReviewExport)
					(node.TagObject as IReviewExport).SetViewVisibility(true);

				//remove the node, same as user clicked on the delete button
				if (node.TagObject is Control && (node.TagObject as Control).Parent == null)
				{
					lock (Nodes)
					{
						Remove(node);
					}
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// A helper service to manage disc writes
		/// </summary>
		public IDiscWriterManagerService DiscWriterManagerService
		{
			get
			{
				// Resolved on first use and cached; later accesses return the cached instance.
				if (this.m_DiscWriterManagerService == null)
					this.m_DiscWriterManagerService = WorkItem.Services.Get<IDiscWriterManagerService>();

				return m_DiscWriterManagerService;
			}
		}

		/// <summary>
		/// Event handler that is raised when the application is about to close
		/// </summary>
		[EventSubscription("ApplicationExit", ThreadOption.UserInterface)]
		public void OnApplicationClosing(object sender, EventArgs e)
		{
			try
			{
				// For each waiting export, its temp destination folder is deleted recursively.
				// Each view has its own try, so a failure for one view, including a null Task, is
				// logged and the loop moves on to the rest.
				foreach (IReviewExport view in m_ViewsWaiting)
				{
					try
					{
						if (!String.IsNullOrEmpty(view.Task.TempDestination))
						{
							if (Directory.Exists(view.Task.TempDestination))
								Directory.Delete(view.Task.TempDestination, true);
						}
					}
					catch (Exception err)
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.Message);
					}
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// Format the exoprt view appearance
		/// </summary>
		/// <param name="view">the task view</param>
		public void FormatExportNodeAppearance(IReviewExport view)
		{
			try
			{
				// Uses the same BeginInvoke pattern as UpdateText. Off the UI thread it returns
				// before the node is formatted.
				if (m_Tree.InvokeRequired)
				{
					GenericEventHandler<IReviewExport> method = new GenericEventHandler<IReviewExport>(this.FormatExportNodeAppearance);
					m_Tree.BeginInvoke(method, new object[] { view });
				}
				else
				{
					try
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "FormatExportNodeAppearance");
						NGTreeNode node = FindNodeView(view);
						if (node == null)
						{
							ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "FormatExportNodeAppearance. node == null");
							return;
						}

						// Every sub-item of the node gets a bold copy of its current font; the
						// face and size stay the same.
						foreach (Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdvSubItem subItem in node.SubItems)
							subItem.Font = new Font(subItem.Font, FontStyle.Bold);

						ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "FormatExportNodeAppearance Completed.");
					}
					catch (Exception err)
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
					}
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}


		/// <summary>
		/// Managaes the help request.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="hlpevent">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
		private void m_View_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// notify ShellView to show help
			this.WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>("exportqueue") { }, this.WorkItem, PublicationScope.Global);
		}

		#region Log/PTA
		/// <summary>
		/// Check if there is any export running
		/// </summary>
		/// <param name="siteID">the given SiteID</param>
		/// <returns></returns>
		public bool IsExportInProgressForSite(string siteID)
		{
			lock (Nodes)
			{
				try
				{
					foreach (NGTreeNode node in Nodes)
					{
						IReviewExport v = node.TagObject as IReviewExport;
						if (v != null && v.Task != null && v.Task.Camera != null && v.Task.Camera.SiteID == siteID)
							return true;
					}
					return false;
				}
				catch (Exception err)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
				}
			}

			return false;
		}

		/// <summary>
		/// Any node at all in the queue counts as an export in progress, whatever its state.
		/// </summary>
		public bool IsExportInProgress()
		{
			lock (Nodes)
			{
				if (Nodes != null && Nodes.Count > 0)
					return true;
			}

			return false;
		}
		/// <summary>
		/// Get all export task
		/// </summary>
		/// <returns></returns>
		public List<IReviewVideoExportTask> GetExportTasks()
		{
			List<IReviewVideoExportTask> exportTask = new List<IReviewVideoExportTask>();
			lock (Nodes)
			{
				foreach (NGTreeNode node in Nodes)
				{
					IReviewExport v = node.TagObject as IReviewExport;
					if (v != null && v.Task != null)
						exportTask.Add(v.Task);
				}
			}
			return exportTask;
		}

		/// <summary>
		/// Collects the Tag values set by UpdateExportInvestigationInfo. Nodes whose Tag was never
		/// set, or is not an IExportInfo, are skipped.
		/// </summary>
		public List<IExportInfo> GetExportTasksInfo()
		{
			List<IExportInfo> exportTask = new List<IExportInfo>();
			lock (Nodes)
			{
				foreach (NGTreeNode node in Nodes)
				{
					IExportInfo v = node.Tag as IExportInfo;
					if (v != null)
						exportTask.Add(v);
				}
			}
			return exportTask;
		}
		#endregion

	}
}
