/*
 * Lays out a grid of LayoutPanel tiles from a named WorkSpaceConfig, places view controls into the
 * panels, and tracks which panel is selected and which is maximized. SetView and ShowLayout look a
 * layout up by name and hand it to ReorderLayout. ReorderLayout reuses panels that already hold a
 * view, creates new ones, merges spanning cells, rebuilds m_Panels and m_PanelByCell together, and
 * closes tiles that no longer fit. Workspaces are chained through NextWorkspace and PrevWorkspace,
 * and most queries walk that chain until it ends or returns to this instance, so free panels,
 * marked tiles and the selection are found across all linked workspaces. Methods that change
 * panels marshal onto the UI thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.Collections;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using GenericEventHandler = Syravex.Video.Modules.Infrastructure.Interface.GenericEventHandler;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Player.Views;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace Syravex.Video.Modules.WorkSpace
{
    /// <summary>
    /// Needs a parent implementing IReviewWorkSpace before a layout is applied, because
    /// ReorderLayout and CreatePanels read the parent's LayoutView to build each Cell.
    /// </summary>
    public class WorkSpaceControl : UserControl
    {
        private WorkSpaceConfig m_WorkSpaceConfig = null;
        private LayoutConfigManager m_LayoutConfig = null;
        /// <summary>
        /// Pixel gap between panels and around the grid edge. With a width of 728, 2 columns and a
        /// gap of 2, each panel is (728 - 2*3) / 2 = 361 wide. PreviewMode sets it to 1.
        /// </summary>
        private int SPACE = 2;
        private Color borderColor = Color.FromArgb(22, 46, 74);
        private LayoutPanel m_SelectedPanel;
        private List<LayoutPanel> m_Panels = new List<LayoutPanel>();
        /// <summary>
        /// Holds only panels that are visible. Positions covered by a merge are nulled in
        /// MergeCells and skipped by CreatePanels, so a merged block appears once, under its
        /// top-left cell.
        /// </summary>
        private Dictionary<Cell, LayoutPanel> m_PanelByCell = new Dictionary<Cell, LayoutPanel>();
        /// <summary>
        /// Set by SetView and ShowLayout. It can differ from m_WorkSpaceConfig, which only
        /// ReorderLayout sets: ShowLayout stores null for an unknown name but leaves the grid as it
        /// is. UpdateCurrentLayout edits this layout's Cells.
        /// </summary>
        private WorkSpaceConfig m_CurrentWorkSpaceLayout = null;
        /// <summary>
        /// Grid geometry of the maximized panel, saved so UnMaximizeTile can put it back.
        /// </summary>
        private Size m_OrigUnmaximizedTileSize = Size.Empty;
        private Point m_OrigUnmaximizedTileLocation = Point.Empty;
        /// <summary>
        /// Sizes of the other filled panels, recorded just before MaximizeTile shrinks them to
        /// Size.Empty.
        /// </summary>
        private Dictionary<LayoutPanel, Size> m_sizesAfterMaxmize = new Dictionary<LayoutPanel, Size>();
        public event GenericEventHandler<Control> SelectedPanelChanged;
        /// <summary>
        /// ResizeLayout checks this after every resize and stretches the panel again, so it stays
        /// maximized when the control changes size.
        /// </summary>
        private LayoutPanel m_MaximazedPanel = null;
        private Image m_BackImage;
        private LinearGradientBrush m_Brush;
        private ColorBlend m_BackgroundBlend;
        private bool m_PreviewMode;
        private IContainer components = null;

        /// <summary>
        /// Supplies a custom accessibility object for this control.
        /// </summary>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new WorkspaceControlAcessibleObject(this);
        }

        /// <summary>
        /// Must be set before SetView or ShowLayout; while it is null, GetLayout finds no layout.
        /// </summary>
        public LayoutConfigManager LayoutConfig
        {
            get { return m_LayoutConfig; }
            set { m_LayoutConfig = value; }
        }


        /// <summary>
        /// Next workspace in the chain. Chain walks stop at null or when they come back to this
        /// instance, so the chain may be a ring.
        /// </summary>
        WorkSpaceControl m_NextWorkspace;
        public WorkSpaceControl NextWorkspace
        {
            get { return m_NextWorkspace; }
            set { m_NextWorkspace = value; }
        }
        WorkSpaceControl m_PrevWorkspace;

        public WorkSpaceControl PrevWorkspace
        {
            get { return m_PrevWorkspace; }
            set { m_PrevWorkspace = value; }
        }

        /// <summary>
        /// Falls back to the layout named "2x2" when the requested name is not found. The match is
        /// case-insensitive because it goes through GetLayout.
        /// </summary>
        public void SetView(string layotView)
        {
            m_CurrentWorkSpaceLayout = GetLayout(layotView);
            if (m_CurrentWorkSpaceLayout == null)
            {
                m_CurrentWorkSpaceLayout = GetLayout("2x2");
            }
            ReorderLayout(m_CurrentWorkSpaceLayout);

        }

        /// <summary>
        /// The fixed BackColor is replaced by the skin colour straight away in InitSkin. The
        /// SkinChanged subscription is removed again in Dispose.
        /// </summary>
        public WorkSpaceControl()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(134, 151, 151);
            this.Resize += new EventHandler(WorkSpaceControl_Resize);
            InitSkin();
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
        }

        /// <summary>
        /// Reads the background colour from the current skin and repaints. Skin changes re-run it
        /// through Instance_SkinChanged.
        /// </summary>
        public void InitSkin()
        {
            this.BackColor = SkinManager.Instance.GetColor("WorkSpaceControl", "BackgroundColor");
            this.Invalidate();
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        void WorkSpaceControl_Resize(object sender, EventArgs e)
        {
            ResizeLayout();
        }

        /// <summary>
        /// Trims and lower-cases both names, so " 2X2 " matches "2x2". Returns the first match, or
        /// null when there is no LayoutConfig or no layout matches.
        /// </summary>
        public WorkSpaceConfig GetLayout(string layoutName)
        {
            if (m_LayoutConfig != null)
            {
                foreach (WorkSpaceConfig config in m_LayoutConfig.Layouts)
                {
                    if (config.LayoutName.Trim().ToLower() == layoutName.Trim().ToLower())
                    {
                        return config;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Detaches event handlers only from empty panels. Panels that hold a view may have just
        /// been reused by ReorderLayout and keep their wiring. Child controls are not removed here;
        /// CreatePanels does that.
        /// </summary>
        public void Clear()
        {
            foreach (LayoutPanel panel in m_Panels)
            {
                if (panel.ViewControl == null)
                {
                    UnregisterLayoutPanel(panel);
                }

            }
            m_Panels.Clear();
            m_PanelByCell.Clear();
            m_MaximazedPanel = null;
        }

        /// <summary>
        /// Setting AllowDrop to false also marks the panel as unwired. CreatePanels re-runs
        /// InitPanel on any panel whose AllowDrop is false.
        /// </summary>
        private void UnregisterLayoutPanel(LayoutPanel panel)
        {
            panel.DragEnter -= new DragEventHandler(p_DragEnter);
            panel.DragDrop -= new DragEventHandler(p_DragDrop);
            panel.MouseDown -= new MouseEventHandler(panel_MouseDown);
            panel.SelectedPanelChanged -= new GenericEventHandler<Control>(panel_SelectedPanelChanged);
            panel.AllowDrop = false;
            panel.UnregisterEvents();
        }

        /// <summary>
        /// Returns null when the total and virtual cell counts are equal, which ReorderLayout takes
        /// to mean nothing is merged.
        /// </summary>
        private List<string> GetMergedCells(WorkSpaceConfig config)
        {
            if (config.TotalCellCount == config.VirtualCellCount) return null;

            List<string> mergedCells = new List<string>();
            // Collects "row,column" keys for every cell a merge covers except its top-left one. A
            // merge at row 0, column 1 spanning 2 rows and 2 columns yields "0,2", "1,1" and
            // "1,2".
            foreach (MergedCells cells in config.MergedCells)
            {
                for (int y = 0; y < cells.RowsCount; y++)
                {
                    for (int x = 0; x < cells.ColunmsCount; x++)
                    {
                        if (y != 0 || x != 0)
                        {
                            mergedCells.Add((cells.StartPostionRows + y).ToString() + "," + (cells.StartPostionColumn + x).ToString());
                        }
                    }
                }
            }
            return mergedCells;
        }

        /// <summary>
        /// Layout most recently applied by ReorderLayout.
        /// </summary>
        internal WorkSpaceConfig Config
        {
            get { return m_WorkSpaceConfig; }
        }

        /// <summary>
        /// Returns the pixels left over by the integer division of panel sizes. A width of 729 with
        /// 2 columns and a gap of 2 gives panels of (729 - 6) / 2 = 361, leaving 729 - (722 + 6) =
        /// 1.
        /// </summary>
        public Size GetRightBorderWidth()
        {
            if (m_WorkSpaceConfig != null)
            {
                WorkSpaceConfig config = m_WorkSpaceConfig;
                int width = (this.ClientRectangle.Width - SPACE * (config.LayoutColumns + 1)) / config.LayoutColumns;
                int bWidth = this.ClientRectangle.Width - (width * config.LayoutColumns + SPACE * (config.LayoutColumns + 1));
                int height = (this.ClientRectangle.Height - SPACE * (config.LayoutRows + 1)) / config.LayoutRows;
                int bHeight = (this.ClientRectangle.Height) - (height * config.LayoutRows + SPACE * (config.LayoutRows + 1));
                return new Size(bWidth, bHeight);
            }
            return Size.Empty;
        }

        /// <summary>
        /// Lets other code raise this control's DragDrop event with its own arguments.
        /// </summary>
        internal void InvokeDragDrop(object sender, DragEventArgs e)
        {
            this.OnDragDrop(e);
        }

        /// <summary>
        /// Rebuilds the grid for the given layout. New panel positions come from the control's
        /// current client size, and ResizeLayout recomputes them at the end.
        /// </summary>
        private void ReorderLayout(WorkSpaceConfig config)
        {
            // Paired with the ResumeLayout call at the end so the panels are not laid out
            // repeatedly while they are being moved and added.
            SuspendLayout();

            m_WorkSpaceConfig = config;

            int panelWidth = (this.ClientRectangle.Width - SPACE * (config.LayoutColumns + 1)) / config.LayoutColumns;
            // Same integer formula as ResizeLayout: client height minus one gap per row plus one,
            // divided by the row count.
            int panelHeigh = (this.ClientRectangle.Height - SPACE * (config.LayoutRows + 1)) / config.LayoutRows;

            // Row index to column index to panel. The rows are filled here and then passed to
            // MergeCells and CreatePanels.
            Dictionary<int, Dictionary<int, LayoutPanel>> tempRows = new Dictionary<int, Dictionary<int, LayoutPanel>>();
            int locationX = SPACE;
            int locationY = SPACE;

            List<string> merged = GetMergedCells(config);
            // Panels that currently show a view, queued so their views carry over into the first
            // cells of the new grid.
            Queue<LayoutPanel> usedPanels = GetNonFreePanels();

            for (int i = 0; i < config.LayoutRows; i++)
            {
                locationX = SPACE;
                // Row i starts below i panels and i gaps plus the top margin. With a height of 237
                // and a gap of 2, row 1 starts at 2 + 237 + 2 = 241.
                locationY = SPACE + i * panelHeigh + i * SPACE;
                tempRows[i] = new Dictionary<int, LayoutPanel>();
                for (int j = 0; j < config.LayoutColumns; j++)
                {
                    if (merged != null)
                    {
                        string key = i.ToString() + "," + j.ToString();
                        // A covered cell gets a throwaway placeholder so MergeCells can index it.
                        // MergeCells then sets that slot to null.
                        if (merged.Contains(key))
                        {
                            tempRows[i][j] = new LayoutPanel();
                            continue;
                        }
                    }
                    LayoutPanel panel = null;
                    // Once all reused panels are placed, fresh panels are created and wired
                    // through InitPanel.
                    if (usedPanels.Count == 0)
                    {
                        panel = new LayoutPanel();
                        InitPanel(panel);
                        panel.IsMerged = false;
                    }
                    else
                    {
                        panel = usedPanels.Dequeue();
                        panel.IsMerged = false;
                    }
                    panel.Width = panelWidth;
                    panel.Height = panelHeigh;
                    panel.Location = new Point(locationX, locationY);
                    locationX += panelWidth + SPACE;
                    tempRows[i][j] = panel;

                    string layoutView = ((IReviewWorkSpace)Parent).LayoutView;
                    // Cell is built with the column first and the row second. A cell listed in the
                    // layout's Cells comes back marked.
                    if (config.Cells.Contains(new Cell(j, i, layoutView)))
                    {
                        panel.Marked = true;
                    }
                    else
                    {
                        panel.Marked = false;
                    }

                }
            }
            // Runs after the new grid is built, so empty old panels are detached, while reused
            // panels keep their handlers and stay in tempRows.
            Clear();

            // Each merge widens its top-left panel and nulls the other panels it covers before
            // CreatePanels registers the grid.
            foreach (MergedCells cells in config.MergedCells)
            {
                MergeCells(tempRows, cells.StartPostionRows, cells.StartPostionColumn, cells.RowsCount, cells.ColunmsCount);
            }
            CreatePanels(tempRows);
            bool free = false;
            // Panels still queued had views but found no cell in the new layout, so their tiles
            // are closed with Close(false).
            foreach (LayoutPanel panel in usedPanels)
            {
                IWorkspaceTile panelTile = panel.ViewControl as IWorkspaceTile;
                if (panel == m_SelectedPanel)
                {
                    free = true;
                }
                if (panelTile != null)
                {
                    panelTile.Close(false);
                }
            }

            // If the selected panel was one of the dropped panels, selection moves to the top-left
            // cell. Otherwise the previous selection is applied again.
            if (free)
            {
                if (tempRows.Count > 0 && tempRows[0].Count > 0)
                {
                    SelectPanel(tempRows[0][0]);
                }
            }
            else if (m_SelectedPanel != null)
            {
                SelectPanel(m_SelectedPanel);
            }

            ResizeLayout();
            // Fires the global WorkSpaceLayoutChanged event topic once the new grid is sized.
            ReviewHelper.Instance.WorkItem.EventTopics["WorkSpaceLayoutChanged"].Fire(this, new EventArgs(), ReviewHelper.Instance.WorkItem, PublicationScope.Global);
            ResumeLayout();
        }

        /// <summary>
        /// Handles a panel reporting a selection change. An empty panel does not become selected;
        /// selection moves to the first filled panel found in this workspace or the ones after it.
        /// </summary>
        void panel_SelectedPanelChanged(Control control)
        {
            LayoutPanel panel = control as LayoutPanel;
            if (panel.ViewControl == null)
            {
                List<LayoutPanel> panels = GetNextNonFreePanelsFromAllWorkspaces(1, null);
                if (panels.Count > 0)
                {
                    SelectPanel(panels[0]);
                    return;
                }

                // If nothing was found going forward, walks backwards through PrevWorkspace and
                // searches from each of those workspaces in turn.
                WorkSpaceControl ws = PrevWorkspace;
                while (ws != this && ws != null)
                {
                    panels = ws.GetNextNonFreePanelsFromAllWorkspaces(1, null);
                    if (panels.Count > 0)
                    {
                        break;
                    }
                    ws = ws.PrevWorkspace;
                }
                if (panels.Count > 0)
                {
                    SelectPanel(panels[0]);
                    return;
                }

                // No filled panel anywhere: subscribers are told with null.
                SelectedPanelChanged(null);
                return;
            }

            m_SelectedPanel = control as LayoutPanel;
            m_SelectedPanel.Select();
            if (SelectedPanelChanged != null)
            {
                SelectedPanelChanged(m_SelectedPanel.ViewControl);
            }
        }

        /// <summary>
        /// Clicking an empty panel fires the global TileClicked event topic carrying that panel.
        /// Clicking a filled panel that is not already selected selects it.
        /// </summary>
        void panel_MouseDown(object sender, MouseEventArgs e)
        {
            LayoutPanel panel = sender as LayoutPanel;
            if (panel.ViewControl == null)
            {
                // in case the view control of the selected Item is empty
                ReviewHelper.Instance.WorkItem.EventTopics["TileClicked"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<ILayoutPanel>(panel),
                   ReviewHelper.Instance.WorkItem, PublicationScope.Global);
            }
            else if (m_SelectedPanel != panel && panel.ViewControl != null)
            {
                // Receives the previously selected panel before the field is updated to the
                // clicked one.
                panel.SelectPanel(m_SelectedPanel);
                m_SelectedPanel = panel;
            }
        }

        /// <summary>
        /// Clears the selection in this workspace only.
        /// </summary>
        public void UnSelectSelectedPanel()
        {
            if (m_SelectedPanel != null)
            {
                m_SelectedPanel.UnSelectPanel();
                m_SelectedPanel = null;
            }
        }

        /// <summary>
        /// Wraps the drop with the panel's cell, so handlers of this control's DragDrop learn which
        /// grid cell was hit.
        /// </summary>
        void p_DragDrop(object sender, DragEventArgs e)
        {
            LayoutPanel panel = sender as LayoutPanel;
            ExtendedDragEventArgs ee = new ExtendedDragEventArgs(e, panel.ControlLocation);
            OnDragDrop(ee);
        }

        /// <summary>
        /// Same wrapping for DragEnter, so handlers see the target cell while dragging.
        /// </summary>
        void p_DragEnter(object sender, DragEventArgs e)
        {
            LayoutPanel panel = sender as LayoutPanel;
            ExtendedDragEventArgs ee = new ExtendedDragEventArgs(e, panel.ControlLocation);
            OnDragEnter(ee);
        }

        /// <summary>
        /// Returns -1 when no layout is current, which also happens after ShowLayout is given an
        /// unknown name.
        /// </summary>
        public int TotalCellCount
        {
            get
            {
                if (m_CurrentWorkSpaceLayout != null)
                {
                    return m_CurrentWorkSpaceLayout.TotalCellCount;
                }
                return -1;
            }
        }

        private void WorkSpaceControl_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Panels take the control's background colour and forward drag, mouse-down and selection
        /// events here. AllowDrop set to true also flags the panel as wired.
        /// </summary>
        private void InitPanel(LayoutPanel panel)
        {
            panel.BackColor = BackColor;
            panel.AllowDrop = true;
            panel.DragEnter += new DragEventHandler(p_DragEnter);
            panel.DragDrop += new DragEventHandler(p_DragDrop);
            panel.MouseDown += new MouseEventHandler(panel_MouseDown);
            panel.SelectedPanelChanged += new GenericEventHandler<Control>(panel_SelectedPanelChanged);
        }

        /// <summary>
        /// Copies the current child controls first, so that controls can be removed after the
        /// collection has been enumerated.
        /// </summary>
        private void CreatePanels(Dictionary<int, Dictionary<int, LayoutPanel>> tempColumnList)
        {
            List<Control> controlsToRemove = new List<Control>();
            foreach (Control control in Controls)
            {
                controlsToRemove.Add(control);
            }

            foreach (KeyValuePair<int, Dictionary<int, LayoutPanel>> keyValue in tempColumnList)
            {
                foreach (KeyValuePair<int, LayoutPanel> panelKeyValue in keyValue.Value)
                {
                    if (panelKeyValue.Value != null)
                    {
                        // Panels detached by UnregisterLayoutPanel have AllowDrop false and are
                        // wired again here.
                        if (!panelKeyValue.Value.AllowDrop)
                        {
                            InitPanel(panelKeyValue.Value);
                        }
                        if (!Controls.Contains(panelKeyValue.Value))
                        {
                            Controls.Add(panelKeyValue.Value);
                        }
                        // The dictionary keys give the column and the row. The panel also stores
                        // its own cell so drag events and marking can report it.
                        Cell c = new Cell(panelKeyValue.Key, keyValue.Key, ((IReviewWorkSpace)Parent).LayoutView);
                        panelKeyValue.Value.ControlLocation = c;
                        // Dictionary.Add throws on a duplicate cell, so m_PanelByCell must be
                        // emptied by Clear before this runs.
                        m_PanelByCell.Add(c, panelKeyValue.Value);
                        m_Panels.Add(panelKeyValue.Value);
                    }
                }
            }
            foreach (Control control in controlsToRemove)
            {
                // Every former child is cast to LayoutPanel. Any panel no longer in the grid is
                // removed from the control.
                if (!m_Panels.Contains((LayoutPanel)control))
                {
                    Controls.Remove(control);
                }
            }
        }

        /// <summary>
        /// Recomputes the size and position of every panel from the current client size. Called on
        /// every Resize and at the end of ReorderLayout.
        /// </summary>
        public void ResizeLayout()
        {
            if (m_WorkSpaceConfig != null)
            {
                // Skipped while the client area has zero width or height, such as when the control
                // is minimized, so panel sizes never go negative.
                if (this.ClientRectangle.Width > 0 && this.ClientRectangle.Height > 0)
                {
                    // For 728x480 with 2x2 cells and a gap of 2: width (728 - 6) / 2 = 361 and
                    // height (480 - 6) / 2 = 237.
                    int fWidth = (this.ClientRectangle.Width - SPACE * (m_WorkSpaceConfig.LayoutColumns + 1)) / m_WorkSpaceConfig.LayoutColumns;
                    int fHeigh = (this.ClientRectangle.Height - SPACE * (m_WorkSpaceConfig.LayoutRows + 1)) / m_WorkSpaceConfig.LayoutRows;
                    foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
                    {
                        if (panelCell.Value.IsMerged)
                        {
                            // A merged panel spans its cells plus the gaps between them. Two
                            // columns of 361 give 361 * 2 + 2 = 724.
                            int width = (fWidth * panelCell.Value.MergedColumns + (panelCell.Value.MergedColumns - 1) * SPACE);
                            int heigh = (fHeigh * panelCell.Value.MergedRows + (panelCell.Value.MergedRows - 1) * SPACE);
                            panelCell.Value.Size = new Size(width, heigh);
                        }
                        else
                        {
                            panelCell.Value.Size = new Size(fWidth, fHeigh);
                        }

                        // Column 1 with a width of 361 and a gap of 2 starts at 2 + 361 + 2 = 365.
                        // Row positions use the same formula.
                        int locationX = SPACE + (fWidth * panelCell.Key.X) + (panelCell.Key.X * SPACE);
                        int locationY = SPACE + (fHeigh * panelCell.Key.Y) + (panelCell.Key.Y * SPACE);
                        panelCell.Value.Location = new Point(locationX, locationY);

                        // For the maximized panel, the freshly computed grid geometry is saved for
                        // the restore, and then the panel is stretched over the whole control
                        // again.
                        if (panelCell.Value == m_MaximazedPanel)
                        {
                            m_OrigUnmaximizedTileLocation = panelCell.Value.Location;
                            m_OrigUnmaximizedTileSize = panelCell.Value.Size;
                            panelCell.Value.Size = new Size(this.Width - SPACE * 2, this.Height - SPACE * 2);
                            panelCell.Value.Location = new Point(SPACE, SPACE);

                            ((IWorkspaceTile)panelCell.Value.ViewControl).IsMaximazed = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// startY and startX are the row and column of the top-left cell; heigh and width count
        /// rows and columns. The block must lie within tempColumnList, because an index outside it
        /// throws KeyNotFoundException.
        /// </summary>
        private void MergeCells(Dictionary<int, Dictionary<int, LayoutPanel>> tempColumnList, int startY, int startX, int heigh, int width)
        {
            LayoutPanel initialPanel = tempColumnList[startY][startX];
            if (initialPanel == null) return;

            initialPanel.IsMerged = true;
            initialPanel.MergedColumns = width;
            initialPanel.MergedRows = heigh;

            // Size comes from the bounds of the last panel in the row and column. ResizeLayout
            // later recalculates it from MergedColumns and MergedRows.
            int newWidth = tempColumnList[startY][startX + width - 1].Bounds.Right - initialPanel.Location.X;
            int newHeigh = tempColumnList[startY + heigh - 1][startX].Bounds.Bottom - initialPanel.Location.Y;
            initialPanel.Size = new Size(newWidth, newHeigh);
            for (int y = startY; y < startY + heigh; y++)
            {
                for (int x = startX; x < startX + width; x++)
                {
                    // Every other panel in the block is detached, loses its view, and its slot
                    // becomes null so CreatePanels skips it.
                    if (tempColumnList[y][x] != initialPanel && tempColumnList[y][x] != null)
                    {
                        LayoutPanel toBeRemoved = tempColumnList[y][x];
                        UnregisterLayoutPanel(toBeRemoved);
                        tempColumnList[y][x].ViewControl = null;
                        tempColumnList[y][x] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike SetView, an unknown name has no fallback: the grid stays as it is, but the
        /// current layout becomes null.
        /// </summary>
        public void ShowLayout(string name)
        {
            m_CurrentWorkSpaceLayout = GetLayout(name);
            if (m_CurrentWorkSpaceLayout != null)
            {
                ReorderLayout(m_CurrentWorkSpaceLayout);
            }
            this.Refresh();
            this.Invalidate();
        }

        /// <summary>
        /// Stretches the panel holding the given tile over the whole control and shrinks the other
        /// filled panels to Size.Empty. Empty panels are left alone.
        /// </summary>
        public void MaximizeTile(IWorkspaceTile selectedWorkSpaceTile)
        {
            if (InvokeRequired)
            {
                // Calls back into this method on the UI thread and returns.
                Invoke(new GenericEventHandler<IWorkspaceTile>(MaximizeTile), selectedWorkSpaceTile);
                return;
            }
            // Only one set of saved sizes is kept, so a second maximize replaces what the first
            // one recorded.
            m_sizesAfterMaxmize.Clear();
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value.ViewControl == selectedWorkSpaceTile)
                {
                    m_OrigUnmaximizedTileSize = panelCell.Value.Size;
                    m_OrigUnmaximizedTileLocation = panelCell.Value.Location;

                    m_MaximazedPanel = panelCell.Value;
                    // Brought to front so it draws above the collapsed panels.
                    panelCell.Value.BringToFront();
                    panelCell.Value.Size = new Size(this.Width - SPACE * 2, this.Height - SPACE * 2);
                    panelCell.Value.Location = new Point(SPACE, SPACE);

                    ((IWorkspaceTile)panelCell.Value.ViewControl).IsMaximazed = true;
                }
                else if (panelCell.Value.ViewControl != null)
                {
                    if (!m_sizesAfterMaxmize.ContainsKey(panelCell.Value))
                    {
                        m_sizesAfterMaxmize.Add(panelCell.Value, panelCell.Value.Size);
                    }
                    panelCell.Value.Size = Size.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the selected panel's view control rather than the panel itself, searching the
        /// other workspaces if nothing is selected here.
        /// </summary>
        public Control GetSelectedPanel()
        {
            return GetSelectedPanel(true);
        }

        public Control GetSelectedPanel(bool all)
        {
            if (m_SelectedPanel != null)
            {
                return m_SelectedPanel.ViewControl;
            }
            else if (all)
            {
                // The other workspaces are asked with all set to false, so they do not start chain
                // walks of their own.
                WorkSpaceControl ws = NextWorkspace;
                while (ws != null && ws != this)
                {
                    Control c = ws.GetSelectedPanel(false);
                    if (c != null)
                    {
                        return c;
                    }
                    ws = ws.NextWorkspace;
                }
            }

            return null;
        }

        /// <summary>
        /// Restores the tile's panel to the geometry saved at maximize time and gives the other
        /// filled panels their recorded sizes back.
        /// </summary>
        public void UnMaximizeTile(IWorkspaceTile selectedWorkSpaceTile)
        {
            if (InvokeRequired)
            {
                Invoke(new GenericEventHandler<IWorkspaceTile>(UnMaximizeTile), selectedWorkSpaceTile);
                return;
            }
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value.ViewControl == selectedWorkSpaceTile)
                {
                    panelCell.Value.Size = m_OrigUnmaximizedTileSize;
                    panelCell.Value.Location = m_OrigUnmaximizedTileLocation;
                    m_MaximazedPanel = null;
                    ((IWorkspaceTile)panelCell.Value.ViewControl).IsMaximazed = false;
                }
                else if (panelCell.Value.ViewControl != null)
                {
                    // A panel with no recorded size gets Size.Empty, because FirstOrDefault
                    // returns a default pair.
                    panelCell.Value.Size = m_sizesAfterMaxmize.Where(pair => pair.Key == panelCell.Value).FirstOrDefault().Value;
                }
            }

        }

        /// <summary>
        /// Places the control in the first panel GetAvailablePanels offers and selects that panel.
        /// </summary>
        public void Show(Control ctrl)
        {
            Add(ctrl, null);
        }


        public void Remove(Control ctrl)
        {
            Remove(ctrl, true);
        }

        /// <summary>
        /// Removes a view control from its panel, first un-maximizing it through IWorkSpaceService
        /// if it is maximized.
        /// </summary>
        public void Remove(Control ctrl, bool fireSelectedChangedEvent)
        {
            if (InvokeRequired)
            {
                Invoke(new GenericEventHandler<Control>(Remove), ctrl);
                return;
            }
            LayoutPanel panel = m_Panels.Find(p => p.ViewControl == ctrl);

            if (panel != null && ((IWorkspaceTile)panel.ViewControl).IsMaximazed)
            {
                IWorkSpaceService comp = ReviewHelper.Instance.WorkItem.Services.Get<IWorkSpaceService>();
                comp.UnMaximizeTile(panel.ViewControl as IWorkspaceTile);
            }

            if (panel != null)
            {
                panel.SetViewControl(null, fireSelectedChangedEvent);
                // If no other panel here still holds a view, the selection is cleared. If the
                // emptied panel was selected, selection moves to the first filled panel in this
                // workspace.
                List<LayoutPanel> panels = GetNextNonFreePanels(1, null);
                if (panels.Count == 0)
                {
                    m_SelectedPanel = null;
                }
                else
                {
                    if (panel.Selected)
                    {
                        SelectPanel(panels[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and logs an error when the cell is not in this grid. Cell.Empty means any
        /// available panel.
        /// </summary>
        public bool Show(Control ctrl, Cell location)
        {
            if (location == Cell.Empty)
            {
                Show(ctrl);
            }
            else if (m_PanelByCell.ContainsKey(location))
            {
                Add(ctrl, m_PanelByCell[location]);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, string.Format("Tried to add ctrl to a cell not contained in dictionary. cell location = {0},{1}", location.X, location.Y));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes an identification number to the panel at the given cell, or logs an error if the
        /// cell is empty or not in this grid.
        /// </summary>
        public void ShowTileLocationId(Cell location, int? id)
        {
            if (location != Cell.Empty && m_PanelByCell.ContainsKey(location))
            {
                ShowTileLocationId(m_PanelByCell[location], id);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Tried Show Tile Identification to a cell not contained in dictionary");
            }
        }

        /// <summary>
        /// Without a start panel, the first panel from GetAvailablePanels is used. That can be a
        /// free panel here, one in a later workspace, or a filled panel whose view is then
        /// replaced.
        /// </summary>
        private void Add(Control ctrl, LayoutPanel startPanel)
        {
            if (InvokeRequired)
            {
                Invoke(new GenericEventHandler<Control, LayoutPanel>(Add), ctrl, startPanel);
                return;
            }

            if (startPanel == null)
            {
                startPanel = GetAvailablePanels(1, null)[0];
            }

            if (startPanel != null)
            {
                // The 3-pixel padding leaves room around the docked view.
                startPanel.Padding = new Padding(3);
                if (ctrl != null)
                {
                    ctrl.Dock = DockStyle.Fill;
                    ctrl.Size = startPanel.Size;
                }
                startPanel.ViewControl = ctrl;
                SelectPanel(startPanel);
            }
        }

        /// <summary>
        /// Shows the id on the given panel, marshalling to the UI thread first. Without a panel,
        /// the first available one is used.
        /// </summary>
        private void ShowTileLocationId(LayoutPanel startPanel, int? id)
        {
            if (InvokeRequired)
            {
                Invoke(new GenericEventHandler<LayoutPanel, int?>(ShowTileLocationId), startPanel, id);
                return;
            }

            if (startPanel == null)
            {
                startPanel = GetAvailablePanels(1, null)[0];
            }

            if (startPanel != null)
            {
                startPanel.ShowTileLocationId(id);
            }
        }

        /// <summary>
        /// Hands the previously selected panel to the new one before recording the new selection. A
        /// null panel changes nothing.
        /// </summary>
        private void SelectPanel(LayoutPanel panel)
        {
            if (panel != null)
            {
                panel.SelectPanel(m_SelectedPanel);
                m_SelectedPanel = panel;
            }
        }

        /// <summary>
        /// Counts the panels that hold a view and returns true only when exactly one does.
        /// </summary>
        private bool IsEmpty()
        {
            int count = 0;
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value != null && panelCell.Value.ViewControl != null)
                {
                    count = count + 1;
                }
            }
            if (count == 1) return true;
            return false;
        }

        /// <summary>
        /// Cell.Empty means no start panel. Any other cell must be in this grid, because the
        /// dictionary indexer throws KeyNotFoundException otherwise.
        /// </summary>
        public List<LayoutPanel> GetAvailablePanels(int count, Cell location)
        {
            if (location == Cell.Empty)
            {
                return GetAvailablePanels(count, null);
            }
            else
            {
                return GetAvailablePanels(count, m_PanelByCell[location]);
            }
        }

        /// <summary>
        /// Collects views of type T from the filled panels here and, when all is true, from each
        /// later workspace in the chain.
        /// </summary>
        public IList<T> GetOpenedTileItems<T>(bool all) where T : class
        {
            List<T> items = new List<T>();
            Queue<LayoutPanel> usedPanels = GetNonFreePanels();
            foreach (LayoutPanel panel in usedPanels)
            {
                if (panel.ViewControl is T)
                {
                    T item = panel.ViewControl as T;
                    items.Add(item);
                }
            }

            if (all)
            {
                WorkSpaceControl ws = NextWorkspace;
                while (ws != null && ws != this)
                {
                    IList<T> workspaceTiles = ws.GetOpenedTileItems<T>(false);
                    items.InsertRange(items.Count, workspaceTiles);

                    ws = ws.NextWorkspace;
                }

            }
            return items;
        }

        /// <summary>
        /// Only whether workSpaceName is null matters: null also collects from the later
        /// workspaces, and those are called with an empty string so they stop at their own panels.
        /// </summary>
        public ArrayList GetOpenedWorkspaceTileItems(string workSpaceName)
        {
            ArrayList items = new ArrayList();
            Queue<LayoutPanel> usedPanels = GetNonFreePanels();
            foreach (LayoutPanel panel in usedPanels)
            {
                if (panel.ViewControl is IWorkspaceTile)
                {
                    items.Add(panel.ViewControl);
                }
            }

            if (workSpaceName == null)
            {
                WorkSpaceControl ws = NextWorkspace;
                while (ws != this && ws != null)
                {
                    items.InsertRange(items.Count, ws.GetOpenedWorkspaceTileItems(string.Empty));

                    ws = ws.NextWorkspace;
                }

            }
            return items;
        }

        /// <summary>
        /// Searches every linked workspace and returns the first tile with a matching ID, or null.
        /// </summary>
        public IWorkspaceTile GetTileByID(string tileID)
        {
            IList<ILayoutPanel> panels = GetAllLayoutPanels();
            foreach (ILayoutPanel panel in panels)
            {
                IWorkspaceTile tile = panel.ViewControl as IWorkspaceTile;
                if (tile != null && tile.TileID == tileID)
                {
                    return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears Marked on the panels of this workspace only.
        /// </summary>
        public void UnMarkAllTiles()
        {
            foreach (LayoutPanel panel in GetFreePanels())
            {
                panel.Marked = false;
            }

            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                panelCell.Value.Marked = false;
            }

        }

        /// <summary>
        /// Considers only empty panels: returns the first marked one here, then in each later
        /// workspace, or null.
        /// </summary>
        public ILayoutPanel GetNextMarkedTilePanel()
        {
            foreach (LayoutPanel panel in GetFreePanels())
            {
                if (panel.Marked)
                {
                    return panel;
                }
            }

            WorkSpaceControl ws = NextWorkspace;
            while (ws != null && ws != this)
            {
                foreach (LayoutPanel panel in ws.GetFreePanels())
                {
                    if (panel.Marked)
                    {
                        return panel;
                    }
                }

                ws = ws.NextWorkspace;
            }

            return null;
        }

        public ILayoutPanel GetTileByContent(IWorkspaceTile tile)
        {
            List<ILayoutPanel> panels = GetAllLayoutPanels();
            foreach (ILayoutPanel panel in panels)
            {
                if (panel.ViewControl == tile)
                {
                    return panel;
                }
            }
            return null;
        }


        /// <summary>
        /// Marked empty panels come first, followed by the other marked panels. The Contains check
        /// keeps a panel from being added twice. When all is true, the later workspaces are
        /// appended.
        /// </summary>
        public ArrayList GetMarkedTiles(bool all)
        {
            ArrayList tiles = new ArrayList();

            foreach (LayoutPanel panel in GetFreePanels())
            {
                if (panel.Marked)
                {
                    tiles.Add(panel);
                }
            }

            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value.Marked)
                {
                    if (!tiles.Contains(panelCell.Value))
                    {
                        tiles.Add(panelCell.Value);
                    }
                }
            }
            if (all)
            {
                WorkSpaceControl ws = NextWorkspace;
                while (ws != null && ws != this)
                {
                    ArrayList wsMarked = ws.GetMarkedTiles(false);
                    tiles.InsertRange(tiles.Count, wsMarked);
                    ws = ws.NextWorkspace;
                }

            }

            return tiles;
        }


        /// <summary>
        /// Closes every tile in any linked workspace whose ID matches, without stopping at the
        /// first one.
        /// </summary>
        public void CloseTile(string tileID)
        {
            List<ILayoutPanel> panels = GetAllLayoutPanels();
            foreach (ILayoutPanel panel in panels)
            {
                ITile tile = panel.ViewControl as ITile;
                if (tile != null && tile.TileID == tileID)
                {
                    tile.Close();
                }
            }
        }

        public WorkSpaceConfig GetLayoutByName(string layoutName)
        {
            return GetLayout(layoutName);
        }

        /// <summary>
        /// Panels of this workspace only, in m_Panels order.
        /// </summary>
        public IList<ILayoutPanel> GetLayoutPanels()
        {
            IList<ILayoutPanel> panels = new List<ILayoutPanel>();
            foreach (LayoutPanel panel in m_Panels)
            {
                panels.Add(panel);
            }
            return panels;
        }

        /// <summary>
        /// Panels of this workspace followed by those of each later workspace in the chain.
        /// </summary>
        private List<ILayoutPanel> GetAllLayoutPanels()
        {
            List<ILayoutPanel> panels = new List<ILayoutPanel>();
            foreach (LayoutPanel panel in m_Panels)
            {
                panels.Add(panel);
            }

            WorkSpaceControl ws = NextWorkspace;
            while (ws != null && ws != this)
            {
                IList<ILayoutPanel> p = ws.GetLayoutPanels();
                panels.InsertRange(panels.Count, p);
                ws = ws.NextWorkspace;
            }
            return panels;
        }

        /// <summary>
        /// sourceTile must be a Control inside a LayoutPanel, and its host must be a
        /// WorkSpaceLayoutView. With a target tile, the two views trade panels and hosts. Without
        /// one, the source moves into the empty target cell.
        /// </summary>
        public void SwapTiles(IWorkspaceTile sourceTile, IWorkspaceTile targetTile, Cell targetCell)
        {
            LayoutPanel targetPanel = null;

            LayoutPanel sourcePanel = null;

            sourcePanel = ((Control)sourceTile).Parent as LayoutPanel;
            // Mouse events are detached before each view is taken out of its panel and placed in
            // the other.
            sourcePanel.UnregisterMouseEvents();
            sourcePanel.Controls.Remove((Control)sourceTile);

            if (targetTile != null)
            {
                targetPanel = ((Control)targetTile).Parent as LayoutPanel;
                targetPanel.UnregisterMouseEvents();
                targetPanel.Controls.Remove((Control)targetTile);


                sourcePanel.Controls.Add((Control)targetTile);
                sourcePanel.ViewControl = (Control)targetTile;

                targetPanel.Controls.Add((Control)sourceTile);
                targetPanel.ViewControl = (Control)sourceTile;

                ((WorkSpaceLayoutView)sourceTile.WorkSpaceHost).UnSelectSelectedPanel();
                IReviewWorkSpace tmpHost = sourceTile.WorkSpaceHost;
                sourceTile.WorkSpaceHost = targetTile.WorkSpaceHost;
                targetTile.WorkSpaceHost = tmpHost;
                targetPanel.SelectPanel(sourcePanel);
            }
            else
            {

                // Empties the source panel without firing a selection change, then places the tile
                // at the target cell through Show.
                sourcePanel.SetViewControl(null, false);

                Show((Control)sourceTile, targetCell);
                // The indexer throws if targetCell is not in this grid.
                LayoutPanel targetNewPanel = m_PanelByCell[targetCell];
                if (targetNewPanel == null)
                {
                    targetNewPanel = GetAvailablePanels(1, null)[0];
                }
                ((WorkSpaceLayoutView)sourceTile.WorkSpaceHost).UnSelectSelectedPanel();
                // The moved tile now belongs to this workspace's parent, and the target panel
                // becomes the selection.
                sourceTile.WorkSpaceHost = Parent as WorkSpaceLayoutView;
                targetNewPanel.Select();
                m_SelectedPanel = targetNewPanel;
                if (targetNewPanel.Controls.Count > 0)
                {
                    ITile tile = targetNewPanel.Controls[0] as ITile;
                    if (tile != null)
                    {
                        global::Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer player = tile.Content as global::Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer;
                        if (player != null)
                        {
                            // A player whose file media is not loaded is stopped after the move.
                            if (player.PlayingItem is IReviewFileMediaContent && !player.VideoLoaded)
                            {
                                player.Stop();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Looks up whatever tile sits at the target cell, which may be null, and swaps with it.
        /// </summary>
        public void SwapTiles(IWorkspaceTile sourceTile, Cell targetCell)
        {
            IWorkspaceTile targetTile = GetTileByCell(targetCell);
            SwapTiles(sourceTile, targetTile, targetCell);
        }

        /// <summary>
        /// Both tiles are looked up by cell. The source cell must hold a tile, because the swap
        /// reads its parent panel.
        /// </summary>
        public void SwapTiles(Cell sourceCell, Cell targetCell)
        {
            IWorkspaceTile targetTile = GetTileByCell(targetCell);
            IWorkspaceTile sourceTile = GetTileByCell(sourceCell);
            SwapTiles(sourceTile, targetTile, targetCell);
        }

        /// <summary>
        /// Returns null instead of throwing when the cell is not in this grid.
        /// </summary>
        public LayoutPanel GetLayoutPanelByCell(Cell cell)
        {
            if (!m_PanelByCell.ContainsKey(cell))
            {
                return null;
            }
            else
            {
                return m_PanelByCell[cell];
            }
        }

        /// <summary>
        /// Returns null when the cell is missing or its panel's view is not an IWorkspaceTile.
        /// </summary>
        public IWorkspaceTile GetTileByCell(Cell cell)
        {
            if (!m_PanelByCell.ContainsKey(cell))
            {
                return null;
            }
            else
            {
                return m_PanelByCell[cell].ViewControl as IWorkspaceTile;
            }
        }

        /// <summary>
        /// Gathers up to count panels in priority order: free panels here, free panels in later
        /// workspaces, filled panels here, then filled panels in later workspaces. For count 3 with
        /// a start panel: 2 are searched for, and the start panel is put in front.
        /// </summary>
        public List<LayoutPanel> GetAvailablePanels(int count, LayoutPanel startPanel)
        {
            // The start panel takes one of the slots itself. A count that ends up at 0 or below
            // returns only the start panel, or an empty list.
            count = startPanel != null ? count - 1 : count;
            List<LayoutPanel> tiles = new List<LayoutPanel>();
            if (count > 0)
            {
                List<LayoutPanel> returnPanels = GetFreePanels(count, startPanel);
                if (returnPanels != null)
                {
                    tiles.InsertRange(0, returnPanels);
                }

                WorkSpaceControl ws = NextWorkspace;
                // Each later workspace is asked only for the shortfall, so the total never goes
                // past count.
                while (tiles.Count < count && ws != null && ws != this)
                {
                    List<LayoutPanel> availablePanels = ws.GetFreePanels(count - tiles.Count, null);
                    if (tiles != null && availablePanels.Count > 0)
                    {
                        tiles.InsertRange(tiles.Count, availablePanels);
                    }

                    ws = ws.NextWorkspace;
                }
                if (tiles.Count < count)
                {
                    // Filled panels are offered only once free ones run out. Callers such as Add
                    // then replace their view.
                    List<LayoutPanel> previousOpenedPanels = GetNextNonFreePanels(count - tiles.Count, startPanel);
                    tiles.InsertRange(tiles.Count, previousOpenedPanels);

                    if (tiles.Count < count)
                    {
                        ws = NextWorkspace;
                        while (ws != null && ws != this)
                        {
                            // A shortfall of zero or less makes GetNextNonFreePanels return
                            // nothing, so this loop adds no extra panels.
                            List<LayoutPanel> openedPanels = ws.GetNextNonFreePanels(count - tiles.Count, null);
                            if (tiles != null && openedPanels.Count > 0)
                            {
                                tiles.InsertRange(tiles.Count, openedPanels);
                            }

                            ws = ws.NextWorkspace;
                        }
                    }
                }
            }
            if (startPanel != null)
            {
                tiles.Insert(0, startPanel);
            }

            return tiles;
        }

        /// <summary>
        /// Returns empty panels other than excludePanel and stops once count is reached. A count of
        /// zero or below never matches, so all free panels come back.
        /// </summary>
        internal List<LayoutPanel> GetFreePanels(int count, LayoutPanel excludePanel)
        {
            List<LayoutPanel> tiles = new List<LayoutPanel>();
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value.ViewControl == null && panelCell.Value != excludePanel)
                {
                    tiles.Add(panelCell.Value);
                    if (tiles.Count == count)
                    {
                        return tiles;
                    }
                }
            }
            return tiles;
        }

        /// <summary>
        /// Same walk as GetFreePanels but also includes filled panels.
        /// </summary>
        internal List<LayoutPanel> GetAllPanels(int count, LayoutPanel excludePanel)
        {
            List<LayoutPanel> tiles = new List<LayoutPanel>();
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value != excludePanel)
                {
                    tiles.Add(panelCell.Value);
                    if (tiles.Count == count)
                    {
                        return tiles;
                    }
                }
            }
            return tiles;
        }

        /// <summary>
        /// int.MaxValue asks for every free panel in this workspace.
        /// </summary>
        private List<LayoutPanel> GetFreePanels()
        {
            return GetFreePanels(int.MaxValue, null);
        }

        /// <summary>
        /// Number of empty panels in this workspace.
        /// </summary>
        public int FreeTilesNumber
        {
            get
            {
                List<LayoutPanel> panels = GetFreePanels();
                return (panels != null) ? panels.Count : 0;
            }
        }

        /// <summary>
        /// Filled panels other than excludePanel, at most count of them. A count of zero or below
        /// yields an empty list.
        /// </summary>
        internal List<LayoutPanel> GetNextNonFreePanels(int count, LayoutPanel excludePanel)
        {
            List<LayoutPanel> panels = new List<LayoutPanel>();
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value.ViewControl != null &&
                    panelCell.Value != excludePanel &&
                    panels.Count < count)
                {
                    panels.Add(panelCell.Value);
                }
            }
            return panels;
        }

        /// <summary>
        /// Builds a list of distinct workspaces starting with this one, so the walk ends whether
        /// the chain stops at null or loops back. Each workspace is then asked for the remaining
        /// count.
        /// </summary>
        internal List<LayoutPanel> GetNextNonFreePanelsFromAllWorkspaces(int count, LayoutPanel excludePanel)
        {
            List<LayoutPanel> panels = new List<LayoutPanel>();
            List<WorkSpaceControl> ws = new List<WorkSpaceControl> { this };
            WorkSpaceControl currentWs = NextWorkspace;
            while (currentWs != null && !ws.Contains(currentWs))
            {
                ws.Add(currentWs);
                currentWs = currentWs.NextWorkspace;
            }

            foreach (WorkSpaceControl item in ws)
            {
                if (panels.Count >= count) break;
                panels.AddRange(item.GetNextNonFreePanels(count - panels.Count, excludePanel));
            }

            return panels;
        }

        /// <summary>
        /// Filled panels in this workspace, queued in the order the dictionary yields them.
        /// </summary>
        private Queue<LayoutPanel> GetNonFreePanels()
        {
            Queue<LayoutPanel> panels = new Queue<LayoutPanel>();
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value.ViewControl != null)
                {
                    panels.Enqueue(panelCell.Value);
                }
            }
            return panels;
        }

        /// <summary>
        /// Returns the cell whose panel shows the given tile, or Cell.Empty.
        /// </summary>
        public Cell GetOpenedTileItems(IWorkspaceTile tile)
        {
            foreach (KeyValuePair<Cell, LayoutPanel> panelCell in m_PanelByCell)
            {
                if (panelCell.Value.ViewControl == tile)
                {
                    return panelCell.Key;
                }
            }
            return Cell.Empty;
        }


        /// <summary>
        /// Adds or removes the panel's cell in the current layout's Cells, so the next
        /// ReorderLayout with this layout restores its Marked state. The current layout must not be
        /// null.
        /// </summary>
        internal void UpdateCurrentLayout(LayoutPanel panel, bool mark)
        {
            if (mark)
            {
                if (!m_CurrentWorkSpaceLayout.Cells.Contains(panel.ControlLocation))
                {
                    m_CurrentWorkSpaceLayout.Cells.Add(panel.ControlLocation);
                }
            }
            else
            {
                m_CurrentWorkSpaceLayout.Cells.Remove(panel.ControlLocation);
            }
        }

        public Image BackImage
        {
            get { return m_BackImage; }
            set
            {
                m_BackImage = value;
            }
        }

        /// <summary>
        /// The image is drawn at its own size from the top-left corner, over the normal background
        /// and without scaling.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (m_BackImage != null)
            {
                base.OnPaintBackground(e);
                e.Graphics.DrawImage(m_BackImage, 0, 0, m_BackImage.Width, m_BackImage.Height);
            }
            else
                base.OnPaintBackground(e);

        }

        public bool PreviewMode
        {
            get { return m_PreviewMode; }
            // Any assignment, true or false, makes this control and its parent transparent and
            // sets the gap to 1. Parent must be set. Panels keep their positions until the next
            // resize or layout change.
            set
            {
                this.BackColor = Color.Transparent;
                this.Parent.BackColor = Color.Transparent;
                m_PreviewMode = value;
                SPACE = 1;
                if (value)
                {
                    // User painting with double buffering is switched on only when preview is
                    // enabled.
                    SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Removes the handler from the SkinManager singleton, whose event would otherwise keep a
        /// reference to this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            SkinManager.Instance.SkinChanged -= Instance_SkinChanged;
            Resize -= new EventHandler(WorkSpaceControl_Resize);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Default size is 728x480 with font-based autoscaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "WorkSpaceControl";
            this.Size = new Size(728, 480);
            this.ResumeLayout(false);
        }

    }

}
