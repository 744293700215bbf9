using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.WorkSpace.Common;
using Syravex.Video.Modules.WorkSpace.Services;
using Syravex.Video.Modules.WorkSpace.Translators;

namespace Syravex.Video.Modules.WorkSpace.Services
{
    /// <summary>
    /// One instance holds the registered views, the selection and the tear-off list; the WorkItem
    /// passed to the constructor supplies services, event topics and the "WorkspaceWorkItem" child
    /// whose controller persists layouts and workspaces.
    /// </summary>
    public class WorkSpaceService : IWorkspaceServiceContract, IWorkSpaceService
    {
        /// <summary>
        /// Holds the last selected tile
        /// can be <c>null</c>
        /// </summary>
        private IWorkspaceTile m_SelectedTile;


        /// <summary>
        /// The work item the service lives in; services, event topics and the "WorkspaceWorkItem"
        /// child are reached through it, and the WorkItem property setter can replace it after
        /// construction.
        /// </summary>
        private WorkItem m_WorkItem;
        /// <summary>
        /// Registered views by name. Views added through ShowNewWorkspace and
        /// CreateAndShowNewWorkSpace are keyed by LayoutView, those added through
        /// AddWorkspaceToWorkspaceList by Name. Many lookups index this dictionary with "Default"
        /// directly and throw KeyNotFoundException when nothing is registered under that key;
        /// several other paths look up "DefaultWorkspace" instead.
        /// </summary>
        private readonly Dictionary<string, WorkSpaceLayoutView> m_WorkSpaces = new Dictionary<string, WorkSpaceLayoutView>();
        /// <summary>
        /// The selected view, also exposed as ActiveWorkSpace and CurrentWorkSpace. Many methods
        /// dereference it without a null check, so one of the activation paths
        /// (CreateAndShowNewWorkSpace, SetActiveWorkspace, Activate or the fallback in
        /// OnLayoutChangeRequest) must have set it first. Closing the selected view's window resets
        /// it to the "Default" view.
        /// </summary>
        private WorkSpaceLayoutView m_SelectedWorkspace;
        private bool m_MaximizedMode;
        /// <summary>
        /// Tiles torn off into their own windows, keyed by TileID. TearOffTile adds with
        /// Dictionary.Add, so tearing off a tile whose ID is already present throws
        /// ArgumentException. SmartPartClosing acts just on tiles found here, which is why
        /// ReturnTile removes the entry before it closes the window.
        /// </summary>
        private Dictionary<string, IWorkspaceTile> m_TearOffCollection;
        /// <summary>
        /// One-shot flag: the CreateTabWorkspce overloads with a title publish WorkspaceViewChanged
        /// themselves the first time a tab is created without defaultTabOnTop, and skip it after
        /// that.
        /// </summary>
        private bool m_isFirstCustomTabAdded = false;
        /// <summary>
        /// The view most recently created by AddNewWorkspace or CreateAndShowNewWorkSpace;
        /// CloseWorkspace clears it when that view is closed.
        /// </summary>
        private WorkSpaceLayoutView m_LastAddedWorkspace;
        /// <summary>
        /// The layout menu item last checked by SetSelectedLayoutContextMenuItem, kept so it can be
        /// unchecked when a different item gets the check.
        /// </summary>
        private NGToolStripMenuItem m_lastmnuItemChecked;        
        

        /// <summary>
        /// Reads the layout configurations from the controller and converts each to a LayoutInfo,
        /// keeping their order. Implemented explicitly because the private GetLayouts() has the
        /// same empty parameter list and differs just in return type, which two ordinary members of
        /// one class cannot do.
        /// </summary>
        IList<LayoutInfo> IWorkspaceServiceContract.GetLayouts()
        {
            List<WorkSpaceConfig> configs = GetLayouts();

            IList<LayoutInfo> layoutInfos = new List<LayoutInfo>();

            foreach (IWorkSpaceConfig i in configs)
            {
                LayoutInfo layoutInfo = Translator.Translate<LayoutInfo>(i);
                layoutInfos.Add(layoutInfo);
            }
            return layoutInfos;
        }

