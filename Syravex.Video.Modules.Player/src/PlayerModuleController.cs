/*
 * Sets up and runs the video player module inside a CompositeUI work item. Run does the one-time
 * setup in a fixed order and reports module-load progress four times on the global
 * ModuleLoadProgressChanged topic, in steps of 3, 3, 2 and 2. The setup reads the aspect-ratio
 * setting, registers the synchronization, display and player services on the root work item, and
 * adds menu items and the Digital PTZ toggle button to UI extension sites, each wired to a named
 * command. It then registers the Display, Application and Video Quality preferences and pushes
 * their current values into the video-control preferences. After loading, broker subscriptions
 * handle key shortcuts, Digital PTZ button changes from the toolbar or the context menu, and tile
 * status changes. These handlers share the fields filled during Run, such as m_DigitalPTZButton,
 * so they rely on Run having finished.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Player.Services;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Player
{
    public partial class PlayerModuleController : WorkItemController
    {
        private const string SEPARATOR = "separator";
        /// <summary>
        /// Current aspect-ratio mode. Initialize sets this field directly from settings without
        /// saving, while the AspectRatio setter also calls SaveAspectRatio.
        /// </summary>
        private AspectRatioMode m_AspectRatioMode;
        /// <summary>
        /// Parent "Set Frame Advance" menu item; its drop-down holds the six frame-advance choices.
        /// </summary>
        private NGToolStripMenuItem m_faMenuItem;
        /// <summary>
        /// The frame-advance choices, in drop-down order: single frame, then 1, 2, 5, 15 and 60
        /// seconds. Each one is bound to its own SetFrameAdvance command in AddToolsMenuMenuItems.
        /// </summary>
        private NGToolStripMenuItem faMenuItemS;
        private NGToolStripMenuItem m_faMenuItem1;
        private NGToolStripMenuItem faMenuItem2;
        private NGToolStripMenuItem faMenuItem5;
        private NGToolStripMenuItem faMenuItem15;
        private NGToolStripMenuItem faMenuItem60;
        /// <summary>
        /// The frame-advance choice that SetSelectedFrameAdvance checked at startup from the stored
        /// setting.
        /// </summary>
        private NGToolStripMenuItem m_SelectedFrameAdvanceItem;
        /// <summary>
        /// Backing value for DisplayDebugInfo, which Ctrl+Alt+D flips in OnKeyRequested.
        /// </summary>
        private bool m_DisplayDebugInfo;
        /// <summary>
        /// Assigned in AddPreferencesValues and stays null until Run reaches that step.
        /// </summary>
        private IPropertyService m_PropertyService;
        /// <summary>
        /// The synchronization manager created in AddServices and also registered under
        /// IPlayerSynchronizationServiceContract.
        /// </summary>
        private IPlayerSynchronizationManagerService m_SynchronizationManagerService;

        /// <summary>
        /// Cache for the WorkspaceService getter.
        /// </summary>
        private IWorkSpaceService m_WorkspaceService;

        /// <summary>
        /// Getter for WorkspaceService
        /// </summary>
        public IWorkSpaceService WorkspaceService
        {
            get
            {
                // Lazy lookup: while the field is still null, the service lookup runs again on
                // each read; once a service is found, later reads return the cached instance.
                if (m_WorkspaceService == null)
                {
                    m_WorkspaceService = WorkItem.Services.Get<IWorkSpaceService>();
                }
                return m_WorkspaceService;
            }
        }

        /// <summary>
        /// "Loop Video" menu item, invoked by the LoopVideo command on Click.
        /// </summary>
        private NGToolStripMenuItem m_LoopVideoMenuItem;

        /// <summary>
        /// Getter/setter for AspectRatio
        /// </summary>
        public AspectRatioMode AspectRatio
        {
            get { return m_AspectRatioMode; }
            // Every assignment persists the mode through SaveAspectRatio, even when the value has
            // not changed.
            set 
            {
                m_AspectRatioMode = value;
                SaveAspectRatio();
            }
        }

        private bool m_DisplayDiagnostics;
        internal bool DisplayDiagnostics
        {
            get { return m_DisplayDiagnostics; }
        }

        /// <summary>
        /// Reads and writes the value kept by the video-control preferences. This controller keeps
        /// no copy, so AddPreferencesValues and any other writer share the same setting.
        /// </summary>
        internal bool MouseWheelControlsPosition
        {
            get { return NextivaVideoControlPreferences.MouseWheelControlsPosition; }
            set { NextivaVideoControlPreferences.MouseWheelControlsPosition = value; }
        }

        /// <summary>
        /// Same pass-through pattern for the wheel scale. The preference text describes this value
        /// as milliseconds; its registered default is "100".
        /// </summary>
        internal int SpinningMouseWheelScale
        {
            get { return NextivaVideoControlPreferences.SpinningMouseWheelScale; }
            set { NextivaVideoControlPreferences.SpinningMouseWheelScale = value; }
        }
        
        /// <summary>
        /// Resolves the site manager on every call and decides only by the camera's SiteID, so two
        /// cameras on the same site always get the same answer.
        /// </summary>
        public bool IsLimitedClient(IReviewCamera camera)
        {
            ISitesManagerService sitesManagerService = WorkItem.Services.Get<ISitesManagerService>();
            return sitesManagerService.IsLimitedClientAccordingToSiteID(camera.SiteID);
        }

        private NGImageButton m_DigitalPTZButton;

        /// <summary>
        /// SyncItems is a struct, so these assignments write into the m_syncState field itself. A
        /// local copy of the struct would share the same list objects but not later reassignments
        /// of them.
        /// </summary>
        public PlayerModuleController()
        {
            m_syncState.groups = new List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewSynchronizationGroup>();
            m_syncState.players = new List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer>();
        }

        /// <summary>
        /// Stored in the root work item's shared State under "ShowTileToolBar", so every work item
        /// reads the same flag. The getter unboxes with a cast, so a bool must already be stored
        /// under that key before it is read.
        /// </summary>
        internal bool ShowVideoToolBars
        {
            get
            {
                return (bool)WorkItem.RootWorkItem.State["ShowTileToolBar"];
            }
            set
            {
                WorkItem.RootWorkItem.State["ShowTileToolBar"] = value;
            }
        }

        public override void Run()
        {
            // First progress report (3); the four reports in Run add up to 10.
            WorkItem.RootWorkItem.EventTopics[Constants.EventTopicNames.ModuleLoadProgressChanged].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(3), WorkItem, PublicationScope.Global);

            // Initialize must run before ExtendMenu, because the Maintain Aspect Ratio item takes
            // its initial check state from AspectRatio.
            Initialize();
            AddServices();
            ExtendMenu();

            AddFontSizeMenuItem();

            // Second progress report (3), sent after services and menus are in place.
            WorkItem.RootWorkItem.EventTopics[Constants.EventTopicNames.ModuleLoadProgressChanged].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(3), WorkItem, PublicationScope.Global);

            ExtendToolStrip();

            // Third progress report (2), sent after ExtendToolStrip.
            WorkItem.RootWorkItem.EventTopics[Constants.EventTopicNames.ModuleLoadProgressChanged].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(2), WorkItem, PublicationScope.Global);

            AddViews();
            AddPreferencesValues();

            // Last progress report (2), sent once the preferences are registered.
            WorkItem.RootWorkItem.EventTopics[Constants.EventTopicNames.ModuleLoadProgressChanged].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<int>(2), WorkItem, PublicationScope.Global);
        }

        private void Initialize()
        {
            // Only an explicit true keeps the aspect ratio; false gives IgnoreAspectRatio. The
            // field is set directly, so nothing is saved back at startup.
            if (ReviewHelper.Instance.Settings.GetBoolean("MaintainAspectRatio") == true)
            {
                m_AspectRatioMode = AspectRatioMode.KeepAspectRatio;
            }
            else
            {
                m_AspectRatioMode = AspectRatioMode.IgnoreAspectRatio;
            }
        }

        private void AddPreferencesValues()
        {
            // Caches the property service in the field that the rest of this method uses.
            m_PropertyService = WorkItem.Services.Get<IPropertyService>();

            // Headers are created only when missing, so another module may already have added them
            // and their settings are kept.
            if (!m_PropertyService.IsHeaderExist("Display"))
            {
                m_PropertyService.AddHeaderItem("Display", null, null);
            }

            if (!m_PropertyService.IsHeaderExist("Application"))
            {
                // The Application header carries the ApplicationHeaderPropertyChanged topic, while
                // Display gets no topic here.
                m_PropertyService.AddHeaderItem("Application", String.Empty, Constants.EventTopicNames.ApplicationHeaderPropertyChanged);
            }

            // When this setting is off, the Use Overlay preference is never registered and tile
            // toolbars are switched off instead.
            bool showUseOverlayPreference = ReviewHelper.Instance.Settings.GetBoolean("ShowUseOverlayPreference");

            if (showUseOverlayPreference)
            {
                List<string> values7 = new List<string>();
                values7.Add("On");
                values7.Add("Off");
                m_PropertyService.AddItem("Display"
                                            , Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.UseOverlay
                                            , "Use Overlay"
                                            , values7
                                            , "On"
                                            , ReviewLocalizationManager.Instance.LocalizeString("Set it to true if your video card supports displaying player overlay.")
                                            , Constants.EventTopicNames.UseOverlay);
            }
            else
            {
                // Writes false into the root State flag that other work items read through
                // ShowVideoToolBars.
                this.ShowVideoToolBars = false;
            }


            // Each preference gets its own On/Off list instance instead of sharing one.
            List<string> values = new List<string>();
            values.Add("On");
            values.Add("Off");
            // Playbar Autohide defaults to On; changes are published on the PlaybarAutohide topic.
            m_PropertyService.AddItem("Display"
                                            , Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.PlaybarAutohide
                                            , "Playbar Autohide"
                                            , values
                                            , "On"
                                            , ReviewLocalizationManager.Instance.LocalizeString("Set it to on for autohide the overlay.")
                                            , Constants.EventTopicNames.PlaybarAutohide);
            List<string> values1 = new List<string>();
            values1.Add("On");
            values1.Add("Off");
            m_PropertyService.AddItem("Display"
                                            , Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.AlwaysDisplayDateTime
                                            , "Always display date and time"
                                            , values1
                                            , "Off"
                                            , ReviewLocalizationManager.Instance.LocalizeString("Set the value to on to always display the date and time.")
                                            , Constants.EventTopicNames.AlwaysDisplayDateTime);

            List<string> values2 = new List<string>();
            values2.Add("On");
            values2.Add("Off");
            // The null topic means no event is named for Auto Play Audio changes.
            m_PropertyService.AddItem("Application", Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.AutoPlayAudio, "Auto Play Audio", values2
                                        , "Off"
                                        , ReviewLocalizationManager.Instance.LocalizeString("When On, audio will automatically start for cameras where audio is selected and the container is selected.")
                                        , null);

            List<string> values3 = new List<string>();
            values3.Add("On");
            values3.Add("Off");
            // Mouse Wheel Controls Video Playback defaults to Off and has no topic, so the change
            // reaches the player only through UpdateMouseWheelControlsPosition.
            m_PropertyService.AddItem("Application", Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.MouseWheelControlsVideoPlayback, "Mouse Wheel Controls Video Playback", values3
                                        , "Off"
                                        , ReviewLocalizationManager.Instance.LocalizeString("When on, mouse wheel will control position of the video instead of seek ratio.")
                                        , null);
            // Free-form value (null list of choices) with default "100" and an empty topic name.
            m_PropertyService.AddItem("Application", Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.SpinningMouseWheelScale, "Spinning Mouse Wheel Scale"
                                        , null
                                        , "100"
                                        , ReviewLocalizationManager.Instance.LocalizeString("The scale in milliseconds in which the mouse wheel affects the position of the video.")
                                        , string.Empty);

            // The property indexer is keyed by display name, not by the key constant. These calls
            // apply the stored values at startup so the player uses them before the user opens
            // preferences.
            UpdateMouseWheelControlsPosition(m_PropertyService["Mouse Wheel Controls Video Playback"]);
            UpdateSpinningMouseWheelScale(m_PropertyService["Spinning Mouse Wheel Scale"], true);

            List<string> values4 = new List<string>();
            values4.Add("On");
            values4.Add("Off");
            // Seek While Changing Position defaults to Off; the stored value is copied into the
            // video-control preferences at the end of this method.
            m_PropertyService.AddItem("Application", Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.SeekWhileChangingPosition, "Seek While Changing Position", values4
                                        , "Off"
                                        , ReviewLocalizationManager.Instance.LocalizeString("Determines whether The video will be seeked while changing the position, or only after the cursor is in the new position")
                                        , Constants.EventTopicNames.SeekWhileChangingPosition);

            // Same check-then-add pattern as the other headers, so an existing Video Quality
            // header is reused.
            if (!m_PropertyService.IsHeaderExist("Video Quality"))
            {
                m_PropertyService.AddHeaderItem("Video Quality", null, null);
            }

            List<string> values5 = new List<string>();
            values5.Add("Best Performance");
            values5.Add("Best Quality");
            m_PropertyService.AddItem("Video Quality", Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.VideoQualityMode, "Video Quality Mode", values5
                                        , "Best Performance"
                                        , ReviewLocalizationManager.Instance.LocalizeString("setting this property to bestquality will affect performance ")
                                        , Constants.EventTopicNames.VideoQualityMode);

            // Derived flags: only the exact text "Best Quality" enables improved quality, and only
            // "On" enables seeking while dragging. For example, "Best Performance" gives false.
            NextivaVideoControlPreferences.IsImprovedVideoQuality = m_PropertyService["Video Quality Mode"] == "Best Quality";
            NextivaVideoControlPreferences.SeekWhileChangingPosition = m_PropertyService["Seek While Changing Position"] == "On";
        }

        private void AddServices()
        {
            // Registered on the root work item so the service is visible across the application.
            // AddNew creates the instance and registers it under
            // IPlayerSynchronizationManagerService.
            m_SynchronizationManagerService = WorkItem.RootWorkItem.Services.AddNew<PlayerSynchronizationManagerService, IPlayerSynchronizationManagerService>();
            // The same instance is added under a second contract, so callers of either interface
            // share one synchronization state.
            WorkItem.RootWorkItem.Services.Add<IPlayerSynchronizationServiceContract>(m_SynchronizationManagerService);
            // The display service is registered only under its contract interface.
            WorkItem.RootWorkItem.Services.AddNew<VideoDisplayService, IVideoDisplayServiceContract>();

            // As with synchronization, one PlayerService instance serves both IPlayerService and
            // IPlayerServiceContract.
            PlayerService playerService = WorkItem.RootWorkItem.Services.AddNew<PlayerService, IPlayerService>();
            WorkItem.RootWorkItem.Services.Add<IPlayerServiceContract>(playerService);
        }

        /// <summary>
        /// Adds a MaintainAspectRatio option to the Menu
        /// </summary>
        private void ExtendMenu()
        {
            // Add this items in Module
            NGToolStripMenuItem maintainAspectRatio = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Maintain Aspect Ratio"));
            
            // Set the state to checked at start
            maintainAspectRatio.Checked = (AspectRatio != AspectRatioMode.IgnoreAspectRatio);

            // Add the child item collection
            NGToolStripMenuItemCollection maintainAspectRatioItemCollection = new NGToolStripMenuItemCollection();
            // The single item is wrapped in a collection because CreateNewChildItem takes a
            // collection placed under the View menu header.
            maintainAspectRatioItemCollection.Add(maintainAspectRatio);

            // Wrap the child items in an ExtendedToolBarMenuItemWrapper
            ExtendedToolBarMenuItemWrapper maintainAspectRatioItem = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(maintainAspectRatioItemCollection, Constants.UIExtensionSiteNames.ViewMenuHeader);

            // Add it to the toolbar menu site
            WorkItem.RootWorkItem.UIExtensionSites["ToolBarStrip"].Add(maintainAspectRatioItem);

            // Clicking the item only invokes MaintainAspectRatioCommand; the handler for that
            // command decides the new mode.
            WorkItem.Commands[Constants.CommandNames.MaintainAspectRatioCommand].AddInvoker(maintainAspectRatio, "Click");

            // Builds the Tools entries (frame advance and loop video) before the Digital PTZ
            // button is created.
            AddToolsMenuMenuItems();

            // Add DigitalZoom button
            m_DigitalPTZButton = new NGImageButton("DigitalPTZ.png", "DigitalPTZ_Hover.png", "DigitalPTZ_Disabled.png");
            // Toggle behaviour lets Pressed hold state, which OnDigitalPTZButtonPressedChanged and
            // the context-menu handlers set directly.
            m_DigitalPTZButton.ToggleButton = true;
            m_DigitalPTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Digital PTZ");
            // AccessibleName and Name share the same identifier.
            m_DigitalPTZButton.AccessibleName = "DigitalPtz";
            m_DigitalPTZButton.Name = "DigitalPtz";

            ExtendedToolBarMenuItemWrapper item = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_DigitalPTZButton, ReviewLocalizationManager.Instance.LocalizeString("Digital PTZ"));
            // Added as a header item on the tile top bar, not on the main toolbar strip.
            WorkItem.RootWorkItem.UIExtensionSites[Constants.UIExtensionSiteNames.TileTopBar].Add(item);

            // The command is invoked on MouseDown rather than Click.
            WorkItem.Commands[Constants.CommandNames.DigitalPTZCommand].AddInvoker(m_DigitalPTZButton, "MouseDown");

        }

        [EventSubscription(Constants.EventTopicNames.DigitalPTZButtonPressedChanged, ThreadOption.UserInterface)]
        public void OnDigitalPTZButtonPressedChanged(object sender, Infrastructure.Interface.EventArgs<bool> e)
        {
            // Broker event carrying the new pressed state of the Digital PTZ button.
            bool value = e.Data;

            // Keeps the toolbar button in step with the state reported by the event.
            m_DigitalPTZButton.Pressed = value;
            // Shows or hides the digital zoom bar globally, whichever way the state changed.
            WorkItem.EventTopics[Constants.EventTopicNames.DisplayDigitalZoomBar].Fire(this, new Infrastructure.Interface.EventArgs<bool>(value), WorkItem, PublicationScope.Global);

            // The command runs only when the button becomes pressed; a release only updates the
            // button and the zoom bar.
            if (value == true)
            {
                WorkItem.Commands[Constants.CommandNames.DigitalPTZCommand].Execute();
            }
        }

        private void AddToolsMenuMenuItems()
        {
           
            // This collection holds only the frame-advance parent item; loop video gets its own
            // collection further down.
            NGToolStripMenuItemCollection debugItemCollection = new NGToolStripMenuItemCollection();

            // Set Frame Advance
            m_faMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Set Frame Advance"), null, Shortcut.None, null);
            faMenuItemS = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Single Frame"), null, Shortcut.None, null);
            m_faMenuItem1 = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("1 Second"), null, Shortcut.None, null);
            faMenuItem2 = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("2 Seconds"), null, Shortcut.None, null);
            faMenuItem5 = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("5 Seconds"), null, Shortcut.None, null);
            faMenuItem15 = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("15 Seconds"), null, Shortcut.None, null);
            faMenuItem60 = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("60 Seconds"), null, Shortcut.None, null);

            //adding menu items
            m_faMenuItem.DropDownItems.Add(faMenuItemS);
            m_faMenuItem.DropDownItems.Add(m_faMenuItem1);
            m_faMenuItem.DropDownItems.Add(faMenuItem2);
            m_faMenuItem.DropDownItems.Add(faMenuItem5);
            m_faMenuItem.DropDownItems.Add(faMenuItem15);
            m_faMenuItem.DropDownItems.Add(faMenuItem60);

            //sets the FrameAdvanced menu to the one selected in the registery
            m_SelectedFrameAdvanceItem = SetSelectedFrameAdvance(faMenuItemS, m_faMenuItem1, faMenuItem2, faMenuItem5, faMenuItem15, faMenuItem60)
                as NGToolStripMenuItem;

            // Add this items in Module
            debugItemCollection.Add(m_faMenuItem);

            // Wrap the child items in an ExtendedToolBarMenuItemWrapper
            ExtendedToolBarMenuItemWrapper debugmaIntems = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(debugItemCollection, "Tools");

            // Add it to the toolbar menu site
            WorkItem.RootWorkItem.UIExtensionSites[Constants.UIExtensionSiteNames.TileTopBar].Add(debugmaIntems);

            // Each frame-advance choice has its own command, so the handler knows the interval
            // from which command fires.
            WorkItem.Commands[Constants.CommandNames.SetFrameAdvance0].AddInvoker(faMenuItemS, "Click");
            WorkItem.Commands[Constants.CommandNames.SetFrameAdvance1].AddInvoker(m_faMenuItem1, "Click");
            WorkItem.Commands[Constants.CommandNames.SetFrameAdvance2].AddInvoker(faMenuItem2, "Click");
            WorkItem.Commands[Constants.CommandNames.SetFrameAdvance5].AddInvoker(faMenuItem5, "Click");
            WorkItem.Commands[Constants.CommandNames.SetFrameAdvance15].AddInvoker(faMenuItem15, "Click");
            WorkItem.Commands[Constants.CommandNames.SetFrameAdvance60].AddInvoker(faMenuItem60, "Click");

            // Loop video
            m_LoopVideoMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Loop Video"));
            NGToolStripMenuItemCollection loopMenuItemCollection = new NGToolStripMenuItemCollection();
            loopMenuItemCollection.Add(m_LoopVideoMenuItem);
            ExtendedToolBarMenuItemWrapper loopVideoItem = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(loopMenuItemCollection, "Tools");
            WorkItem.RootWorkItem.UIExtensionSites[Constants.UIExtensionSiteNames.TileTopBar].Add(loopVideoItem);

            WorkItem.Commands[Constants.CommandNames.LoopVideo].AddInvoker(m_LoopVideoMenuItem, "Click");
        }


        /// <summary>
        /// sets the selectedItem according to the registery
        /// </summary>
        private ToolStripMenuItem SetSelectedFrameAdvance(ToolStripMenuItem singleframe, ToolStripMenuItem sec1, ToolStripMenuItem sec2, ToolStripMenuItem sec5, ToolStripMenuItem sec15, ToolStripMenuItem sec60)
        {
            // Maps the stored frame-advance setting to a menu item and checks it. A null or empty
            // setting, or any unrecognised text, picks single frame.
            ToolStripMenuItem item = null;

            string selectedFrameAdvanced = ReviewHelper.Instance.Settings.GetString(Infrastructure.Interface.ApplicationConstants.PreferencesKeysNames.FrameAdvenced);
            if (String.IsNullOrEmpty(selectedFrameAdvanced))
            {
                item = singleframe;
            }
            else
            {
                // Matching ignores case and accepts the bare number or the number with "second" or
                // "seconds". For example, "15 Seconds" becomes "15 seconds" and selects sec15,
                // while "30" falls to the default.
                switch (selectedFrameAdvanced.ToLower())
                {
                    case "1":
                    case "1 second":
                    case "1 seconds":
                        {
                            item = sec1;
                            break;
                        }
                    case "2":
                    case "2 second":
                    case "2 seconds":
                        {
                            item = sec2;
                            break;
                        }

                    case "5":
                    case "5 second":
                    case "5 seconds":
                        {
                            item = sec5;
                            break;
                        }
                    case "15":
                    case "15 second":
                    case "15 seconds":
                        {
                            item = sec15;
                            break;
                        }
                    case "60":
                    case "60 second":
                    case "60 seconds":
                        {
                            item = sec60;
                            break;
                        }
                    default:
                        {
                            item = singleframe;
                            break;
                        }
                }
            }
            // item is never null here, since every branch assigns one of the arguments. Only the
            // chosen item is checked; the others are left untouched.
            item.Checked = true;
            return item;
        }
        private void ExtendToolStrip()
        {
        }

        private void AddViews()
        {

        }

        /// <summary>
        /// Setting the value fires an event on every assignment, even when the value is unchanged.
        /// </summary>
        public bool DisplayDebugInfo
        {
            get
            {
                return m_DisplayDebugInfo;
            }
            set
            {
                m_DisplayDebugInfo = value;
                // Published under this literal topic name, so subscribers must use exactly the
                // same string.
                WorkItem.EventTopics["DisplayDebugIndo"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<bool>(value), WorkItem, PublicationScope.Global);
            }
        }

        /// <summary>
        /// Resolves the workspace on each read; the result is null when the selected tile is not an
        /// ExtendedPlayerTileView.
        /// </summary>
        private ExtendedPlayerTileView SelectedPlayerTile
        {
            get
            {
                IWorkSpaceService workspaceService = WorkItem.Services.Get(typeof(IWorkSpaceService)) as IWorkSpaceService;
                return workspaceService.SelectedTile as ExtendedPlayerTileView;
            }
        }


        /// <summary>
        /// other keys
        /// </summary>
        [EventSubscription(Constants.EventTopicNames.KeyRequestedEvent, ThreadOption.UserInterface)]
        public void OnKeyRequested(object sender, Infrastructure.Interface.EventArgs<Keys> e)
        {
            // Each shortcut is compared by exact value, so an extra modifier such as Shift matches
            // none of them. The checks are independent ifs, and at most one can match.
            Keys key = e.Data;

            // Minus on both the numeric keypad and the main keyboard decreases.
            if (key == (Keys.Control | Keys.Alt | Keys.Subtract) || key == (Keys.Control | Keys.Alt | Keys.OemMinus))
            {
                On_decrease_Click(null, EventArgs.Empty);
            }

            // Plus on either keyboard area increases.
            if (key == (Keys.Control | Keys.Alt | Keys.Add) || key == (Keys.Control | Keys.Alt | Keys.Oemplus))
            {
                On_increase_Click(null, EventArgs.Empty);
            }

            if (key == (Keys.Control | Keys.Alt | Keys.D))
            {
                // Goes through the property setter so the debug-info event fires.
                DisplayDebugInfo = !DisplayDebugInfo;
            }

            // Resolved on every key event, even for keys that do not use it.
            IPropertyService propertyService = WorkItem.Services.Get(typeof(IPropertyService)) as IPropertyService;

            if (e.Data == (Keys.Control | Keys.Alt | Keys.O))
            {
                // Toggle rule: only "On" becomes "Off"; any other value, including an unexpected
                // one, becomes "On".
                if (propertyService["Use Overlay"] == "On")
                {
                    propertyService["Use Overlay"] = "Off";
                }
                else
                {
                    propertyService["Use Overlay"] = "On";
                }
            }
        }

        /// <summary>
        /// Occurs when the Players container or ResizablePlayerControl's status is changed
        /// </summary>
        [EventSubscription(Constants.EventTopicNames.TileItemStatusChanged, ThreadOption.UserInterface)]
        public void TileItemStatusChanged(object sender, Infrastructure.Interface.EventArgs<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewContent> e)
        {
            // Any status change of a tile item rebuilds the sync context menu; the event payload
            // is not used.
            UpdateSyncContextMenu();
        }

        #region syncs

        private IPlayerSynchronizationManagerService SynchronizationManagerService
        {
            get
            {
                // Looks the service up on every read instead of using
                // m_SynchronizationManagerService.
                IPlayerSynchronizationManagerService SynchronizationManagerService = WorkItem.Services.Get<IPlayerSynchronizationManagerService>();

                return SynchronizationManagerService;
            }
        }

        /// <summary>
        /// Holds the synchronization groups and players; both lists are created empty in the
        /// constructor.
        /// </summary>
        struct SyncItems
        {
            public List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewSynchronizationGroup> groups;
            public List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer> players;
        }
        SyncItems m_syncState;
        #endregion
        [EventSubscription(Constants.EventTopicNames.DigitalPTZFromContextMenuEvent, ThreadOption.UserInterface)]
        public void OnDisplayDigitalPTZFromContextMenu(object sender, EventArgs e)
        {
            // Nothing happens when no player tile is selected.
            IPlayerTile tile = GetSelectedPlayer();
            if (tile != null)
            {
                // A torn-off tile has its own Digital PTZ button, stored in WorkItem.Items under
                // DigitalPTZTearOff followed by the tile ID. For example, tile ID 7 gives the
                // constant's text with "7" appended. Other tiles use the shared toolbar button.
                if (tile.IsTearOff == true)
                {
                    NGImageButton digitalPTZButton = WorkItem.Items[Constants.StateNames.DigitalPTZTearOff + tile.TileID] as NGImageButton;
                    digitalPTZButton.Pressed = true;
                }
                else
                {
                    m_DigitalPTZButton.Pressed = true;
                }

                // The button is set as pressed before the command runs, so the command sees the
                // new state.
                WorkItem.Commands[Constants.CommandNames.DigitalPTZCommand].Execute();
            }
        }

        [EventSubscription(Constants.EventTopicNames.StopDigitalPTZFromContextMenuEvent, ThreadOption.UserInterface)]
        public void OnStopDigitalPTZFromContextMenu(object sender, EventArgs e)
        {
            // Mirrors the start handler. It chooses the button in the same way but releases it,
            // then executes the same DigitalPTZCommand.
            IPlayerTile tile = GetSelectedPlayer();
            if (tile != null)
            {
                if (tile.IsTearOff == true)
                {
                    NGImageButton digitalPTZButton = WorkItem.Items[Constants.StateNames.DigitalPTZTearOff + tile.TileID] as NGImageButton;
                    // As in the start handler, the tear-off button must already be registered
                    // under this key.
                    digitalPTZButton.Pressed = false;
                }
                else
                {
                    m_DigitalPTZButton.Pressed = false;
                }
                WorkItem.Commands[Constants.CommandNames.DigitalPTZCommand].Execute();
            }
        }
    }
}
