using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Player.Controls;
using Syravex.Video.Modules.Player.Views;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// Player View
    /// </summary>
    [SmartPart]
    public class ExtendedPlayerTileView : Tile, IExtendedPlayerTileView
    {
        #region members

        /// <summary>
        /// Global space for UI 
        /// </summary>
        private const int SPACE = 2;
        private PlayerView m_Player;
        private List<ExtendedOverlayButton> m_List;
        private ExtendedOverlayButton m_TearOffButton;
        private ExtendedOverlayButton m_CloseButton;
        private ExtendedOverlayButton m_Pin;
        private ExtendedOverlayButton m_ReturnToTile;
        private ExtendedOverlayButton m_statusImage;
        private NGLabel m_ngLabel;
        private string m_Layout;
        private Cell m_Location;
        private ExtendedPlayerTileDisplayFormatter m_Formatter;
        private ToolStripMenuItem m_SelectedContextMenuFrameAdvanceMenuItem;
        private NGToolStripMenuItem m_SelectedFrameAdvanceMenuItem;
        private static int m_Counter;
        private NextivaVideoControlDarkSkin m_DarkSkin = new NextivaVideoControlDarkSkin();
        private NextivaVideoControlLightSkin m_LightSkin = new NextivaVideoControlLightSkin();
        private NextivaVideoControlSyravexSkin m_SyravexSkin = new NextivaVideoControlSyravexSkin();
        private Cursor m_Cursor = Cursors.Default;
        private ExtendedPlayerTileViewPresenter _presenter;
        private string m_playerID = String.Empty;
        private System.ComponentModel.IContainer components;
        #endregion members

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ExtendedPlayerTileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Contains the intialization beahviour of the view
        /// </summary>
        /// <param name="player">PlayerView</param>
        public ExtendedPlayerTileView(PlayerView player)
            : this()
        {
            // The player is parented to this tile before it becomes the content, and the tile is
            // counted only after setup completes.
            player.Parent = this;
            m_Player = player;

            m_List = new List<ExtendedOverlayButton>();
            this.Content = player;

            m_Formatter = new ExtendedPlayerTileDisplayFormatter(this);

            m_TopPanel.Visible = false;
            this.DisplayMode = TileDisplayMode.Inline;
            m_Player.Player.PlaybarOverlay.DisplaySiteName = true;
            m_Player.Player.PlaybarOverlay.StepForward += new EventHandler(PlaybarOverlay_StepForward);
            m_Player.Player.PlaybarOverlay.StepBackward += new EventHandler(PlaybarOverlay_StepBackward);
            m_Player.Player.PlaybarOverlay.PlaybarAutohideMode = PlaybarAutohide.Off;
            m_Player.Player.PlaybarOverlay.PlaybarMode = PlaybarModes.Always;
            m_Player.Player.VisibleChanged += new EventHandler(Player_VisibleChanged);
            SkinManager.Instance.SkinChanged+=new EventHandler(Instance_SkinChanged);
            this.ParentChanged += new EventHandler(ExtendedPlayerTileView_ParentChanged);
            // Overlay buttons and skin are set up only at run time; in the designer the buttons
            // stay null, which later null checks allow for.
            if (!this.DesignMode)
            {
                InitializeDisplay();
            }

            m_TopBar.Visible = false;
            m_Counter++;
        }

        #endregion constructors

        #region Properties

        /// <summary>
        /// Gets or sets the selected flag o the item.
        /// </summary>
        /// <value>The value of the Selected flag.</value>
        public bool Selected
        {
            // Write-only; setting it before the presenter is injected throws.
            set { _presenter.Selected = value; }
        }

        /// <summary>
        /// gets or sets the belonging player 
        /// </summary>
        public PlayerView Player
        {
            get { return m_Player; }
            set { m_Player = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the counter for all players initilaized
        /// this object holds the amounbt of the instances created.
        /// </summary>
        /// <value>The  number of player instanses.</value>
        public static int Counter
        {
            get { return m_Counter; }
            set { m_Counter = value; }
        }

        /// <summary>
        /// Gets the belonging player ID 
        /// </summary>
        public string PlayerID
        {
            get
            {
                // The id is created lazily on first read and then fixed for the life of the tile.
                if (string.IsNullOrEmpty(m_playerID))
                {
                    m_playerID = System.Guid.NewGuid().ToString();
                }
                return m_playerID;
            }
        }

        public Cursor TempCursor
        {
            get { return m_Cursor; }
        }
         
        /// <summary>
        /// Gets or sets the current frame advance.
        /// </summary>
        /// <value>The current frame advance.</value>
        public int FrameAdvance
        {
            get { return _presenter.FrameAdvance; }
            set { _presenter.FrameAdvance = value; }
        }

        /// <summary>
        /// the cell location of the player in the layout
        /// </summary>
        public Cell Location
        {
            get
            {
                return m_Location;
            }
            set
            {
                m_Location = value;
            }
        }

        /// <summary>
        /// Gets or sets the layout.
        /// </summary>
        /// <value>The layout.</value>
        public string Layout
        {
            get
            {
                return m_Layout;
            }
            set
            {
                m_Layout = value;
            }
        }

        /// <summary>
        /// NG Menu Item Option selected
        /// </summary>
        public NGToolStripMenuItem SelectedFrameAdvanceMenuItem
        {
            get
            {
                return m_SelectedFrameAdvanceMenuItem;
            }
            set
            {
                m_SelectedFrameAdvanceMenuItem = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected context menu frame advance menu item.
        /// </summary>
        /// <value>The selected context menu frame advance menu item.</value>
        public ToolStripMenuItem SelectedContextMenuFrameAdvanceMenuItem
        {
            get
            {
                return m_SelectedContextMenuFrameAdvanceMenuItem;
            }
            set
            {
                m_SelectedContextMenuFrameAdvanceMenuItem = value;
            }
        }

        /// <summary>
        /// Gets the layout parent.
        /// </summary>
        /// <value>The layout parent.</value>
        public ILayoutPanel LayoutParent
        {
            get
            {
                // Null handling to prevent crash for Workspace Layouts on MSO
                return (this).Parent as ILayoutPanel;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ExtendedPlayerTileView"/> is pinned.
        /// </summary>
        /// <value><c>true</c> if pinned; otherwise, <c>false</c>.</value>
        public bool Pinned
        {
            get { return m_Pin.Pressed; }
            set { m_Pin.Pressed = value; }
        }

        /// <summary>
        /// gets or sets the mode of the player
        /// </summary>

        public bool EnablePlay
        {
            get { return false; }
            set
            {
            }
        }

        /// <summary>
        /// Gets the <see cref="WorkspaceTileInformation"/> of the tile.
        /// </summary>
        /// <value>The WorkspaceTileInformation.</value>
        public Syravex.Video.Modules.Services.Interface.Data.WorkspaceTileInfo WorkspaceTileInformation
        {
            get
            {
                return _presenter.WorkspaceTileInformation;
            }
        }
        /// <summary> 
        /// Gets the start time of the selection marker.
        /// </summary>
        /// <value>The start marker date time.</value>
        public DateTime StartMarker
        {
            get
            {
                return this.Player.StartMarker;
            }
        }

        /// <summary>
        /// Gets the end time of the selection marker.
        /// </summary>
        /// <value>The end marker date time.</value>
        public DateTime EndMarker
        {
            get
            {
                return this.Player.EndMarker;
            }
        }

        /// <summary>
        /// Gets or sets the start time of the export marker.
        /// </summary>
        /// <value>The start export marker time.</value>
        public DateTime StartExportMarker
        {
            get
            {
                return this.Player.StartExportMarker;
            }
            set
            {
                this.Player.StartExportMarker = value;
            }
        }

        /// <summary>
        /// Gets or sets the end time of the export marker.
        /// </summary>
        /// <value>The end export marker time.</value>
        public DateTime EndExportMarker
        {
            get
            {
                return this.Player.EndExportMarker;
            }
            set
            {
                this.Player.EndExportMarker = value;
            }
        }

        /// <summary>
        /// Gets the supported three-sixty lens view types.
        /// </summary>
        public string[] ThreeSixtyViewTypes
        {
            get
            {
                return this.m_Player.Player.PtzOverlay.SupportedThreeSixtyLensViewTypes;
            }
        }

        /// <summary>
        /// Gets or sets the three-sixty lens view type.
        /// </summary>
        public string SelectedThreeSixtyViewType
        {
            get
            {
                return this.m_Player.Player.PtzOverlay.ThreeSixtyLensViewType;
            }
            set
            {
                this.m_Player.Player.PtzOverlay.ThreeSixtyLensViewType = value;
            }
        }


        public string SyncGroupName
        {
            get { return _presenter.SyncGroupName; }
            set { _presenter.SyncGroupName = value; }
        }

        /// <summary>
        /// Gets the formatter.
        /// </summary>
        /// <value>The formatter.</value>
        public IPlayerTileDisplayFormatter Formatter
        {
            get
            {
                return m_Formatter;
            }
        }

        #endregion Properties

        #region methods


        /// <summary>
        /// Inits the diaplay of the user controsl
        /// </summary>
        private void InitializeDisplay()
        {
            InitializeOverlayControls();
            m_Player.Dock = DockStyle.Fill;

            m_Player.MouseDown += new MouseEventHandler(m_Player_MouseDown);

            // To eliminate the Playback Overlay from the tiles
            Formatter.DisplayBottomBar = false;
            Formatter.DisplayTopBar = false;

            m_Player.Player.PlaybarOverlay.TransportBarClick += new EventHandler(PlaybarOverlay_TransportBarClick);

            this.HelpRequested += new HelpEventHandler(PlayerTileView_HelpRequested);

            InitSkin();

        }

        /// <summary>
        /// Initialize all overlays here.
        /// </summary>
        private void InitializeOverlayControls()
        {
            m_CloseButton = new ExtendedOverlayButton("Close.png", "Close_Hover.png", "Close_Pressed.png");               
            m_CloseButton.Tooltip = ReviewLocalizationManager.Instance.LocalizeString("Close");
                            
            m_CloseButton.Size = new Size(23, 22);
            m_CloseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_CloseButton.Click += new EventHandler(m_CloseButton_Click);
            m_CloseButton.Top = SPACE;

            m_TearOffButton = new ExtendedOverlayButton("TearOff.png", "TearOff_Hover.png", "TearOff_Pressed.png");
            m_TearOffButton.Tooltip = ReviewLocalizationManager.Instance.LocalizeString("Tear Off");
            
            m_TearOffButton.Size = new Size(23, 22);
            m_TearOffButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_TearOffButton.Click += new EventHandler(m_TearOffButton_Click);
            m_TearOffButton.Top = SPACE;

            m_Pin = new ExtendedOverlayButton("Pin.png", "Pin_Hover.png", "PinPinned_Pressed.png");
            m_Pin.Tooltip = ReviewLocalizationManager.Instance.LocalizeString("Pin");
            
            m_Pin.Size = new Size(23, 22);
            m_Pin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_Pin.ToggleButton = true;
            m_Pin.Top = SPACE;
            m_Pin.Visible = false;
           
            m_ngLabel = new NGLabel();
            m_ngLabel.Text = String.Empty;
            m_ngLabel.Visible = true;
            m_ngLabel.Size = new Size(122, 122);      
            SetControlsLocation();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Losing the parent releases the player's tooltips here, since those tooltips cannot
            // be released by disposal.
            if (this.Parent == null)
            {
                //since the tool tip control cannot be disposed free resources              
               NextivaVideoControlUtils.DisposeToolTips(Player.Player);
            }
        }

        private void SetControlsLocation()
        {
            // The buttons exist only after InitializeOverlayControls, which runs from the player
            // constructor and not in design mode, so this may be called before they are created.
            if (m_CloseButton != null
                && m_Pin != null
                && m_TearOffButton != null
                )
            {
                // The close button is placed at the right edge of the video control; tear-off and
                // pin each overlap the button to their right by SPACE pixels. With a 400 px
                // player: close at 400-23-2=375, tear-off at 375-23+2=354, pin at 354-23+2=333.
                m_CloseButton.Left = Player.Player.Size.Width - m_CloseButton.Width - SPACE; 
                m_TearOffButton.Left = m_CloseButton.Location.X - m_TearOffButton.Width+SPACE;

                m_Pin.Left = m_TearOffButton.Location.X - m_Pin.Width+SPACE;
                
            }

            if (m_ngLabel != null)
            {
                m_ngLabel.Top = 0;
                m_ngLabel.Left = 0;
            }
        }

       
        protected override AccessibleObject CreateAccessibilityInstance()
        {
               return new ExtendedPlayerTileViewAcessibleObject(this);
        }

        /// <summary>
        /// Mirrors the subscriptions made in the constructor and InitializeDisplay; the player's
        /// VisibleChanged handler is not detached here.
        /// </summary>
        internal void UnregisterFromEvents()
        {
            
            m_TearOffButton.Click -= new System.EventHandler(this.m_TearOffButton_Click);
            m_CloseButton.Click -= new System.EventHandler(this.m_CloseButton_Click);
            m_Player.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.m_Player_MouseDown);
            this.HelpRequested -= new System.Windows.Forms.HelpEventHandler(PlayerTileView_HelpRequested);
            m_Player.Player.PlaybarOverlay.StepForward -= new EventHandler(PlaybarOverlay_StepForward);
            m_Player.Player.PlaybarOverlay.StepBackward -= new EventHandler(PlaybarOverlay_StepBackward);
            SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            this.ParentChanged -= new EventHandler(ExtendedPlayerTileView_ParentChanged);
            m_Player.Player.PlaybarOverlay.TransportBarClick -= new EventHandler(PlaybarOverlay_TransportBarClick);
            _presenter.UnregisterFromEvents();

        }

        /// <summary>
        /// Shows the tile location id
        /// </summary>
        /// <param name="id">The id</param>
        public void ShowTileLocationId(Nullable<int> id)
        {
            // A null id hides the label and clears its text; the player is repainted so the label
            // change shows over the video.
            m_ngLabel.Visible = id.HasValue;
            m_ngLabel.Text = id.HasValue ? id.Value.ToString() : String.Empty;
            m_ngLabel.Invalidate();
            m_Player.Player.Invalidate();
        }
 

        /// <summary>
        /// occurs when the player wants to display a message
        /// </summary>
        public event System.EventHandler<MessageEventArgs> Message
        {
            add { this.Player.Message += value; }
            // Remove is skipped after disposal, when the player reference is null; add has no such
            // check and throws then.
            remove { if (this.Player != null) { this.Player.Message -= value; } }
        }


        protected override void OnLoad(EventArgs e)
        {

            // The presenter is told the view is ready before the base load runs and raises Load to
            // other listeners.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Players the visible changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void Player_VisibleChanged(object sender, EventArgs e)
        {
            //just in case if the locations are hosing the player, before the resize of the player
            //the tear off etc control are get resized and the locations are missplaced so get the actual 
            // location of controls once the player is visisble in the parent control ( just incase )
            SetControlsLocation();
        }

        void ExtendedPlayerTileView_ParentChanged(object sender, EventArgs e)
        {
            // Null handling to prevent crash for Workspace Layouts on MSO
            if (this.Parent is ILayoutPanel)
            {
                ILayoutPanel panel = this.Parent as ILayoutPanel;
                if (panel.MarkedIcon != null)
                {
                    m_Pin.Visible = true;
                }
                else
                {
                    m_Pin.Visible = false;
                }
                if (!this.IsTearOff)
                {
                    this.m_TopBar.Visible = false;
                }
  
            }
        }

        /// <summary>
        /// Updates the status of the pin.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public void UpdatePinStatus(bool show)
        {
            this.m_Pin.Visible = show;
        }


        /// <summary>
        /// Forwards the playback.
        /// </summary>
        public void Forward()
        {
            _presenter.Forward();
        }

        /// <summary>
        /// Rewinds the playback.
        /// </summary>
        public void Rewind()
        {
            _presenter.Rewind();
        }

        void PlaybarOverlay_StepBackward(object sender, EventArgs e)
        {
            _presenter.StepBackward();
        }

        void PlaybarOverlay_StepForward(object sender, EventArgs e)
        {
            _presenter.StepForward();
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        public void SetFontColor(bool isSelected,bool isUseOverlay)
        {
            // The selected colour is used only when the tile is selected and not in overlay mode;
            // every other combination gets the normal tile colour.
            if (isSelected && !isUseOverlay)
            {
                try
                { 
                    // A failed colour lookup is swallowed, leaving the previous camera name colour
                    // in place.
                    Color camNamecolor = SkinManager.Instance.GetColor("TopTileBar", "SelectedTileFontColor");

                    Player.Player.PlaybarOverlay.Skin.CameraNameColor = camNamecolor;
                }
                catch 
                {
                }
            }
            else
            {
                try
                {
                    Color camNamecolor = SkinManager.Instance.GetColor("TopTileBar", "TileFontColor");

                    Player.Player.PlaybarOverlay.Skin.CameraNameColor = camNamecolor;
                }
                catch 
                {
                }
            }
        }

        private void PlaybarOverlay_TransportBarClick(object sender, EventArgs e)
        {
            // Alt exactly (no other modifiers) on the transport bar copies the tile into another
            // cell instead of moving this tile.
            if (Control.ModifierKeys == Keys.Alt)
            {
                this.CopyTileAndOpenLive();
                return;
            }
            // Dragging the tile itself is offered only when it is hosted in a workspace and not
            // torn off.
            if (_presenter.WorkSpaceHost != null && !IsTearOff)
            {   
                DoDragDrop(this, DragDropEffects.Copy
                        | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// The handler for the alt dragging of the playback bar.
        /// creates a copy of the current tile and opens the video in the live mode.
        /// </summary>
        private void CopyTileAndOpenLive()
        {

            try
            {
                // Only live and recorded content can be copied; for any other mode a drag with no
                // allowed effect is started so no drop is accepted.
                if (PlayMode == ContentType.Live || PlayMode == ContentType.Recorded)
                {
                    //For creating copy of the tile , copy the camera / digital preset objects for the current playing item, keep the virutal camera information same
                    //and send the re arranged request to the cell workspace through dragg and drop configurtion.
                    List<IDisplayable> listToOpen = new List<IDisplayable>();
                    // If the content item is not an IDisplayable this is null and the next line
                    // throws; the catch below only logs it.
                    IDisplayable item = PlayingItem.ContentItem as IDisplayable;
                    // The event name is set on the shared content object itself, not on a copy, so
                    // the playing item now carries the live display event too.
                    item.DisplayEventName = "DisplayLiveCamera";
                    IReviewDigitalPreset presetDigital = null;

                    if (PlayingItem is IReviewLiveMediaContent)
                    {
                        presetDigital = ((IReviewLiveMediaContent)PlayingItem).DigitalPreset;
                    }
                    if (PlayingItem is IReviewRecordedMediaContent)
                    {
                        presetDigital = ((IReviewRecordedMediaContent)PlayingItem).DigitalPreset;
                    }
                    
                    // A digital preset takes priority over the camera, so the copy opens the same
                    // preset view rather than the whole camera; the tile goes along in the tuple
                    // as the drop source.
                    if (presetDigital != null)
                    {
                        presetDigital.DisplayEventName = "DisplayLiveDigitalPreset";
                        listToOpen.Add(presetDigital);
                    }
                    else
                    {
                        listToOpen.Add(item);
                    }

                    Tuple<List<IDisplayable>,IWorkspaceTile> tupleData = new Tuple<List<IDisplayable>,IWorkspaceTile >(listToOpen, this);
                    DoDragDrop(tupleData, DragDropEffects.Copy);
                }
                else
                {
                    DoDragDrop(this, DragDropEffects.None);
                }
            }
            catch (Exception ex)
            {
                Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "exception in the copy tile "+ex.ToString());
            }
        }

        private void m_Player_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);

        }


        /// <summary>
        /// Handles the HelpRequested event of the ViewTile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="hlpevent">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
        private void PlayerTileView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
          _presenter.HelpRequested();
        }

        /// <summary>
        /// Clears the top bar.
        /// </summary>
        public void ClearTopBar()
        {
                 TopBar.ClearAll();
        }

        /// <summary>
        /// Closes the tile.
        /// </summary>
        private void m_CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Tear off the tile
        /// </summary>
        private void m_TearOffButton_Click(object sender, EventArgs e)
        {
            _presenter.TearOff();
        }

        /// <summary>
        /// Buttons are detached from the player and disposed but the fields are kept;
        /// AddPlayerControls detects the disposed state and rebuilds them.
        /// </summary>
        void IExtendedPlayerTileView.RemoveControls()
        {
            if (m_CloseButton != null)
            {
                m_Player.Player.Controls.Remove(m_CloseButton);
                m_CloseButton.Dispose();          
            }

            if (m_TearOffButton != null)
            {
                m_Player.Player.Controls.Remove(m_TearOffButton);
                m_TearOffButton.Dispose();           
            }

            if (m_Pin != null)
            {
                m_Player.Player.Controls.Remove(m_Pin);
                m_Pin.Dispose();            
            }

            if (m_ngLabel != null)
            {
                m_ngLabel.Text = String.Empty;
                m_Player.Player.Controls.Remove(m_ngLabel);
                m_ngLabel.Dispose();             
            }
        }

        #endregion Menthods

        #region EventEmitting
        /// <summary>
        /// Occurs when  a frame is displayed in the player.
        /// </summary>
        public event EventHandler<FrameDisplayEventArgs> FrameDisplay
        {
            add { m_Player.FrameDisplay += value; }
            remove { if (m_Player != null) { m_Player.FrameDisplay -= value; } }

        }

        /// <summary>
        /// Occurs when a video was opened either as a result of the user clicking the play button
        /// or when a new video was seeked.
        /// </summary>
        public event EventHandler<VideoOpenedEventArgs> VideoOpened
        {
            add { m_Player.VideoOpened += value; }
            remove { if (m_Player != null) { m_Player.VideoOpened -= value; } }
        }


        public event EventHandler<PlaybackStateChangedEventArgs> PlaybackStateChanged
        {
            add { m_Player.PlaybackStateChanged += value; }
            remove { if (m_Player != null) { m_Player.PlaybackStateChanged -= value; } }

        }

     


        #endregion

        #region IPlayer Members

        /// <summary>
        /// to update to the respective presenter
        /// </summary>
        /// <param name="mediaContnet">The media contnet.</param>
        public void PlayLive(IReviewLiveMediaContent mediaContnet)
        {
            if (this.InvokeRequired)
            {
                // Off the UI thread the call re-enters itself through this control's queue, then
                // takes the queued path again once on the UI thread.
                GenericEventHandler<IReviewLiveMediaContent> del = new GenericEventHandler<IReviewLiveMediaContent>(PlayLive);
                this.BeginInvoke(del, new object[] { mediaContnet });
            }
            else
            {
                // Even on the UI thread the call is queued through the shared sync control rather
                // than run inline, so the presenter starts playback only after the current message
                // finishes; the lambda ignores its argument and uses the captured content.
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke((Action<IReviewLiveMediaContent>)(x => { _presenter.PlayLive(mediaContnet); }), new Object[] { mediaContnet });
            } 
        }

        /// <summary>
        /// to update to the respective presenter
        /// </summary>
        /// <param name="mediaContnet">The media contnet.</param>
        public void PlayRecorded(IReviewRecordedMediaContent mediaContnet)
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler<IReviewRecordedMediaContent> del = new GenericEventHandler<IReviewRecordedMediaContent>(PlayRecorded);
                this.BeginInvoke(del, new object[] { mediaContnet });
            }
            else
            {
                 // Same queued dispatch as live playback; the presenter is reached only from the
                 // UI thread and never synchronously from the caller.
                 ReviewHelper.Instance.UISyncContextControl.BeginInvoke((Action<IReviewRecordedMediaContent>)(x => { _presenter.PlayRecorded(mediaContnet); }), new Object[] { mediaContnet });
            } 
        }

        public void PlayFile(IReviewFileMediaContent mediaContnet)
        {
            _presenter.PlayFile(mediaContnet);
        }

        public void PlayTour(IReviewTourMediaContent mediaContnet)
        {
            _presenter.PlayTour(mediaContnet);
        }

        public void Play()
        {
            _presenter.Play();
        }

        void IPlayer.Pause()
        {
            _presenter.Pause();
        }

        void IPlayer.Stop()
        {
            _presenter.Stop();
        }


        public void Seek(DateTime seekTime)
        {
            m_Player.Seek(seekTime);
        }

        public void ModifyRange(DateTime newStartTime, DateTime newEndTime, DateTime? newPosition)
        {
            m_Player.ModifyRange(newStartTime, newEndTime, newPosition);
        }

        public void SaveImage(String path)
        {
            _presenter.SaveImage(path);
        }

        /// <summary>
        /// Adds the overlay control
        /// </summary>
        /// <param name="overlay">The overlay.</param>
        public void AddOverlayControl(Control overlay)
        {
            m_Player.AddOverlayControl(overlay);
        }

        /// <summary>
        /// Removes the overlay control.
        /// </summary>
        /// <param name="overlay">The overlay.</param>
        public void RemoveOverlayControl(Control overlay)
        {
            _presenter.RemoveOverlayControl(overlay);
        }

        /// <summary>
        /// Register the context menu. If a context menu is already registered,
        /// it does nothing.
        /// </summary>
        protected override void RegisterContextMenu()
        {
            // The extension site name is keyed by tile id, so each tile registers its context menu
            // once; later calls change nothing.
            if (!WorkItem.RootWorkItem.UIExtensionSites.Contains("ContextMenuTile" + this.TileID))
            {
                base.RegisterContextMenu();
                _presenter.RegisterContextMenu();
            }
        }

        /// <summary>
        /// gets or sets the signal speed
        /// </summary>
        public double Rate
        {
             get { return _presenter.Rate; }
            set { _presenter.Rate = value; }
        }

        public Nullable<bool> IsRecording
        {
            get { return _presenter.IsRecording; }
        }


        public bool PlayOnOpen
        {
            get { return _presenter.PlayOnOpen; }
            set {_presenter.PlayOnOpen = value; }
        }

        public bool IsOpened
        {
            get { return _presenter.IsOpened; }
        }
      
        bool IPlayer.VideoLoaded
        {
            get { return _presenter.VideoLoaded; }
        }

        /// <summary>
        /// gets or sets the internal player objects date time format
        /// </summary>
        public string DateTimeFormat
        {
            get
            {
                return m_Player.Player.PlaybarOverlay.DateTimeFormat;
            }
            set
            {
                m_Player.Player.PlaybarOverlay.DateTimeFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the playing item.
        /// </summary>
        /// <value>The playing item.</value>
        public IReviewMediaContent PlayingItem
        {
            get { return _presenter.PlayingItem; }
            set { _presenter.PlayingItem = value; }
        }

        /// <summary>
        /// Gets the player mode.
        /// </summary>
        /// <value>The play mode.</value>
        public ContentType PlayMode
        {
            get { return _presenter.PlayerMode; }
        }

        /// <summary>
        /// Gets the Start date and time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime
        {
            get { return _presenter.StartTime; }
        }

        /// <summary>
        /// Gets the End date and time.
        /// </summary>
        /// <value>The end time.</value>
        public DateTime EndTime
        {
            get { return _presenter.EndTime; }
        }

        /// <summary>
        /// Gets the current frame date and time.
        /// </summary>
        /// <value>Date and time.</value>
        public DateTime CurrentFrameTime
        {
            get { return m_Player.CurrentFrameTime; }
        }

        /// <summary>
        /// Gets the current time zone mode.
        /// </summary>
        /// <value>The time zone mode.</value>
        public ReviewTimeZoneMode TimeZoneMode
        {
            get { return _presenter.TimeZoneMode; }
        }

        /// <summary>
        /// gets or sets whether the digital zoom should be on or off
        /// </summary>
        public bool DigitalZoom
        {
             get { return _presenter.DigitalZoom; }
            set { _presenter.DigitalZoom = value; }
        }


        // Used in the Workspace when the user is drag and dropping cameras from the 
        // module tree view to the workspace and we need to disable virtual view dewarping on canvas when loading a 360 camera.
        /// <summary>
        /// Enables or disables the dewarping of 360 virtual view cameras on time mode canvas.
        /// </summary>        
        public bool Disable360LensDewarping
        {
            get { return m_Player.Disable360LensDewarping; }
            set { m_Player.Disable360LensDewarping = value; }
        }

        public void SetCursor(Cursor cursor)
        {
            m_Cursor = cursor;
            Player.Player.Cursor = cursor;
            if (m_CloseButton != null)
            {
                m_CloseButton.Cursor = Cursors.Default;
            }
            // Overlay buttons keep the default cursor so they still look clickable while the video
            // area shows the requested cursor; a hidden tear-off button is left as it is.
            if (m_TearOffButton != null
                && m_TearOffButton.Visible)
            {
                m_TearOffButton.Cursor = Cursors.Default;
            }
        }

        #region IViewProperties Implementation

        /// <summary>
        /// Gets the aspect ratio.
        /// </summary>
        /// <value>The aspect ratio.</value>
        public AspectRatioMode AspectRatio
        {
            get { return _presenter.AspectRatio; }
            set { _presenter.AspectRatio = value; }
        }

      

        /// <summary>
        /// gets the ptz overlays of the player
        /// </summary>
        public IPlayerPtzOverlay PtzOverlay
        {
            get { return _presenter.PtzOverlay; }
        }

        /// <summary>
        /// Sets the visibility of player buttons, depending on currently selected item
        /// </summary>
        /// <param name="visible">True if to show, False to hide the player buttons</param>
        public void SetControlVisibility(bool visible)
        {
            // Pin is only enabled or disabled here; its visibility is set by the pin status from
            // the layout.
            m_TearOffButton.Visible = m_TearOffButton.Enabled = m_Pin.Enabled = visible;
        }

        /// <summary>
        /// Sets the player wait message.
        /// </summary>
        /// <value>The player wait message.</value>
        public string PlayerWaitMessage
        {
            set { _presenter.PlayerWaitMessage = value; }
        }
        /// <summary>
        /// gets an object, which can store arbitrary data
        /// </summary>
        public IDictionary<string, object> ExtensionData
        {
            get
            {
                return m_Player.ExtensionData;
            }
        }



        #endregion IViewProperties Implementation
        #endregion IPlayer Members

        #region IWorkspaceTile Members


        /// <summary>
        /// will close the curreent open tile
        ///    </summary>
        public override void Close()
        {
            Close(true);
        }

        /// <summary>
        /// Closes the tile.
        /// </summary>
        /// <param name="closeWithValidation">if set to <c>true</c> [close with validation].</param>
        public void Close(bool closeWithValidation)
        {
            #region usage statistics

            Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.WriteToLog(TraceLevel.Info,"ExtendedPlayerTileView.Close");
            #endregion usage statistics
            bool canClose = true;
            // Validation through FireTileClosing is skipped for torn-off tiles, and skipped
            // entirely when false is passed, so those closes cannot be cancelled.
            if (closeWithValidation)
            {
                if (!IsTearOff)
                {
                    canClose = FireTileClosing();
                }
            }

            if (canClose)
            {
                // The closed topic is fired with the tile info before base.Close, while the
                // presenter can still supply it.
                this.WorkItem.EventTopics["WorkspaceTileClosed"].Fire(this,
                                            new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<Syravex.Video.Modules.Services.Interface.Data.WorkspaceTileInfo>(this.WorkspaceTileInformation),
                                            this.WorkItem,
                                            Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);

                base.Close();

                m_SelectedContextMenuFrameAdvanceMenuItem = null;
                // The presenter is closed last, after the base tile is closed and the
                // frame-advance menu reference is released.
                _presenter.Close(closeWithValidation);
            }
        }

        /// <summary>
        /// selected tile
        /// </summary>
        public void Select()
        {
            if (this.InvokeRequired)
            {
                // Off the UI thread the select is queued and returns at once, before the tile is
                // selected.
                GenericEventHandler del = new GenericEventHandler(Select);
                this.BeginInvoke(del);
            }
            else
            {
                // Selection is simulated as a left click at (10, 10) so it goes through the same
                // mouse-down path as a real click on the tile.
                this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            }
        }

        public bool CanClose()
        {
            return FireTileClosing();
        }

        public void TearOff()
        {
            _presenter.TearOff();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tear off.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is tear off; otherwise, <c>false</c>.
        /// </value>
        public bool IsTearOff
        {
            get { return _presenter.IsTearOff; }
            set { _presenter.IsTearOff = value; }
        }

        /// <summary>
        /// Gets or sets the is maximazed.
        /// </summary>
        /// <value>The is maximazed.</value>

        public bool IsMaximazed
        {
            get { return _presenter.IsMaximized; }
            set { _presenter.IsMaximized = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is FullScreen.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is FullScreen; otherwise, <c>false</c>.
        /// </value>
        public bool IsFullScreen
        {
            get { return _presenter.IsFullScreen; }
            set { _presenter.IsFullScreen = value; }
        }

        IReviewWorkSpace IWorkspaceTile.WorkSpaceHost
        {
            get
            {
                return this._presenter.WorkSpaceHost;
            }
            set
            {
                // Setting the host also registers the top bar, so a tile gets its top bar only
                // once it has been placed in a workspace.
                this._presenter.WorkSpaceHost = value;
                OnTileHosted();

            }
        }

        private void OnTileHosted()
        {
            this.RegisterTopBar();
        }
        /// <summary>
        /// Tile Content Serialization data
        /// </summary>
        public Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.SerializedContent SerializedTilecontent
        {
            get { return _presenter.SerializedTilecontent; }
        }

        public bool ShowClose
        {
            get { return false; }
            set { ;}
        }

        public bool ShowTearOff
        {
            get { return false;  }
            set {;}
        }

        public bool ShowTitle
        {
            get { return false;  }
            set {; }
        }

        #endregion

        #region Status Image Methods

        /// <summary>
        /// Adds the overlay controls of the player.
        /// </summary>
        public void AddPlayerControls()
        {

            // forcing the overlays to get added to the panel ( as the zoom causes to clear events)
            this.Player.Player.Overlay.ZoomExitOption = ZoomExitOptions.ShowTextButton;
            // Buttons disposed by RemoveControls are rebuilt here; if any one is disposed all
            // three and the label are recreated, since the disposed ones cannot be added back.
            if (m_TearOffButton.IsDisposed
                || m_CloseButton.IsDisposed
                || m_Pin.IsDisposed)
            {
                InitializeOverlayControls();
            }
            // The tear-off button is added only once and only if the action catalog allows
            // tear-off for the hosting workspace; with no layout parent it is always allowed.
            if (!Player.Player.Controls.Contains(m_TearOffButton))
            {
                IActionCatalogService actionCatalogService = this.WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                bool canExecute = true;
                if (LayoutParent != null)
                {
                    canExecute = actionCatalogService.CanExecute("EnableTearOffPlayerMenuItems", this.WorkItem, this.LayoutParent.ControlLocation.WorkSpaceName);
                }

                if (canExecute)
                {
                    Player.Player.Controls.Add(m_TearOffButton);
                }
            }
            if (!Player.Player.Controls.Contains(m_CloseButton))
            {
                Player.Player.Controls.Add(m_CloseButton);
            }

            if (!Player.Player.Controls.Contains(m_Pin))
            {
                Player.Player.Controls.Add(m_Pin);
            }

            if (!Player.Player.Controls.Contains(m_ngLabel))
            {
                Player.Player.Controls.Add(m_ngLabel);
            }

            if (LayoutParent != null)
            {
                UpdatePinStatus(LayoutParent.Marked);
            }
            // This always re-enables tear-off and pin, overriding any earlier hidden state set by
            // SetControlVisibility(false).
            SetControlVisibility(true);
        }

        #endregion

        #region Return To Tile Handlers

        /// <summary>
        /// Returns the tile to their original parent.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public void ReturnToTileControl(bool show)
        {
            // A fresh button is built on every show, because hiding disposes the previous one.
            if (show && !Player.Player.Controls.Contains(m_ReturnToTile))
            {
                m_ReturnToTile = new ExtendedOverlayButton("ReturnTile.png", "ReturnTile_Hover.png", "ReturnTile_Pressed.png");                 
                m_ReturnToTile.Tooltip = ReviewLocalizationManager.Instance.LocalizeString("Return To Workspace");
                m_ReturnToTile.Size = new Size(23, 22);
                m_ReturnToTile.Anchor = AnchorStyles.Top | AnchorStyles.Right;

                this.m_ReturnToTile.Click += new EventHandler(m_ReturnToTile_Click);
                m_ReturnToTile.Top = SPACE;
                m_ReturnToTile.Left = Player.Player.Size.Width - m_ReturnToTile.Width - SPACE;
                Player.Player.Controls.Add(m_ReturnToTile);
            }
            else if (!show && Player.Player.Controls.Contains(m_ReturnToTile))
            {
                // The handler is detached before disposal so the disposed button keeps no
                // reference to this tile.
                Player.Player.Controls.Remove(m_ReturnToTile);
                m_ReturnToTile.Click -= new EventHandler(m_ReturnToTile_Click);
                m_ReturnToTile.Dispose();   
            }
        }

        /// <summary>
        /// Handles the Click event of the m_ReturnToTile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_ReturnToTile_Click(object sender, EventArgs e)
        {
            this._presenter.ReturnTile();
        }
 
        #endregion

        #region UI Update Hanlders

        [System.Diagnostics.DebuggerStepThrough()]
        public void InitSkin()
        {
            try
            {
                // The selected skin name is compared in lower case; any unknown name, including
                // trailing spaces, falls back to the dark skin.
                switch (SkinManager.Instance.SelectedSkin.ToLower())
                {
                    case "light green": // don't do normalizing like this, if comparing, make sure that string has no trailing spaces
                        this.Player.Player.PlaybarOverlay.Skin = this.m_LightSkin;
                        break;
                    case "syravex skin": // don't do normalizing like this, if comparing, make sure that string has no trailing spaces
                        this.Player.Player.PlaybarOverlay.Skin = this.m_SyravexSkin;
                        break;
                    case "dark gray": // don't do normalizing like this, if comparing, make sure that string  has no trailing spaces
                        this.Player.Player.PlaybarOverlay.Skin = this.m_DarkSkin;
                        break;
                    default:
                        this.Player.Player.PlaybarOverlay.Skin = this.m_DarkSkin;
                        break;
                }
                // Font and colour are applied after the skin object is swapped, because they are
                // written onto whichever skin is now current.
                this.SetFont();
                // The presenter is injected after construction, so while InitSkin runs from the
                // constructor it is null and colour is left as the skin default.
                if (this.Presenter != null)
                {
                    SetFontColor(Presenter.Selected, this.Presenter.UseOverlay);
                }
                
                 

            }
            catch (Exception)
            {
            }
        }

               #endregion

        /// <summary>
        /// Returns the bitmap of the current tile.
        /// </summary>
        /// <returns>bitmap file.</returns>
        public byte[] GetBitmap()
        {
            return _presenter.GetBitmap();
        }

        ///<summary>
        /// Adds an overlay status image on the tile view. This will be used to display connectivity status and
        /// device output status.
        ///<param name="imagePath">the image file path</param>
        ///<param name="imagetooltipText">the tooltip text for the status image</param>
        ///</summary>
        public void AddOverlayStatusImage(string imagePath, string imagetooltipText)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string, string> de = new GenericEventHandler<string, string>(AddOverlayStatusImage);
                // Adding is queued with BeginInvoke, so a later synchronous remove from another
                // thread can run before a pending add and leave the image showing.
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(de,new object[] { imagePath,imagetooltipText });
            }
            else
            {
                bool isStatusImagePresent = this.Player.Player.Controls.Contains(m_statusImage);
            
                // A status image is replaced only when the requested image path differs; the same
                // path with new tooltip text keeps the old image and tooltip.
                if (isStatusImagePresent && m_statusImage.DefaultImageName != imagePath)
                {
                    RemoveOverlayStatusImage();
                    isStatusImagePresent = false;
                }

                if (!isStatusImagePresent)
                {
                    m_statusImage = new ExtendedOverlayButton(imagePath, imagePath, imagePath);
                    m_statusImage.ToolTip = imagetooltipText;
                    m_statusImage.Size = new Size(15, 18);
                    m_statusImage.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    m_statusImage.Top = 4;
                    // Placed five pixels right of the position the presenter reports for the last
                    // overlay button, so it sits after the tile's own buttons.
                    m_statusImage.Left = _presenter.GetOverlayButtonPosition() +5;
                    this.Player.Player.Controls.Add(m_statusImage);
                }
            }
        }


        ///<summary>
        /// Removes an overlay status image on the tile view.
        ///</summary>
        public void RemoveOverlayStatusImage()
        {

            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler de = new GenericEventHandler(RemoveOverlayStatusImage);
                // Removal uses a blocking Invoke, unlike adding, so when it returns from another
                // thread the status image is already gone.
                ReviewHelper.Instance.UISyncContextControl.Invoke(de);
            }
            else
            {
                try
                {
                    if (this.Player.Player.Controls.Contains(m_statusImage))
                    {
                        this.Player.Player.Controls.Remove(m_statusImage);
                        m_statusImage.Dispose();
                    }
                    m_statusImage = null;

                }
                catch(Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Player might already been closed, make sure no memory leaks" + ex.ToString());
                }
            }
        }

        /// <summary>
        ///<see cref="IPlayer.CanBeExported"/>
        /// </summary>
        public bool CanBeExported()
        {

            // Only live and recorded content counts as exportable; file, tour and binder content
            // do not.
            if (PlayingItem is IReviewLiveMediaContent || PlayingItem is IReviewRecordedMediaContent)
            {
                return true;
            }
            return false;
        }

        public ReviewPlaybackStates PlaybackState
        {
            get
            {
                return _presenter.PlaybackState;
            }
        }

        /// <summary>
        /// <see cref="IPlayer.MaxAvailableTime"/>
        /// </summary>
        public DateTime MaxAvailableTime
        {
            get
            {
                return this.Player.Player.MaxAvailableTime;
            }
        }

        /// <summary>
        /// <see cref="IPlayer.ContinuousPlayback"/>
        /// </summary>
        public bool ContinuousPlayback
        {
            get { return _presenter.ContinuousPlayback; }
            set { _presenter.ContinuousPlayback = value; }
        }

        public void TogglePlay()
        {
            _presenter.TogglePlay();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Shortcuts are checked before the base class, so these keys never reach default
            // handling while the tile has focus.
            if (ProcessShortcuts(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal bool ProcessShortcuts(Keys keyData)
        {
            // Ctrl+P and Space toggle play for every content type; arrow keys rewind and forward
            // only for non-live content, since live video has nothing to seek.
            if (keyData == (Keys.Control | Keys.P) || keyData == Keys.Space)
            {
                TogglePlay();
                return true;
            }

            if (!(PlayingItem is IReviewLiveMediaContent))
            {
                if (keyData == Keys.Left)
                {
                    Rewind();
                    return true;
                }

                if (keyData == Keys.Right)
                {
                    Forward();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// <see cref="IExtendedPlayerTileView.IsThreeSixty"></see>
        /// </summary>
        public bool IsThreeSixty()
        {
            // A tile whose player reference is null, as after disposal, reports false.
            return this.Player != null && NextivaVideoControlUtils.HasPanamorphicLens(this.Player.Player);
        }

        /// <summary>
        /// Gets the digital PTZ position.
        /// </summary>
        public IReviewDigitalPtzPosition DigitalPtzPosition
        {
            get
            {
                return this.Player.DigitalPtzPosition;
            }
        }

        /// <summary>
        /// Gets the digital preset name for the player
        /// </summary>
        public String DigitalPresetName
        {
            get
            {
                return this.Player.DigitalPresetName;
            }
        }

        /// <summary>
        /// plays all the files if PlayingItem is ReviewMediaBinderContent.
        /// </summary>
        public void PlayFiles(IReviewMediaBinderContent mediaContnet)
        {
            _presenter.PlayFiles(mediaContnet);
        }

        #region IDisposable Override

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Cleanup order are critical here. Please be very careful when changing the order of calls.
            if (disposing)
            {
                if (_presenter != null)
                {
                    // The presenter is disposed before the base tile and the player, while the
                    // view's controls still exist for it to reach.
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Base disposal runs before the player is released, so the tile's own teardown still
            // sees a live player; the player is then disposed only if nothing else already
            // disposed it, and the field is cleared so later event remove accessors find null and
            // skip the unsubscribe.
            base.Dispose(disposing);
            m_Formatter = null;
            if (m_Player != null && !m_Player.IsDisposed)
            {
                m_Player.Dispose();
            }
            m_Player = null;
            // Balances the increment in the player constructor; a tile built with the
            // parameterless constructor never incremented, so disposing it still decrements and
            // the count can drop below the number of live tiles.
            m_Counter--;
        }

        #endregion

        #region Font Color Handlers

        [System.Diagnostics.DebuggerStepThrough()] 
        private void SetFont()
        {
            // Skips font setup until the presenter is injected, since the font comes from it.
            if (Presenter == null)
                return;

            Font font = this._presenter.GetFont();
            this.Player.Player.PlaybarOverlay.Skin.DateTimeFont = font;
            this.Player.Player.PlaybarOverlay.Skin.CameraNameFont = font;
        }

        #endregion

        public override void TileOpened()
        {
            base.TileOpened();
        }

        #region Presenter
        /// <summary>
        /// Gets or sets the component presenter.
        /// </summary>
        /// <value>The presenter.</value>
        [CreateNew]
        public ExtendedPlayerTileViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                // Assigned by the builder because of CreateNew; the presenter gets its back
                // reference here, before OnLoad calls OnViewReady.
                _presenter = value; _presenter.View = this;
            }
        }
        #endregion Presenter

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