        /// <summary>
        /// Resolves the active view's current layout name to its configuration and translates it.
        /// Any exception is logged and swallowed, so a failure comes back to the caller as null
        /// rather than as an exception.
        /// </summary>
        public LayoutInfo GetCurrentLayout()
        {
            LayoutInfo result = null;

            try
            {
                string layoutName = ActiveWorkSpace.CurrentWorkSpaceLayout;
                IWorkSpaceConfig config = GetLayoutByName(layoutName);
                result = Translator.Translate<LayoutInfo>(config);
            }
            catch(Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

            return result;
        }
        

        /// <summary>
        /// Passes the layout's ResourceID as the layout name to SetLayout(string), which changes
        /// the selected view.
        /// </summary>
        public void SetLayout(LayoutID layout)
        {
            SetLayout(layout.ResourceID);
        }

        /// <summary>
        /// Uses the selected view's name as the workspace ID, so the lookup in
        /// GetAllFreeTilesByWorkspace lands on that view.
        /// </summary>
        public IList<CellInfo> GetAllFreeTiles()
        {
            return GetAllFreeTilesByWorkspace(CreateReviewWorkspaceID());
        }

        /// <summary>
        /// An empty or unregistered cell.Name falls back to the selected view, and the Cell built
        /// for the search then carries the active view's name; a registered name searches that
        /// view. No tile at the cell yields null. Example: CellInfo(1, 0, "Mon2") with "Mon2"
        /// registered searches Mon2 at (1, 0); with "Mon2" unknown the selected view is searched at
        /// (1, 0).
        /// </summary>
        public WorkspaceTileInfo GetTileByCell(CellInfo cell)
        {
            IWorkspaceTile tile;

            // Search the tile in the selected workspace
            if (string.IsNullOrEmpty(cell.Name) || !m_WorkSpaces.ContainsKey(cell.Name))
            {
                tile = m_SelectedWorkspace.GetTileByCell(new Cell(cell.X, cell.Y, ActiveWorkSpace.Name));
            }
            else
            {
                // Search the tile in the specific workspace (cell.Name)
                tile = m_WorkSpaces[cell.Name].GetTileByCell(new Cell(cell.X, cell.Y, cell.Name));
            }

            if (tile == null)
            {
                return null;
            }

            WorkspaceTileInfo info = tile.WorkspaceTileInformation;

            return info;
        }

        /// <summary>
        /// Scans registered views in dictionary order and closes the tile in the first view that
        /// reports its ID. The break ends the scan before the enumerator's next MoveNext, so the
        /// tile is closed once and a change to m_WorkSpaces during the close does not reach the
        /// enumerator. An ID found nowhere does nothing; errors are logged and rethrown.
        /// </summary>
        public void CloseTile(WorkspaceTileID tile)
        {
            try
            {
                foreach (KeyValuePair<string, WorkSpaceLayoutView> item in m_WorkSpaces)
                {
                    if (item.Value.GetTileByID(tile.ResourceID) != null)
                    {
                        item.Value.CloseTile(tile.ResourceID);
                        break;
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
        /// Routes the contract call to the public CloseAllTiles, which hops to the UI thread when
        /// needed.
        /// </summary>
        void IWorkspaceServiceContract.CloseAllTiles()
        {
            CloseAllTiles();
        }

        public WorkspaceTileInfo GetSelectedTile()
        {
            return GetSelectedTileByWorkspace(CreateReviewWorkspaceID());
        }

        /// <summary>
        /// An ID that is null, empty or unregistered falls back to the SelectedTile property, which
        /// may return the active tear-off window's tile rather than a docked one; a registered ID
        /// reads that view's selected panel. A selected panel that is not an IWorkspaceTile gives
        /// null through the as-cast. Errors are logged and rethrown.
        /// </summary>
        public WorkspaceTileInfo GetSelectedTileByWorkspace(ReviewWorkspaceID workspaceID)
        {
            WorkspaceTileInfo retVal = null;

            try
            {
                IWorkspaceTile tile;
                if (!isValidWorkspaceID(workspaceID))
                {
                    tile = SelectedTile;
                }
                else
                {
                    tile = m_WorkSpaces[workspaceID.ResourceID].WorkSpaceControlView.GetSelectedPanel() as IWorkspaceTile;
                }

                if (tile == null)
                {
                    return null;
                }

                retVal = tile.WorkspaceTileInformation;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }

            return retVal;

        }

        /// <summary>
        /// Uses the selected view's name, so the tile is looked up in that view.
        /// </summary>
        public void SetSelectedTile(WorkspaceTileID tile)
        {
            SetSelectedTileByWorkspace(tile, CreateReviewWorkspaceID());            
        }

        /// <summary>
        /// Looks the tile up by ResourceID in the named view, or in the selected view when the ID
        /// is not valid, and selects it; an unknown tile ID is a silent no-op. Errors are logged
        /// and rethrown.
        /// </summary>
        public void SetSelectedTileByWorkspace(WorkspaceTileID tile, ReviewWorkspaceID workspaceID)
        {
            try
            {
                IWorkspaceTile selectedTile;
                if (!isValidWorkspaceID(workspaceID))
                {
                    selectedTile = m_SelectedWorkspace.GetTileByID(tile.ResourceID);
                }
                else
                {
                    selectedTile = m_WorkSpaces[workspaceID.ResourceID].GetTileByID(tile.ResourceID);
                }

                if (selectedTile != null)
                {
                    selectedTile.Select();
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        public IList<WorkspaceTileInfo> GetOpenedTiles()
        {
            return GetOpenedTilesByWorkspace(CreateReviewWorkspaceID());
        }

        /// <summary>
        /// Collects the opened tiles of the named view, or of the selected view for an invalid ID,
        /// and copies each tile's WorkspaceTileInformation into a new list in the view's order.
        /// Both branches ask the view with a null name argument.
        /// </summary>
        public IList<WorkspaceTileInfo> GetOpenedTilesByWorkspace(ReviewWorkspaceID workspaceID)
        {
            ArrayList tiles;

            if (!isValidWorkspaceID(workspaceID))
            {
                tiles = m_SelectedWorkspace.GetOpenedWorkspaceTileItems(null);
            }
            else
            {
                tiles = m_WorkSpaces[workspaceID.ResourceID].GetOpenedWorkspaceTileItems(null);
            }

            IList<WorkspaceTileInfo> list = new List<WorkspaceTileInfo>();
            foreach (IWorkspaceTile i in tiles)
            {
                WorkspaceTileInfo info = i.WorkspaceTileInformation;
                list.Add(info);
            }

            return list;
        }

        /// <summary>
        /// Starts from the controller's saved workspace data, narrows it with FilterWorkspaces and
        /// translates each survivor to ReviewWorkspaceInfo; a null or empty filter returns the
        /// whole list.
        /// </summary>
        public IList<ReviewWorkspaceInfo> GetWorkspaces(ReviewWorkspaceFilterInfo filter)
        {
            var WorkSpaceList = this.Controller.WorkSpaces;

            WorkSpaceList = FilterWorkspaces(filter, WorkSpaceList);

            List<ReviewWorkspaceInfo> list = new List<ReviewWorkspaceInfo>();

            foreach (WorkSpaceData i in WorkSpaceList)
            {
                ReviewWorkspaceInfo info = Translator.Translate<ReviewWorkspaceInfo>(i);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// The two criteria form a union: a workspace is kept if its name is in
        /// WorkspaceResourceIDs or matches any entry of WorkspaceNames, and AddToList stops it
        /// appearing twice. Output follows the input order. Partial matching uses case-sensitive
        /// String.Contains; the default branch compares whole names ignoring case. Example: with
        /// WorkspaceNames {"Day": PartialStringMatch}, "Daytime" is kept and "day" is not; with
        /// {"day"} under the default branch, "Day" is kept.
        /// </summary>
        private ExtendedList<WorkSpaceData> FilterWorkspaces(ReviewWorkspaceFilterInfo filter, ExtendedList<WorkSpaceData> workspaces)
        {
            // If no filter defined return the original list
            if (filter == null || ((filter.WorkspaceResourceIDs == null || filter.WorkspaceResourceIDs.Count == 0) && (filter.WorkspaceNames == null || filter.WorkspaceNames.Count == 0)))
            {
                return workspaces;
            }

            ExtendedList<WorkSpaceData> serviceWorkspaces = new ExtendedList<WorkSpaceData>();

            Action<WorkSpaceData> filteringAction = wks =>
            {
                //filtering by WorkspaceResourceIDs
                if (filter.WorkspaceResourceIDs != null && filter.WorkspaceResourceIDs.Count > 0)
                {
                    // A resource ID here is a workspace name; GetWorkspace matches IDs to
                    // WorkSpaceName the same way.
                    bool isInFilter = filter.WorkspaceResourceIDs.Contains(wks.WorkSpaceName);
                    if (isInFilter)
                    {
                        AddToList(wks, serviceWorkspaces);
                    }
                }

                //filtering by WorkspaceNames
                if (filter.WorkspaceNames != null && filter.WorkspaceNames.Count > 0)
                {

                    foreach (var kvp in filter.WorkspaceNames)
                    {
                        string workspaceName = kvp.Key;
                        FilterStringSearchTypeInfo filterType = kvp.Value;
                        if (filterType == FilterStringSearchTypeInfo.PartialStringMatch)
                        {
                            bool isContainedInFilter = wks.WorkSpaceName.Contains(workspaceName);
                            if (isContainedInFilter)
                            {
                                AddToList(wks, serviceWorkspaces);
                            }
                        }
                        else //defaults to exact
                        {
                            bool isExactInFilter = string.Compare(workspaceName, wks.WorkSpaceName, true) == 0;
                            if (isExactInFilter)
                            {
                                AddToList(wks, serviceWorkspaces);
                            }
                        }
                    }
                }
            };

            workspaces.ForEach(filteringAction);

            return serviceWorkspaces;
        }

        /// <summary>
        /// Appends wks unless the list's Contains check already finds it, so a workspace matched by
        /// both criteria or by several name entries is added once.
        /// </summary>
        private void AddToList(WorkSpaceData wks, ExtendedList<WorkSpaceData> serviceWorkspace)
        {
            if (!serviceWorkspace.Contains(wks))
            {
                serviceWorkspace.Add(wks);
            }
        }

        /// <summary>
        /// This method saves a workspace. If the workspace exists it overrites it 
        ///otherwise it creates a new workspace
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Info of the new Workspace</returns>
        public ReviewWorkspaceInfo SaveWorkspace(string name)
        {
            // Saves through the controller, then re-reads the saved list and finds the entry whose
            // name equals name exactly (case-sensitive). When no entry matches, Find returns null
            // and that null is what goes to the translator.
            this.Controller.SaveWorkSpace(name);
            var WorkSpaceList = this.Controller.WorkSpaces;

            Predicate<WorkSpaceData> pred = data =>
            {
                return data.WorkSpaceName == name;
            };
            List<WorkSpaceData> list = new List<WorkSpaceData>(this.Controller.WorkSpaces);
            WorkSpaceData newWorkSpace = list.Find(pred);
            return Translator.Translate<ReviewWorkspaceInfo>(newWorkSpace);
        }

        /// <summary>
        /// The ID must name a saved workspace: for an unknown name the lookup returns null, which
        /// is dereferenced directly and throws NullReferenceException.
        /// </summary>
        public void DeleteWorkspace(ReviewWorkspaceID workspace)
        {
            var workspaceData = GetWorkspace(workspace);
            this.Controller.DeleteWorkpsace(workspaceData.WorkSpaceName);
        }

        /// <summary>
        /// Sets the current thread's principal to the application principal before the controller
        /// applies the workspace, so that call runs under it on this thread. Unknown IDs fail the
        /// same way as in DeleteWorkspace.
        /// </summary>
        public void DisplayWorkspace(ReviewWorkspaceID workspace)
        {
            var workspaceData = GetWorkspace(workspace);
            SetPrincipal();
            this.Controller.ApplyWorkpsace(workspaceData.WorkSpaceName, true);
        }

        /// <summary>
        /// Lists views flagged as master, which CreateMasterWorkspace sets for tab views, using the
        /// view's Name for both Name and ResourceID; views whose IsMasterWorkspace is false, such
        /// as designated ones, are left out.
        /// </summary>
        public IList<ReviewWorkspaceInfo> GetWorkspaceViews()
        {
            IList<ReviewWorkspaceInfo> retVal = new List<ReviewWorkspaceInfo>();
            foreach (KeyValuePair<string, WorkSpaceLayoutView> item in this.m_WorkSpaces)
            {
                if (item.Value.IsMasterWorkspace)
                {
                    ReviewWorkspaceInfo workspaceBasicInfo = new ReviewWorkspaceInfo()
                    {
                        Name = item.Value.Name,
                        ResourceID = item.Value.Name
                    };
                    retVal.Add(workspaceBasicInfo);
                }
            }

            return retVal;
        }

        private void SetPrincipal()
        {
            System.Threading.Thread.CurrentPrincipal = ReviewHelper.Instance.ApplicationPrincipal;
        }

        /// <summary>
        /// Copies the controller's saved list and returns the first entry whose WorkSpaceName
        /// equals the ID's ResourceID exactly, or null when none does.
        /// </summary>
        private WorkSpaceData GetWorkspace(ReviewWorkspaceID workspace)
        {
            var WorkSpaceList = this.Controller.WorkSpaces;
            Predicate<WorkSpaceData> pred = data =>
            {
                return data.WorkSpaceName == workspace.ResourceID;
            };
            List<WorkSpaceData> list = new List<WorkSpaceData>(this.Controller.WorkSpaces);
            return list.Find(pred);
        }

        /// <summary>
        /// The layout name comes from the requested view, but GetLayoutByName resolves it through
        /// the selected view's configurations. An unregistered ID returns null, and errors are
        /// logged and swallowed, also returning null.
        /// </summary>
        public LayoutInfo GetCurrentLayoutByWorkspace(ReviewWorkspaceID workspaceID)
        {
            LayoutInfo result = null;

            try
            {
                if (m_WorkSpaces.ContainsKey(workspaceID.ResourceID))
                {
                    string layoutName = m_WorkSpaces[workspaceID.ResourceID].CurrentWorkSpaceLayout;
                    IWorkSpaceConfig config = GetLayoutByName(layoutName);
                    result = Translator.Translate<LayoutInfo>(config);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Changes the named view's layout; an unregistered ID is ignored, and errors are logged
        /// without being rethrown.
        /// </summary>
        public void SetLayoutByWorkspace(LayoutID layout, ReviewWorkspaceID workspaceID)
        {
            try
            {
                if (m_WorkSpaces.ContainsKey(workspaceID.ResourceID))
                {
                    m_WorkSpaces[workspaceID.ResourceID].ChangeLayout(layout.ResourceID);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// A registered ID reads that view's free panels, anything else the selected view's; each
        /// panel's ControlLocation becomes a CellInfo carrying its workspace name. The ID and its
        /// ResourceID must not be null, since Dictionary.ContainsKey throws ArgumentNullException
        /// on a null key.
        /// </summary>
        public IList<CellInfo> GetAllFreeTilesByWorkspace(ReviewWorkspaceID workspaceID)
        {
            IList<CellInfo> clist = new List<CellInfo>();
            ArrayList result;                        

            if (m_WorkSpaces.ContainsKey(workspaceID.ResourceID))
            {
                result = m_WorkSpaces[workspaceID.ResourceID].GetAllFreeTiles(null);
            }
            else
            {
                result = m_SelectedWorkspace.GetAllFreeTiles(null);
            }

            // Fill the result list
            foreach (ILayoutPanel item in result)
            {
                clist.Add(new CellInfo(item.ControlLocation.X, item.ControlLocation.Y, item.ControlLocation.WorkSpaceName));
            }
            
            return clist;
        }

        /// <summary>
        /// Off the UI thread it re-enters itself through Control.Invoke, which blocks the caller
        /// until the tiles are closed; on the UI thread it closes the named view's tiles.
        /// Unregistered IDs do nothing.
        /// </summary>
        public void CloseAllTilesByWorkspace(ReviewWorkspaceID workspaceID)
        {
            if (m_WorkSpaces.ContainsKey(workspaceID.ResourceID))
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<ReviewWorkspaceID> dg = CloseAllTilesByWorkspace;

                    ReviewHelper.Instance.UISyncContextControl.Invoke(dg, new object[] { workspaceID});
                }
                else
                {
                    CloseAllTiles(workspaceID.ResourceID);
                }
            }
        }

        /// <summary>
        /// Same blocking UI-thread hop as CloseAllTilesByWorkspace, then activates by name through
        /// the string overload, which creates a master tab view when the name is not registered
        /// yet.
        /// </summary>
        public void SetActiveWorkspace(ReviewWorkspaceID workspaceID)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<ReviewWorkspaceID> dg = SetActiveWorkspace;

                ReviewHelper.Instance.UISyncContextControl.Invoke(dg, new object[] { workspaceID });
            }
            else
            {
                SetActiveWorkspace(workspaceID.ResourceID);
            }
        }

        /// <summary>
        /// Wraps the active view's Name, which is read without a null check, so a view must be
        /// active.
        /// </summary>
        public ReviewWorkspaceID GetActiveWorkspace()
        {
            ReviewWorkspaceID workspaceID = new ReviewWorkspaceID();
            workspaceID.ResourceID = ActiveWorkSpace.Name;

            return workspaceID;
        }

        // Private members
        private IEntityTranslatorService Translator
        {
            // Resolved from the work item's services on each access rather than cached, so it
            // follows the current m_WorkItem.
            get
            {
                return m_WorkItem.Services.Get<IEntityTranslatorService>();
            }
        }

        private WorkspaceModuleController Controller
        {
            // Fetches the "WorkspaceWorkItem" child from m_WorkItem on each access; the as-cast
            // yields null when that child is missing or of another type, and the Controller read
            // then throws. Other methods reach the same child through WorkItem.RootWorkItem
            // instead.
            get
            {
                ControlledWorkItem<WorkspaceModuleController> controller = m_WorkItem.WorkItems.Get("WorkspaceWorkItem") as ControlledWorkItem<WorkspaceModuleController>;
                return controller.Controller;
            }
        }

        /// <summary>
        /// An ID is usable when it is non-null, has a non-empty ResourceID and names a registered
        /// view; callers fall back to the selected view otherwise.
        /// </summary>
        private bool isValidWorkspaceID(ReviewWorkspaceID workspaceID)
        {
            return (workspaceID != null && !string.IsNullOrEmpty(workspaceID.ResourceID) && m_WorkSpaces.ContainsKey(workspaceID.ResourceID));
        }

        /// <summary>
        /// Builds an ID for the selected view, which lets the parameterless contract methods reuse
        /// their ByWorkspace counterparts.
        /// </summary>
        private ReviewWorkspaceID CreateReviewWorkspaceID()
        {
            return CreateReviewWorkspaceID(m_SelectedWorkspace.Name);
        }

        private ReviewWorkspaceID CreateReviewWorkspaceID(string workspaceName)
        {
             ReviewWorkspaceID wid = new ReviewWorkspaceID();
             wid.ResourceID = workspaceName;
             return wid;
        }

        public void CloseTabWorkspace(ReviewWorkspaceID workspace)
        {
            CloseTabWorkspace(workspace.ResourceID);
        }

        /// <summary>
        /// Creates or activates the tab without bringing "Default" back to the front. Off the UI
        /// thread CreateTabWorkspce posts itself with BeginInvoke, so failures in that case surface
        /// on the UI thread rather than in this catch.
        /// </summary>
        public void ShowTabWorkspace(string name, string title)
        {
            try
            {
                CreateTabWorkspce(name, title, false);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        
        #region ctor
        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="workItem"> The <c>WorkItem</c> the service belongs to. </param>
        [InjectionConstructor]
        // ReSharper disable RedundantNameQualifier
        public WorkSpaceService([ServiceDependency] WorkItem workItem)
        // ReSharper restore RedundantNameQualifier
        {
            // The injected work item is stored first because RegisterTranslators and the
            // Translator property reach services through m_WorkItem; the tear-off dictionary
            // starts empty.
            m_WorkItem = workItem;
            m_TearOffCollection = new Dictionary<string, IWorkspaceTile>();
            // Registering here, during construction, lets the contract methods call
            // Translator.Translate from their first use.
            RegisterTranslators();

            InitTilesIdTimer();
        }

        #endregion

        #region   Private Methods

        /// <summary>
        /// Both translators go into the same IEntityTranslatorService instance that the Translator
        /// property later returns.
        /// </summary>
        private void RegisterTranslators()
        {
            IEntityTranslatorService entityTranslatorService = m_WorkItem.Services.Get<IEntityTranslatorService>();
            entityTranslatorService.RegisterEntityTranslator(new LayoutEntityTranslator());
            entityTranslatorService.RegisterEntityTranslator(new Syravex.Video.Modules.Workspace.Translators.WorkspaceInfoEntityTranslator());
        }
        #endregion

        /// <summary>
        /// Returns the registered view or null for an unknown name; a null name throws from
        /// ContainsKey.
        /// </summary>
        public IReviewWorkSpace GetWorkSpaceByName(string workSpaceName)
        {
            if (m_WorkSpaces.ContainsKey(workSpaceName))
                return m_WorkSpaces[workSpaceName];
            else
                return null;
        }

        /// <summary>
        /// Off the UI thread it re-enters itself through blocking Invoke; on it, closes the tiles
        /// of the selected view, identified by its LayoutView key.
        /// </summary>
        public void CloseAllTiles()
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler dg = CloseAllTiles;

                ReviewHelper.Instance.UISyncContextControl.Invoke(dg);
            }
            else
            {
                CloseAllTiles(CurrentWorkSpace.LayoutView);
            }
        }

        /// <summary>
        /// Assigns a static member of WorkSpaceLayoutView, so the cursor is shared across views of
        /// that type rather than set on one view.
        /// </summary>
        public void SetCursor(Cursor cur)
        {
            WorkSpaceLayoutView.Cur = cur;
        }

        #region Workspaces

        /// <summary>
        /// Handle Layout Change Request
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        [CommandHandler("LayoutWorkSpaceChanged")]
        public void OnLayoutChangeRequest(object sender, EventArgs e)
        {
            // Forwards the layout change to the selected view, or, when none is selected yet, to
            // the "DefaultWorkspace" view, which then becomes selected. When tile location numbers
            // are showing they are redrawn with refresh forced, and the layout menu check is then
            // synced.
            if (m_SelectedWorkspace != null)
            {
                m_SelectedWorkspace.OnLayoutChangeRequest(sender, e);
            }
            else if (m_WorkSpaces.ContainsKey("DefaultWorkspace"))
            {
                m_WorkSpaces["DefaultWorkspace"].OnLayoutChangeRequest(sender, e);
                m_SelectedWorkspace = m_WorkSpaces["DefaultWorkspace"];
            }

            if (TilesIdVisible)
            {
                ShowTilesLocationId(true, true);
            }

            SetSelectedLayoutContextMenuItem();
        }

        /// <summary>
        /// Handle Slave Layout Change Request
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        [CommandHandler("SlaveLayoutWorkSpaceChanged")]
        public void OnSlaveLayoutChangeRequest(object sender, EventArgs e)
        {
            
            // Forwards to the selected view like OnLayoutChangeRequest, then makes the "Default"
            // view selected; unlike that handler it assumes a selected view exists and leaves the
            // layout menu alone.
            m_SelectedWorkspace.OnLayoutChangeRequest(sender, e);
            m_SelectedWorkspace = m_WorkSpaces["Default"];

            if (TilesIdVisible)
            {
                ShowTilesLocationId(true, true);
            }           

        }

        /// <summary>
        /// Gets a layout configuration by name from the selected workspace.
        /// </summary>
        /// <param name="layoutName">the name of the layout</param>
        /// <returns></returns>
        public WorkSpaceConfig GetLayoutByName(string layoutName)
        {
            // Looks the name up in the selected view's configurations, whichever view the layout
            // is meant for.
            return m_SelectedWorkspace.GetLayoutByName(layoutName);
        }

        /// <summary>
        /// Thresholds: below 2 gives minLayout, 2 to 4 gives "2X2", 5 to 9 gives "3X3", 10 and
        /// above gives "4X4". Example: 3 gives "2X2", 9 gives "3X3", 12 and 30 both give "4X4";
        /// zero or negative counts fall into the first branch and return minLayout.
        /// </summary>
        public string GetDefaultLayoutByCellsCount(int cellsCount, string minLayout)
        {
            if (cellsCount < 2)
            {
                return minLayout;
            }
            else if (cellsCount < 5)
            {
                return "2X2";
            }
            else if (cellsCount < 10)
            {
                return "3X3";
            }
            else if (cellsCount < 17)
            {
                return "4X4";
            }
            else
            {
                return "4X4";
            }
        }

        /// <summary>
        /// Uses "1X1" as the result for counts below 2.
        /// </summary>
        public string GetDefaultLayoutByCellsCount(int cellsCount)
        {
            return GetDefaultLayoutByCellsCount(cellsCount, "1X1");
        }

        /// <summary>
        /// Changes the selected view's layout by name.
        /// </summary>
        public void SetLayout(string layout)
        {
            m_SelectedWorkspace.ChangeLayout(layout);
        }

        /// <summary>
        /// Refresh all the workspaces
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("RefreshWorkspaces", ThreadOption.UserInterface)]
        public void RefreshWorkspaces(object sender, EventArgs e)
        {
            // Runs on the UI thread and asks each registered view's control to recompute its
            // layout; CloseAllTiles publishes this topic after closing tiles.
            foreach (KeyValuePair<string, WorkSpaceLayoutView> item in m_WorkSpaces)
            {
                item.Value.WorkSpaceControlView.ResizeLayout();
            }

        }


        /// <summary>
        /// Handle event to update the checked layout menu item when entering the main workspace
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        [EventSubscription("EnterMainWorkSpace", ThreadOption.UserInterface)]
        public void EnterMainWorkSpace(object sender, EventArgs e)
        {
            // Runs on the UI thread and re-syncs the checked layout menu item with the selected
            // view.
            SetSelectedLayoutContextMenuItem();
        }

        /// <summary>
        /// Handle event to update the checked layout menu item when leaving the main workspace
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        [EventSubscription("LeaveMainWorkSpace", ThreadOption.UserInterface)]
        public void LeaveMainWorkSpace(object sender, EventArgs e)
        {
            // Same menu re-sync as on entering, so the check reflects the selected view after
            // leaving.
            SetSelectedLayoutContextMenuItem();
        }

        #endregion

        #region ISyravexWorkSpaceService Members

        /// <summary>
        /// Set the layout to work space
        /// </summary>
        /// <param name="workspace">the workspace to set</param>
        /// <param name="layout">layout name</param>
        public void SetLayout(Infrastructure.Interface.BusinessEntities.Interfaces.IReviewWorkSpace workspace, string layout)
        {
            // A workspace that is not a WorkSpaceLayoutView is ignored.
            WorkSpaceLayoutView layoutView = workspace as WorkSpaceLayoutView;
            if (layoutView != null)
            {
                layoutView.ChangeLayout(layout);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Reads layouts from the controller of the root work item's "WorkspaceWorkItem"; a missing
        /// child makes the as-cast null and the Controller read throws.
        /// </summary>
        private List<WorkSpaceConfig> GetLayouts()
        {
            ControlledWorkItem<WorkspaceModuleController> controller =
                WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;

            return controller.Controller.Layouts;
        }

        /// <summary>
        /// Unregistered names return before anything is closed or published. "Default" asks for the
        /// default list through a null name; other names get their own view's list. Each close is
        /// posted with BeginInvoke and followed by Application.DoEvents, which pumps the message
        /// queue so posted closes may already run during the loop. Afterwards the selected tile is
        /// re-read from the selected view and AllTilesClosed, SeletectedTileChangedEvent and
        /// RefreshWorkspaces are published in that order.
        /// </summary>
        public void CloseAllTiles(string workSpaceModeName)
        {
            if (!m_WorkSpaces.ContainsKey(workSpaceModeName))
                return;

            ArrayList arrayList = null;
            if (workSpaceModeName == "Default")
            {
                arrayList = GetOpenedWorkspaceTileItems(null);
            }
            else if (string.IsNullOrEmpty(workSpaceModeName) && m_SelectedWorkspace.Name != "Default")
            {
                arrayList = GetOpenedWorkspaceTileItems(m_SelectedWorkspace.Name);
            }
            else
            {
                arrayList = GetOpenedWorkspaceTileItems(workSpaceModeName);
            }

            if (arrayList != null)
            {
                for (int i = 0; i < arrayList.Count; i++)
                {
                    // tile is declared inside the loop body, so each posted lambda captures its
                    // own variable instead of one shared variable that later iterations overwrite.
                    IWorkspaceTile tile = arrayList[i] as IWorkspaceTile;

                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke((Action<bool>)((x) => tile.Close(x)), new object[] { false });
                    Application.DoEvents();
                }
            }

            // Re-reading the selected panel here gives the SeletectedTileChangedEvent below the
            // selection left after the closes.
            m_SelectedTile = m_SelectedWorkspace.WorkSpaceControlView.GetSelectedPanel() as IWorkspaceTile;

            //Fire AllTilesClosed event
            m_WorkItem.EventTopics["AllTilesClosed"].Fire(this, new EventArgs<string>(workSpaceModeName), m_WorkItem, PublicationScope.Global);

            FireSelectedTileChanged();

            m_WorkItem.EventTopics["RefreshWorkspaces"].Fire(this, null, m_WorkItem, PublicationScope.Global);

        }


        /// <summary>
        /// Adds a monitor view without applying a named layout.
        /// </summary>
        public IReviewWorkSpace AddNewWorkspace(IPCMonitor pcMonitor)
        {
            return AddNewWorkspace(pcMonitor, null);
        }

        /// <summary>
        /// Opens a window workspace named after pcMonitor.ToString() and shows a new view in it as
        /// a borderless maximized window at the monitor's top-left, kept out of Alt+Tab, shown
        /// without activation and not topmost. The view's LayoutView is the same monitor string,
        /// which becomes its m_WorkSpaces key in ShowNewWorkspace, where Dictionary.Add rejects an
        /// existing key. The view is linked into the Prev/Next chain before it is shown, and the
        /// monitor's last layout is recorded and saved afterwards.
        /// </summary>
        public IReviewWorkSpace AddNewWorkspace(IPCMonitor pcMonitor, string layoutName)
        {
            ExtendedWindowWorkSpaceAutoDispose workspace =
                WorkItem.WorkItems["WorkspaceWorkItem"].Workspaces.AddNew<ExtendedWindowWorkSpaceAutoDispose>(pcMonitor.ToString());
            ExtendedWindowSmartPartInfo sm = new ExtendedWindowSmartPartInfo();
            Rectangle bounds = pcMonitor.Bounds;
            sm.HideFromAltTab = true;
            sm.ShowInactive = true;
            sm.Location = new Point(pcMonitor.Bounds.X, pcMonitor.Bounds.Y);
            sm.DockStyle = DockStyle.Fill;
            sm.FormWindowState = FormWindowState.Maximized;
            sm.InactiveForm = true;
            sm.ShowInnerBorder = false;
            sm.TopMost = false;
            sm.FormBorderStyle = FormBorderStyle.None;

            // The view is created in this service's own work item, unlike CreateNewWorkspace,
            // which uses the "WorkspaceWorkItem" child.
            m_LastAddedWorkspace = m_WorkItem.SmartParts.AddNew<WorkSpaceLayoutView>();
            m_LastAddedWorkspace.LayoutView = pcMonitor.ToString();
            SetMonitorsOrder(pcMonitor, m_LastAddedWorkspace);
            // With a layout name the view is marked selected and its presenter switches layout
            // before the window is shown; without one the view keeps the layout it was created
            // with.
            if (layoutName != null)
            {
                m_LastAddedWorkspace.Selected = true;

                m_LastAddedWorkspace.Presenter.ChangeWorkspaceLayout(layoutName);
            }
            ShowNewWorkspace(m_LastAddedWorkspace, workspace, sm);
            m_LastAddedWorkspace.Presenter.Selected = true;
            WorkItem.WorkItems["WorkspaceWorkItem"].Workspaces.Add(workspace);
            
            ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
            // Records layoutName, null included, as this monitor's last layout and persists the
            // last-workspaces list that LoadLastWorkspaces reads to reopen monitors.
            controller.Controller.WorkSpaceManager.SetLastLayout(m_LastAddedWorkspace.LayoutView, layoutName);
            controller.Controller.SaveLastWorkSpaces();
            // When tile location numbers are showing they are redrawn with refresh forced.
            if (TilesIdVisible)
            {
                ShowTilesLocationId(true, true);
            }

            return m_LastAddedWorkspace;
        }


        /// <summary>
        /// Keeps monitor views in a doubly linked Prev/Next chain. When the monitor service returns
        /// the previous monitor's view, the new view is inserted right after it; otherwise it goes
        /// right after "Default", and if "Default" had no successor the new view's Next points back
        /// to "Default". Example: Default→A plus new B without a previous view gives Default→B→A;
        /// Default alone gives Default→B with B.Next back to Default. Without the service nothing
        /// is linked and TabName stays unset.
        /// </summary>
        private void SetMonitorsOrder(IPCMonitor pcMonitor, WorkSpaceLayoutView newWorkSpace)
        {
            
            IPCMonitorsManagerService service = WorkItem.Services.Get(typeof(IPCMonitorsManagerService)) as IPCMonitorsManagerService;
            if (service != null)
            {
                
                WorkSpaceLayoutView prevMonitorWorkSpace = service.GetPrevMonitorWorkSpace(pcMonitor) as WorkSpaceLayoutView;
                                

                if (newWorkSpace != null)
                {
                    newWorkSpace.TabName = "Default";
                }
                if (prevMonitorWorkSpace != null)
                {
                    // The previous view's NextWorkspace must already be set, since the new view's
                    // NextWorkspace is dereferenced right after it is copied.
                    newWorkSpace.NextWorkspace = prevMonitorWorkSpace.NextWorkspace;
                    newWorkSpace.NextWorkspace.PrevWorkspace = newWorkSpace;
                    prevMonitorWorkSpace.NextWorkspace = newWorkSpace;
                    newWorkSpace.PrevWorkspace = prevMonitorWorkSpace;                    
                }
                else
                {
                    newWorkSpace.NextWorkspace = m_WorkSpaces["Default"].NextWorkspace;
                    if (m_WorkSpaces["Default"].NextWorkspace != null)
                    {
                        m_WorkSpaces["Default"].NextWorkspace.PrevWorkspace = newWorkSpace;
                    }
                    m_WorkSpaces["Default"].NextWorkspace = newWorkSpace;
                    newWorkSpace.PrevWorkspace = m_WorkSpaces["Default"];
                    if (newWorkSpace.NextWorkspace == null)
                    {
                        newWorkSpace.NextWorkspace = m_WorkSpaces["Default"];
                    }
                }

            }
        }

        /// <summary>
        /// Reuses a registered view of that name; otherwise creates one whose LayoutView and
        /// TabName are the name and flags it as master. AllowDragDrop is applied in both cases, so
        /// reactivating an existing tab resets it. The new view is not registered here;
        /// SetActiveWorkspace(IReviewWorkSpace) adds it to m_WorkSpaces.
        /// </summary>
        private IReviewWorkSpace CreateMasterWorkspace(string workspace, string title, bool allowDragAndDrop)
        {
            IReviewWorkSpace workSpace = GetWorkSpaceByName(workspace);
            if (workSpace == null)
            {
                workSpace = CreateNewWorkspace(workspace);

                workSpace.LayoutView = workspace;
                workSpace.IsMasterWorkspace = true;

                // Titles longer than 24 characters are cut to 21 characters plus "...", 24 in
                // total; a 30-character title becomes its first 21 characters followed by "...".
                // title must be non-null, as its Length is read.
                if (title.Length > 24)
                {
                    title = title.Substring(0, 21);
                    title += "...";
                }
                workSpace.TabName = workspace;
            }

            workSpace.AllowDragDrop = allowDragAndDrop;
            return workSpace;
        }

        /// <summary>
        /// Keys by the workspace's Name and skips names already present, so the shared selection
        /// handler is attached once per key; the argument must be a WorkSpaceLayoutView because the
        /// as-cast result is dereferenced.
        /// </summary>
        private void AddWorkspaceToWorkspaceList(IReviewWorkSpace workspace)
        {
            if (!m_WorkSpaces.ContainsKey(workspace.Name))
            {
                m_WorkSpaces.Add(workspace.Name, workspace as WorkSpaceLayoutView);
                (workspace as WorkSpaceLayoutView).WorkSpaceControlView.SelectedPanelChanged += new GenericEventHandler<Control>(WorkSpaceControlView_SelectedPanelChanged);
            }
        }

        /// <summary>
        /// Creates a designated (non master) workspace if needed and activates it
        /// </summary>
        /// <param name="workspaceName"></param>
        /// <param name="limitedDragDrop"></param>
        public void ShowDesignatedWorkspace(string workspaceName, bool limitedDragDrop)
        {
            // An unregistered name is created as a non-master view whose drag and drop is allowed
            // unless limitedDragDrop is set, and is registered; the view is then activated through
            // SetActiveWorkspace with its WorkspaceViewChanging and WorkspaceViewChanged events.
            // An existing view is just activated.
            if (!m_WorkSpaces.ContainsKey(workspaceName))
            {
                IReviewWorkSpace workSpace = CreateNewWorkspace(workspaceName);

                workSpace.LayoutView = workspaceName;

                AddWorkspaceToWorkspaceList(workSpace);
                workSpace.IsMasterWorkspace = false;
                workSpace.AllowDragDrop = !limitedDragDrop;
            }
            
            SetActiveWorkspace(m_WorkSpaces[workspaceName]);            
        }

        /// <summary>
        /// Activates the tab, creating it as a master view if needed, adds its preview image, then
        /// either brings "Default" back to the front or activates the tab again; the latter resets
        /// AllowDragDrop and then returns early in SetActiveWorkspace because the tab is already
        /// active. This overload does not hop to the UI thread.
        /// </summary>
        public void CreateTabWorkspce(string tabName, bool defaultTabOnTop)
        {
            SetActiveWorkspace(tabName);

            ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;

            controller.Controller.AddToPreviewImage(tabName);

            if (defaultTabOnTop)
            {
                SetActiveWorkspace("Default");
            }
            else
            {
                SetActiveWorkspace(tabName);
            }

        }

        /// <summary>
        /// Off the UI thread it posts itself with BeginInvoke and returns at once. On it, isActive
        /// activates the tab and defaultTabOnTop then puts "Default" in front; with both false no
        /// view is created, because CreateMasterWorkspace is reached through SetActiveWorkspace,
        /// and the preview image is added without one.
        /// </summary>
        public void CreateTabWorkspce(string tabName, string title, bool defaultTabOnTop, bool isActive)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string, string, bool, bool> dg = CreateTabWorkspce;

                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(dg, new object[] { tabName , title, defaultTabOnTop, isActive});
            }
            else
            {
                if (isActive)
                {
                    SetActiveWorkspace(tabName, title);
                }                

                if (defaultTabOnTop)
                {
                    SetActiveWorkspace("Default", title);
                }

                ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                                
                controller.Controller.AddToPreviewImage(tabName, title);

                // The flag limits this publication to the first tab added without forcing
                // "Default" on top; SetActiveWorkspace publishes the same topic on actual view
                // switches.
                if (!defaultTabOnTop && !m_isFirstCustomTabAdded)
                {
                    m_isFirstCustomTabAdded = true;
                    this.WorkItem.EventTopics["WorkspaceViewChanged"].Fire(this, new EventArgs<string>(tabName), this.WorkItem, PublicationScope.Global);
                }
            }
        }

        /// <summary>
        /// Behaves like the four-argument overload with isActive true: the tab is activated before
        /// "Default" is optionally put back in front and the preview image is added.
        /// </summary>
        public void CreateTabWorkspce(string tabName, string title, bool defaultTabOnTop)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string, string, bool> dg = CreateTabWorkspce;

                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(dg, new object[] { tabName, title, defaultTabOnTop });
            }
            else
            {
                SetActiveWorkspace(tabName, title);

                if (defaultTabOnTop)
                {
                    SetActiveWorkspace("Default", title);
                }

                ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                controller.Controller.AddToPreviewImage(tabName, title);

                if (!defaultTabOnTop && !m_isFirstCustomTabAdded)
                {
                    m_isFirstCustomTabAdded = true;
                    this.WorkItem.EventTopics["WorkspaceViewChanged"].Fire(this, new EventArgs<string>(tabName), this.WorkItem, PublicationScope.Global);
                }
            }
        }

        /// <summary>
        /// The selection handler is attached before the view is shown and the closing handler right
        /// after, so closing this window later runs workspace_SmartPartClosing, which unlinks and
        /// unregisters the view. The view is registered under its LayoutView with Dictionary.Add,
        /// which throws ArgumentException for a key already in use.
        /// </summary>
        public WorkSpaceLayoutView ShowNewWorkspace(WorkSpaceLayoutView view,
            Workspace<Control, WindowSmartPartInfo> workspace,
            WindowSmartPartInfo sm)
        {
            view.WorkSpaceControlView.SelectedPanelChanged += new GenericEventHandler<Control>(WorkSpaceControlView_SelectedPanelChanged);

            workspace.Show(view, sm);

            workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);

            m_WorkSpaces.Add(view.LayoutView, view);

            return view;

        }

        /// <summary>
        /// Uses the name as title and allows drag and drop.
        /// </summary>
        public void SetActiveWorkspace(string workspace)
        {
            SetActiveWorkspace(workspace, workspace, true);
        }

        public void SetActiveWorkspace(string workspace, bool allowDragAndDrop)
        {
            SetActiveWorkspace(workspace, workspace, allowDragAndDrop);
        }

        public void SetActiveWorkspace(string workspace, string title)
        {
            SetActiveWorkspace(workspace, title, true);
        }

        /// <summary>
        /// Gets or creates the master view, then switches to it. Exceptions are logged and
        /// swallowed, so callers such as CreateTabWorkspce go on to add the preview image even when
        /// activation failed.
        /// </summary>
        public void SetActiveWorkspace(string workspace, string title, bool allowDragAndDrop)
        {
            try
            {
                IReviewWorkSpace reviewWorkspace = CreateMasterWorkspace(workspace, title, allowDragAndDrop);

                SetActiveWorkspace(reviewWorkspace);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Registers the view if needed, then returns without events when it is already active.
        /// Otherwise: publish WorkspaceViewChanging, hide "Default" (which must be registered), set
        /// the active view and show it in "MainWorkSpace", publish WorkspaceViewChanged, read its
        /// selected panel into SelectedTile, make it visible and publish SeletectedTileChangedEvent
        /// with a null old tile. WorkspaceViewChanged subscribers therefore see the new active view
        /// but the previous selected tile. Switching back to "Default" hides it and makes it
        /// visible again at the end.
        /// </summary>
        public void SetActiveWorkspace(IReviewWorkSpace workspace)
        {
            if (!m_WorkSpaces.ContainsKey(workspace.Name))
            {
                AddWorkspaceToWorkspaceList(workspace);
            }

            if (workspace == ActiveWorkSpace)
            {
                return;
            }

            m_WorkItem.EventTopics["WorkspaceViewChanging"].Fire(this, new EventArgs<string>(workspace.Name), m_WorkItem, PublicationScope.Global);

            m_WorkSpaces["Default"].Visible = false;
            IWorkspace ws = m_WorkItem.WorkItems["WorkspaceWorkItem"].Workspaces["MainWorkSpace"];
            ActiveWorkSpace = m_WorkSpaces[workspace.Name];
            ws.Show(m_WorkSpaces[workspace.Name]);

            m_WorkItem.EventTopics["WorkspaceViewChanged"].Fire(this, new EventArgs<string>(workspace.Name), m_WorkItem, PublicationScope.Global);

            // The setter writes m_SelectedTile without publishing; FireSelectedTileChanged below
            // publishes the change.
            SelectedTile = m_WorkSpaces[workspace.Name].WorkSpaceControlView.GetSelectedPanel() as IWorkspaceTile;

            m_WorkSpaces[workspace.Name].Visible = true;
            FireSelectedTileChanged();
        }

        /// <summary>
        /// For a new typeName, creates a view in the "WorkspaceWorkItem" child, registers it under
        /// typeName with the selection handler, shows it in the named workspace and makes it the
        /// selected view; an existing typeName changes nothing in that block. For
        /// "DefaultWorkspace" the presenter of m_LastAddedWorkspace is then marked selected, which
        /// is the view just created when the key was new.
        /// </summary>
        public void CreateAndShowNewWorkSpace(string typeName, string workSpaceName)
        {
            if (!m_WorkSpaces.ContainsKey(typeName))
            {
                m_LastAddedWorkspace = m_WorkItem.WorkItems["WorkspaceWorkItem"].SmartParts.AddNew<WorkSpaceLayoutView>();
                m_LastAddedWorkspace.LayoutView = typeName;
                m_WorkSpaces.Add(typeName, m_LastAddedWorkspace);
                m_WorkSpaces[typeName].WorkSpaceControlView.SelectedPanelChanged += new GenericEventHandler<Control>(WorkSpaceControlView_SelectedPanelChanged);

                IWorkspace workspace = m_WorkItem.WorkItems["WorkspaceWorkItem"].Workspaces[workSpaceName];
                workspace.Show(m_WorkSpaces[typeName]);
                m_SelectedWorkspace = m_LastAddedWorkspace;
            }


            if (typeName == "DefaultWorkspace")
            {
                m_LastAddedWorkspace.Presenter.Selected = true;
            }

        }

        /// <summary>
        /// Like the other overload, but shows the view in a window workspace with the given
        /// smart-part info and subscribes to SmartPartClosing, so closing that window unlinks and
        /// unregisters the view; an existing typeName is left alone.
        /// </summary>
        public void CreateAndShowNewWorkSpace(string typeName, Workspace<Control, WindowSmartPartInfo> workspace, WindowSmartPartInfo sm)
        {
            if (!m_WorkSpaces.ContainsKey(typeName))
            {
                m_LastAddedWorkspace = m_WorkItem.WorkItems["WorkspaceWorkItem"].SmartParts.AddNew<WorkSpaceLayoutView>();
                m_LastAddedWorkspace.LayoutView = typeName;
                m_WorkSpaces.Add(typeName, m_LastAddedWorkspace);
                m_WorkSpaces[typeName].WorkSpaceControlView.SelectedPanelChanged += new GenericEventHandler<Control>(WorkSpaceControlView_SelectedPanelChanged);
                workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);
                workspace.Show(m_WorkSpaces[typeName], sm);
                m_SelectedWorkspace = m_LastAddedWorkspace;
            }
        }

        /// <summary>
        /// Detaches itself from the closing workspace, unlinks the view from the Prev/Next chain,
        /// moves the selection to "Default" if the closing view was selected, and unregisters the
        /// view by its LayoutView. Example: Default→B→A with B closing gives Default.Next = A and
        /// A.Prev = Default. Both links of the view must be set, as both are dereferenced.
        /// </summary>
        private void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            WorkSpaceLayoutView view = e.SmartPart as WorkSpaceLayoutView;

            ExtendedWindowWorkSpaceAutoDispose workSpace = sender as ExtendedWindowWorkSpaceAutoDispose;
            if (workSpace != null)
            {
                // Removing a newly created delegate works because delegate equality compares
                // target and method, so it matches the handler added earlier.
                workSpace.SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);
            }
            
            view.PrevWorkspace.NextWorkspace = view.NextWorkspace;
            view.NextWorkspace.PrevWorkspace = view.PrevWorkspace;
            if (m_SelectedWorkspace == e.SmartPart)
            {
                m_SelectedWorkspace = m_WorkSpaces["Default"];
            }
            m_WorkSpaces.Remove(view.LayoutView);
        }

        /// <summary>
        /// Closes a workspace.
        /// </summary>
        /// <param name="workSpaceName">Name of the workspace.</param>
        public void CloseWorkspace(string workSpaceName)
        {
            

            // Closes the view's tiles first, which publishes AllTilesClosed,
            // SeletectedTileChangedEvent and RefreshWorkspaces. The view is then taken out of the
            // child's smart parts, its selection handler and presenter events are detached, its
            // control cleared, its window closed and removed, and the view unregistered. The
            // monitor state is passed as false and saved, WorkSpaceClosed is published, and tile
            // numbers are redrawn when showing. An unregistered name does nothing.
            if (m_WorkSpaces.ContainsKey(workSpaceName))
            {
                CloseAllTiles(workSpaceName);
                
                //Get the monitor workspace that will be removed
                
                if (m_WorkSpaces.ContainsKey(workSpaceName))
                {
                    
                    // The second ContainsKey check guards this block because CloseAllTiles pumps
                    // messages with Application.DoEvents, and a handler running there, such as
                    // workspace_SmartPartClosing, removes entries from m_WorkSpaces.
                    WorkSpaceLayoutView workspace = m_WorkSpaces[workSpaceName];
                    m_WorkItem.WorkItems["WorkspaceWorkItem"].SmartParts.Remove(workspace);

                    workspace.WorkSpaceControlView.SelectedPanelChanged -= new GenericEventHandler<Control>(WorkSpaceControlView_SelectedPanelChanged);
                    workspace.WorkSpaceControlView.Clear();
                    workspace.Presenter.UnregisterViewEvents();
                    // The child's Workspaces collection must hold a window workspace under the
                    // same name as the view's key; the view is closed in it before that workspace
                    // is removed from the collection.
                    m_WorkItem.WorkItems["WorkspaceWorkItem"].Workspaces[workSpaceName].Close(workspace);


                    m_WorkItem.WorkItems["WorkspaceWorkItem"].Workspaces.Remove(m_WorkItem.WorkItems["WorkspaceWorkItem"].Workspaces[workSpaceName]);

                
                    m_WorkSpaces.Remove(workSpaceName);
                    
                    //if the tile to close is the last opened, selected tile, we need to zero the last added workspace  reference
                    if (m_LastAddedWorkspace == workspace)
                    {
                        m_LastAddedWorkspace = null;
                    }

                    ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                    // Passes false as this monitor's state and saves, the counterpart of
                    // SetLastLayout and SaveLastWorkSpaces in AddNewWorkspace.
                    controller.Controller.WorkSpaceManager.SetMonitorState(workSpaceName, false);
                    controller.Controller.SaveLastWorkSpaces();


                    m_WorkItem.EventTopics["WorkSpaceClosed"].Fire(this, new EventArgs<string>(workSpaceName), m_WorkItem, PublicationScope.Global);
                    
                    if (TilesIdVisible)
                    {
                        ShowTilesLocationId(true, true);
                    }


                }
            }

        }

        /// <summary>
        /// Reads names from the controller on each access, so it reflects the controller's list
        /// rather than the registered views.
        /// </summary>
        public List<string> WorkSpacesNames
        {
            get 
            {
                ControlledWorkItem<WorkspaceModuleController> controller =
                    WorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                return controller.Controller.WorkSpacesNames;
            
            }
            
        }

        /// <summary>
        /// Applies to the selected view, identified by its LayoutView, and passes true for updating
        /// the recent list.
        /// </summary>
        public void ApplyWorkSpace(string workSpaceName)
        {
            ApplyWorkSpace(workSpaceName, true, CurrentWorkSpace.LayoutView);
        }

        public void ApplyWorkSpace(string workSpaceName, string workSpaceModeName)
        {
            ApplyWorkSpace(workSpaceName, true, workSpaceModeName);
        }

        /// <summary>
        /// Applies to the selected view with the caller's choice about updating the recent list.
        /// </summary>
        public void ApplyWorkSpace(string workSpaceName, bool updateRecentWorkSpacesList)
        {

            ApplyWorkSpace(workSpaceName, updateRecentWorkSpacesList, CurrentWorkSpace.LayoutView);
        }

        /// <summary>
        /// Reopens monitor views whose last-layout record is on, skipping "Default", through the
        /// monitor service; a record without a layout opens with "2x2". Without the service nothing
        /// is opened, but the layout menu is still synced to the selected view.
        /// </summary>
        public void LoadLastWorkspaces()
        {
            IPCMonitorsManagerService service = WorkItem.Services.Get(typeof(IPCMonitorsManagerService)) as IPCMonitorsManagerService;
            
            
            ControlledWorkItem<WorkspaceModuleController> controller =
                WorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
            string layoutName;
            foreach (LastLayout item in controller.Controller.WorkSpaceManager.LastLayouts)
            {
                if (item.ViewName != "Default" && item.On)
                {
                    layoutName = item.Layout == null ? "2x2" : item.Layout;
                    if (service != null)
                    {
                        service.OpenMonitor(item.ViewName, layoutName);
                    }
                }
            }
            SetSelectedLayoutContextMenuItem();
        }

        /// <summary>
        /// Finds the last-layout record whose ViewName matches the selected view's Name and checks
        /// that layout in the "LeayoutOptionsMenuHeader" menu; a same-text entry under "Custom
        /// Layouts" takes precedence over the top-level item. The checked item is remembered and
        /// the previously checked one, if different, is unchecked. Example: "2X2" checked before
        /// and the record says "3X3": "3X3" becomes checked and "2X2" unchecked.
        /// </summary>
        public void SetSelectedLayoutContextMenuItem()
        {
            ControlledWorkItem<WorkspaceModuleController> controller =
                WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
            foreach (LastLayout item in controller.Controller.WorkSpaceManager.LastLayouts)
            {
                
                if (item.ViewName == m_SelectedWorkspace.Name)
                {
                    object mnuItem = controller.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader", item.Layout);
                    NGToolStripMenuItem mnuItemStripItem = mnuItem as NGToolStripMenuItem;
                    NGToolStripMenuItem customLayouts = controller.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader", "Custom Layouts") as NGToolStripMenuItem;
                    foreach (NGToolStripMenuItem childMenuItem in customLayouts.DropDownItems)
                    {
                        if (childMenuItem.Text == item.Layout)
                        {
                            mnuItemStripItem = childMenuItem;
                            mnuItemStripItem.Checked = true;
                            break;
                        }
                    }
                    if (mnuItemStripItem != null)
                    {
                        mnuItemStripItem.Checked = true;
                        if (m_lastmnuItemChecked != null && m_lastmnuItemChecked != mnuItemStripItem)
                        {
                            m_lastmnuItemChecked.Checked = false;
                        }
                        m_lastmnuItemChecked = mnuItemStripItem;

                    }
                }
                

            }
        }

        public void ApplyWorkSpace(string workSpaceName, bool updateRecentWorkSpacesList, string workSpaceModeName)
        {
            ControlledWorkItem<WorkspaceModuleController> controller =
                WorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
            controller.Controller.ApplyWorkpsace(workSpaceName, updateRecentWorkSpacesList, workSpaceModeName);
        }

        public List<string> GetUnLoggedSitesForWorkspace(string workSpaceName)
        {
            ControlledWorkItem<WorkspaceModuleController> controller =
                WorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
            return controller.Controller.GetUnLoggedSitesForWorkspace(workSpaceName);
        }

        /// <summary>
        /// Makes a registered view selected without publishing events or changing visibility,
        /// unlike SetActiveWorkspace; null means "Default" and unknown names are ignored.
        /// </summary>
        public void Activate(string workSpaceName)
        {
            if (workSpaceName == null)
            {
                workSpaceName = "Default";
            }
            if (m_WorkSpaces.ContainsKey(workSpaceName))
            {
                m_SelectedWorkspace = m_WorkSpaces[workSpaceName];
                m_SelectedWorkspace.Selected = true;
            }
        }

        #endregion

        /// <summary>
        /// Fires the SeletectedTileChangedEvent for the currently selected tile.
        /// </summary>
        private void FireSelectedTileChanged()
        {
            // Publishes on the root work item's topic with a null old tile, so subscribers get
            // just the current selection; WorkSpaceControlView_SelectedPanelChanged publishes the
            // same topic with the real previous tile.
            m_WorkItem.RootWorkItem.EventTopics["SeletectedTileChangedEvent"].Fire(this,
                                                                       new Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.SelectedTileChangedEventArgs
                                                                       (null, m_SelectedTile), m_WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Off the UI thread it posts itself and returns; "Default" cannot be closed. Otherwise
        /// "Default" is activated first so the tab being closed is no longer the active view, its
        /// preview image is removed, and its entry leaves m_WorkSpaces. Errors on the synchronous
        /// path are logged and rethrown; errors after posting surface on the UI thread.
        /// </summary>
        public void CloseTabWorkspace(string workspaceName)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<string> dg = CloseTabWorkspace;
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(dg, new object[] { workspaceName });
                }
                else
                {
                    if (workspaceName == "Default")
                    {
                        return;
                    }

                    SetActiveWorkspace("Default");

                    ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                    controller.Controller.RemoveFromPreviewImage(workspaceName);

                    if (m_WorkSpaces.ContainsKey(workspaceName))
                    {
                        m_WorkSpaces.Remove(workspaceName);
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
        /// Asks the active view's control for count available panels starting from an empty cell
        /// and returns the workspace name of the first one; at least one panel must come back, as
        /// index 0 is read directly.
        /// </summary>
        private string GetWorkspaceNameForNextTile(int count)
        {
            List<LayoutPanel> availablePanels = (ActiveWorkSpace as WorkSpaceLayoutView).WorkSpaceControlView
                                                      .GetAvailablePanels(count,
                                                                          Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Cell.Empty);

            return availablePanels[0].ControlLocation.WorkSpaceName;
        }

        /// <summary>
        /// Finds the view that would receive the next tile and, when it is in maximized mode,
        /// restores the first maximized tile found there, stopping after one. The name returned
        /// must be registered, as the indexer throws otherwise.
        /// </summary>
        public void MinimizeTileWorkspace(int count)
        {
            string nextWorkspaceName = GetWorkspaceNameForNextTile(count);


            WorkSpaceLayoutView workspace = m_WorkSpaces[nextWorkspaceName];
            if (workspace.IsMaximazied)
            {
                ArrayList list = workspace.GetOpenedWorkspaceTileItems(workspace.Name);
                foreach (IWorkspaceTile tile in list)
                {
                    if (tile.IsMaximazed)
                    {
                        workspace.UnMaximizeTile(tile);
                        break;
                    }
                }
            }
            
        }

        /// <summary>
        /// Handles the SelectedPanelChanged event of the [workspace] WorkSpaceControlView object. This event is used to update the selectedTile.
        /// </summary>
        /// <param name="t">The chosen tile control - can be <c>null</c>.</param>
        private void WorkSpaceControlView_SelectedPanelChanged(Control t)
        {
            // Handler attached when views are registered. When a tile in another view becomes
            // selected, the previous tile's view clears its own selection first; a null control
            // clears the selection. The change is then published with old and new tile. Example:
            // tile X in view A is selected and tile Y in view B is clicked:
            // A.UnSelectSelectedPanel runs and the event carries (X, Y); clicking Z in A after X
            // carries (X, Z) without unselecting. With nothing selected before, the old tile is
            // null.
            IWorkspaceTile oldTile = null;

            if (t != null)
            {
                if (m_SelectedTile != null)
                {
                    oldTile = m_SelectedTile;
                    WorkSpaceLayoutView parentWorkSpace = m_SelectedTile.WorkSpaceHost as WorkSpaceLayoutView;
                    WorkSpaceLayoutView newParentWorkSpace = ((IWorkspaceTile)t).WorkSpaceHost as WorkSpaceLayoutView;
                    if (parentWorkSpace != null && parentWorkSpace != newParentWorkSpace)
                    {
                        parentWorkSpace.UnSelectSelectedPanel();
                    }
                }
                m_SelectedTile = t as IWorkspaceTile;
            }
            else
            {
                oldTile = m_SelectedTile;
                m_SelectedTile = null;
            }
            //Fire the SelectedTileChanged event
            m_WorkItem.RootWorkItem.EventTopics["SeletectedTileChangedEvent"].Fire(this,
                                                                       new Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.SelectedTileChangedEventArgs
                                                                       (oldTile, m_SelectedTile), m_WorkItem, PublicationScope.Global);
        }

        #region ILayoutService Members

        /// <summary>
        /// This is Selected Workspace, not selected tile containd in the selected workspace
        /// </summary>
        internal WorkSpaceLayoutView CurrentWorkSpace
        {
            // Returns the same field as ActiveWorkSpace, without that setter's null fallback.
            get { return m_SelectedWorkspace; }
        }

        /// <summary>
        /// When the main form is not the active form, the active tear-off window's tile takes
        /// priority; otherwise, or when no tear-off is active, the docked selection is returned.
        /// Form.ActiveForm is null while the application is not active, so the tear-off check runs
        /// then too. The setter stores the docked selection without publishing.
        /// </summary>
        public IWorkspaceTile SelectedTile
        {
            get
            {
                IWorkspaceTile selectedTile = null;
                if (Form.ActiveForm != ReviewHelper.Instance.WorkItem.RootWorkItem.State["MainForm"])
                {
                    selectedTile = this.SelectedTearOffTile;
                }
                if (selectedTile == null)
                {
                    selectedTile = this.SelectedWorkSpaceTile;
                }
                return selectedTile;
            }
            set
            {
                m_SelectedTile = value;
            }
        }

        /// <summary>
        /// Ignores tear-off windows and returns the docked selection.
        /// </summary>
        public IWorkspaceTile SelectedTileOnWorkspaceOnly
        {
            get
            {
                return this.SelectedWorkSpaceTile;
            }
        }

        public IWorkspaceTile SelectedWorkSpaceTile
        {
            get
            {
                return m_SelectedTile;
            }
        }


        #endregion

        #region Tiles ID
        private void InitTilesIdTimer()
        {
        }

        /// <summary>
        /// Hides tile numbers; exceptions are logged instead of escaping the Elapsed handler.
        /// </summary>
        void m_ShowTilesIdTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                ShowTilesId(false);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Acts when the requested visibility differs from the current one or refresh is set. Tiles
        /// come from GetAllTiles; each tile whose workspace is registered has its view maximized
        /// through the monitor service and gets the next number, from 1 in list order, or a null
        /// number when hiding. Tiles in unregistered workspaces are skipped and use no number.
        /// Example: three tiles with the second in an unknown workspace show 1 and 2 on the first
        /// and third. TilesIdVisible is then set to show.
        /// </summary>
        private void ShowTilesLocationId(bool show, bool refresh = false)
        {
            ArrayList tiles = GetAllTiles();
            IPCMonitorsManagerService monitorService = WorkItem.Services.Get<IPCMonitorsManagerService>();
            if (this.TilesIdVisible != show || refresh)
            {
                int? counter = 1;
                foreach (ILayoutPanel item in tiles)
                {
                    Cell controlLoc = item.ControlLocation;
                    if (m_WorkSpaces.ContainsKey(controlLoc.WorkSpaceName))
                    {
                        if (monitorService != null)
                        {
                            monitorService.Maximize(m_WorkSpaces[controlLoc.WorkSpaceName]);
                        }

                        if (show)
                        {
                            // Post-increment passes the current number and then advances the
                            // counter, so the first tile shown gets 1.
                            m_WorkSpaces[controlLoc.WorkSpaceName].ShowTileLocationId(controlLoc, counter++);
                        }
                        else
                        {
                            m_WorkSpaces[controlLoc.WorkSpaceName].ShowTileLocationId(controlLoc, null);
                        }
                    }
                }

                this.TilesIdVisible = show;
            }
        }

        /// <summary>
        /// Passes an empty cell, which Show resolves to the "Default" view whatever the name.
        /// </summary>
        public void Show(IWorkspaceTile tile)
        {
            Show(tile, Cell.Empty, null);
        }


        /// <summary>
        /// Without a name the workspace resolves to "Default".
        /// </summary>
        public void Show(IWorkspaceTile tile, Cell location)
        {
            Show(tile, location, null);
        }

        /// <summary>
        /// A null argument toggles the current visibility and a value sets it; no refresh is
        /// forced, so asking for the current state changes nothing.
        /// </summary>
        public void ShowTilesId(bool? show)
        {
            bool shw = !TilesIdVisible;

            if (show != null)
            {
                shw = show.Value;
            }

            ShowTilesLocationId(shw);

        }

        /// <summary>
        /// Shows the specified control at the position denoted by <c>location</c>.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to be shown.</param>
        /// <param name="location">Position at the Workspace the component is requested to be drawn at.</param>
        public void Show(Control control, Cell location, string workSpaceName)
        {
            // An empty name, an unregistered name or an empty cell all resolve to "Default".
            // Example: ("Mon2", Cell.Empty) goes to "Default"; ("Mon2", (1, 0)) with "Mon2"
            // registered goes to "Mon2", and the cell is stamped with that name before the view
            // receives it. The target view is maximized through the monitor service when one is
            // available, and "Default" must be registered.
            workSpaceName = string.IsNullOrEmpty(workSpaceName) ? "Default" : workSpaceName;

            workSpaceName = (!m_WorkSpaces.ContainsKey(workSpaceName) || location == Cell.Empty) ? "Default" : workSpaceName;


            if (location != Cell.Empty)
            {
                location.WorkSpaceName = workSpaceName;
            }

            IPCMonitorsManagerService monitorService = WorkItem.Services.Get<IPCMonitorsManagerService>();
            if (monitorService != null)
            {
                monitorService.Maximize(m_WorkSpaces[workSpaceName]);
            }

            m_WorkSpaces[workSpaceName].Show(control, location);

        }

        /// <summary>
        /// Shows the specified tile at the position denoted by <c>location</c>.
        /// </summary>
        /// <param name="tile">The <see cref="Control"/> to be shown.</param>
        /// <param name="location">Position at the Workspace the component is requested to be drawn at.</param>
        public void Show(IWorkspaceTile tile, Cell location, string workSpaceName)
        {
            // Resolves the workspace like Show(Control, ...), then assigns the tile's host,
            // maximizes the view through the monitor service and asks the view to show the tile;
            // WorkspaceTileAdded is published when the view accepts it, and a rejected tile is
            // closed instead. The host is assigned even when the view then rejects the tile.
            workSpaceName = string.IsNullOrEmpty(workSpaceName) ? "Default" : workSpaceName;

            workSpaceName = (!m_WorkSpaces.ContainsKey(workSpaceName) || location == Cell.Empty) ? "Default" : workSpaceName;


            if (location != Cell.Empty)
            {
                location.WorkSpaceName = workSpaceName;
            }

            tile.WorkSpaceHost = m_WorkSpaces[workSpaceName];

            IPCMonitorsManagerService monitorService = WorkItem.Services.Get<IPCMonitorsManagerService>();
            if (monitorService != null)
            {
                monitorService.Maximize(m_WorkSpaces[workSpaceName]);
            }

            if (m_WorkSpaces[workSpaceName].Show(tile as Control, location))
            {

                if (location == Cell.Empty)
                {
                    location.WorkSpaceName = workSpaceName;
                }
                
                //Fire TileOpened event
                FireTileOpenedEvent(tile);
            }
            else
            {
                tile.Close();
            }
        }

        /// <summary>
        /// Publishes WorkspaceTileAdded with the tile, globally.
        /// </summary>
        private void FireTileOpenedEvent(IWorkspaceTile tile)
        {
            this.WorkItem.EventTopics["WorkspaceTileAdded"].Fire(this, 
                new EventArgs<IWorkspaceTile>(tile), this.WorkItem, PublicationScope.Global);
        }


        #endregion

        #region Workspace

        /// <summary>
        /// Deferred iterator: nothing is read until enumeration, then the selected view's tiles of
        /// type T come first, followed by torn-off tiles of type T. Changing m_TearOffCollection
        /// while the second part is enumerated makes the dictionary enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<T> GetOpenedTiles<T>() where T : class
        {
            foreach (T item in GetOpenedTileItems<T>())
            {
                yield return item;
            }
            foreach (T item in GetOpenedTearOffTiles<T>())
            {
                yield return item;
            }               
        }

        /// <summary>
        /// Same order using the named view; an unregistered name contributes no docked tiles, but
        /// tear-offs are still yielded.
        /// </summary>
        public IEnumerable<T> GetOpenedTiles<T>(string workspaceName) where T : class
        {
            foreach (T item in GetOpenedTileItems<T>(workspaceName))
            {
                yield return item;
            }
            foreach (T item in GetOpenedTearOffTiles<T>())
            {
                yield return item;
            }
        }

        /// <summary>
        /// Any exception from the selected view, including a null m_SelectedWorkspace, falls back
        /// to the "DefaultWorkspace" view. This path passes true to the view, the named overload
        /// false.
        /// </summary>
        public IList<T> GetOpenedTileItems<T>() where T : class
        {
            try
            {
                return m_SelectedWorkspace.GetOpenedTileItems<T>(true);
            }
            catch
            {
                return m_WorkSpaces["DefaultWorkspace"].GetOpenedTileItems<T>(true);
            }
            
        }

        /// <summary>
        /// Prefers the "Default" view when registered, else the selected view.
        /// </summary>
        public ArrayList GetAllTiles()
        {
            WorkSpaceLayoutView controlView = m_SelectedWorkspace;
            if (m_WorkSpaces.ContainsKey("Default"))
            {
                controlView = m_WorkSpaces["Default"];
            }
            return controlView.GetAllTiles();
        }

        /// <summary>
        /// Returns an empty list when the selected view is the one to exclude; otherwise the
        /// selected view filters with the exclusion name passed on.
        /// </summary>
        public ArrayList GetAllFreeTiles(string workspaceToExclude)
        {
            if (workspaceToExclude != m_SelectedWorkspace.Name)
            {
                return m_SelectedWorkspace.GetAllFreeTiles(workspaceToExclude);
            }

            //Return empty collections if there is no free cell
            return new ArrayList();
        }

        public List<ILayoutPanel> GetAvailablePanels(int count, Cell location)
        {
            return m_SelectedWorkspace.GetAvailablePanels(count, location);
        }

        /// <summary>
        /// An unregistered name returns an empty list instead of throwing.
        /// </summary>
        public List<ILayoutPanel> GetAvailablePanels(string workspaceName, int count, Cell location)
        {
            List<ILayoutPanel> retval = new List<ILayoutPanel>();
            if (m_WorkSpaces.ContainsKey(workspaceName))
            {
                retval = m_WorkSpaces[workspaceName].GetAvailablePanels(count, location);
            }
            return retval;

        }

        /// <summary>
        /// An unregistered name returns an empty list instead of throwing.
        /// </summary>
        public IList<T> GetOpenedTileItems<T>(string workspaceName) where T : class
        {
            IList<T> retval = new List<T>();

            if (m_WorkSpaces.ContainsKey(workspaceName))
            {
                retval = m_WorkSpaces[workspaceName].GetOpenedTileItems<T>(false);
            }

            return retval;
        }

        /// <summary>
        /// Set just by ShowTilesLocationId, so it holds the state last applied to the views.
        /// </summary>
        public bool TilesIdVisible { get; private set; }

        public ILayoutPanel GetNextMarkedTilePanel()
        {
            return m_SelectedWorkspace.GetNextMarkedTilePanel();
        }

        public void UnMarkAllTiles()
        {
            m_SelectedWorkspace.UnMarkAllTiles();
        }

        /// <summary>
        /// Reads marks from "Default", unlike the neighbouring mark methods, which use the selected
        /// view.
        /// </summary>
        public ArrayList GetMarkedTiles()
        {
            return m_WorkSpaces["Default"].GetMarkedTiles();
        }

        public IList<ILayoutPanel> GetLayoutPanels()
        {
            return m_SelectedWorkspace.GetLayoutPanels();
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for unregistered names, as in the
        /// other name-indexed helpers below.
        /// </summary>
        public IList<ILayoutPanel> GetLayoutPanels(string workSpaceName)
        {
            return m_WorkSpaces[workSpaceName].GetLayoutPanels();
        }

        public ILayoutPanel GetTileByContent(IWorkspaceTile tile)
        {
            return m_SelectedWorkspace.GetTileByContent(tile);
        }

        /// <summary>
        /// Returns null for a workspace that is not a WorkSpaceLayoutView.
        /// </summary>
        public IList<ILayoutPanel> GetLayoutPanels(IReviewWorkSpace workSpace)
        {
            WorkSpaceLayoutView view = workSpace as WorkSpaceLayoutView;
            if (view != null)
            {
                return view.GetLayoutPanels();
            }
            return null;
        }

        /// <summary>
        /// A null name picks "Default" if registered and "DefaultWorkspace" otherwise, throwing if
        /// neither exists; a registered name reads that view, and an unregistered name returns
        /// null, which CloseAllTiles checks for.
        /// </summary>
        public ArrayList GetOpenedWorkspaceTileItems(string workSpaceName)
        {
            if (workSpaceName == null) // Startup
            {
                if (m_WorkSpaces.ContainsKey("Default"))
                {
                    return m_WorkSpaces["Default"].GetOpenedWorkspaceTileItems(workSpaceName);
                }
                else
                {
                    return m_WorkSpaces["DefaultWorkspace"].GetOpenedWorkspaceTileItems(workSpaceName);
                }
            }
            else
            {
                if (m_WorkSpaces.ContainsKey(workSpaceName))
                {
                    return m_WorkSpaces[workSpaceName].GetOpenedWorkspaceTileItems(workSpaceName);
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the tile's own host, so the tile must still be docked: Remove sets WorkSpaceHost to
        /// null.
        /// </summary>
        public Cell GetTileLocation(IWorkspaceTile tile)
        {
            return (tile.WorkSpaceHost as WorkSpaceLayoutView).GetTileLocation(tile);
        }

        public void SwapTiles(Cell sourceCell, Cell targetCell)
        {
            m_SelectedWorkspace.SwapTiles(sourceCell, targetCell);
        }

        public void SwapTiles(IWorkspaceTile sourceTile, IWorkspaceTile targetTile, string targetWorkspaceName)
        {
            WorkSpaceLayoutView targetWorkspace = m_WorkSpaces[targetWorkspaceName];

            targetWorkspace.SwapTiles(sourceTile, targetTile);
        }

        /// <summary>
        /// The target view is maximized through the monitor service before the swap; the
        /// tile-to-tile overload skips this.
        /// </summary>
        public void SwapTiles(IWorkspaceTile sourceTile, Cell targetCell, string targetWorkspaceName)
        {
            WorkSpaceLayoutView targetWorkspace = m_WorkSpaces[targetWorkspaceName];
            IPCMonitorsManagerService monitorService = this.WorkItem.Services.Get<IPCMonitorsManagerService>();
            if (monitorService != null)
            {
                monitorService.Maximize(m_WorkSpaces[targetWorkspaceName]);
            }

            targetWorkspace.SwapTiles(sourceTile, targetCell);
        }

        /// <summary>
        /// A cell without a workspace name is resolved against the selected view.
        /// </summary>
        public IWorkspaceTile GetTileByCell(Cell cell)
        {
            if (string.IsNullOrEmpty(cell.WorkSpaceName))
            {
                return GetTileByCell(cell, m_SelectedWorkspace.Name);
            }

            return GetTileByCell(cell, cell.WorkSpaceName);
        }

        public IWorkspaceTile GetTileByCell(Cell cell, string workSpaceName)
        {
            return m_WorkSpaces[workSpaceName].GetTileByCell(cell);
        }

        /// <summary>
        /// Uses the selected view even when the cell carries a workspace name.
        /// </summary>
        public ILayoutPanel GetLayoutPanelByCell(Cell cell)
        {
            return GetLayoutPanelByCell(cell, m_SelectedWorkspace.Name);
        }

        public ILayoutPanel GetLayoutPanelByCell(Cell cell, string workSpaceName)
        {
            return m_WorkSpaces[workSpaceName].GetLayoutPanelByCell(cell);
        }

        public IWorkspaceTile GetTileByCell(Cell cell, IReviewWorkSpace workSpace)
        {
            WorkSpaceLayoutView view = workSpace as WorkSpaceLayoutView;
            if (view != null)
            {
                return view.GetTileByCell(cell);
            }
            return null;
        }

        public Cell GetTileLocation(IWorkspaceTile tile, string workSpaceName)
        {
            return m_WorkSpaces[workSpaceName].GetTileLocation(tile);
        }

        public int GetFreeTilesNumber()
        {
            return m_SelectedWorkspace.FreeTilesNumber;
        }
        public int GetFreeTilesNumber(string workSpaceName)
        {
            return m_WorkSpaces[workSpaceName].FreeTilesNumber;

        }

        /// <summary>
        /// Non-free count is the configuration's total cells minus free cells; a config with
        /// TotalCellCount 9 and 4 free cells gives 5.
        /// </summary>
        public int GetNonFreeTilesNumber(string workSpaceName)
        {
            int freeTilesNumber = m_WorkSpaces[workSpaceName].FreeTilesNumber;
            int totalCellsCount = m_WorkSpaces[workSpaceName].WorkSpaceControlView.Config.TotalCellCount;
            return totalCellsCount - freeTilesNumber;

        }

        /// <summary>
        /// Returns true at the first maximized view found and false when none is.
        /// </summary>
        public bool IsMaximazedWorkspaceExist
        {
            get
            {
                foreach (WorkSpaceLayoutView item in m_WorkSpaces.Values)
                {
                    if (item.IsMaximazied)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Takes the selected panel of the selected view and expects its hosting view three parents
        /// up the control tree; when the third ancestor is a different control the as-cast gives
        /// null and nothing happens.
        /// </summary>
        public void MaximizeTile()
        {
            IWorkspaceTile tile = m_SelectedWorkspace.WorkSpaceControlView.GetSelectedPanel() as IWorkspaceTile;

            if (tile != null)
            {
                //Find the parent WorkspaceView
                WorkSpaceLayoutView parentWorkSpace = ((Control)tile).Parent.Parent.Parent as WorkSpaceLayoutView;

                if (parentWorkSpace != null)
                {
                    parentWorkSpace.MaximizeTile(tile);
                }
            }
        }


        /// <summary>
        /// Same parent lookup as MaximizeTile, then restores the tile.
        /// </summary>
        public void UnMaximizeTile()
        {
            IWorkspaceTile tile = m_SelectedWorkspace.WorkSpaceControlView.GetSelectedPanel() as IWorkspaceTile;

            if (tile != null)
            {
                //Find the parent WorkspaceView
                WorkSpaceLayoutView parentWorkSpace = ((Control)tile).Parent.Parent.Parent as WorkSpaceLayoutView;

                if (parentWorkSpace != null)
                {
                    parentWorkSpace.UnMaximizeTile(tile);
                }
            }
        }

        /// <summary>
        /// Same parent walk for a given tile; null is ignored.
        /// </summary>
        public void UnMaximizeTile(IWorkspaceTile tile)
        {
            if (tile != null)
            {
                //Find the parent WorkspaceView
                WorkSpaceLayoutView parentWorkSpace = ((Control)tile).Parent.Parent.Parent as WorkSpaceLayoutView;

                if (parentWorkSpace != null)
                {
                    parentWorkSpace.UnMaximizeTile(tile);
                }
            }
        }

        /// <summary>
        /// Reads the given view's selected panel and restores it in that view; a null view is
        /// ignored.
        /// </summary>
        public void UnMaximizeTile(IReviewWorkSpace previousView)
        {
            if (previousView != null)
            {
                IWorkspaceTile selectedTile = (previousView as WorkSpaceLayoutView).WorkSpaceControlView.GetSelectedPanel(false) as IWorkspaceTile;

                (previousView as WorkSpaceLayoutView).UnMaximizeTile(selectedTile);
            }
        }

        /// <summary>
        /// The view's parent must be a Form. It is restored to normal, moved to the monitor's
        /// top-left corner and maximized again, so it maximizes on the monitor at that point.
        /// </summary>
        public void UpdateMonitorLocation(IPCMonitor monitor, IReviewWorkSpace workspace)
        {
            ((Form)(workspace as WorkSpaceLayoutView).Parent).WindowState = FormWindowState.Normal;
            (workspace as WorkSpaceLayoutView).Parent.Location = new Point(monitor.Bounds.X, monitor.Bounds.Y);
            ((Form)(workspace as WorkSpaceLayoutView).Parent).WindowState = FormWindowState.Maximized;
        }


        #endregion

        #region IWorkSpaceService Members

        /// <summary>
        /// Injected by CompositeUI through ServiceDependency; setting it replaces the m_WorkItem
        /// given to the constructor, which the other members read.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get
            {
                return m_WorkItem;
            }
            set
            {
                m_WorkItem = value;
            }
        }

        /// <summary>
        /// Creates a view in the "WorkspaceWorkItem" child and marks it selected; it is not
        /// registered in m_WorkSpaces, so callers register it through AddWorkspaceToWorkspaceList
        /// directly or via SetActiveWorkspace.
        /// </summary>
        public IReviewWorkSpace CreateNewWorkspace(string name)
        {
            WorkSpaceLayoutView reviewWorkSpace = m_WorkItem.WorkItems["WorkspaceWorkItem"].SmartParts.AddNew<WorkSpaceLayoutView>();
            reviewWorkSpace.Selected = true;
            return reviewWorkSpace;
        }

        public IReviewWorkSpace CreateNewWorkspace()
        {
            WorkSpaceLayoutView reviewWorkSpace = m_WorkItem.WorkItems["WorkspaceWorkItem"].SmartParts.AddNew<WorkSpaceLayoutView>();
            reviewWorkSpace.Selected = true;
            return reviewWorkSpace;
        }

        /// <summary>
        /// Turns on preview mode in the view's control.
        /// </summary>
        public void SetPreviewMode(IReviewWorkSpace workspace)
        {
            WorkSpaceLayoutView reviewWorkSpace2 = workspace as WorkSpaceLayoutView;
            reviewWorkSpace2.WorkSpaceControlView.PreviewMode = true;
        }

        /// <summary>
        /// A null image is ignored; otherwise the view's control gets the image and the view is
        /// invalidated so it repaints.
        /// </summary>
        public void UpdateBackgroundImage(IReviewWorkSpace workspace, Image image)
        {
            if (image != null)
            {
                WorkSpaceLayoutView reviewWorkSpace2 = workspace as WorkSpaceLayoutView;
                if (reviewWorkSpace2 != null)
                {
                    reviewWorkSpace2.WorkSpaceControlView.BackImage = image;
                    reviewWorkSpace2.Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns Size.Empty for a workspace that is not a WorkSpaceLayoutView.
        /// </summary>
        public System.Drawing.Size GetRightBorderWidth(IReviewWorkSpace workspace)
        {
            WorkSpaceLayoutView reviewWorkSpace2 = workspace as WorkSpaceLayoutView;
            if (reviewWorkSpace2 != null)
            {
                return reviewWorkSpace2.WorkSpaceControlView.GetRightBorderWidth();
            }

            return Size.Empty;
        }

        /// <summary>
        /// The getter returns the selected view. The setter maps null to "Default" and casts other
        /// values explicitly, so a non-WorkSpaceLayoutView throws InvalidCastException; it neither
        /// registers the view nor publishes events.
        /// </summary>
        public IReviewWorkSpace ActiveWorkSpace
        {
            get
            {
                return m_SelectedWorkspace;
            }
            set
            {
                if (value == null)
                {
                    m_SelectedWorkspace = m_WorkSpaces["Default"];
                }
                else
                {
                    m_SelectedWorkspace = (WorkSpaceLayoutView)value;
                }
            }
        }
        /// <summary>
        /// Publishes the selected-changed event by default.
        /// </summary>
        public void Remove(IWorkspaceTile tile, string workSpaceModeName)
        {
            Remove(tile, workSpaceModeName, true);
        }

        /// <summary>
        /// A torn-off tile is dropped from m_TearOffCollection, its stored instance detached from
        /// its window's controls and closed in "TearOffWindowWorkspace"; an untracked tear-off is
        /// ignored. A docked tile is removed from the named view, or from the selected view's
        /// LayoutView when the name is null, and its host is cleared.
        /// </summary>
        public void Remove(IWorkspaceTile tile, string workSpaceModeName, bool fireSelectedChangedEvent)
        {
            if (tile.IsTearOff)
            {
                if (m_TearOffCollection.ContainsKey(tile.TileID))
                {
                    IWorkspaceTile icontrol = m_TearOffCollection[tile.TileID];
                    m_TearOffCollection.Remove(tile.TileID);

                    Control control = icontrol as Control;
                    if (control != null)
                    {
                        ExtendedWindowWorkSpace tearOffWorkspace = WorkItem.Workspaces["TearOffWindowWorkspace"] as ExtendedWindowWorkSpace;
                        tearOffWorkspace.Windows[control].Controls.Remove(control);
                    }
                    WorkItem.Workspaces["TearOffWindowWorkspace"].Close(icontrol);
                }
            }
            else
            {
                workSpaceModeName = workSpaceModeName == null ? m_SelectedWorkspace.LayoutView : workSpaceModeName;
                m_WorkSpaces[workSpaceModeName].Remove(tile as Control, fireSelectedChangedEvent);

                tile.WorkSpaceHost = null;
            }
        }


        /// <summary>
        /// Publishes WorkspaceTileRemoved with the tile, globally.
        /// </summary>
        private void FireTileCloseEvent(IWorkspaceTile tile)
        {
            WorkItem.EventTopics["WorkspaceTileRemoved"].Fire(this,
                new EventArgs<IWorkspaceTile>(tile), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Builds a new list from the registered views on each read, in dictionary order; changing
        /// it does not change m_WorkSpaces. OpenReturnTileInWorkspace relies on the result being a
        /// List.
        /// </summary>
        public IList<IReviewWorkSpace> WorkSpaces
        {
            get
            {
                List<IReviewWorkSpace> workSpacesList = new List<IReviewWorkSpace>();
                foreach (WorkSpaceLayoutView item in m_WorkSpaces.Values)
                {
                    workSpacesList.Add(item);
                }

                return workSpacesList;
            }
        }

        /// <summary>
        /// The tile is marked docked and dropped from m_TearOffCollection before its window closes;
        /// SmartPartClosing acts on tracked tiles, so the window closing here does not close the
        /// tile. The closing handler is also unsubscribed, the control detached from its window,
        /// the window closed, and the tile placed back through OpenReturnTileInWorkspace.
        /// </summary>
        public void ReturnTile(IWorkspaceTile tile, Cell location, string layout)
        {
            tile.IsTearOff = false;
            m_TearOffCollection.Remove(tile.TileID);
            WorkItem.EventTopics["WorkspaceTileTearOffReturned"].Fire(this,
                new EventArgs<IWorkspaceTile>(tile), WorkItem, PublicationScope.Global);

            WorkItem.Workspaces["TearOffWindowWorkspace"].SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(SmartPartClosing);
            m_TearOffCollection.Remove(tile.TileID);
            Control control = tile as Control;
            if (control != null)
            {
                ExtendedWindowWorkSpace tearOffWorkspace = WorkItem.Workspaces["TearOffWindowWorkspace"] as ExtendedWindowWorkSpace;
                tearOffWorkspace.Windows[control].Controls.Remove(control);
            }
            if (WorkItem.Workspaces["TearOffWindowWorkspace"] != null)
            {
                WorkItem.Workspaces["TearOffWindowWorkspace"].Close(tile);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Couldn't find ExtendedModalWindowAutoDispose Workspace.");
            }

            OpenReturnTileInWorkspace(tile, location, layout);
        }

        /// <summary>
        /// Returns the tile to its recorded cell when that workspace still exists, the cell is
        /// empty and the host's current layout equals layout; otherwise it goes to the next
        /// available panel. Example: torn off from "Default" at (1, 1) under "2X2"; if "Default"
        /// now shows "3X3", or (1, 1) is occupied, the next available panel is used.
        /// </summary>
        private void OpenReturnTileInWorkspace(IWorkspaceTile tile, Cell location, string layout)
        {
            if (this.WorkSpaces != null && (this.WorkSpaces as List<IReviewWorkSpace>).Find(workspace => workspace.Name == location.WorkSpaceName) != null)
            {
                IWorkspaceTile existedWorkspace = GetTileByCell(location);

                if (existedWorkspace == null && layout == tile.WorkSpaceHost.CurrentWorkSpaceLayout)
                {
                    Show(tile, location, location.WorkSpaceName);
                }
                else
                {
                    OpenTileOnNextAvilablePanel(tile);
                }
            }
            else
            {
                OpenTileOnNextAvilablePanel(tile);
            }
        }

        /// <summary>
        /// Takes one available panel from the selected view starting at an empty cell; when it is
        /// occupied, the returned tile is shown there first and the previous occupant closed
        /// afterwards. With no panel available the tile is not shown.
        /// </summary>
        private void OpenTileOnNextAvilablePanel(IWorkspaceTile tile)
        {
            //get avilable panel in the selected WorkSpace by order
            List<ILayoutPanel> panel = GetAvailablePanels(1, Cell.Empty);
            if (panel != null && panel.Count > 0)
            {
                IWorkspaceTile existedWorkspace = GetTileByCell(panel[0].ControlLocation);

                if (existedWorkspace != null)
                {
                    Show(tile, panel[0].ControlLocation, panel[0].ControlLocation.WorkSpaceName);
                    existedWorkspace.Close();
                }
                else
                {
                    Show(tile, panel[0].ControlLocation, panel[0].ControlLocation.WorkSpaceName);
                }
            }
        }
        /// <summary>
        /// Marks the tile torn off, removes it from its view and tracks it before publishing
        /// WorkspaceTileTearOff, then shows it in a non-modal, centred window with a taskbar
        /// button, a 500 by 500 minimum size and the application icon when the info has none; the
        /// top and bottom bars follow the info. A TileID already tracked throws at Dictionary.Add
        /// before any window is shown. SmartPartClosing is subscribed last so closing the window
        /// goes through CanClose.
        /// </summary>
        public void TearOffTile(IWorkspaceTile tile, TileTearOffDisplayInfo info)
        {
            tile.IsTearOff = true;
            (tile.WorkSpaceHost as WorkSpaceLayoutView).Remove(tile as Control);

            m_TearOffCollection.Add(tile.TileID, tile);

            WorkItem.EventTopics["WorkspaceTileTearOff"].Fire(this,
                new EventArgs<IWorkspaceTile>(tile), WorkItem, PublicationScope.Global);

            ExtendedWindowSmartPartInfo sm = new ExtendedWindowSmartPartInfo();
            sm.Modal = false;
            sm.FormStartPosition = FormStartPosition.CenterScreen;
            sm.DockStyle = DockStyle.Fill;
            sm.ShowInTaskbar = true;
            sm.Title = info.Title;
            sm.Icon = info.Icon == null ? SkinManager.Instance.GetIcon("ApplicationIcon.ico") : info.Icon;
            sm.MinimumSize = new Size(500, 500);

            tile.TileDisplayFormatter.DisplayTopBar = info.TopBarVisible;
            tile.TileDisplayFormatter.DisplayBottomBar = info.BottomBarVisible;

            if (WorkItem.Workspaces["TearOffWindowWorkspace"] != null)
            {
                WorkItem.Workspaces["TearOffWindowWorkspace"].Show(tile as Control, sm);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Couldn't find ExtendedModalWindowAutoDispose Workspace.");
            }

            WorkItem.Workspaces["TearOffWindowWorkspace"].SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(SmartPartClosing);
        }

        /// <summary>
        /// Re-applies the window settings to an already torn-off tile, placing the window at
        /// Point.Empty; the tile's bars are not changed here.
        /// </summary>
        public void ApplyTearOffDisplayInfo(IWorkspaceTile tile, TileTearOffDisplayInfo info)
        {
            ExtendedWindowSmartPartInfo sm = new ExtendedWindowSmartPartInfo();
            sm.Title = info.Title;
            sm.Modal = false;
            sm.FormStartPosition = FormStartPosition.CenterScreen;
            sm.DockStyle = DockStyle.Fill;
            sm.ShowInTaskbar = true;
            sm.Title = info.Title;
            sm.Icon = info.Icon == null ? SkinManager.Instance.GetIcon("ApplicationIcon.ico") : info.Icon;
            sm.MinimumSize = new Size(500, 500);
            sm.Location = Point.Empty;

            WorkItem.Workspaces["TearOffWindowWorkspace"].ApplySmartPartInfo(tile as Control, sm);
        }

        /// <summary>
        /// Acts on tracked tear-offs: a tile whose CanClose returns false cancels the window close;
        /// otherwise the handler detaches itself, publishes TearOffClosing and closes the tile.
        /// Other smart parts close unaffected.
        /// </summary>
        private void SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            IWorkspaceTile tile = e.SmartPart as IWorkspaceTile;

            if (tile != null && m_TearOffCollection.ContainsKey(tile.TileID))
            {
                if (!tile.CanClose())
                {
                    //cancel closing of the tear off window
                    e.Cancel = true;
                }
                else
                {
                    WorkItem.Workspaces["TearOffWindowWorkspace"].SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(SmartPartClosing);
                    FireTearOffClosingEvent(tile);
                    tile.Close();
                }

            }
        }

        private void FireTearOffClosingEvent(IWorkspaceTile tearOff)
        {
            WorkItem.EventTopics["TearOffClosing"].Fire(this,
                new EventArgs<IWorkspaceTile>(tearOff), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a tile that is not torn off.
        /// </summary>
        public IWorkspaceTile GetTearOffByTile(IWorkspaceTile tile)
        {
            return m_TearOffCollection[tile.TileID];
        }

        /// <summary>
        /// Returns the tear-off workspace's active smart part as a tile, or null; gives the same
        /// result as SelectedTearOffTile.
        /// </summary>
        public IWorkspaceTile SelectedTearOff
        {
            get
            {
                if (WorkItem.Workspaces["TearOffWindowWorkspace"] != null)
                {
                    IWorkspaceTile activeTile = WorkItem.Workspaces["TearOffWindowWorkspace"].ActiveSmartPart as IWorkspaceTile;
                    if (activeTile != null)
                    {
                        return activeTile;
                    }
                }

                return null;

            }
        }

        public IWorkspaceTile SelectedTearOffTile
        {
            get
            {
                if (WorkItem.Workspaces["TearOffWindowWorkspace"] != null)
                {
                    return WorkItem.Workspaces["TearOffWindowWorkspace"].ActiveSmartPart as IWorkspaceTile;
                }

                return null;

            }
        }


        /// <summary>
        /// Deferred filter over tracked tear-offs by type T; the dictionary must not change while
        /// the sequence is being enumerated.
        /// </summary>
        public IEnumerable<T> GetOpenedTearOffTiles<T>() where T : class
        {
            foreach (IWorkspaceTile tearOff in m_TearOffCollection.Values)
            {
                if (tearOff is T)
                {
                    yield return tearOff as T;
                }
            }
            yield break;
        }

        public IEnumerable<IWorkspaceTile> GetOpenedTearOffs()
        {
            foreach (IWorkspaceTile tearOff in m_TearOffCollection.Values)
            {
                yield return tearOff;
            }
            yield break;
        }

        /// <summary>
        /// Applies to torn-off tiles; docked tiles are ignored. Full screen maximizes the window
        /// and removes its border, the reverse restores a normal sizable window, and IsFullScreen
        /// records the state. The tile must be a UserControl, since the window is looked up with
        /// it.
        /// </summary>
        public void ShowFullScreenTile(IWorkspaceTile tile, bool fullScreen)
        {
            if (tile.IsTearOff)
            {
                ExtendedWindowWorkSpace tearOffWorkspace = WorkItem.Workspaces["TearOffWindowWorkspace"] as ExtendedWindowWorkSpace;
                UserControl tileControl = tile as UserControl;
                Form tearOffwindow = tearOffWorkspace.Windows[tileControl];


                if (fullScreen)
                {
                    tearOffwindow.WindowState = FormWindowState.Maximized;
                    tearOffwindow.FormBorderStyle = FormBorderStyle.None;
                    tile.IsFullScreen = true;
                }
                else
                {
                    tearOffwindow.WindowState = FormWindowState.Normal;
                    tearOffwindow.FormBorderStyle = FormBorderStyle.Sizable;
                    tile.IsFullScreen = false;
                }
            }
        }
        /// <summary>
        /// Starts the controller's asynchronous save and returns without waiting for it.
        /// </summary>
        public void SaveLayoutChanges()
        {
            ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
            controller.Controller.SaveWorkSpacesConfigurationAsync();
        }


        /// <summary>
        /// Searches the selected view alone.
        /// </summary>
        public IWorkspaceTile GetTileByID(string tileID)
        {
            IWorkspaceTile tile = m_SelectedWorkspace.GetTileByID(tileID);

            return tile;
        }
        /// <summary>
        /// Returns "Default" for an empty or unregistered name, else the view's TabName; monitor
        /// views get "Default" as TabName in SetMonitorsOrder.
        /// </summary>
        public string GetWorkspaceTabName(string workspaceName)
        {
            string name = "Default";

            if (!string.IsNullOrEmpty(workspaceName) )
            {
                if(m_WorkSpaces.ContainsKey(workspaceName))
                    name = m_WorkSpaces[workspaceName].TabName;           
            }
            return name;
        }

        public void UpdateWorkspaceTabTitle(string workspaceName, string title)
        {
            ControlledWorkItem<WorkspaceModuleController> controller = WorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;

            controller.Controller.UpdateWorkspaceTabTitle(workspaceName, title);
        }

        #endregion

        #region Private Members

        #endregion

    }
}
