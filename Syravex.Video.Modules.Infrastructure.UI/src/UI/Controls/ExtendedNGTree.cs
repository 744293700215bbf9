using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Represents a tree control in review
    /// </summary>
    public class ExtendedNGTree : NGTree
    {
        /// <summary>
        /// Gets a readonly variable that contains all editable column controls
        /// </summary>
        public Dictionary<TreeColumnAdv, EditableColumnData> EditableColumnControls { get; private set; }

        /// <summary>
        /// Gets or sets a boolean flag if to cancel changes when escape button is pressed
        /// </summary>
        public bool CancelChangesOnEscapePressed { get; set; }
        
        /// <summary>
        /// Gets or sets a boolean flag if to cancel changes when loosing focus
        /// </summary>
        public bool CancelChangesOnLostFocus { get; set; }

        /// <summary>
        /// Gets or sets if the tree is in editing mode
        /// </summary>
        public bool IsEditing
        {
            get
            {
                // Backing field kept separate so the setter stays private while the getter is
                // public.
                return m_IsEditing;
            }
            private set
            {
                m_IsEditing = value;
            }
        }

        /// <summary>
        /// Editing state: set together by OnMouseDown and cleared together by ResetEditableData.
        /// </summary>
        private TreeNodeAdvSubItem m_tnsSelectedSubItem = null;
        private TreeColumnAdv m_tcaSelectedCol = null;
        private int m_nSelectedColumn = 0;
        private int m_nColLeft = 0;
        private bool m_bSuppressResize = false;
        /// <summary>
        /// True only between EnableCellEditBox and the next CancelChanges or a final
        /// SaveAndEndEdit.
        /// </summary>
        private bool m_IsEditing = false;
        /// <summary>
        /// Empty means no cell is being edited; OnMouseDown only starts a new edit while this
        /// equals Empty.
        /// </summary>
        private EditableColumnData m_colData = EditableColumnData.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExtendedNGTree()
            : base()
        {
            // Ends an open edit before the column sort runs, so the editor is not left over a cell
            // that has moved.
            this.BeforeColumnSort += new TreeColumnChangedEventHandler(ExtendedNGTree_BeforeColumnSort);
            // Callers fill this before the control is created; OnCreateControl attaches only the
            // entries present at that moment.
            this.EditableColumnControls = new Dictionary<TreeColumnAdv, EditableColumnData>();
            this.CancelChangesOnEscapePressed = true;
            this.CancelChangesOnLostFocus = true;
            this.IsEditing = false;
            // Built-in label editing is turned off so the attached editor controls are the only
            // way to edit a cell.
            this.SuppressLabelEdit = true;
        }

        /// <summary>
        /// Overriden as OnCreateControls is final
        /// </summary>
        protected override void OnCreateControl()
        {
            // Base creation and the editor setup below must run on the control's own thread, so
            // the call is marshalled and this pass returns.
            if (this.InvokeRequired)
            {
                GenericEventHandler onCreateControl = (base.OnCreateControl);
                this.Invoke(onCreateControl);
                return;
            }

            base.OnCreateControl();

            // add the editable combobox and other controls on the tree
            foreach(EditableColumnData a_data in EditableColumnControls.Values)
            {
                // Editors start hidden and are shown only over the clicked cell by
                // EnableCellEditBox.
                a_data.EditableControl.Visible = false;
                Controls.Add(a_data.EditableControl);
                a_data.EditableControl.KeyDown += new KeyEventHandler(EditableControl_KeyDown);
                // Focus loss from the editor itself is handled separately from the tree's own
                // OnLostFocus.
                a_data.EditableControl.LostFocus += new EventHandler(EditableControl_LostFocus);
            }
        }

        /// <summary>
        /// Handle before tree node sort, because when our editable combobox is active and coulmn header clicked
        /// then a click event of the combobox happens and not the header. 
        /// So we activate tree end edit, and then the sort happens automatically.
        /// </summary>
        private void ExtendedNGTree_BeforeColumnSort(object sender, TreeViewColumnSelectedChangedEventArgs e)
        {
            // Here this flag also governs sorting: a header click while editing cancels the edit
            // rather than saving it.
            if (CancelChangesOnLostFocus && IsEditing)
            {
                CancelChanges();
            }
        }

        /// <summary>
        /// Handle editable control lost focus
        /// </summary>
        private void EditableControl_LostFocus(object sender, EventArgs e)
        {
            // No null check follows, so only Control instances may raise this handler.
            Control a_senderAsControl = sender as Control;

            if(CancelChangesOnLostFocus)
            {
                // cancel only if difference is valid
                if (!a_senderAsControl.RectangleToScreen(a_senderAsControl.ClientRectangle).Contains(Cursor.Position) && m_colData.CancelChangesOnLostFocus)
                {
                    CancelChanges();
                }
            }      
        }

        /// <summary>
        /// Handle escape key down change
        /// </summary>
        private void EditableControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape only cancels; no key here commits a value.
            if (CancelChangesOnEscapePressed && e.KeyCode == Keys.Escape)
            {
                CancelChanges();
            }       
        }

        /// <summary>
        /// Handle horizontal scroll event of the tree
        /// </summary>
        /// <param name="sender"> The scroll caller</param>
        /// <param name="se">the scroll event data</param>
        protected override void OnHScroll(object sender, ScrollEventArgs se)
        {
            // Scroll failures are logged and swallowed, so a fault in cancelling never stops
            // scrolling.
            try
            {
                // If the editable control is shown then cancel its change 
                if (IsEditing && m_colData.EditableControl != null && m_colData.EditableControl.Visible)
                {
                    CancelChanges();
                }

                // Call the default behaviour
                base.OnHScroll(sender,se);

            }
            catch(Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// handle vertical scroll event
        /// </summary>
        protected override void OnVScroll(object sender, ScrollEventArgs se)
        {
            try
            {
                // If the editable control is shown and scrolling then cancel the change
                if (IsEditing && m_colData.EditableControl != null && m_colData.EditableControl.Visible)
                {
                    CancelChanges();
                }

                // Call the default behaviour
                base.OnVScroll(sender, se);

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Handle mouse down event
        /// </summary>
        /// <param name="e">Mouse event args</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Call default implementation
            base.OnMouseDown(e);

            // Exceptions are logged; m_tcaSelectedCol may be null when the message is built, since
            // it is set only for a valid column.
            try
            {
                // The user selected to edit cell, we should show the combobox
                if (e.Button == MouseButtons.Left && e.Clicks == 1 && SelectedNode != null)
                {
                    // First check if the user left clicked, 
                    // then if he got one or more selected node, and lastly 
                    // if is not editing already.
                    // if true, then try to edit the cell.
                    if (m_colData == EditableColumnData.Empty)
                    {
                        // find if got coulmn and if the clicked coulmn contains our editable combobox
                        m_nSelectedColumn = GetSelectedColumn(e.Location, out m_nColLeft);
                        m_tnsSelectedSubItem = GetSubItemAtPoint(e.Location);

                        // -1 means the click was past the last column or inside the 5-pixel margin
                        // at its right edge.
                        if (m_nSelectedColumn >= 0)
                        {
                            m_tcaSelectedCol = Columns[m_nSelectedColumn];
                        }

                        // if conversion is successful then we got our combobox column
                        if (m_nSelectedColumn != -1 && m_tnsSelectedSubItem != null && EditableColumnControls.TryGetValue(m_tcaSelectedCol, out m_colData))
                        {
                            // Show edit box with selected column
                            EnableCellEditBox();
                        }
                    }
                    // Invalid selection, if the user clicked somewhere else then the combobox should cancel the edit
                    else if (CancelChangesOnLostFocus && m_tnsSelectedSubItem != GetSubItemAtPoint(e.Location))
                    {
                        CancelChanges();
                    }
                }
                // Invalid selection, if the user clicked somewhere else then the combobox should cancel the edit
                else if (m_tnsSelectedSubItem != null && CancelChangesOnLostFocus && m_tnsSelectedSubItem != GetSubItemAtPoint(e.Location))
                {
                    CancelChanges();
                }
            }
            catch (Exception ex)
            {
                // Error
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error showing editable control for column '" + m_tcaSelectedCol.Text + "' due to this error: " + ex.Message);
            }
        }

        /// <summary>
        /// OnDispose  
        /// </summary>
        protected override void Dispose(bool disposing)
        {      
            // Editors are detached only when disposing is false, that is, from a finalizer-driven
            // call.
            base.Dispose(disposing);
            if (!disposing)
            {
                // Controls may already be unavailable after base disposal; nothing is detached
                // then.
                if (Controls == null)
                {
                    return;
                }

                // remove all editable controls that we added
                foreach (EditableColumnData a_data in EditableColumnControls.Values)
                {
                    // Only editors actually added in OnCreateControl are unhooked and removed.
                    if (Controls.Contains(a_data.EditableControl))
                    {
                        a_data.EditableControl.KeyDown -= new KeyEventHandler(EditableControl_KeyDown);
                        a_data.EditableControl.LostFocus -= new EventHandler(EditableControl_LostFocus);
                        Controls.Remove(a_data.EditableControl);
                    }
                }
            }
        }

        /// <summary>
        /// Handle control lost focus
        /// </summary>
        /// <param name="e"> The event args</param>
        protected override void OnLostFocus( System.EventArgs e )
        {
            // Call default implementation
            base.OnLostFocus(e);
            // Losing focus to another control cancels, as long as an edit is open.
            if(CancelChangesOnLostFocus && IsEditing)
            {
                CancelChanges();
            }
        }

        /// <summary>
        /// This methods enables the editing of the desired cell <para/>
        /// It displayes the control and sets its location on the selected cell
        /// </summary>
        private void EnableCellEditBox()
        {
            // Positions and focuses the editor, so it must run on the UI thread; called from a
            // background thread it re-enters itself through Invoke.
            if (this.InvokeRequired)
            {
                GenericEventHandler enableCellEditBox = (EnableCellEditBox);
                this.Invoke(enableCellEditBox);
                return;
            }

            // Columns are fixed while editing so they cannot be resized or moved under the
            // positioned editor; ResetEditableData unfixes them.
            SetCoulmnFixedState(true);
            // The editor starts with the cell's current text and exactly the column's width.
            m_colData.EditableControl.Text = m_tnsSelectedSubItem.Text;
            m_colData.EditableControl.Width = m_tcaSelectedCol.Width;
            m_colData.EditableControl.Top = GetEditCellTop();
            // Left is recomputed from column widths, not taken from m_nColLeft.
            m_colData.EditableControl.Left = GetColXCoord(Columns[m_nSelectedColumn]);
            m_colData.EditableControl.Visible = true;
            // Focus is given before IsEditing is set, so the editor's focus events fire while
            // IsEditing is still false.
            m_colData.EditableControl.Focus();
            IsEditing = true;

            // The show callback runs after the editor is visible and focused, receiving the editor
            // and the cell's original text.
            if(m_colData.OnEditableControlShow != null)
            {
                new OnEditableControlShowDelegate(m_colData.OnEditableControlShow.Invoke).
                    Invoke(m_colData.EditableControl, m_tnsSelectedSubItem.Text);
            }
        }

        private void SetCoulmnFixedState(bool isColumnsFixed)
        {
            // Every column must be an NGCustomTreeColumn or the cast in the loop throws.
            foreach (NGCustomTreeColumn col in Columns)
            {
                col.IsFixed = isColumnsFixed;
            }
        }

        /// <summary>
        /// This method gets the current selected column
        /// </summary>
        /// <param name="coords"> The mouse coords</param>
        /// <param name="leftCoord"> The left coord of the column</param>
        private int GetSelectedColumn(Point coords, out int leftCoord)
        {
            // -1 on the out value means no column was found.
            leftCoord = -1;
            m_nColLeft = 0;
            int totalColWidth = 0;
            int colCnt = 0;

            // get the selected column depending on the left mouse coord
            while (colCnt < Columns.Count && totalColWidth < coords.X)
            {
                totalColWidth += Columns[colCnt++].Size.Width;
            }

            // Error reading left coord - Someone clicked on a bad place in the specific column
            // or not on a column at all
            if (totalColWidth < coords.X + 5) // +5 means to have 5 pixel margin for error
            { 
                return -1; 
            }

            // Otherwise calc the selected column left coord and return
            // the col index _minus one_ because on the colCnt loop
            // we increment +1
            int leftColCoord = totalColWidth;
            // The left edge is the running total minus the chosen column's width: 180 - 80 = 100.
            leftCoord = leftColCoord - ((Columns[colCnt - 1])).Size.Width;
            return colCnt - 1;
        }

        /// <summary>
        /// This method gets the top coord of the edit subitem
        /// </summary>
        /// <returns> the height from top</returns>
        private int GetEditCellTop()
        {
            // rowIndex is passed on but the Y position comes from SelectedNode's bounds.
            int rowIndex = SelectedNode.Index;
            return GetRowYCoord(rowIndex);
        }

        /// <summary>
        /// This method reset all the private members
        /// </summary>
        private void ResetEditableData()
        {
            // Unfixes columns and hides the editor before the fields that refer to it are cleared.
            SetCoulmnFixedState(false);

            if(m_colData.EditableControl != null)
            {
                m_colData.EditableControl.Visible = false;
            }

            m_colData = EditableColumnData.Empty;
            m_tnsSelectedSubItem = null;
            m_tcaSelectedCol = null;
            // -1 here matches GetSelectedColumn's meaning of no column.
            m_nSelectedColumn = -1;
            m_nColLeft = -1;
        }

        /// <summary>
        /// This method calculates the left coord of the specific column
        /// </summary>
        /// <param name="col"> the specific column </param>
        /// <returns> the left coord of the columns</returns>
        private int GetColXCoord(TreeColumnAdv col)
        {
            int colXCoord = 0;
            int index = 0;

            // calc the left coord of the specific column
            while (index < Columns.Count && col != Columns[index])
            {
                colXCoord += Columns[index].Width;
                index++;
            }

            // if idx is invalid, then return
            if (index == Columns.Count)
            {
                return -1;
            }

            return colXCoord;
        }

        /// <summary>
        /// This method calculates the row's coordinate of the selected row
        /// </summary>
        /// <param name="rowIdx"> the specific row </param>
        /// <returns> the top coord of the selected row</returns>
        private int GetRowYCoord(int rowIdx)
        {
            // The Y position always comes from the selected node, whatever row index is passed;
            // with no selection the top is 0.
            if (SelectedNode == null)
            {
                return 0;
            }

            Rectangle subItemTextRect = SelectedNode.Bounds;          
            return subItemTextRect.Y; 
        }

        /// <summary>
        /// Gets the cell text in a specific node and column
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="col">The interesting column</param>
        /// <returns>The cell value</returns>
        public string GetValueOfCell(TreeNodeAdv node, TreeColumnAdv col)
        {
            // Returns null for null arguments or when no subitem is found at the computed point.
            if (col == null || node == null)
            {
                return null;
            }

            // The point is the cell's top-left corner, in the same coordinates GetSubItemAtPoint
            // uses for mouse clicks.
            int colXCoord = GetColXCoord(col);
            int rowYCoord = node.Bounds.Y;
            TreeNodeAdvSubItem subNode = GetSubItemAtPoint(colXCoord, rowYCoord);

            if (subNode == null)
            {
                return null;
            }

            return subNode.Text;
        }

        /// <summary>
        /// Cancels any active changes to the selected subitem and restores its original value anyway
        /// </summary>
        public void CancelChanges()
        {
            // Runs on the UI thread; called from another thread it is marshalled there and this
            // call returns after it completes.
            if (InvokeRequired)
            {
                GenericEventHandler generic = (CancelChanges);
                Invoke(generic);
                return;
            }

            try
            {
                // The cancel callback gets the editor and the cell's stored text, so the editor
                // can be set back to the old value.
                if (m_colData.OnCancelChanges != null)
                {
                    new OnCancelChangesDelegate(m_colData.OnCancelChanges.Invoke).
                        Invoke(m_colData.EditableControl, m_tnsSelectedSubItem.Text);
                }

                // Clears the edit even if no callback is set; if the callback throws, the edit is
                // not reset, but IsEditing is still cleared in finally.
                ResetEditableData();
            }
            catch (Exception ex)
            {
                // Error
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Unable cancel changes of editable control for column '" + m_tcaSelectedCol.Text + "' due to this error: " + ex.Message);
            }
            finally
            {
                // IsEditing becomes false in all cases, even if the reset failed.
                IsEditing = false;
            }
        }

        /// <summary>
        /// Sets the given text for the cell and ends the editing (unless shouldContinueEditing is true)
        /// </summary>
        /// <param name="sChanges">The new subitem value</param>
        /// <param name="shouldContinueEditing">Should we end it? usualy True if user changed the value for the given editableControl value</param>
        public void SaveAndEndEdit(string sChanges, bool shouldContinueEditing)
        {
            // Marshalled to the UI thread with both arguments, as with CancelChanges.
            if (InvokeRequired)
            {
                GenericEventHandler<string, bool> generic = (SaveAndEndEdit);
                Invoke(generic, new object[] { sChanges, shouldContinueEditing });
                return;
            }

            try
            {
                // With no open edit the text is dropped and nothing happens.
                if (m_colData != EditableColumnData.Empty)
                {
                    // The cell text changes right away; shouldContinueEditing only decides whether
                    // the editor stays open.
                    m_tnsSelectedSubItem.Text = sChanges;

                    if (!shouldContinueEditing)
                    {
                        ResetEditableData();
                    }
                }
            }
            catch (Exception ex)
            {
                // Error
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Unable save changes of editable control for column '" + m_tcaSelectedCol.Text + "' due to this error: " + ex.Message);
            }
            finally
            {
                // IsEditing stays true when editing continues, so later scroll or focus loss can
                // still cancel it.
                if (!shouldContinueEditing)
                {
                    IsEditing = false;
                }
            }
        }
    }
}
