using System;
using System.Diagnostics;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Export.Services
{
	/// <summary>
	/// The ends of an export in the queue: finished, partly written to disc, or failed with a retry.
	/// </summary>
	internal partial class ExportQueueManagerService
	{
		/// <summary>
		/// Winds an export up: frees the burner (and hands it to the next waiting export), clears
		/// the temp folder, leaves the site's export events when it was the site's last export,
		/// removes the row from the queue and shows the dialog again when asked.
		/// </summary>
		/// <param name="view">the finished export</param>
		/// <param name="showView">true to show the export dialog again</param>
		public void ExportFinished(IReviewExport view, bool showView)
		{
			try
			{
				if (view == null)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "ExportFinished called with a null view");
					return;
				}

				ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ExportFinished for view " + view.FileName);
				string siteID = (view.Task != null && view.Task.Camera != null) ? view.Task.Camera.SiteID : null;

				bool wasBurnOwner = m_CDBurnOwner == view;
				if (wasBurnOwner)
					SetBurnOwner(null);
				else
					m_ViewsWaiting.Remove(view);

				ClearTempDirectory(view.TempDestinationFolder);
				UnregisterFromExportEventsIfRequired(view);
				CleanViewNode(view);
				UpdateExportUIDialog(view, showView);

				if (siteID != null && !IsExportInProgressForSite(siteID))
					FireUnregisterFromEvents(siteID);

				if (wasBurnOwner)
					StartNextWaitingBurn();
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// Some files did not fit on the disc: the burner is freed and the export waits at the end
		/// of the burn queue for another disc, keeping its disc-write task.
		/// </summary>
		/// <param name="view">the export with files left</param>
		/// <param name="showView">true to show the export dialog again</param>
		public void ExportPartiallyFinished(IReviewExport view, bool showView)
		{
			try
			{
				if (view == null)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "ExportPartiallyFinished called with a null view");
					return;
				}

				ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ExportPartiallyFinished for view " + view.FileName);
				if (m_CDBurnOwner == view)
					SetBurnOwner(null);

				if (!m_ViewsWaiting.Contains(view))
					m_ViewsWaiting.Enqueue(view);

				UpdateText(view, "Waiting in queue");
				UpdateExportUIDialog(view, showView);
				StartNextWaitingBurn();
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// The disc write failed: the user is told why and either writes the same task again
		/// (the export keeps the burner) or cancels, which finishes the export.
		/// </summary>
		/// <param name="view">the failed export</param>
		/// <param name="errorMessage">the failure's message, may be null</param>
		public void ExportFailedRetry(IReviewExport view, string errorMessage)
		{
			try
			{
				if (view == null)
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "ExportFailedRetry called with a null view");
					return;
				}

				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Disc write failed for view " + view.FileName + ": " + errorMessage);
				view.SetViewVisibility(true);
				DialogResult result = ExtendedMessageBox.ShowMessage(String.Format("Error:\n{0}\n{1}", errorMessage, ReviewLocalizationManager.Instance.LocalizeString("Click Retry when ready or cancel the export")), MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk);
				if (result == DialogResult.Retry)
				{
					SetBurnOwner(view);
					GenericEventHandler<IReviewExport> method = new GenericEventHandler<IReviewExport>(this.StartProcess);
					method.BeginInvoke(view, null, null);
				}
				else
				{
					view.CloseDialogWithNoQuestions = true;
					ExportFinished(view, true);
				}
			}
			catch (Exception err)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, err.ToString());
			}
		}

		/// <summary>
		/// Hands the free burner to the first export waiting for it, once its disc has room;
		/// an export whose user cancels at the space check is finished.
		/// </summary>
		private void StartNextWaitingBurn()
		{
			if (IsInBurnPhase() || m_ViewsWaiting.Count == 0)
				return;

			IReviewExport next = m_ViewsWaiting.Dequeue();
			if (CheckForEnoughSpace(next))
				StartCDDVDProcess(next);
			else
				ExportFinished(next, true);
		}
	}
}
