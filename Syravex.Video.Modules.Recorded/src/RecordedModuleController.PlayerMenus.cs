/*
 * Wires quick-query, quick-jump and recent-playback behaviour into player tiles, using the tile ID
 * to keep each tile's controls apart. Tile events add or remove the tile's context menu items, and
 * for tear-offs they add or remove the Quick Query toolbar button and Tools menu entry. These
 * controls are stored in the WorkItem item collections under a name plus the tile ID, and are
 * looked up again under those same keys. Opening a history, recorded or playback player adds it to
 * the recent playback list, which is capped and saved as XML. Property-change handlers check
 * numeric settings against a range and cancel the edit when the value falls outside it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Recorded.BusinessEntities;
using Syravex.Video.Modules.Recorded.Interfaces;
using Syravex.Video.Modules.Services.Interface;
using NGTreeNode = Syravex.Video.Modules.Infrastructure.Interface.UIEntities.NGTreeNode;
using CommandNames = Syravex.Video.Modules.Recorded.Constants.CommandNames;
using EventTopicNames = Syravex.Video.Modules.Recorded.Constants.EventTopicNames;

namespace Syravex.Video.Modules.Recorded
{
	public partial class RecordedModuleController : WorkItemController
	{
		#region Event Handlers

		[EventSubscription(EventTopicNames.TearOffClosing, ThreadOption.UserInterface)]
		public void OnTearOffClosing(object sender, EventArgs<IWorkspaceTile> args)
		{
			// Only player tiles carry quick-query controls. Both the toolbar button and the Tools
			// menu item are detached from the QuickQuery command and dropped from Items, so the
			// command stops listening to controls of a closed tear-off.
			if (args.Data is IPlayerTile)
			{
				RemoveTearOffQuickQueryButton((IPlayerTile)args.Data);
				RemoveTearOffQuickQueryMenuItems((IPlayerTile)args.Data);

			}
		}

		private void RemoveTearOffQuickQueryButton(IPlayerTile player)
		{
			// This key matches the one under which AddTearOffQuickQueryButton stores the image
			// button.
			var key = "QuickQueryButtonTearOff" + player.TileID;

			if (WorkItem.Items.Contains(key))
			{
				WorkItem.Commands[CommandNames.QuickQuery].RemoveInvoker(WorkItem.Items[key], "Click");
				WorkItem.Items.Remove(WorkItem.Items[key]);
			}
		}

		private void RemoveTearOffQuickQueryMenuItems(IPlayerTile tearoff)
		{
			// This key matches the one under which AddTearOffQuickQueryToolsMenu stores the menu
			// item. Note the space after "Quick", which the button key does not have.
			var key = "Quick QueryTearOff" + tearoff.TileID;

			if (WorkItem.Items.Contains(key))
			{
				WorkItem.Commands[CommandNames.QuickQuery].RemoveInvoker(WorkItem.Items[key], "Click");
				WorkItem.Items.Remove(WorkItem.Items[key]);
			}
		}

		private void AddTearOffQuickQueryToolsMenu(IPlayerTile player)
		{
			NGToolStripMenuItemCollection firstChildItems = new NGToolStripMenuItemCollection();


			// Builds a one-item Tools drop-down for a tear-off's top bar. If the shortcut lookup
			// throws, the error is logged and the item is left without a shortcut instead of
			// failing.
			NGToolStripMenuItem button = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Quick Query"));
			try
			{
				button.Shortcut = ShortCutHelper.GetShortcut(CommandNames.QuickQuery);
			}
			catch (Exception e)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.Message);
				button.Shortcut = Shortcut.None;
			}

			firstChildItems.Add(button);
			// Nothing is attached, wired or registered unless the tile's top bar extension site
			// exists. In that case the menu item is created but does nothing.
			if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
			{
				ExtendedToolBarMenuItemWrapper toolsMenu = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(firstChildItems, "Tools" + player.TileID);

				WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(toolsMenu);
				WorkItem.Commands[CommandNames.QuickQuery].AddInvoker(button, "Click");
				// Quick Query is enabled only while the player shows live content.
				button.Enabled = (player.PlayMode == ContentType.Live);
				WorkItem.Items.Add(button, "Quick QueryTearOff" + player.TileID);
			}
		}

		private void RemoveTearOffQuickQueryButtonReturned(IPlayerTile player)
		{
			// Removes the header wrapper that AddTearOffQuickQueryButton added. It finds the
			// wrapper by its header name, "Quick Query" plus the tile ID, then drops the button's
			// Items entry.
			if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
			{
				var extSite = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID];

				var result = extSite.Find((delegate(object wrapper)
					{
						return ((wrapper is ExtendedToolBarMenuItemWrapper) &&
								((ExtendedToolBarMenuItemWrapper)wrapper).HeaderName ==
								("Quick Query" + player.TileID));
					}));
				if (result != null)
				{
					WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(result);
				}

				var key = "QuickQueryButtonTearOff" + player.TileID;
				if (WorkItem.Items.Contains(key))
				{
					WorkItem.Items.Remove(WorkItem.Items.Get(key));
				}

			}
		}

		private void AddTearOffQuickQueryButton(IPlayerTile player)
		{
			//Add the button to the tear off
			var button = new NGImageButton("QuickQuery.png", "QuickQuery_Hover.png", "QuickQuery_Disabled.png");
			button.Enabled = (player.PlayMode == ContentType.Live);
			try
			{
				button.Shortcut = ShortCutHelper.GetShortcut(CommandNames.QuickQuery);
				// The tooltip is the localized label with the shortcut text appended. If either
				// lookup throws, the shortcut is cleared and no tooltip is set.
				button.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Quick Query") + ShortCutHelper.GetToolTip(CommandNames.QuickQuery);
			}
			catch (Exception e)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.Message);
				button.Shortcut = Shortcut.None;
			}

			if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
			{
				// The header name given here is what RemoveTearOffQuickQueryButtonReturned
				// searches for.
				ExtendedToolBarMenuItemWrapper typeMenu = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(button, "Quick Query" + player.TileID);
				WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(typeMenu);
				WorkItem.Commands[CommandNames.QuickQuery].AddInvoker(button, "Click");
				// This registration is what RemoveTearOffQuickQueryButton and UpdateTearOff later
				// find by key.
				WorkItem.Items.Add(button, "QuickQueryButtonTearOff" + player.TileID);
			}
		}

		[EventSubscription(EventTopicNames.TileOpened, ThreadOption.UserInterface)]
		public void OnPlayerOpened(object sender, EventArgs<ITile> e)
		{
			try
			{
				if (e.Data is IPlayerTile)
				{
					// Context menu items are added for every player tile. The tear-off toolbar
					// state is then refreshed only for tear-offs.
					AddPlayerContextMenuItems((IPlayerTile)e.Data);
					if (((IPlayerTile)e.Data).IsTearOff)
					{
						UpdateTearOff((IPlayerTile)e.Data);
					}
					if (((IPlayerTile)e.Data).PlayMode == ContentType.History ||
						((IPlayerTile)e.Data).PlayMode == ContentType.Recorded ||
                        ((IPlayerTile)e.Data).PlayMode == ContentType.Playback)
					{
                        // A player already in m_RecentPlayers is taken out of that set and not
                        // recorded again. Any other history, recorded or playback player is placed
                        // at the top (index 0) of the recent playback service and saved to the
                        // list.
                        if (m_RecentPlayers.Contains((IPlayerTile)e.Data))
                        {
                            m_RecentPlayers.Remove((IPlayerTile)e.Data);
                        }
                        else
                        {
                            NGTreeNode node = TreeBuilderService.GetRecordedNode((IPlayerTile)e.Data);
                            RecentPlaybackService.Insert(null, node, 0);
                            AddPlayerToRecentPlayback((IPlayerTile)e.Data);
                        }
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure during setup is logged only, so the tile stays open without its
				// extra menus.
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
			}
		}

		[EventSubscription(EventTopicNames.DateTimeFormatUpdate, ThreadOption.UserInterface)]
		public void OnDateTimeFormatPrefernceChanged(object sender, EventArgs e)
		{
			// The recent playback view is emptied first and then rebuilt in full, so no entries
			// remain from the old format.
			RecentPlaybackService.Clear();
			LoadRecentPlaybackData();
		}

		private void AddToRecentPlayback(RecentPlaybackData data, bool save)
		{
			// Entries are de-duplicated by comparing Content with ==. The list stays oldest-first:
			// when it is full, index 0 is dropped before the new entry is appended. For example,
			// with a maximum of 10 and 10 stored, adding one removes the oldest and leaves 10.
			if (!m_RecentPlaybacks.Exists((RecentPlaybackData d) =>
			{
				return d.Content == data.Content;
			}))
			{
				if (m_RecentPlaybacks.Count >= RecentPlaybackService.RecentPlaybackMax)
					m_RecentPlaybacks.RemoveAt(0);
				m_RecentPlaybacks.Add(data);
			}
			// The file is written whenever save is true, even when the data was a duplicate and
			// nothing was added.
			if (save)
				SaveRecentPlaybackToFile();
		}

		private void AddPlayerToRecentPlayback(IPlayerTile player)
		{
			RecentPlaybackData data = new RecentPlaybackData();
			data.Content = player.SerializedTilecontent.Clone();
			// The watched time is stored in UTC, and the list is saved to disk at once.
			data.WatchedTime = DateTime.UtcNow;
			AddToRecentPlayback(data, true);
		}

		private void SaveRecentPlaybackToFile()
		{
			// The lock stops two saves from writing the file at the same time. FileMode.Create
			// replaces any earlier RecentPlayback.xml.
			lock (this)
			{
				FileStream writer = null;
				try
				{
					writer = new FileStream(ReviewHelper.Instance.ReviewFilesFolder + @"\RecentPlayback.xml", FileMode.Create);
					var serializedObj = new ArrayOfRecentPlaybackData(m_RecentPlaybacks);
					// The list is wrapped in ArrayOfRecentPlaybackData so the XmlSerializer writes
					// it as one root element.
					m_RecentPlaybackDataSerializer.Serialize(writer, serializedObj);
				}
				catch (Exception e)
				{
					// A failed save is shown to the user and logged, but not rethrown. A file that
					// was partly written is left as it is.
					ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(e.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
				}
				finally
				{
					if (writer != null)
					{
						writer.Close();
						writer.Dispose();
					}
				}
			}
		}

		private IRecordedTreeBuilderService TreeBuilderService
		{
			get
			{
				// The service is fetched from the WorkItem on first use and cached in the field
				// after that.
				if (m_TreeBuilderService == null)
					m_TreeBuilderService = this.WorkItem.Services.Get<IRecordedTreeBuilderService>();
				return m_TreeBuilderService;
			}
		}

		private IRecentPlaybackService RecentPlaybackService
		{
			get
			{
				// This is the same lazy fetch-and-cache pattern used for the recent playback
				// service.
				if (m_RecentPlaybackService == null)
					m_RecentPlaybackService = this.WorkItem.Services.Get<IRecentPlaybackService>();
				return m_RecentPlaybackService;
			}
		}

		/// <summary>
		/// ThreadOption.Caller runs this handler on the publisher's thread, not the UI thread.
		/// </summary>
		[EventSubscription(EventTopicNames.TileClosed, ThreadOption.Caller)]
		public void OnPlayerClosed(object sender, EventArgs<ITile> e)
		{
			if (e.Data is IPlayerTile)
			{
				// Only the LightItems registrations are removed here. The menu item objects are
				// not taken out of any menu in this method.
				RemovePlayerContextMenuItems((IPlayerTile)e.Data);
			}
		}

		private void UpdateTearOff(IPlayer player)
		{
			IWorkspaceTile tearOff = player as IWorkspaceTile;

			if (player == null)
				return;

			// Reads the image button and menu item stored under the tile-ID keys and enables both
			// only for live content.
			NGImageButton img = WorkItem.Items["QuickQueryButtonTearOff" + tearOff.TileID] as NGImageButton;
			img.Enabled = (player.PlayMode == ContentType.Live);
			NGToolStripMenuItem mnu = WorkItem.Items["Quick QueryTearOff" + tearOff.TileID] as NGToolStripMenuItem;
			mnu.Enabled = (player.PlayMode == ContentType.Live);
		}

		private ExtendedToolStripMenuItem AddMenuItem(IPlayer player, String menuName, string eventName, string img, bool addToTools, Keys shortcutKeys = Keys.None)
		{
			IWorkspaceTile tearOff = player as IWorkspaceTile;

			ExtendedToolStripMenuItem retVal = null;

			// Items are cached in LightItems under the menu name plus the tile ID. Opening the
			// same tile again reuses its item instead of creating a duplicate.
			if (!WorkItem.RootWorkItem.LightItems.ContainsKey(menuName + tearOff.TileID))
			{
				retVal = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString(menuName));
				if (!String.IsNullOrEmpty(img))
					retVal.Image = SkinManager.Instance.GetImage(img);
				retVal.EventName = eventName;
				// Given before the item joins the menu: Mono takes a menu item's shortcut only then.
				retVal.ShortcutKeys = shortcutKeys;
				WorkItem.RootWorkItem.LightItems.Add(menuName + tearOff.TileID, retVal);
			}
			else
				retVal = WorkItem.RootWorkItem.LightItems[menuName + tearOff.TileID] as ExtendedToolStripMenuItem;
			if (addToTools)
			{
				// Tools-menu items go under the submenu found by its localized "Tools" text. If
				// that submenu is not found, the item is returned but not attached.
				ToolStripMenuItem parent = WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tearOff.TileID].GetMenuItem(null, ReviewLocalizationManager.Instance.LocalizeString(ContextMenuNames.Tools)) as ToolStripMenuItem;
				// The Contains checks keep a reused item from being added to the menu twice.
				if (parent != null && retVal != null && !parent.DropDown.Items.Contains(retVal))
					parent.DropDown.Items.Add(retVal);
			}
			else
			{
				if (retVal != null && !WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tearOff.TileID].Contains(retVal))
					WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + tearOff.TileID].Add<ToolStripMenuItem>(retVal);
			}
			return retVal;
		}

		private bool isEnableQuickJumpForPlayer(string menuName, IPlayer player)
		{
			bool result = false;
			IWorkspaceTile tearOff = player as IWorkspaceTile;

            if (tearOff != null)
            {
                // Both directions use the EnableQuickForwardItem command status. Backward is
                // allowed in Live or Recorded mode, forward only in Recorded mode. Any other menu
                // name, or a player that is not a workspace tile, gives false.
                bool commandStatus = CanExecuteAction(tearOff, CommandNames.EnableQuickForwardItem);
                if (menuName == ContextMenuNames.QuickBackward)   //Navigating Backward
                {
                    result = (player.PlayMode == ContentType.Live || player.PlayMode == ContentType.Recorded) ? commandStatus : false;
                }
                else if (menuName == ContextMenuNames.QuickForward)     //Navigating Forward
                {
                    result = (player.PlayMode == ContentType.Recorded) ? commandStatus : false;
                }
            }
			
			return result;
		}

		private void AddPlayerContextMenuItems(IPlayer player)
		{
			try
			{
				IWorkspaceTile tearOff = player as IWorkspaceTile;
				// Quick Query needs both live content and the EnableQuickQueryItem command to be
				// allowed.
				var quickQuery = AddMenuItem(player, ContextMenuNames.QuickQuery, EventTopicNames.QuickQueryEvent, "QuickQuery.png", false, ShortCutHelper.GetShortcutKeyForContextMenu(CommandNames.QuickQuery));
			    bool isCommandValid = CanExecuteAction(tearOff, CommandNames.EnableQuickQueryItem);
				quickQuery.Enabled = (player.PlayMode == ContentType.Live) && isCommandValid;
				var qForward = AddMenuItem(player, ContextMenuNames.QuickForward, EventTopicNames.QuickForwardEvent, null, true);
                // The "]" and "[" labels only display the keys. OnKeyRequested does the real
                // handling for the bracket keys.
                qForward.ShortcutKeyDisplayString = "]";
				qForward.Enabled = isEnableQuickJumpForPlayer(ContextMenuNames.QuickForward, player);
				var qBackward = AddMenuItem(player, ContextMenuNames.QuickBackward, EventTopicNames.QuickBackwardEvent, null, true);
                qBackward.ShortcutKeyDisplayString = "[";
				qBackward.Enabled = isEnableQuickJumpForPlayer(ContextMenuNames.QuickBackward, player);
			}
			catch (Exception e)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
				// Errors are logged and also shown in full in a message box.
				MessageBox.Show(e.ToString());
			}
		}

        [EventSubscription(EventTopicNames.KeyRequestedEvent, ThreadOption.UserInterface)]
        public void OnKeyRequested(object sender, EventArgs<Keys> e)
        {
            Keys data = e.Data;

            Keys backQuickJump = Keys.OemOpenBrackets;
            Keys forwardQuickJump = Keys.OemCloseBrackets;

            // The open bracket jumps backward and the close bracket jumps forward. Each jump first
            // checks the same enable rules the context menu uses, against the selected tile's
            // player. Other keys are ignored.
            if (data == backQuickJump)
            {
                if (isEnableQuickJumpForPlayer(ContextMenuNames.QuickBackward, GetPlayerFromSelectedTile()))
                {
                    IPlayer player = GetPlayerFromSelectedTile();
                    PreformQuickBackward(player, GetCameraFromPlayer(player));
                }
            }
            else if (data == forwardQuickJump)
            {
                if (isEnableQuickJumpForPlayer(ContextMenuNames.QuickForward, GetPlayerFromSelectedTile()))
                {
                    IPlayer player = GetPlayerFromSelectedTile();
                    PreformQuickForward(player, GetCameraFromPlayer(player));
                }
            }
        }

		private void RemovePlayerContextMenuItems(IPlayerTile player)
		{
            var tearOff = player as IWorkspaceTile;

            if (tearOff != null)
            {
                WorkItem.RootWorkItem.LightItems.Remove("Quick Query" + tearOff.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Quick Forward" + tearOff.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Quick Backward" + tearOff.TileID);
            }
		}

		[EventSubscription(EventTopicNames.ContinuousRangeValueChanged, ThreadOption.UserInterface)]
		public void OnContinuousRangeChanged(object sender, PropertyItemEventArgs eArgs)
		{
			string key = eArgs.Key;
			string userEnteredValue = eArgs.Value;

			int userEnteredIntValue;
			int maxCOntinuousRangeInSeconds = 100;
			int minCOntinuousRangeInSeconds = 1;

			// Accepts whole seconds from 1 to 100 inclusive. If parsing fails, TryParse leaves 0,
			// so an input like "abc" is logged as 0. Setting Cancel rejects the edit.
			if (!Int32.TryParse(userEnteredValue, out userEnteredIntValue) || userEnteredIntValue < minCOntinuousRangeInSeconds ||
				userEnteredIntValue > maxCOntinuousRangeInSeconds)
			{
				eArgs.Cancel = true;
				ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose,string.Format("Incorrect value in continuous range field. The entered value is: {0}. The value should be between 1 and {1}", userEnteredIntValue, maxCOntinuousRangeInSeconds));
				// The "100" in the localized text is replaced with the actual maximum, so the
				// message follows maxCOntinuousRangeInSeconds.
				string localizedError = ReviewLocalizationManager.Instance.LocalizeString("incorrect value. continuous range value should be between 1 to 100.").Replace("100", maxCOntinuousRangeInSeconds.ToString());
				ExtendedMessageBox.ShowMessage(localizedError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		[EventSubscription(EventTopicNames.InstantReplayTimeFrameChanged, ThreadOption.UserInterface)]
		public void OnInstantReplayTimeFrameChanged(object sender, PropertyItemEventArgs eArgs)
		{
			string key = eArgs.Key;
			string userEnteredValue = eArgs.Value;

			int userEnteredIntValue;
			// The upper bound comes from settings, with 600 as the default, and the lower bound is
			// fixed at 30. For example, with a setting of 900, "700" is accepted and "20" is
			// rejected.
			int maxTimeFrameInSeconds = ReviewHelper.Instance.Settings.GetInt(ApplicationSettings.InstantReplayTimeFrameInSeconds, 600);
			int minTimeFrameInSeconds = 30;

			if (!Int32.TryParse(userEnteredValue, out userEnteredIntValue) || userEnteredIntValue < minTimeFrameInSeconds ||
				userEnteredIntValue > maxTimeFrameInSeconds)
			{
				eArgs.Cancel = true;
				ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose,
					string.Format("Incorrect value in quick query time field. The entered value is: {0}. The value should be between 30 and {1}", userEnteredIntValue, maxTimeFrameInSeconds));
				// Replacing "600" makes the message show the configured maximum. A setting of 900
				// shows "between 30 to 900".
				string localizedError = ReviewLocalizationManager.Instance.LocalizeString("Incorrect value.Quick query time value should be between 30 to 600.").Replace("600", maxTimeFrameInSeconds.ToString());
				ExtendedMessageBox.ShowMessage(localizedError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		[EventSubscription(EventTopicNames.InstantJumpTimeFrameChanged, ThreadOption.UserInterface)]
		public void OnInstantJumpTimeFrameChanged(object sender, PropertyItemEventArgs eArgs)
		{
			string key = eArgs.Key;
			string userEnteredValue = eArgs.Value;

			int userEnteredIntValue;
			// This uses the same 30-to-setting range check as the quick query field, but the
			// maximum comes from MaxInstantJumpTimeFrameInSeconds.
			int maxTimeFrameInSeconds = ReviewHelper.Instance.Settings.GetInt(ApplicationSettings.MaxInstantJumpTimeFrameInSeconds, 600);
			int minTimeFrameInSeconds = 30;

			if (!Int32.TryParse(userEnteredValue, out userEnteredIntValue) || userEnteredIntValue < minTimeFrameInSeconds ||
				userEnteredIntValue > maxTimeFrameInSeconds)
			{
				eArgs.Cancel = true;
				ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose,
					string.Format("Incorrect value in quick jump time field. The entered value is: {0}. The value should be between 30 and {1}", userEnteredIntValue, maxTimeFrameInSeconds));
				string localizedError = ReviewLocalizationManager.Instance.LocalizeString("Incorrect value. Quick jump time value should be between 30 to 600.").Replace("600", maxTimeFrameInSeconds.ToString());
				ExtendedMessageBox.ShowMessage(localizedError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion Event Handlers

		private IReviewPlayableMediaContent GetPlayableMediaContent(IPlayer player)
		{
			// The as-cast returns null when the playing item does not implement
			// IReviewPlayableMediaContent.
			IReviewPlayableMediaContent reviewPlayableContent = player.PlayingItem as IReviewPlayableMediaContent;

			return reviewPlayableContent;
		}
	}
}
