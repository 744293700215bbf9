/*
 * Backs the layout editor dialog: it keeps a name-keyed copy of the controller's custom layouts,
 * turns the grid shown in the view into a WorkSpaceConfig, and decides whether that config is new,
 * unchanged or changed. OnViewReady must run first, since it fills the dictionary and the
 * predefined-name list that selection, Save, Close and DeleteLayout read. Selecting a layout
 * replays its stored merges onto a fresh grid. Save and delete reach the controller only after
 * checks against workspaces that use the layout, running guard tours and open workspace views, and
 * each accepted change is mirrored in the dictionary and the view's list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.WinForms.Services;
using Microsoft.Practices.CompositeUI.Utility;
using Syravex.Video.Modules.WorkSpace.Services;
using Syravex.Video.Modules.WorkSpace.Views.LayoutEditorView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.WorkSpace
{
    public class LayoutEditorViewPresenter : Presenter<ILayoutEditorView>
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Custom layouts as last loaded or saved, keyed by layout name; this is the baseline
        /// CompareMatrix checks the grid against, so it must be updated whenever the controller is.
        /// </summary>
        Dictionary<string, WorkSpaceConfig> m_CustomLayouts = new Dictionary<string, WorkSpaceConfig>();
        /// <summary>
        /// Lower-case names Save refuses; the typed name is trimmed and lowercased before the
        /// lookup, so "1X1 " is refused as well.
        /// </summary>
        List<string> m_PreDefinedNames = new List<string>();
        #region Constructor
        public LayoutEditorViewPresenter() :
            base()
        {
            InitializeComponent();
        }
        #endregion
        #region overidded methods
        #region OnViewReady
        public override void OnViewReady()
        {
            base.OnViewReady();
            // Both lists must be filled before the user can select, save or close.
            InitList();
            InitPreDefinedList();
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Private methods
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        private void InitPreDefinedList()
        {
            m_PreDefinedNames.Add("1x1");
            m_PreDefinedNames.Add("2x2");
            m_PreDefinedNames.Add("3x3");
            m_PreDefinedNames.Add("4x4");
            m_PreDefinedNames.Add("1x5");
            m_PreDefinedNames.Add("1x12");
        }
        private void InitList()
        {
            // The work item must be a ControlledWorkItem of WorkspaceModuleController, or the cast
            // throws InvalidCastException.
            WorkspaceModuleController ctrl = ((ControlledWorkItem<WorkspaceModuleController>)WorkItem).Controller;
            foreach (var item in ctrl.CustomLayouts)
            {
                // Dictionary.Add throws on a repeated key, so the controller's custom layouts must
                // have distinct names.
                m_CustomLayouts.Add(item.LayoutName, item);
                View.AddToList(item.LayoutName);
            }
        }
        internal void UpdateSelectedLayoutView(string layoutName)
        {
            // Only a grid that already holds a layout can have edits to lose, so the save prompt
            // runs before the grid is rebuilt below.
            if (View.IsLoaded)
            {
                HandleCurrentModifiedLayoutSelectionChange(layoutName);
            }
            // The name comes from the list, which InitList, Save and DeleteLayout keep in step
            // with this dictionary; an unknown name would throw KeyNotFoundException.
            var sWorkspace = m_CustomLayouts[layoutName];
            // The unmerged grid is built first because MergeCell indexes cells that must already
            // exist; the fields are set next, and the stored merges are then replayed in order.
            View.Init(sWorkspace.LayoutRows, sWorkspace.LayoutColumns);
            View.LayoutName = layoutName;
            View.NumOfRows = sWorkspace.LayoutRows;
            View.NumOfColumns = sWorkspace.LayoutColumns;
            foreach (var item in sWorkspace.MergedCells)
            {
                // The arguments are start row, start column, row count and column count, matching
                // the loops in WorkSpaceLayoutConfigurator.MergeCell. For example, a block at row
                // 0, column 1 spanning 2 rows and 1 column sets cells (0,1) and (1,1) to the id of
                // (0,1).
                View.MergeCell(item.StartPostionRows, item.StartPostionColumn, item.RowsCount, item.ColunmsCount);
            }
        }

        private void HandleCurrentModifiedLayoutSelectionChange(string layoutName)
        {
            // An unnamed grid is dropped without asking, since there is no name to save it under.
            if (String.IsNullOrEmpty(View.LayoutName))
            {
                return;
            }
            WorkSpaceConfig currentLayout = CreateWorkSpaceConfig();
            WorkSpaceConfig previosLayOut;
            // A typed name that was never saved counts as new and always prompts; a saved name
            // prompts only when the grid differs from its stored config.
            bool isNewLayout = !m_CustomLayouts.TryGetValue(View.LayoutName, out previosLayOut);
            if (isNewLayout || !CompareMatrix(m_CustomLayouts[View.LayoutName], currentLayout))
            {
                var result = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Do you want to save your changes in layout: ") + View.LayoutName + "?"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Save can still refuse, or the user can decline its override prompt; the
                    // selection change goes ahead in every case.
                    Save();
                }
                // Save's override branch selects the edited layout's name, so the clicked layout
                // is selected again here; SetSelected does not re-enter UpdateSelectedLayoutView.
                View.SetSelected(layoutName);
            }
        }

        public bool Close()
        {
            // Only a layout already in the dictionary is checked; a new, never-saved layout closes
            // without a prompt.
            if (m_CustomLayouts.ContainsKey(View.LayoutName))
            {
                WorkSpaceConfig currentLayout = CreateWorkSpaceConfig();
                bool unchanged = CompareMatrix(m_CustomLayouts[View.LayoutName], currentLayout);
                if (!unchanged)
                {
                    var sExitReslt = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Changes weren't saved.") + "\n" + ReviewLocalizationManager.Instance.LocalizeString("Are you sure you want to exit?")
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (sExitReslt != DialogResult.Yes)
                    {
                        // The view cancels the close when this returns false.
                        return false;
                    }
                }
            }
            return true;
        }
        private WorkSpaceConfig CreateWorkSpaceConfig()
        {
            var sConfig = new WorkSpaceConfig();
            // VirtualCellCount is the size before merges (3 x 3 = 9), while TotalCellCount is what
            // remains after them (6 after one 2x2 block).
            sConfig.VirtualCellCount = View.NumOfColumns * View.NumOfRows;
            sConfig.TotalCellCount = View.TotalCellCount;
            sConfig.LayoutRows = View.NumOfRows;
            sConfig.LayoutColumns = View.NumOfColumns;
            sConfig.LayoutName = View.LayoutName;
            sConfig.IsCustomLayout = true;
            // Each call gets a fresh id, which is why CompareMatrix never compares IDs; on
            // override, this config and its id replace the stored one.
            sConfig.ID = Guid.NewGuid().ToString();
            ManageMergedCells(sConfig);
            return sConfig;
        }
        internal void Save()
        {
            if (m_PreDefinedNames.Contains(View.LayoutName.Trim().ToLower()))
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot override a predefined workspace. Please select a different name.")
                    , MessageBoxButtons.OK, MessageBoxIcon.Question);
                return;
            }
            WorkSpaceConfig sWorkspace = CreateWorkSpaceConfig();
            WorkspaceModuleController ctrl = ((ControlledWorkItem<WorkspaceModuleController>)WorkItem).Controller;
            IWorkSpaceService sWorkSpaceService = (IWorkSpaceService)WorkItem.Services.Get(typeof(IWorkSpaceService));
            
            if (m_CustomLayouts.ContainsKey(View.LayoutName))
            {
                bool Compare = CompareMatrix(m_CustomLayouts[View.LayoutName], sWorkspace);
                // An existing name with an unchanged grid falls through with no action and no
                // message.
                if (!Compare)
                {
                    // Holds one line per workspace that has a monitor whose ID equals the stored
                    // layout's ID, or null when none do.
                    string uses = GetWorkspacesForLayout(m_CustomLayouts[View.LayoutName].ID);
                    DialogResult sOverrideResult = DialogResult.No;

                    // When Get returns null, the guard-tour check is skipped.
                    IGuardToursService iGuardToursService = WorkItem.RootWorkItem.Services.Get<IGuardToursService>();

                    if (iGuardToursService != null)
                    {
                        List<string> sGuardTourWorkSpaceNames = iGuardToursService.GetCurrentGuardTourWorkSpaces();

                        if (sGuardTourWorkSpaceNames != null && !String.IsNullOrEmpty(uses))
                        {
                            string[] sWorkSpacesUseLayout = uses.Split('\n');
                            // If any workspace using the layout is part of a running guard tour,
                            // the override is blocked outright.
                            foreach (string sWorkSpace in sWorkSpacesUseLayout)
                            {
                                if (sGuardTourWorkSpaceNames.Contains(sWorkSpace))
                                {
                                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot override workspace layout: ") + View.LayoutName + ".\n"
                                        + ReviewLocalizationManager.Instance.LocalizeString("This workspace layout is currently being used by a running guard tour.")
                                        , MessageBoxButtons.OK, MessageBoxIcon.Question);
                                    return;
                                }
                            }
                        }
                    }

                    // Open workspace views are checked next, matched by the layout name they
                    // currently show rather than by id.
                    if (WorkSpaceLayoutIsInUse(View.LayoutName))
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot override workspace layout: ") + View.LayoutName + ".\n"
                            + ReviewLocalizationManager.Instance.LocalizeString("This workspace layout is currently being used by Review.")
                            , MessageBoxButtons.OK, MessageBoxIcon.Question);
                        return;
                    }

                    // When workspaces use the layout, the prompt lists the workspaces the override
                    // will change; otherwise a plain confirmation is shown.
                    if (uses != null)
                    {

                        sOverrideResult = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Workspace layout: ") + View.LayoutName
                            +ReviewLocalizationManager.Instance.LocalizeString(" already exists. Overriding this workspace layout will affect the following workspaces:") + "\n"
                            + uses
                            + ReviewLocalizationManager.Instance.LocalizeString("Are you sure you want to override workspace layout: ") + View.LayoutName + "?"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else
                    {
                        sOverrideResult = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Are you sure you want to override workspace layout: ") + View.LayoutName + "?"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    if (sOverrideResult == DialogResult.Yes)
                    {
                        // Controller, dictionary and list selection are updated together, so the
                        // next comparison uses the saved grid as its baseline.
                        ctrl.UpdateCustomLayout(sWorkspace);
                        m_CustomLayouts[View.LayoutName] = sWorkspace;
                        View.SetSelected(View.LayoutName);
                    }
                }
            }
            else
            {
                // A name not yet known adds a new layout without confirmation and appends it to
                // the list.
                ctrl.AddCustomLayout(sWorkspace);
                m_CustomLayouts.Add(View.LayoutName, sWorkspace);
                View.AddToList(View.LayoutName);
            }
        }

        private bool WorkSpaceLayoutIsInUse(string layoutName)
        {
            // The service is cast to the concrete WorkSpaceService, and each workspace to
            // WorkSpaceLayoutView, to read the layout each one currently shows.
            var sWorkSpaceService = WorkItem.Services.Get(typeof(IWorkSpaceService)) as WorkSpaceService;
            List<string> existingNames = sWorkSpaceService.WorkSpacesNames;
            foreach (IReviewWorkSpace workSpace in sWorkSpaceService.WorkSpaces)
            {
                var sPresenter = workSpace as WorkSpaceLayoutView;
                if (sPresenter.CurrentWorkSpaceLayout == layoutName)
                    return true;
            }
            return false;
        }
        internal void DeleteLayout(string layoutName)
        {
            WorkspaceModuleController ctrl = ((ControlledWorkItem<WorkspaceModuleController>)WorkItem).Controller;
            IWorkSpaceService sWorkSpaceService = (IWorkSpaceService)WorkItem.Services.Get(typeof(IWorkSpaceService));
            // Deletion finds users by layout name, while Save's override check matches them by
            // layout id.
            string uses = GetWorkspacesForLayoutName(layoutName);
            // Workspaces that reference the layout block deletion first and open views showing it
            // come second; only after both pass is confirmation asked.
            if (uses != null)
            {
                ExtendedMessageBox.ShowMessage((ReviewLocalizationManager.Instance.LocalizeString("Cannot delete workspace layout: ") + View.LayoutName) + ".\n"
                    + ReviewLocalizationManager.Instance.LocalizeString("This workspace layout is being used by the following workspaces:") + "\n" + uses
                    , MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            else if (WorkSpaceLayoutIsInUse(layoutName))
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot delete workspace layout: ") + View.LayoutName + ".\n"
                    + ReviewLocalizationManager.Instance.LocalizeString("This workspace layout is currently being used by Review.")
                    , MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            else
            {
                if (ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Are you sure you want to delete workspace layout") + " " + layoutName + "?"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The controller gets the dictionary entry before the entry is removed, so
                    // this order must be kept.
                    ctrl.RemoveCustomLayout(m_CustomLayouts[layoutName]);
                    View.RemoveItem(layoutName);
                    m_CustomLayouts.Remove(layoutName);
                }
            }
        }

        private string GetWorkspacesForLayout(string id)
        {
            // Stays null when nothing matches, and callers test for that. Concatenation treats the
            // initial null as empty, so the first match yields "Name\n".
            string toRet = null;
            WorkspaceModuleController ctrl = ((ControlledWorkItem<WorkspaceModuleController>)WorkItem).Controller;
            foreach (Common.WorkSpaceData workspaceData in ctrl.WorkSpaces)
            {
                foreach (Common.WorkspaceMonitor monitor in workspaceData.WorkspaceMonitors)
                {
                    if (monitor.ID == id)
                    {
                        toRet += workspaceData.WorkSpaceName + "\n";
                        // The break lists a workspace only once, even when several of its monitors
                        // use the layout; workspaces A, with two matching monitors, and B give
                        // "A\nB\n".
                        break;
                    }
                }
            }
            return toRet;
        }
        private string GetWorkspacesForLayoutName(string layoutName)
        {
            // Works like GetWorkspacesForLayout, but matches on the monitor's layout name instead
            // of its id.
            string toRet = null;
            WorkspaceModuleController ctrl = ((ControlledWorkItem<WorkspaceModuleController>)WorkItem).Controller;
            foreach (Common.WorkSpaceData workspaceData in ctrl.WorkSpaces)
            {
                foreach (Common.WorkspaceMonitor monitor in workspaceData.WorkspaceMonitors)
                {
                    if (monitor.LayoutName == layoutName)
                    {
                        toRet += workspaceData.WorkSpaceName + "\n";
                        break;
                    }
                }
            }
            return toRet;
        }
        /// <summary>
        /// Equal when rows, columns, cell counts and merged blocks match position by position; because
        /// ManageMergedCells scans row by row, the same grid always yields the same order.
        /// </summary>
        private bool CompareMatrix(WorkSpaceConfig w1, WorkSpaceConfig w2)
        {
            // Names and IDs are not compared, so a fresh config from CreateWorkSpaceConfig can
            // match a stored one.
            if (w1.VirtualCellCount == w2.VirtualCellCount && w1.TotalCellCount == w2.TotalCellCount &&
                w1.LayoutRows == w2.LayoutRows && w1.LayoutColumns == w2.LayoutColumns &&
                w1.MergedCells.Count == w2.MergedCells.Count)
            {

                for (int i = 0; i < w1.MergedCells.Count; i++)
                {
                    if ((w1.MergedCells[i].StartPostionColumn != w2.MergedCells[i].StartPostionColumn) ||
                        (w1.MergedCells[i].StartPostionRows != w2.MergedCells[i].StartPostionRows) ||
                        (w1.MergedCells[i].RowsCount != w2.MergedCells[i].RowsCount) ||
                        (w1.MergedCells[i].ColunmsCount != w2.MergedCells[i].ColunmsCount))
                        return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        private void ManageMergedCells(WorkSpaceConfig wConfig)
        {

            // Turns the grid's id matrix into merged-block records. Each block is recorded at its
            // first cell in row-by-row order, which is its top-left corner; cells with no equal
            // neighbour produce no record.
            int[][] sArr = View.Matrix;
            var sSkipPoint = new List<int>();
            for (int i = 0; i < sArr.Length; i++)
            {
                for (int j = 0; j < sArr[i].Length; j++)
                {
                    // A cell starts a block only if its right or lower neighbour shares its id;
                    // sSkipPoint holds ids already recorded, so the block's other cells are passed
                    // over.
                    if ((((j + 1) < sArr[i].Length) && (sArr[i][j] == sArr[i][j + 1])) || (((i + 1) < sArr.Length) && sArr[i][j] == sArr[i + 1][j]))
                    {
                        {
                            if (!sSkipPoint.Contains(sArr[i][j]))
                            {
                                int col = 1, mul = 1;
                                // Width is counted along the block's top row and height down its
                                // left column, which relies on every id covering a filled
                                // rectangle. For example, rows [0,0,2], [0,0,5], [6,7,8] give one
                                // record at row 0, column 0 with 2 rows and 2 columns.
                                while ((j + col < sArr[i].Length) && (sArr[i][j] == sArr[i][j + col]))
                                {
                                    col++;
                                }
                                while ((i + mul < sArr.Length) && (sArr[i][j] == sArr[i + mul][j]))
                                {
                                    mul++;
                                }
                                MergedCells mCells = new MergedCells();
                                mCells.StartPostionRows = i;
                                mCells.StartPostionColumn = j;
                                mCells.ColunmsCount = col;
                                mCells.RowsCount = mul;
                                wConfig.MergedCells.Add(mCells);
                                sSkipPoint.Add(sArr[i][j]);
                            }

                        }
                    }
                }
            }
        }

        internal void HelpRequested()
        {
            // Publishes the help request on the event broker with this dialog's help context key,
            // to subscribers in every work item.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>("ch1customworkspacelayout"), WorkItem, PublicationScope.Global);
        }
        #endregion
    }
}
