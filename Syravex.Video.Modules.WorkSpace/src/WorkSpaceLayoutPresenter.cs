/*
 * Presenter for one workspace grid view: it decides which drags the grid accepts, turns drops into
 * opened tiles or tile swaps, and passes tile and panel queries on to the view's WorkSpaceControl.
 * OnViewReady attaches the drag handlers and UnregisterViewEvents detaches them. DragEnter only
 * chooses the drop effect, while DragDrop extracts displayables and hands them to OpenTiles, which
 * groups them by DisplayEventName, pairs them with free panels and fires one event topic per
 * group. ChangeWorkspaceLayout switches layouts; it persists the choice, fires LayoutChangedEvent
 * and tracks the checked toolbar item, which InitSelectedMenuItem also sets.
 */
namespace Syravex.Video.Modules.WorkSpace
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;
    using System.Windows.Forms;
    using System.Collections;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Infrastructure.Interface.BusinessEntities.Interfaces;
    using Infrastructure.Interface.BusinessEntities;

    public class WorkSpaceLayoutPresenter : Presenter<IWorkSpaceLayout>
    {
        /// <summary>
        /// Written only through Selected; ChangeWorkspaceLayout does nothing while it is false.
        /// </summary>
        private bool m_Selected;
        private string m_Name;
        /// <summary>
        /// Toolbar layout item last recorded by ChangeWorkspaceLayout or InitSelectedMenuItem; it
        /// is null when no matching menu item was found.
        /// </summary>
        private NGToolStripMenuItem m_LastCheckedItem;

        /// <summary>
        /// Subscribes the three drag handlers after base setup; each call adds another
        /// subscription, so a second call without UnregisterViewEvents would run every handler
        /// twice per drag event.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            View.DragDrop += View_DragDrop;
            View.DragEnter += View_DragEnter;
            View.DragOver += View_DragOver;
        }

        /// <summary>
        /// Detaches the handlers added in OnViewReady so the view stops routing drag events to this
        /// presenter.
        /// </summary>
        public void UnregisterViewEvents()
        {
            View.DragDrop -= View_DragDrop;
            View.DragEnter -= View_DragEnter;
            View.DragOver -= View_DragOver;
        }

        private void View_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Picks the drop effect by testing payload formats in a fixed order: ExtendedDragData, a
        /// content/source-tile tuple, a plain displayable list, dropped file paths, and finally a
        /// bare IWorkspaceTile. The first matching branch returns, and every branch writes the same
        /// effect to both e and the wrapped DragEvent so the inner control shows the same cursor.
        /// </summary>
        private void View_DragEnter(object sender, DragEventArgs e)
        {
            ExtendedDragEventArgs evnt = e as ExtendedDragEventArgs;
            // An ExtendedDragData payload is refused only when it is dropped back onto the cell it
            // came from; any other cell gets Copy.
            if (e.Data.GetDataPresent(typeof(ExtendedDragData)))
            {
                ExtendedDragData data = e.Data.GetData(typeof(ExtendedDragData)) as ExtendedDragData;
                if (data.SourceCell == evnt.Location)
                {
                    e.Effect = DragDropEffects.None;
                    evnt.DragEvent.Effect = DragDropEffects.None;
                    return;
                }
                e.Effect = DragDropEffects.Copy; 
                evnt.DragEvent.Effect = DragDropEffects.Copy;
                return;
            }
            // Tuple payloads are considered only when no file paths come with them.
            if ((e.Data.GetData(DataFormats.FileDrop) == null) && e.Data.GetDataPresent(typeof(Tuple<List<IDisplayable>, IWorkspaceTile>)))
            {
                Tuple<List<IDisplayable>, IWorkspaceTile> theTuple = GetType<Tuple<List<IDisplayable>, IWorkspaceTile>>(e);
                List<IDisplayable> dispList = theTuple.Item1;
                IWorkspaceTile sourceTile = theTuple.Item2;
                // When the view disallows drag-drop, alarm video, image and media-content items
                // are removed from the list.
                if (!View.AllowDragDrop)
                {
                    List<IDisplayable> orgList = dispList;
                    dispList = new List<IDisplayable>();
                    foreach (var item in orgList)
                    {
                        if (!(item is IReviewAlarmVideoAttachment) &&
                            !(item is IReviewAlarmImageAttachment) &&
                            !(item is IReviewAlarmVideoMediaContent))
                        {
                            dispList.Add(item);
                        }
                    }
                }

                // Copy is allowed only when the content comes from a docked (non-tear-off) tile
                // wrapped in a DataObject; everything else is refused.
                if ((sourceTile != null) && (!sourceTile.IsTearOff) && (e.Data is DataObject))
                {
                    e.Effect = DragDropEffects.Copy;
                    evnt.DragEvent.Effect = DragDropEffects.Copy;
                    return; 
                }
                e.Effect = DragDropEffects.None;
                evnt.DragEvent.Effect = DragDropEffects.None;
                return;
            }

            // A plain displayable list gets the same alarm-content filtering.
            if (e.Data.GetDataPresent(typeof(List<IDisplayable>)))
            {
                List<IDisplayable> dispList = GetType<List<IDisplayable>>(e);
                // Example: a list holding only one IReviewAlarmVideoAttachment becomes empty when
                // AllowDragDrop is false, so the check below refuses the drag.
                if (!View.AllowDragDrop)
                {
                    List<IDisplayable> orgList = dispList;
                    dispList = new List<IDisplayable>();
                    foreach (var item in orgList)
                    {
                        if (!(item is IReviewAlarmVideoAttachment) &&
                            !(item is IReviewAlarmImageAttachment) &&
                            !(item is IReviewAlarmVideoMediaContent))
                        {
                            dispList.Add(item);
                        }
                    }
                }
                // Copy needs at least one item left after filtering.
                if ((e.Data is DataObject) && (dispList != null) && (dispList.Count > 0))
                {
                    e.Effect = DragDropEffects.Copy;
                    evnt.DragEvent.Effect = DragDropEffects.Copy;
                    return;
                }
                e.Effect = DragDropEffects.None;
                evnt.DragEvent.Effect = DragDropEffects.None;
                return;
            }

            // Dropped files are accepted only when the view allows drag-drop and at least one path
            // has a supported extension; "a.txt" with "b.jpg" gives one item and Copy, while
            // "a.txt" alone gives None.
            if ((e.Data.GetData(DataFormats.FileDrop) != null) && View.AllowDragDrop)
            {
                List<IDisplayable> dispList = null;
                string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                dispList = GetDisplayableFileList(filePaths);
                if (dispList.Count > 0)
                {
                    e.Effect = DragDropEffects.Copy;
                    evnt.DragEvent.Effect = DragDropEffects.Copy;
                    return;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                    evnt.DragEvent.Effect = DragDropEffects.None;
                    return;
                }
            }

            // Any other payload is accepted as a Move only if it carries a docked workspace tile,
            // which DragDrop turns into a swap.
            IWorkspaceTile tile = GetType<IWorkspaceTile>(e);
            if ((tile != null) && (!tile.IsTearOff) && (e.Data is DataObject))
            {
                e.Effect = DragDropEffects.Move; 
                evnt.DragEvent.Effect = DragDropEffects.Move;
                return; 
            }
            e.Effect = DragDropEffects.None;
            evnt.DragEvent.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Resolves what was dropped in a different order from DragEnter: file paths first, then a
        /// displayable list, then ExtendedDragData content, and all three fall through to OpenTiles
        /// at the target cell. Tuple and bare tile payloads are handled in place and return early.
        /// Any exception is logged and shown in an error box instead of reaching the drag source.
        /// </summary>
        private void View_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                List<IDisplayable> dispList = null;
                ExtendedDragEventArgs evnt = e as ExtendedDragEventArgs;
                if (e.Data.GetData(DataFormats.FileDrop) != null)
                {
                    string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                    dispList = GetDisplayableFileList(filePaths);
                }
                else if (e.Data.GetDataPresent(typeof(List<IDisplayable>)))
                {
                    dispList = e.Data.GetData(typeof(List<IDisplayable>)) as List<IDisplayable>;
                }
                else
                {
                if (e.Data.GetDataPresent(typeof(ExtendedDragData)))
                {
                    ExtendedDragData data = e.Data.GetData(typeof(ExtendedDragData)) as ExtendedDragData;
                    dispList = data.Data as List<IDisplayable>;
                }
                else
                {
                    // Moving a tile's content: the source tile is un-maximized first, and its
                    // content is opened at the target only if X, Y or the workspace name differ,
                    // so a drop onto the same cell does nothing.
                    if (e.Data.GetDataPresent(typeof(Tuple<List<IDisplayable>, IWorkspaceTile>)))
                    {
                        Tuple<List<IDisplayable>, IWorkspaceTile> theTuple = GetType<Tuple<List<IDisplayable>, IWorkspaceTile>>(e);
                        dispList = theTuple.Item1;
                        IWorkspaceTile sourceTile = theTuple.Item2;
                        if (sourceTile != null)
                        {
                            IWorkSpaceService ss = WorkItem.Services.Get<IWorkSpaceService>();
                            if (ss != null)
                            {
                                ss.UnMaximizeTile(sourceTile);
                                Cell loc1 = ss.GetTileLocation(sourceTile);
                                Cell loc2 = evnt.Location;
                                if ((loc1.X != loc2.X) || (loc1.Y != loc2.Y)||(loc1.WorkSpaceName!=loc2.WorkSpaceName))
                                {
                                    OpenTiles(dispList, evnt.Location, false);
                                }
                            }
                        }
                        return;
                    }
                    else
                    {
                        // Moving a whole tile: after un-maximizing, the target cell gets this
                        // view's layout name and the two tiles are swapped if the position
                        // changed.
                        IWorkspaceTile tile = GetType<IWorkspaceTile>(e);
                        if (tile != null)
                        {
                            IWorkSpaceService wss = WorkItem.Services.Get<IWorkSpaceService>();
                            if (wss != null)
                            {
                                wss.UnMaximizeTile(tile);
                                Cell location1 = wss.GetTileLocation(tile);
                                Cell location2 = evnt.Location;
                                if ((location1.X != location2.X) || (location1.Y != location2.Y) || (location1.WorkSpaceName != location2.WorkSpaceName))
                                {
                                    location2.WorkSpaceName = View.LayoutView;
                                    wss.SwapTiles(tile, location2, View.LayoutView); 
                                }
                            }
                        }
                        return;
                    }
                }
                }
                // Reached only by the file, list and ExtendedDragData branches; file attachments
                // stay closed here because the flag is false.
                OpenTiles(dispList, evnt.Location, false);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region open Tile API

        /// <summary>
        /// Opens displayables in free panels starting at location. Items are grouped by
        /// DisplayEventName, then panels are handed out in order with one counter shared by all
        /// groups, and each group's items, with their extended data, are published on the event
        /// topic named after the group. File attachments never take a panel and are included only
        /// when openFileAttachments is true. Errors are logged and shown, not rethrown.
        /// </summary>
        public void OpenTiles(IList<IDisplayable> list, Cell location,bool openFileAttachments)
        {
            try
            {
                Dictionary<string, List<IDisplayable>> dic = new Dictionary<string, List<IDisplayable>>();
                foreach (IDisplayable disp in list)
                {
                    if (!dic.ContainsKey(disp.DisplayEventName))
                    {
                        dic.Add(disp.DisplayEventName, new List<IDisplayable>());
                    }
                    dic[disp.DisplayEventName].Add(disp);
                }
                IWorkSpaceService ss = WorkItem.Services.Get<IWorkSpaceService>();
                {
                    List<LayoutPanel> panelList = null;
                    // In preview mode the panels come from the active workspace instead of this
                    // view, and location is renamed to that workspace's layout.
                    if (View.WorkSpaceControlView.PreviewMode)
                    {
                        location.WorkSpaceName = ((WorkSpaceLayoutView)ss.ActiveWorkSpace).LayoutView;
                        // Panels are requested for list.Count, which counts file attachments even
                        // though they never use a panel.
                        panelList = ((WorkSpaceLayoutView)ss.ActiveWorkSpace).WorkSpaceControlView.GetAvailablePanels(list.Count, location);
                    }
                    else
                    {
                        panelList = View.WorkSpaceControlView.GetAvailablePanels(list.Count, location);
                    }
                    // i indexes panelList across all groups; with two groups of two items and
                    // three free panels, the group enumerated first gets panels 0 and 1 and the
                    // other gets only panel 2.
                    int i = 0;
                    foreach (KeyValuePair<string, List<IDisplayable>> kvp in dic)
                    {
                        Dictionary<IDisplayable, DisplaybleExtendedData> dispList = new Dictionary<IDisplayable, DisplaybleExtendedData>();
                        foreach (IDisplayable item in kvp.Value)
                        {
                            DisplaybleExtendedData extendedData = new DisplaybleExtendedData();
                            if (item is IReviewFileAttachment)
                            {
                                if (openFileAttachments)
                                {
                                    if (!dispList.ContainsKey(item))
                                    {
                                        dispList.Add(item, extendedData);
                                    }
                                }
                                // Attachments skip the panel check below, so they are still added
                                // after the panels run out.
                                continue;
                            }

                            // Once the panels run out, the rest of this group is dropped, and each
                            // later group stops at its first non-attachment item; its topic still
                            // fires, possibly with an empty dictionary.
                            if (panelList.Count <= i)
                                break;
                            // The extended data carries the target cell, its workspace name and,
                            // when the panel already hosts one, the existing tile control.
                            extendedData["CellExtension"] = panelList[i].ControlLocation;
                            extendedData["WorkSpaceModeNameExtenstion"] = panelList[i].ControlLocation.WorkSpaceName;
                            //NOTE: We are sending the current layout for MDI and non-MDi scenario. 

                            if (panelList[i].ViewControl != null)
                            {
                                extendedData["TileExtenstion"] = panelList[i].ViewControl;
                            }
                            i++;
                            // A displayable listed twice keeps its first entry, but i has already
                            // advanced, so the panel taken for the duplicate stays unused.
                            if (!dispList.ContainsKey(item))
                            {
                                dispList.Add(item, extendedData);
                            }
                        }

                        // One global publication per group, on the topic named by its
                        // DisplayEventName.
                        WorkItem.EventTopics[kvp.Key].Fire(this, new DisplayEventArgs(dispList), WorkItem, PublicationScope.Global);
                    }
                    // Skipped when the workspace service is absent; only a workspace named
                    // "Default" is activated again.
                    if (ss != null)
                    {
                        //NOTE: If the active workspace is default select it again for Open tile scenario. 

                        if (ss.ActiveWorkSpace.Name == "Default")
                        {
                            ss.Activate(ss.ActiveWorkSpace.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the first data object, in any format the drag offers, that can be cast to T, or
        /// null when none fits; this lets an interface such as IWorkspaceTile match an object
        /// stored under its concrete type's format.
        /// </summary>
        private T GetType<T>(DragEventArgs e) where T : class
        {
            string[] formats = e.Data.GetFormats();

            T obj = null;
            foreach (string formatname in formats)
            {
                obj = e.Data.GetData(formatname) as T;
                if (obj != null)
                    break;
            }
            return obj;
        }

        /// <summary>
        /// Keeps only paths whose extension, upper-cased before comparing, is .jpg, .bmp, .tif or
        /// .avi, and wraps each in a ReviewFile named after the file; "clips\Cam1.avi" becomes a
        /// ReviewFile named "Cam1.avi". Other paths are dropped, so an array of unsupported files
        /// gives an empty list.
        /// </summary>
        public List<IDisplayable> GetDisplayableFileList(string[] files)
        {
            List<IDisplayable> dispList = new List<IDisplayable>();
            foreach (string item in files)
            {
                string x = System.IO.Path.GetExtension(item).ToUpper();
                if (x == ".JPG" || x == ".BMP" || x == ".TIF" || x == ".AVI")
                {
                    ReviewFile review = new ReviewFile(System.IO.Path.GetFileName(item), item);
                    dispList.Add(review);
                }
            }
            return dispList;
        }

       
        #endregion 

        #region IWorkSpaceLayout Members

        /// <summary>
        /// The members below forward to the view's WorkSpaceControl and change types only where
        /// needed.
        /// </summary>
        public IList<T> GetOpenedTileItems<T>(bool all) where T : class
        {
            return View.WorkSpaceControlView.GetOpenedTileItems<T>(all);
        }

        public ArrayList GetOpenedWorkspaceTileItems(string workSpaceName)
        {
            return View.WorkSpaceControlView.GetOpenedWorkspaceTileItems(workSpaceName);
        }

        public ILayoutPanel GetNextMarkedTilePanel()
        {
            return View.WorkSpaceControlView.GetNextMarkedTilePanel();
        }

        public void UnMarkAllTiles()
        {
            View.WorkSpaceControlView.UnMarkAllTiles();
        }

        public ArrayList GetMarkedTiles()
        {
            // Always passes true to the control.
            return View.WorkSpaceControlView.GetMarkedTiles(true);
        }

        public ILayoutPanel GetTileByContent(IWorkspaceTile tile)
        {
            return View.WorkSpaceControlView.GetTileByContent(tile);
        }

        public IList<ILayoutPanel> GetLayoutPanels()
        {
            return View.WorkSpaceControlView.GetLayoutPanels();
        }

        public WorkSpaceConfig GetLayoutByName(string layoutName)
        {
            return View.WorkSpaceControlView.GetLayoutByName(layoutName);
        }

        public IWorkspaceTile GetTileByID(string tileID)
        {
            return View.WorkSpaceControlView.GetTileByID(tileID);
        }

        public void CloseTile(string tileID)
        {
            View.WorkSpaceControlView.CloseTile(tileID);
        }

        public Cell GetTileLocation(IWorkspaceTile tile)
        {
           // The control's GetOpenedTileItems overload that takes a tile returns that tile's Cell.
           return View.WorkSpaceControlView.GetOpenedTileItems(tile);
        }

        /// <summary>
        /// Copies the LayoutPanel results into an ILayoutPanel list so callers get the interface
        /// type.
        /// </summary>
        public List<ILayoutPanel> GetAvailablePanels(int count, Cell location)
        {
            List<LayoutPanel> temp= View.WorkSpaceControlView.GetAvailablePanels(count, location);
            List<ILayoutPanel> list = new List<ILayoutPanel>();
            foreach (var item in temp)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Collects every panel of this workspace, then follows the NextWorkspace chain until it
        /// ends or comes back to this control; a ring A→B→C→A yields A's, B's and then C's panels.
        /// </summary>
        public ArrayList GetAllTiles()
        {
            ArrayList list = new ArrayList();
            list.InsertRange(0, View.WorkSpaceControlView.GetAllPanels(int.MaxValue, null));
            for (WorkSpaceControl control = View.WorkSpaceControlView.NextWorkspace; (control != null) && (control != View.WorkSpaceControlView); control = control.NextWorkspace)
            {
                list.InsertRange(list.Count, control.GetAllPanels(int.MaxValue, null));
            }
            return list;
        }

        /// <summary>
        /// Like GetAllTiles but with free panels only, skipping chained workspaces whose parent
        /// view's LayoutView equals workspaceToExclude; this control's own free panels are added
        /// without that check.
        /// </summary>
        public ArrayList GetAllFreeTiles(string workspaceToExclude)
        {
            ArrayList list = new ArrayList();
            list.InsertRange(0, View.WorkSpaceControlView.GetFreePanels(int.MaxValue, null));
            for (WorkSpaceControl control = View.WorkSpaceControlView.NextWorkspace; (control != null) && (control != View.WorkSpaceControlView); control = control.NextWorkspace)
            {
                 
                // The cast throws if a chained control's Parent is not a WorkSpaceLayoutView.
                string layoutName = ((WorkSpaceLayoutView)control.Parent).LayoutView;
                if (layoutName != workspaceToExclude)
                {
                    list.InsertRange(list.Count, control.GetFreePanels(int.MaxValue, null));
                }
            }
            return list;
        }

        /// <summary>
        /// Free panel count of this workspace only, not of chained ones.
        /// </summary>
        public int FreeTilesNumber
        {
            get { return View.WorkSpaceControlView.FreeTilesNumber; }
        }
       
        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                m_Selected = value;
            }
        } 

        public NGToolStripMenuItem LastCheckedItem 
        {
            get
            {
                return m_LastCheckedItem;
            }
            set
            {
                m_LastCheckedItem = value;
            }
        }

        private string Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
            }
        }

        #endregion

        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Switches this view's grid to layoutName when it is the selected workspace; a maximized
        /// tile is restored first, even when the view is not selected. The name is looked up in the
        /// toolbar's layout options and then in the localized "Custom Layouts" submenu, and a match
        /// replaces layoutName with the item's text. Outside preview mode the choice is saved as
        /// this view's last layout; the layout is then shown and LayoutChangedEvent is published
        /// with its config.
        /// </summary>
        public void ChangeWorkspaceLayout(string layoutName)
        {
            IWorkSpaceService wss = WorkItem.Services.Get<IWorkSpaceService>();
            if (View.IsMaximazied)
            {
                wss.UnMaximizeTile();
            }
            if (Selected)
            {
                NGToolStripMenuItem layoutMenuItem = WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader", layoutName) as NGToolStripMenuItem;
                if (layoutMenuItem == null)
                {
                    NGToolStripMenuItem layoutMenu = WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader", ReviewLocalizationManager.Instance.LocalizeString("Custom Layouts")) as NGToolStripMenuItem;
                    foreach (NGToolStripMenuItem item in layoutMenu.DropDownItems)
                    {
                        if (item.Text == layoutName)
                        {
                            layoutMenuItem = item;
                            break;
                        }
                    }
                }

                // showSelection true means no menu item matched, so check-mark tracking is
                // skipped.
                bool showSelection = false;
                if (layoutMenuItem == null)
                {
                    showSelection = true;
                }
                else
                {
                    layoutName = layoutMenuItem.Text;
                }
                WorkSpaceLayoutView workSpaceLayoutView = View as WorkSpaceLayoutView;
                
                // Preview views do not persist their layout.
                if (!workSpaceLayoutView.WorkSpaceControlView.PreviewMode)
                {
                    ControlledWorkItem<WorkspaceModuleController> workingModule = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                    workingModule.Controller.WorkSpaceManager.SetLastLayout(View.LayoutView, layoutName);
                    workingModule.Controller.SaveLastWorkSpaces();
                }
                View.WorkSpaceControlView.ShowLayout(layoutName);
                WorkSpaceConfig config = GetLayoutByName(layoutName);
                WorkItem.EventTopics["LayoutChangedEvent"].Fire(this, new EventArgs<IWorkSpaceConfig>(config), WorkItem, PublicationScope.Global);
                // Clears the check on the matched item and on the previously recorded one, then
                // records the matched item for the next change.
                if (showSelection == false)
                {
                    layoutMenuItem.Checked = false;
                    if (LastCheckedItem != null)
                    {
                        LastCheckedItem.Checked = false;
                    }
                    LastCheckedItem = layoutMenuItem;
                }

            }
        }

        /// <summary>
        /// Restores LastCheckedItem from the last layout saved for this view, searching the toolbar
        /// as ChangeWorkspaceLayout does, except that the submenu is looked up by the literal text
        /// "Custom Layouts". LastCheckedItem becomes null if no item matches, and failures are only
        /// logged.
        /// </summary>
        internal void InitSelectedMenuItem()
        {
            try
            {
                ControlledWorkItem<WorkspaceModuleController> workingModule = WorkItem.RootWorkItem.WorkItems["WorkspaceWorkItem"] as ControlledWorkItem<WorkspaceModuleController>;
                string layoutName = workingModule.Controller.WorkSpaceManager.GetLastLayout(View.LayoutView);

                object layouts = WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader", layoutName);
                var layout = layouts as NGToolStripMenuItem;
                if (layout == null)
                {
                    NGToolStripMenuItem layoutMenu = WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].GetMenuItem("LeayoutOptionsMenuHeader", "Custom Layouts") as NGToolStripMenuItem;
                    foreach (NGToolStripMenuItem item in layoutMenu.DropDownItems)
                    {
                        if (item.Text == layoutName)
                        {
                            layout = item;
                            break;
                        }
                    }
                }
                LastCheckedItem = layout;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
    }
}
