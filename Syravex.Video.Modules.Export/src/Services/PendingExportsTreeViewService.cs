/*
 * Runs the pending export queue as a multi-column tree in its own shell tab, where each row's Tag
 * holds the export's info object. Insert stamps each row with a running ID before adding it, and
 * SortById and RestoreSort are meant to be called as a pair. The file name and the recording start
 * and stop times can be edited in place: the view calls the show and cancel callbacks registered
 * in SetEditableControls, and those callbacks attach and detach the key and focus handlers that
 * validate the edit. An edit that passes validation is written both to the cell and to the node's
 * export info, with times converted to UTC. Other code can query the queue through
 * GetPendingExports, IsExportInProgress and IsExportInProgressForSite, each of which takes a lock
 * on Nodes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Export.Entities;
using Syravex.Video.Modules.Export.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Text.RegularExpressions;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Export.Services
{
    public class PendingExportsTreeViewService : BaseTreeViewService, IPendingExportsTreeViewService
    {
        /// <summary>
        /// Regex character class tested by HandleFileTextEdit; a match anywhere rejects the name.
        /// In this verbatim string, \\ matches one backslash and "" matches one double quote, so
        /// "clip:1" is rejected while "clip 1" and "clip.1" pass.
        /// </summary>
        const string FILE_NAME_EXCLUDED_CHARACTERS = @"[`~!$%^&#@/\\:*?<>|""]";

        PendingExportsTreeView m_View;

        /// <summary>
        /// Static, so IDs keep rising across every instance of this service and are not reset
        /// anywhere in this class.
        /// </summary>
        private static int m_Counter;

        /// <summary>
        /// Given to the tree in Init with ColumnNumber 0, the zero-width column that holds the
        /// unpadded counter text.
        /// </summary>
        private PendingQueueTreeIDComparer m_pendingQueueTreeIDComparer;
        NGCustomTreeColumn m_ExportNameColumn;
        NGCustomTreeColumn m_ExportTypeColumn;
        NGCustomTreeColumn m_RecordingStartTimeColumn;
        NGCustomTreeColumn m_RecordingStopTimeColumn;
        NGCustomTreeColumn m_TestColumn;
        NGCustomTreeColumn m_IdColumn;


        private PendingExportsWrapperView m_PendingQueueWrapperView;
        /// <summary>
        /// Resolves the layout service from the WorkItem on first use and caches it for later
        /// calls.
        /// </summary>
        private IShellLayoutViewService LayoutService
        {
            get
            {
                if (m_layoutService == null)
                {
                    m_layoutService = WorkItem.Services.Get<IShellLayoutViewService>();
                }
                return m_layoutService;
            }
        }


        IShellLayoutViewService m_layoutService;

        /// <summary>
        /// Saved by SortById and read back by RestoreSort; null means there is no sort to restore.
        /// </summary>
        private TreeColumnAdv m_OriginalSortColumn;

        private SortOrder m_OriginalSortOrder;

        /// <summary>
        /// Builds the tab, the columns, the default sort and the editors. The columns and sort are
        /// set up after base.Init(m_View), which is given the view.
        /// </summary>
        protected override void Init()
        {
            // Adding TreeView to Workspace
            m_PendingQueueWrapperView = m_WorkItem.SmartParts.AddNew<PendingExportsWrapperView>("PendingQueueTreeView");
            m_PendingQueueWrapperView.Presenter = new PendingExportsWrapperViewPresenter();
            m_PendingQueueWrapperView.Presenter.WorkItem = WorkItem;

            // The wrapper view hosts the actual tree control; from here on, the service drives
            // that inner tree.
            m_View = m_PendingQueueWrapperView.PendingQueueTree;

            string name = ReviewLocalizationManager.Instance.LocalizeString("pending queue");

            // The tab gets the key "PendingQueueTab" and the localized caption; the flash that
            // follows finds the tab by that same caption.
            LayoutService.AddNewTab(m_PendingQueueWrapperView, name, "PendingQueueTab");

            LayoutService.AddFlashToTab(ReviewLocalizationManager.Instance.LocalizeString("pending queue"), System.Drawing.Color.LightBlue);

            base.Init(m_View);
            m_View.SelectionMode = TreeSelectionMode.SingleSelect;
            m_Tree.ShowRootLines = false;

            #region Columns

            // Zero width keeps this column hidden. It holds the raw counter value that Insert
            // places in subitem 0, which the custom comparer reads.
            m_TestColumn = new NGCustomTreeColumn();
            m_TestColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("");
            m_TestColumn.Width = 0;

            m_IdColumn = new NGCustomTreeColumn();
            m_IdColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("id");
            m_IdColumn.Width = 25;

            m_ExportNameColumn = new NGCustomTreeColumn();
            m_ExportNameColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("file name");
            m_ExportNameColumn.Width = 340;
            m_ExportNameColumn.SortOrder = SortOrder.Descending;
            
            m_ExportTypeColumn = new NGCustomTreeColumn();
            m_ExportTypeColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("export type");
            m_ExportTypeColumn.Width = 130;
            m_ExportTypeColumn.SortOrder = SortOrder.Descending;
            
            m_RecordingStartTimeColumn = new NGCustomTreeColumn();
            m_RecordingStartTimeColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("recording start time");
            m_RecordingStartTimeColumn.Width = 290;

            m_RecordingStopTimeColumn = new NGCustomTreeColumn();
            m_RecordingStopTimeColumn.Text = ReviewLocalizationManager.Instance.LocalizeString("recording stop time");
            m_RecordingStopTimeColumn.Width = 290;

            // The order here fixes the subitem indexes: 0 hidden ID, 1 shown ID, 2 file name, 3
            // export type, 4 start time, 5 stop time. Insert and the date format handler depend on
            // this order.
            m_Tree.Columns.AddRange(new NGCustomTreeColumn[] { m_TestColumn, m_IdColumn, m_ExportNameColumn, m_ExportTypeColumn, m_RecordingStartTimeColumn, m_RecordingStopTimeColumn });
            #endregion

            // Newer rows carry larger counter values, so the queue starts sorted by ID in
            // descending order.
            m_Tree.AutoSortFirstTimeColumn = m_IdColumn;
            m_Tree.Sort(SortOrder.Descending);

            SetEditableControls();

            m_pendingQueueTreeIDComparer = new PendingQueueTreeIDComparer() { ColumnNumber = 0 };
            m_Tree.CustomComparer = m_pendingQueueTreeIDComparer;
        }

        /// <summary>
        /// Switches the sort to the ID column in descending order and saves the current column and
        /// order for RestoreSort. From a worker thread it only queues itself on the tree through
        /// BeginInvoke, so the sort may not have run yet when the call returns.
        /// </summary>
        public void SortById()
        {
            if (m_Tree.InvokeRequired)
            {
                GenericEventHandler evt = new GenericEventHandler(SortById);
                m_Tree.BeginInvoke(evt, new object[0]);
            }
            else
            {
                // A second SortById without a RestoreSort in between saves the ID column itself,
                // and the user's earlier sort is lost.
                m_OriginalSortColumn = m_Tree.AutoSortFirstTimeColumn;
                m_OriginalSortOrder = m_Tree.AutoSortFirstTimeColumn.SortOrder;
                m_Tree.AutoSortFirstTimeColumn = m_IdColumn;
                m_Tree.Sort(SortOrder.Descending);
            }


        }

        /// <summary>
        /// Wraps the caller's subitems into a new node. The caller supplies the cells from the file
        /// name column onward, and this method puts the two ID cells in front of them.
        /// </summary>
        public void Insert(NGTreeNode parent, NGTreeNodeSubItem[] children, int index, object obj, object tag)
        {
            // Example: with m_Counter at 7 and four caller cells, the result is "7", "  7 ", then
            // the four cells, six in all to match the six columns.
            NGTreeNodeSubItem[] newchildren = new NGTreeNodeSubItem[children.Length + 2];
            newchildren[0] = new NGTreeNodeSubItem(m_Counter.ToString());
            newchildren[1] = new NGTreeNodeSubItem("  " + m_Counter.ToString() + " ");
            
            int offset = 2;
            foreach (NGTreeNodeSubItem n in children)
            {
                newchildren[offset] = n;
                offset++;
            }
            // The node text and the hidden cell hold the same counter value. obj becomes Tag,
            // which every query in this class reads as the export info.
            NGTreeNode node = new NGTreeNode(m_Counter.ToString(), newchildren);
            node.Tag = obj;
            node.TagObject = tag;
            // The counter advances before the insert, so it still advances even if the overridden
            // Insert later skips or fails.
            m_Counter++;
            Insert(parent, node, index);
        }

        /// <summary>
        /// Undoes SortById, marshalling through the tree in the same way.
        /// </summary>
        public void RestoreSort()
        {
            if (m_Tree.InvokeRequired)
            {
                GenericEventHandler evt = new GenericEventHandler(RestoreSort);
                m_Tree.BeginInvoke(evt, new object[0]);
            }
            else 
            {
                // Does nothing unless SortById saved a column; clearing the saved state afterwards
                // makes a second call a no-op.
                if (m_OriginalSortColumn != null )
                {
                    m_Tree.AutoSortFirstTimeColumn = m_OriginalSortColumn;
                    m_Tree.Sort(m_OriginalSortOrder);
                    m_OriginalSortColumn = null;
                    m_OriginalSortOrder = SortOrder.None;
                }
            }
        }

        /// <summary>
        /// Only the file name, start time and stop time columns get editors; the ID and export type
        /// cells are not registered and stay read-only.
        /// </summary>
        private void SetEditableControls()
        {
            TextBox txtFileName = new TextBox();
            NumericUpDown txtRecordingStartTime = new NumericUpDown();
            DateTimePicker dtpRecordingStartTime = new DateTimePicker();
            DateTimePicker dtpRecordingStopTime = new DateTimePicker();

            // Date text is always the UI culture's short date pattern followed by the configured
            // time format. For example, with "M/d/yyyy" and a time format of "HH:mm", it is
            // "M/d/yyyy HH:mm". The same format is rebuilt wherever cell text is written or
            // parsed, so pickers and cells stay in step.
            string dateAndTimeFormat = string.Format("{0} {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);
            dtpRecordingStartTime.Format = DateTimePickerFormat.Custom;
            dtpRecordingStartTime.CustomFormat = dateAndTimeFormat;
            dtpRecordingStopTime.Format = DateTimePickerFormat.Custom;
            dtpRecordingStopTime.CustomFormat = dateAndTimeFormat;

            txtRecordingStartTime.Maximum = Int32.MaxValue;


            // CancelChangesOnLostFocus is false for all three editors because their own LostFocus
            // handlers validate the edit and commit it.
            m_View.EditableColumnControls.Add(m_ExportNameColumn, new EditableColumnData()
            {
                EditableControl = txtFileName,
                OnEditableControlShow = FileNameEditableControlShow,
                OnCancelChanges = CancelFileNameChanges,
                CancelChangesOnLostFocus = false
            });

            m_View.EditableColumnControls.Add(m_RecordingStartTimeColumn, new EditableColumnData()
            {
                EditableControl = dtpRecordingStartTime,
                OnEditableControlShow = RecordingStartTimeEditableControlShow,
                OnCancelChanges = CancelRecordingStartTimeChanges,
                CancelChangesOnLostFocus = false
            });

            m_View.EditableColumnControls.Add(m_RecordingStopTimeColumn, new EditableColumnData()
            {
                EditableControl = dtpRecordingStopTime,
                OnEditableControlShow = RecordingStopTimeEditableControlShow,
                OnCancelChanges = CancelRecordingStopTimeChanges,
                CancelChangesOnLostFocus = false
            });
        }


        /// <summary>
        /// Called by the event broker on the UI thread when the date or time preference changes. It
        /// rewrites the time cells of video exports from their stored UTC values, converted to
        /// local time for each camera's site.
        /// </summary>
        [EventSubscription("DateTimeFormatUpdate", ThreadOption.UserInterface)]
        public void OnDateTimeFormatPrefernceChanged(object sender, System.EventArgs e)
        {
            try
            {
                string dateAndTimeFormat = string.Format("{0} {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);
                // Nodes whose Tag is not IExportVideoInfo are left as they are. An exception on
                // any node is logged and stops the loop, so rows after it keep the old format.
                foreach (NGTreeNode node in Nodes)
                {
                    IExportVideoInfo vInfo = node.Tag as IExportVideoInfo;
                    if (vInfo != null)
                    {
                        string startTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(vInfo.StartDate, vInfo.Camera.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateAndTimeFormat);
                        string stopTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(vInfo.EndDate, vInfo.Camera.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateAndTimeFormat);
                        // Subitems 4 and 5 are the start and stop columns, counting the two ID
                        // cells that Insert puts in front.
                        node[4].Text = startTime;
                        node[5].Text = stopTime;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        #region Recording Start Time
        /// <summary>
        /// Detaches the handlers added by RecordingStartTimeEditableControlShow, so that a later
        /// edit does not fire them twice.
        /// </summary>
        public void CancelRecordingStartTimeChanges(Control sender, string input)
        {
            DateTimePicker txt = (DateTimePicker)sender;
            txt.KeyDown -= new KeyEventHandler(dtpRecordingStartTime_KeyDown);
            txt.LostFocus -= new EventHandler(dtpRecordingStartTime_LostFocus);
        }

        /// <summary>
        /// Gets the cell's current text. An empty cell cancels the edit at once. Otherwise the
        /// picker is given the current format and is armed for Enter and focus loss.
        /// </summary>
        public void RecordingStartTimeEditableControlShow(Control sender, string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                m_View.CancelChanges();
                return;
            }
            DateTimePicker txt = (DateTimePicker)sender;
            string dateAndTimeFormat = string.Format("{0} {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);
            txt.Format = DateTimePickerFormat.Custom;
            txt.CustomFormat = dateAndTimeFormat;
            // The original value is kept in Tag so that HandleDateTimeChange can put it back when
            // validation fails.
            txt.Tag = Convert.ToDateTime(input);
            txt.KeyDown += new KeyEventHandler(dtpRecordingStartTime_KeyDown);
            txt.LostFocus += new EventHandler(dtpRecordingStartTime_LostFocus);
        }

        /// <summary>
        /// Leaving the picker validates the value and shows a message if it is rejected.
        /// </summary>
        void dtpRecordingStartTime_LostFocus(object sender, System.EventArgs e)
        {
            try
            {
                AcceptStartTime(sender, true);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error updating record start editable control for column due to this error: " + ex.Message);
            }
        }

        /// <summary>
        /// Enter validates without a message; a rejected value is simply reverted to the original.
        /// </summary>
        void dtpRecordingStartTime_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    AcceptStartTime(sender, false);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error updating record start editable control for column due to this error: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the selected row's stop time from its cell text, parsed with the current culture,
        /// and pairs it with the picker's new start value.
        /// </summary>
        private void AcceptStartTime(object sender, bool showMessage)
        {
            DateTimePicker currentPicker = (DateTimePicker)sender;

            string stopTimeStr = m_View.GetValueOfCell(m_View.SelectedNode, m_RecordingStopTimeColumn);
            DateTime stopTime = DateTime.Parse(stopTimeStr);
            DateTime startTime = currentPicker.Value;

            HandleDateTimeChange(m_RecordingStartTimeColumn, currentPicker, startTime, stopTime, false, showMessage);
        }
        #endregion

        /// <summary>
        /// Same as the start-time Enter handler, but for the stop picker.
        /// </summary>
        void dtpRecordingStopTime_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    AcceptEndTime(sender, false);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error updating record start editable control for column due to this error: " + ex.Message);
            }
        }

        /// <summary>
        /// Mirror of AcceptStartTime: the start time comes from the cell text and the new stop time
        /// comes from the picker.
        /// </summary>
        private void AcceptEndTime(object sender, bool showMessage)
        {
            DateTimePicker currentPicker = (DateTimePicker)sender;

            string recordStartTimeString = m_View.GetValueOfCell(m_View.SelectedNode, m_RecordingStartTimeColumn);
            DateTime startTime = DateTime.Parse(recordStartTimeString);
            DateTime stopTime = currentPicker.Value;


            HandleDateTimeChange(m_RecordingStopTimeColumn, currentPicker, startTime, stopTime, false, showMessage);
        }

        /// <summary>
        /// Leaving the stop picker validates the value and shows a message if it is rejected.
        /// </summary>
        void dtpRecordingStopTime_LostFocus(object sender, System.EventArgs e)
        {
            try
            {
                AcceptEndTime(sender, true);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error updating record start editable control for column due to this error: " + ex.Message);
            }
        }

        /// <summary>
        /// Shared validation and commit for both time columns. The range is rejected when stop is
        /// before start or when it spans more than ExportConstant.MAX_HOURS_TO_EXPORT hours; a
        /// rejected edit is reverted to the picker's Tag and left open. An accepted edit is saved
        /// as text and also written to the node's export info.
        /// </summary>
        private void HandleDateTimeChange(NGCustomTreeColumn editedColumn, DateTimePicker editedPickerDateTimePicker, DateTime startTime, DateTime stopTime, bool shouldContinueEditing, bool showMessage)
        {
            // Equal times pass this check. Example: start 10:00 and stop 09:00 fails here, while
            // 10:00 to 10:00 is a zero-hour range that goes on to the duration check.
            if (stopTime < startTime)
            {
                if (showMessage){
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("invalid stop time: stop time must be bigger than start time."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                editedPickerDateTimePicker.Value = (DateTime)editedPickerDateTimePicker.Tag;
                return;
            }
            // TotalHours is fractional, so a range only just over the limit, even by minutes, is
            // rejected.
            if (stopTime.Subtract(startTime).TotalHours > ExportConstant.MAX_HOURS_TO_EXPORT)
            {

                if (showMessage){
                    string message = ReviewLocalizationManager.Instance.LocalizeString("time duration for exported video query can not exceed") + " " + ExportConstant.MAX_HOURS_TO_EXPORT.ToString() + " " + ReviewLocalizationManager.Instance.LocalizeString("Hours");
                    ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                editedPickerDateTimePicker.Value = (DateTime)editedPickerDateTimePicker.Tag;
                return;
            }

            string dateAndTimeFormat = string.Format("{0} {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);
            // Both callers pass false for shouldContinueEditing, so an accepted value ends the
            // edit.
            m_View.SaveAndEndEdit(editedPickerDateTimePicker.Value.ToString(dateAndTimeFormat), shouldContinueEditing);

            // The cell text is already saved at this point. A row whose Tag is not
            // IExportVideoInfo keeps the new text, but nothing is written back to its model, and
            // the error is logged.
            if (m_View.SelectedNode != null)
            {
                if (m_View.SelectedNode.Tag is IExportVideoInfo)
                {
                    if (editedColumn == m_RecordingStartTimeColumn)
                    {
                        // The picker shows site-local time, so it is converted back to UTC for the
                        // camera's site before it is stored. This is the inverse of the conversion
                        // in OnDateTimeFormatPrefernceChanged.
                        DateTime utcTime = ReviewHelper.Instance.DateTimeManager.ToUTC(editedPickerDateTimePicker.Value, ((IExportVideoInfo)m_View.SelectedNode.Tag).Camera.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode);
                        ((IExportVideoInfo)m_View.SelectedNode.Tag).StartDate = utcTime;
                    }
                    else
                    {
                        DateTime utcTime = ReviewHelper.Instance.DateTimeManager.ToUTC(editedPickerDateTimePicker.Value, ((IExportVideoInfo)m_View.SelectedNode.Tag).Camera.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode);
                        ((IExportVideoInfo)m_View.SelectedNode.Tag).EndDate = utcTime;
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Could not parse start recording export info from node!!! - unable to update pending tast with information.");
                }
            }
        }

        #region Recording Stop Time

        /// <summary>
        /// Detaches the stop picker handlers, as CancelRecordingStartTimeChanges does for the start
        /// picker.
        /// </summary>
        public void CancelRecordingStopTimeChanges(Control sender, string input)
        {
            DateTimePicker txt = (DateTimePicker)sender;
            txt.KeyDown -= new KeyEventHandler(dtpRecordingStopTime_KeyDown);
            txt.LostFocus -= new EventHandler(dtpRecordingStopTime_LostFocus);
        }

        /// <summary>
        /// Same flow as RecordingStartTimeEditableControlShow, but for the stop picker.
        /// </summary>
        public void RecordingStopTimeEditableControlShow(Control sender, string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                m_View.CancelChanges();
                return;
            }
            DateTimePicker txt = (DateTimePicker)sender;
            string dateAndTimeFormat = string.Format("{0} {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);
            txt.Format = DateTimePickerFormat.Custom;
            txt.CustomFormat = dateAndTimeFormat;
            txt.Tag = DateTime.Parse(input);
            txt.KeyDown += new KeyEventHandler(dtpRecordingStopTime_KeyDown);
            txt.LostFocus += new EventHandler(dtpRecordingStopTime_LostFocus);
        }
        #endregion

        #region File Name
        /// <summary>
        /// Validates the name with messages and then detaches both file name handlers. The handlers
        /// are removed even when the name is rejected, and the rejected edit stays unsaved.
        /// </summary>
        void txtFileName_LostFocus(object sender, System.EventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                HandleFileTextEdit(sender, true);
                txt.KeyDown -= new KeyEventHandler(txtFileName_KeyDown);
                txt.LostFocus -= new EventHandler(txtFileName_LostFocus);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Checks the typed name in order: it must not be empty, must not start with a space, and
        /// must not contain an excluded character. The Tag must be IExportInfo, and no other queued
        /// export may have the same name in the same destination. The first failure returns without
        /// saving, and only a name that passes every check is written to the model and the cell.
        /// </summary>
        private void HandleFileTextEdit(object sender, bool showMessage)
        {
            TextBox txt = (TextBox)sender;
            string input = txt.Text;

            // With no selected node, all checks are skipped and the text is saved to the cell
            // only.
            if (SelectedNode != null)
            {
                if (string.IsNullOrEmpty(input))
                {
                    if (showMessage){
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("can't leave an empty file name"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
                // Only a leading space is rejected; a trailing space passes here. The video
                // duplicate check trims names, so trailing spaces do not get around it.
                if (input.StartsWith(" "))
                {
                    if (showMessage)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("File name cannot start with space character"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
                if (Regex.IsMatch(input, FILE_NAME_EXCLUDED_CHARACTERS))
                {
                    if (showMessage)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("A file name cannot contain any of the following characters:") + "[ ` ~ ! $ % ^ & # . @ / \\ : * ? < > | \" ]", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }

                // Unlike the other checks, this failure is logged, not shown, and only when
                // showMessage is true.
                if (!(SelectedNode.Tag is IExportInfo))
                {
                    if (showMessage)
                    {
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Could not retreive file name export info from node!!! - unable to update pending task with information.");
                    }
                    return;
                }

                // The overload is chosen by the static type of the third argument: video info goes
                // to the trimming overload, and investigation info goes to the exact-match
                // overload below.
                if (SelectedNode.Tag is IExportVideoInfo && FileNameExists(input, (SelectedNode.Tag as IExportVideoInfo).Destination, SelectedNode.Tag as IExportVideoInfo))
                {

                    if (showMessage)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("specified file already exists. please enter a different name"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
                if (SelectedNode.Tag is ExportInvestigationInfo && FileNameExists(input, (SelectedNode.Tag as ExportInvestigationInfo).Destination, SelectedNode.Tag as ExportInvestigationInfo))
                {

                    if (showMessage)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("specified file already exists. please enter a different name"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }


                if (SelectedNode.Tag is IExportInfo)
                {
                    ((IExportInfo)SelectedNode.Tag).FileName = input;
                }
            }

            // Reached either when the selected node is null or when every check passed and the
            // file name has been stored.
            m_View.SaveAndEndEdit(input, false);

        }

        /// <summary>
        /// Enter validates without messages and removes only the KeyDown handler. LostFocus stays
        /// attached, so when focus leaves later, a still-unsaved name is checked again, this time
        /// with messages.
        /// </summary>
        void txtFileName_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                if (e.KeyCode == Keys.Enter)
                {
                    HandleFileTextEdit(sender, false);
                    txt.KeyDown -= new KeyEventHandler(txtFileName_KeyDown);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Detaches both file name handlers when the view cancels the edit.
        /// </summary>
        public void CancelFileNameChanges(Control sender, string input)
        {
            TextBox txt = (TextBox)sender;
            txt.KeyDown -= new KeyEventHandler(txtFileName_KeyDown);
            txt.LostFocus -= new EventHandler(txtFileName_LostFocus);
        }

        /// <summary>
        /// Arms the text box for Enter and focus loss, and selects all the text so that typing
        /// replaces the old name.
        /// </summary>
        public void FileNameEditableControlShow(Control sender, string input)
        {

            TextBox txt = (TextBox)sender;
            txt.KeyDown += new KeyEventHandler(txtFileName_KeyDown);
            txt.LostFocus += new EventHandler(txtFileName_LostFocus);
            txt.SelectAll();
        }
        #endregion

        /// <summary>
        /// Publishes the node under the context menu globally, so that other modules can build the
        /// menu entries.
        /// </summary>
        protected override void OnContextMenuOpening(NGTreeNode node)
        {
            m_WorkItem.EventTopics["PendingQueueContextMenuOpening"].Fire(this, new EventArgs<NGTreeNode>(node), m_WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Marshals to the UI thread (told by the shell: the tree, in a tab not shown yet, may
        /// have no handle). A node already in the tree is logged and skipped. Each real
        /// add flashes the tab DodgerBlue, while Init first flashed it LightBlue.
        /// </summary>
        public override void Insert(NGTreeNode parent, NGTreeNode child, int index)
        {
            try
            {
                // Marshals through the shared UI sync control, not through m_Tree as the sort
                // methods do.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<NGTreeNode, NGTreeNode, int> evt = Insert;
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(evt, new object[] { parent, child, index });
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, "Adding a new export tree node to the tree list.");

                    // Contains is checked before the lock is taken, and the lock covers only the
                    // base insert.
                    if (!Nodes.Contains(child))
                    {

                        lock (Nodes)
                        {
                            base.Insert(parent, child, index);
                        }

                        LayoutService.AddFlashToTab(ReviewLocalizationManager.Instance.LocalizeString("pending queue"), System.Drawing.Color.DodgerBlue);

                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Trying to add an existing node");
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns a snapshot of every row's Tag in current node order. A row whose Tag is not
        /// IExportInfo adds a null entry. If enumeration throws, the error is logged and the
        /// partial list is returned.
        /// </summary>
        public List<IExportInfo> GetPendingExports()
        {
            List<IExportInfo> exportsInQueue = new List<IExportInfo>();
            try
            {
                lock (Nodes)
                {
                    foreach (NGTreeNode node in Nodes)
                    {
                        exportsInQueue.Add(node.Tag as IExportInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.Message);
            }
            return exportsInQueue;
        }

        /// <summary>
        /// Exact-match duplicate check used for investigation exports. A match needs the same file
        /// name and the same destination on a different info object, so the item being renamed
        /// never conflicts with itself. On an exception, it logs and returns false.
        /// </summary>
        private bool FileNameExists(string fileName, string destinationFolder, ExportInvestigationInfo info)
        {
            try
            {
                lock (Nodes)
                {
                    foreach (NGTreeNode node in Nodes)
                    {
                        IExportVideoInfo vidInfo = node.Tag as IExportVideoInfo;
                        if (vidInfo != null)
                        {
                            // Both the name and the destination comparisons here are ordinal and
                            // case-sensitive.
                            if (vidInfo.FileName == fileName && vidInfo.Destination == destinationFolder && vidInfo != info)
                                return true;

                        }
                        else
                        {
                            if (node.Tag is ExportInvestigationInfo)
                            {
                                ExportInvestigationInfo invInfo = node.Tag as ExportInvestigationInfo;
                                if (invInfo.FileName == fileName && invInfo.Destination == destinationFolder && invInfo != info)
                                    return true;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// Duplicate check used for video exports. It trims both names before comparing, so "clip"
        /// and "clip " count as the same, but destinations must still match exactly. Reference
        /// inequality skips the edited item itself.
        /// </summary>
        private bool FileNameExists(string fileName, string destinationFolder, IExportVideoInfo info)
        {
            try
            {
                lock (Nodes)
                {
                    foreach (NGTreeNode node in Nodes)
                    {

                        IExportVideoInfo vidInfo = node.Tag as IExportVideoInfo;

                        if (vidInfo != null)
                        {
                            if (vidInfo.FileName.Trim() == fileName.Trim() && vidInfo.Destination == destinationFolder && vidInfo != info)
                                return true;
                        }
                        else
                        {
                            if (node.Tag is ExportInvestigationInfo)
                            {
                                ExportInvestigationInfo invInfo = node.Tag as ExportInvestigationInfo;
                                if (invInfo.FileName.Trim() == fileName.Trim() && invInfo.Destination == destinationFolder && invInfo != info)
                                    return true;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// True when any queued video export's camera, or any queued investigation export's
        /// investigation, has the given site ID. Rows with a null camera or a null investigation
        /// are skipped, and an exception is logged and reported as false.
        /// </summary>
        public bool IsExportInProgressForSite(string siteID)
        {
            try
            {
                lock (Nodes)
                {
                    foreach (NGTreeNode node in Nodes)
                    {
                        IExportVideoInfo vidInfo = node.Tag as IExportVideoInfo;
                        if (vidInfo != null)
                        {
                            if (vidInfo.Camera != null && vidInfo.Camera.SiteID == siteID)
                                return true;

                        }
                        ExportInvestigationInfo expInvInfo = node.Tag as ExportInvestigationInfo;
                        if (expInvInfo != null && expInvInfo.Investigation != null && expInvInfo.Investigation.SiteID == siteID)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Treats any row at all in the tree as an export in progress, whatever its Tag holds.
        /// </summary>
        public bool IsExportInProgress()
        {
            lock (Nodes)
            {
                if (Nodes != null && Nodes.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
