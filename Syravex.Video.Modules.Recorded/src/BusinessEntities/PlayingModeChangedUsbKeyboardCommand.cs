/*
 * Handles the USB keyboard quick-query key for the selected workspace tile. CanExecute accepts
 * input equal to the key's numeric code, stores the selected tile as the player, and approves it
 * when the tile plays live, or plays backup and the action catalog allows quick query in its
 * workspace. Execute relies on the player stored by CanExecute and fires PlayLiveEvent for a live
 * tile or QuickQueryEvent for a backup tile, both with global scope.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Microsoft.Practices.CompositeUI;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Recorded.BusinessEntities
{
    class PlayingModeChangedUsbKeyboardCommand: IUsbKeyboardCommand
    {
        #region MEMBERS
        WorkItem m_WorkItem;
        IPlayer m_Player;
        #endregion

        #region PROPERTIES
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }
        #endregion


        #region CONSTRUCTOR
        public PlayingModeChangedUsbKeyboardCommand(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }
        #endregion

        #region PUBLIC
        public bool CanExecute(string parameter)
        {
            try
            {
                // The key code's decimal text is the pattern, so together with the length check
                // the input must be exactly those digits.
                string attr = ((int)ReviewUsbKey.QuickQuery).ToString();
                Regex regex = new Regex(attr);
                Match match = regex.Match(parameter);

                if ((match.Success) && (match.Length == parameter.Length))
                {
                    // Reset before the selected tile is read, so when no tile is selected Execute
                    // has nothing to fire.
                    m_Player = null;
                    IWorkspaceTile selectedTile = null;
                    IWorkSpaceService workspaceService = WorkItem.Services.Get<IWorkSpaceService>();
                    selectedTile = workspaceService.SelectedTile;
                    if (selectedTile != null)
                    {
                        // A tile that is not an IPlayer gives null here, the PlayMode access then
                        // throws, and the catch turns that into false.
                        m_Player = selectedTile as IPlayer;
                        if ((m_Player.PlayMode == ContentType.Backup) && CanExecuteQuickQuery(selectedTile))
                            return true;
                        else if (m_Player.PlayMode == ContentType.Live)
                            return true;
                    }
                }
                return false;
            }
            catch (Exception exc)
            {
                // Any error is logged and the key is treated as not executable.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                return false;
            }

        }

        public bool Execute(string parameter)
        {
            // Uses the player stored by the last matching CanExecute; other play modes fire
            // nothing.
            if (m_Player != null)
            {
                if (m_Player.PlayMode == ContentType.Live)
                    WorkItem.EventTopics["PlayLiveEvent"].Fire(this, null, WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                else if (m_Player.PlayMode == ContentType.Backup)
                    WorkItem.EventTopics["QuickQueryEvent"].Fire(this, null, WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
            return true;
        }
        #endregion

        #region PRIVATE
        bool CanExecuteQuickQuery(IWorkspaceTile tile)
        {
            try
            {
                IActionCatalogService actionCatalogService = WorkItem.Services.Get<IActionCatalogService>();
                // Tiles without a workspace host or layout parent skip the catalog check and are
                // allowed.
                if (tile != null && tile.WorkSpaceHost != null && tile.LayoutParent != null)
                {
                    Cell tileLocation = tile.LayoutParent.ControlLocation;
                    // Asks the catalog whether EnableQuickQueryItem may run, passing the tile's
                    // workspace name as the target.
                    return actionCatalogService.CanExecute("EnableQuickQueryItem", WorkItem, tile.LayoutParent.ControlLocation.WorkSpaceName, null);
                }
                return true;
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                // Errors are logged and treated as permission granted, unlike CanExecute, whose
                // own errors deny the key.
                return true;
            }
        }
        #endregion

    }
}
