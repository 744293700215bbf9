/*
 * A WinForms user control that fills its area with a single WorkSpaceControl and exposes it
 * through IWorkSpaceLayout and IReviewWorkSpace. Most members forward either to the injected
 * WorkSpaceLayoutPresenter (tile queries, opening and closing tiles) or straight to the grid
 * control (cell lookups, swaps, showing and removing controls). Drag events from the inner control
 * are re-raised as this control's own events, which the interface's drag events subscribe to. The
 * presenter must be injected before OnLoad, which loads the saved layout for LayoutView and then
 * lets the presenter initialize against the built grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.WorkSpace
{
    [SmartPart]
    public class WorkSpaceLayoutView : UserControl,IWorkSpaceLayout, IReviewWorkSpace
    {
        #region Private Members
        /// <summary>
        /// Static, so every instance shares one cursor; it is created from the first constructed
        /// instance's cursor handle and reused after that.
        /// </summary>
        private static Cursor m_Cursor;
        /// <summary>
        /// Holds the layout view name, which is the key for the last saved layout and the value
        /// returned by Name and LayoutView.
        /// </summary>
        private string m_LayoutView;
        /// <summary>
        /// Null until OnLoad runs; ChangeLayout compares against it to skip requests for the layout
        /// already shown.
        /// </summary>
        private string m_CurrentWorkSpaceLayout;
        /// <summary>
        /// The tile currently maximized, or null when none is; IsMaximazied is derived from it.
        /// </summary>
        private IWorkspaceTile m_MaximaziedTile;
        private WorkSpaceLayoutPresenter _presenter;
        private WorkSpaceControl _workSpaceControl;
        private bool m_allowDragDrop = true;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public WorkSpaceLayoutView()
        {
            // Must run before the subscriptions below, because it creates _workSpaceControl;
            // subscribing first would throw a NullReferenceException.
            InitializeComponent();
            _workSpaceControl.DragEnter += _workSpaceControl_DragEnter;
            _workSpaceControl.DragDrop += _workSpaceControl_DragDrop;
            _workSpaceControl.DragOver += _workSpaceControl_DragOver;

            // Only the first instance, or one built after Cur was set to null, creates the shared
            // cursor.
            if (m_Cursor == null)
            {
                m_Cursor = new Cursor(base.Cursor.Handle);
            }
        }
        #endregion

        #region Public Methods

        public void SelectWorkSpace()
        {
            Presenter.Selected = true;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// The three handlers re-raise the inner control's drags through this control's OnDragX
        /// methods, so subscribers to this control's drag events, including those attached through
        /// IWorkSpaceLayout, see drags over the whole grid.
        /// </summary>
        void _workSpaceControl_DragOver(object sender, DragEventArgs e)
        {
            OnDragOver(e);
        }

        void _workSpaceControl_DragDrop(object sender, DragEventArgs e)
        {
            OnDragDrop(e);
        }

        void _workSpaceControl_DragEnter(object sender, DragEventArgs e)
        {
            OnDragEnter(e);
        }

        #endregion

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            // The as cast gives null when no "WorkspaceWorkItem" is registered or it has another
            // type, and the next line then throws a NullReferenceException.
            var wi = _presenter.WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
            _workSpaceControl.LayoutConfig = wi.Controller.LayoutConfigManager;

            m_CurrentWorkSpaceLayout = wi.Controller.WorkSpaceManager.GetLastLayout(m_LayoutView);
            // With no layout recorded for this view name, the grid starts as "2x2".
            m_CurrentWorkSpaceLayout = m_CurrentWorkSpaceLayout == null ? "2x2" : m_CurrentWorkSpaceLayout;

            // The grid is built before the presenter initializes the menu selection and is told
            // the view is ready.
            _workSpaceControl.SetView(m_CurrentWorkSpaceLayout);

            _presenter.InitSelectedMenuItem();
            _presenter.OnViewReady();

            // Called last, so Load event subscribers run only after the layout and presenter are
            // set up.
            base.OnLoad(e);
        }
        #endregion

        #region IWorkSpaceLayout Members

        #region Public Properties
        /// <summary>
        /// Gets the cursor that is set for the WSLayoutView.
        /// </summary>
        public override Cursor Cursor
        {
            // Returns the shared static cursor, not the base control's value.
            get { return Cur; }
            // The assigned value is ignored: any assignment reapplies the shared cursor, so
            // setting a hand cursor leaves base.Cursor equal to Cur.
            set { base.Cursor = WorkSpaceLayoutView.Cur; }
        }

        /// <summary>
        /// Changing Cur alters what every instance's Cursor getter returns, but base.Cursor changes
        /// only when the Cursor setter is next called.
        /// </summary>
        public static Cursor Cur
        {
            get { return m_Cursor; }
            set { m_Cursor = value; }
        }

        public string CurrentWorkSpaceLayout
        {
            get { return m_CurrentWorkSpaceLayout; }
        }

        public bool AllowDragDrop
        {
            get
            {
                return m_allowDragDrop;
            }
            set
            {
                m_allowDragDrop = value;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Expects CommandEventArgs&lt;object&gt; whose Data is an NGToolStripMenuItem; its Text,
        /// such as "2x2", is taken as the layout name. Any other argument shape throws a
        /// NullReferenceException.
        /// </summary>
        public void OnLayoutChangeRequest(object sender, EventArgs e)
        {
            CommandEventArgs<object> ce = e as CommandEventArgs<object>;
            NGToolStripMenuItem item = ce.Data as NGToolStripMenuItem;
            ChangeLayout(item.Text);
        }

        public void ChangeLayout(string layout)
        {
            // Off the UI thread the call is re-run synchronously on the UI thread through Invoke,
            // and this call returns without acting.
            if (InvokeRequired)
            {
                GenericEventHandler<string> method = ChangeLayout;
                Invoke(method, new object[] { layout });
                return;
            }
            // Optimization: No need to process the same layout size.
            if (m_CurrentWorkSpaceLayout != layout)
            {

                // The monitors manager service is optional; when it is registered, this workspace
                // is maximized before the layout changes.
                var service = _presenter.WorkItem.Services.Get<IPCMonitorsManagerService>();
                if (service != null)
                {
                    service.Maximize( this);
                }
                // The field is updated before the presenter rebuilds the layout; a second request
                // with the same text then does nothing.
                m_CurrentWorkSpaceLayout = layout;
                _presenter.ChangeWorkspaceLayout(layout);
            }
        }

        public bool IsMaximazied
        {
            get { return m_MaximaziedTile != null; }
        }

        /// <summary>
        /// Acts as a toggle: with nothing maximized it maximizes the given tile and remembers it;
        /// otherwise it restores the remembered tile and ignores the argument. Calling with A then
        /// B maximizes A, then restores A without maximizing B.
        /// </summary>
        public void MaximizeTile(IWorkspaceTile selectedWorkSpaceTile)
        {
            if (m_MaximaziedTile == null)
            {
                _workSpaceControl.MaximizeTile(selectedWorkSpaceTile);
                m_MaximaziedTile = selectedWorkSpaceTile;
            }
            else
            {
                UnMaximizeTile(m_MaximaziedTile);
            }
        }

        /// <summary>
        /// Does nothing when no tile is maximized. A null argument restores the remembered tile; a
        /// non-null one is restored instead, but the remembered tile is cleared either way before
        /// the grid is resized.
        /// </summary>
        public void UnMaximizeTile(IWorkspaceTile selectedWorkSpaceTile)
        {
            if (m_MaximaziedTile != null)
            {
                if (selectedWorkSpaceTile == null)
                {
                    _workSpaceControl.UnMaximizeTile(m_MaximaziedTile);
                }
                else
                {
                    _workSpaceControl.UnMaximizeTile(selectedWorkSpaceTile);
                }
                m_MaximaziedTile = null;
                _workSpaceControl.ResizeLayout();
            }
        }
        /// <summary>
        /// These internal members pass straight to the grid control without going through the
        /// presenter.
        /// </summary>
        internal void Show(Control control)
        {
            _workSpaceControl.Show(control);
        }

        internal bool Show(Control control, Cell location)
        {
           return _workSpaceControl.Show(control, location);
        }

        internal void ShowTileLocationId(Cell location, int? id)
        {
            _workSpaceControl.ShowTileLocationId(location, id);
        }

        internal void Remove(Control control)
        {
            _workSpaceControl.Remove(control);
        }
        

        internal void Remove(Control control, bool fireSelectedChangedEvent)
        {
            _workSpaceControl.Remove(control, fireSelectedChangedEvent);
        }

        /// <summary>
        /// The tile and panel queries from here on return whatever the presenter computes; this
        /// view adds no filtering.
        /// </summary>
        public IList<T> GetOpenedTileItems<T>(bool all) where T : class
        {
            return _presenter.GetOpenedTileItems<T>(all);
        }

        /// <summary>
        /// Retrieves all the empty and unused tiles in the active tab.
        /// </summary>
        public ArrayList GetAllFreeTiles(string workspaceToExclude)
        {
            return _presenter.GetAllFreeTiles(workspaceToExclude);
        }

        /// <summary>
        /// Retrieves all the tiles in the active tab.
        /// </summary>
        public ArrayList GetAllTiles()
        {
            return _presenter.GetAllTiles();
        }

        public List<ILayoutPanel> GetAvailablePanels(int count, Cell location)
        {
            return _presenter.GetAvailablePanels(count, location);
        }


        /// <summary>
        /// Retrieves the opened tile items of the given workspace.
        /// </summary>
        public ArrayList GetOpenedWorkspaceTileItems(string workSpaceName)
        {
            return _presenter.GetOpenedWorkspaceTileItems(workSpaceName);
        }

        /// <summary>
        /// Retrieves the next taggd(or with matched border) panel in the workspace.
        /// </summary>
        public ILayoutPanel GetNextMarkedTilePanel()
        {
            return _presenter.GetNextMarkedTilePanel();
        }

        /// <summary>
        /// Retrieves all tagged(or with matched border) panels in the workspace.
        /// </summary>
        public ArrayList GetMarkedTiles()
        {
            return _presenter.GetMarkedTiles();
        }

        /// <summary>
        /// Unmarks all tagged(or with matched border) panels in the workspace.
        /// </summary>
        public void UnMarkAllTiles()
        {
            _presenter.UnMarkAllTiles();
        }

        public ILayoutPanel GetTileByContent(IWorkspaceTile tile)
        {
            return _presenter.GetTileByContent(tile);        
        }

        public IList<ILayoutPanel> GetLayoutPanels()
        {
            return _presenter.GetLayoutPanels();
        }

        /// <summary>
        /// Same UI-thread marshaling as ChangeLayout before the presenter closes the tile.
        /// </summary>
        public void CloseTile(string tileID)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<string> method = CloseTile;
                Invoke(method, new object[] { tileID });
                return;
            }

            _presenter.CloseTile(tileID);
        }

        public IWorkspaceTile GetTileByID(string tileID)
        {
            return _presenter.GetTileByID(tileID);
        }

        public WorkSpaceConfig GetLayoutByName(string layoutName)
        {
            return _presenter.GetLayoutByName(layoutName);
        }

        public Cell GetTileLocation(IWorkspaceTile tile)
        {
            return _presenter.GetTileLocation(tile);
        }

        /// <summary>
        /// Cell-based lookups and swaps go to the grid control directly rather than through the
        /// presenter.
        /// </summary>
        public IWorkspaceTile GetTileByCell(Cell cell)
        {
            return _workSpaceControl.GetTileByCell(cell);
        }


        public ILayoutPanel GetLayoutPanelByCell(Cell cell)
        {
            return _workSpaceControl.GetLayoutPanelByCell(cell);
        }

        public void SwapTiles(Cell sourceCell, Cell targetCell)
        {
            _workSpaceControl.SwapTiles(sourceCell,targetCell);
        }

        public void SwapTiles(IWorkspaceTile sourceTile, IWorkspaceTile targetTile)
        {
            // Cell.Empty is passed as the target cell, so this overload swaps by tile identity
            // alone.
            _workSpaceControl.SwapTiles(sourceTile, targetTile, Cell.Empty);
        }

        public void SwapTiles(IWorkspaceTile sourceTile, Cell targetCell)
        {
            _workSpaceControl.SwapTiles(sourceTile, targetCell);
        }

        public void UnSelectSelectedPanel()
        {
            _workSpaceControl.UnSelectSelectedPanel();
        }
        #endregion
        #endregion

        #region IWorkSpaceAccess Members

        #region Public Properties
        /// <summary>
        /// Hides Control.Name and returns the layout view name, so it stays null until LayoutView
        /// is set; Minimize and Maximize log it.
        /// </summary>
        public string Name
        {
            get { return m_LayoutView; }
        }

        #region IWorkSpaceAccess Members

        /// <summary>
        /// Exposes the inner grid; the NextWorkspace and PrevWorkspace setters link grids through
        /// it.
        /// </summary>
        public WorkSpaceControl WorkSpaceControlView
        {
            get { return _workSpaceControl; }
        }
        #endregion
        #endregion

        public WorkSpaceConfig GetLayout(string layoutName)
        {
            return _workSpaceControl.GetLayout(layoutName);
        }

        public int FreeTilesNumber
        {
            get { return _presenter.FreeTilesNumber; }
        }

        public bool Selected
        {
            get { return _presenter.Selected; }
            set { _presenter.Selected = value; }
        }

        public NGToolStripMenuItem LastCheckedItem
        {
            get
            {
                return _presenter.LastCheckedItem;
            }
            set
            {
                _presenter.LastCheckedItem = value;
            }
        }

        /// <summary>
        /// Needs to be set before OnLoad, which uses it to look up the last saved layout.
        /// </summary>
        public string LayoutView
        {
            get { return  m_LayoutView; }
            set { m_LayoutView = value; }
        }

        internal void OpenTiles(IList<IDisplayable> list, Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Cell cell, bool openFileAttachments)
        {
            _presenter.OpenTiles(list, cell, openFileAttachments);
        }

        #region IReviewWorkSpace Members


        /// <summary>
        /// Stored as a link between grid controls; the getter maps back through Parent, which works
        /// because InitializeComponent adds each grid to its own view. A linked grid whose parent
        /// is not a WorkSpaceLayoutView makes the cast throw InvalidCastException.
        /// </summary>
        public WorkSpaceLayoutView NextWorkspace
        {
            get
            {
                if (_workSpaceControl.NextWorkspace == null)
                    return null;
                else
                    return (WorkSpaceLayoutView)_workSpaceControl.NextWorkspace.Parent;
            }
            set
            {
                if (value == null)
                    _workSpaceControl.NextWorkspace = null;
                else
                    _workSpaceControl.NextWorkspace = value.WorkSpaceControlView;
            }
        }

        /// <summary>
        /// Mirrors NextWorkspace for the previous workspace in the chain.
        /// </summary>
        public WorkSpaceLayoutView PrevWorkspace
        {
            get
            {
                if (_workSpaceControl.PrevWorkspace == null)
                    return null;
                else
                    return (WorkSpaceLayoutView)_workSpaceControl.PrevWorkspace.Parent;
            }
            set
            {
                if (value == null)
                    _workSpaceControl.PrevWorkspace = null;
                else
                    _workSpaceControl.PrevWorkspace = value.WorkSpaceControlView;
            }
        }

        public bool IsMasterWorkspace
        {
            get;
            set;
        }

        public string TabName
        {
            get;
            set;
        }

        /// <summary>
        /// Hides the parent form after minimizing it; a missing ParentForm or other failure is
        /// logged at error level with this workspace's name instead of propagating.
        /// </summary>
        public void Minimize()
        {
            try
            {
                ParentForm.WindowState = FormWindowState.Minimized;
                ParentForm.Visible = false;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message + " WName:" + Name);
            }
        }

        /// <summary>
        /// Reverses Minimize: the parent form is maximized and shown again, with failures logged
        /// the same way.
        /// </summary>
        public void Maximize()
        {
            try
            {
                ParentForm.WindowState = FormWindowState.Maximized;
                ParentForm.Visible = true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message + " WName:" + Name);
            }
        }
        

        #endregion

        #endregion

        #region Overriden Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {

            // Handlers are detached on every call, whether or not disposing is true.
            _workSpaceControl.DragEnter -= _workSpaceControl_DragEnter;
            _workSpaceControl.DragDrop -= _workSpaceControl_DragDrop;
            _workSpaceControl.DragOver -= _workSpaceControl_DragOver;


            // Presenter and components are disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing)
            {
                if (_presenter!=null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region TabControl
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._workSpaceControl = new WorkSpaceControl();

            this.Controls.Add(this._workSpaceControl);
            this._workSpaceControl.Dock = DockStyle.Fill;

            this.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion


        #region IWorkSpaceLayout Members

        /// <summary>
        /// CreateNew has ObjectBuilder create a fresh presenter for each view; the setter links the
        /// presenter back to this view, so a null value would throw.
        /// </summary>
        [CreateNew]
        public WorkSpaceLayoutPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }



        #endregion


        #region IWSLayout Implementation
        /// <summary>
        /// The interface's drag events subscribe to this control's own DragDrop, DragEnter and
        /// DragOver, which the inner grid's drags reach through the handlers wired in the
        /// constructor.
        /// </summary>
        event DragEventHandler IWorkSpaceLayout.DragDrop
        {
            add
            {
                this.DragDrop += value;
            }

            remove
            {
                this.DragDrop -= value;

            }
        }

        event DragEventHandler IWorkSpaceLayout.DragEnter
        {
            add
            {
                this.DragEnter += value;
            }

            remove
            {
                this.DragEnter -= value;

            }
        }

        event DragEventHandler IWorkSpaceLayout.DragOver
        {
            add
            {
                this.DragOver += value;
            }

            remove
            {
                this.DragOver -= value;

            }
        }
        #endregion
    }
}
