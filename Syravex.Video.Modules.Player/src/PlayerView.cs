/*
 * Hosts a docked video control inside a user control and exposes it as a player whose commands and
 * most state are passed on to a PlayerViewPresenter. Open and frame events from the video control
 * go to the presenter first and are then raised again with this view as sender, while playback
 * state and end-of-video events are only raised again. The Message, PlayingStarted and
 * PlayingFailed events have no backing field here and attach handlers straight to the presenter. A
 * centred loading label sits above the video; PlayerWaitMessage shows it, and each play call and
 * Close hide it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Player.Overlays;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Player
{
	[SmartPartAttribute]
	public class PlayerView : UserControl, IPlayerView, IPlayer, IExtensibleObject
	{
		#region Events
        /// <summary>
        /// Subscribing reaches whichever presenter is set at that moment, so a handler added before
        /// the Presenter setter swaps in another instance stays on the earlier one.
        /// </summary>
        public event EventHandler<MessageEventArgs> Message
        {
            add { _presenter.Message += value; }
            remove { _presenter.Message -= value; }
        }
        public event EventHandler<FrameDisplayEventArgs> FrameDisplay;
        public event EventHandler<VideoOpenedEventArgs> VideoOpened;
        public event EventHandler<PlaybackStateChangedEventArgs> PlaybackStateChanged;
        public event EventHandler AtVideoEnd;
        public event EventHandler PlayingStarted
        {
            add { _presenter.VideoLoadingCompleted += value; }
            remove { _presenter.VideoLoadingCompleted -= value; }
        }
        public event EventHandler<EventArgs<Exception>> PlayingFailed
        {
            add { _presenter.VideoLoadingFailed += value; }
            remove { _presenter.VideoLoadingFailed -= value; }
        }
		#endregion Events


        /// <summary>
        /// Created in the constructor, docked to fill the view and also stored in ExtensionData;
        /// Dispose drops this reference only after the base class has disposed the child controls.
        /// </summary>
        NextivaVideoControl m_NextivaVideoControl;
		/// <summary>
		/// PTZ overlay built around the video control and returned by both PtzOverlay properties;
		/// the 360 lens properties instead go through the video control's own PtzOverlay.
		/// </summary>
		Syravex.Video.Modules.Player.Overlays.PlayerPtzOverlay m_PtzOverlay;

		string m_playerID = string.Empty; // This will hold a uniqueID for each instance of a player

		Dictionary<string, object> m_ExtensionData = null;

		private ExtendedPlayerTileView m_Parent;
        private System.Windows.Forms.Label lblLoading;
        
        /// <summary>
		/// Initializes a new instance of the <see cref="PlayerView"/> class.
		/// </summary>
		#region ctor
		public PlayerView()
		{
            // The presenter is created and pointed at this view before anything else, so the
            // presenter-backed events and properties work from the start.
            _presenter = new PlayerViewPresenter();
            _presenter.View = this;

            // Creates lblLoading; the localization call below reads its designer text, so it must
            // come after this call.
            InitializeComponent();

            m_NextivaVideoControl = new NextivaVideoControl();

            m_ExtensionData = new Dictionary<string, object>();
			// The video control is published under this key so that extensions can reach it
			// through ExtensionData.
			m_ExtensionData.Add("NextivaPlayerExtenstion", m_NextivaVideoControl);
            m_NextivaVideoControl.BackColor = Color.Black;
			m_PtzOverlay = new Syravex.Video.Modules.Player.Overlays.PlayerPtzOverlay(m_NextivaVideoControl);

			m_NextivaVideoControl.Dock = DockStyle.Fill;
            // Each handler attached here is detached one by one in UnregisterFromEvents, so the
            // two lists must be kept in step when a handler is added.
            m_NextivaVideoControl.Opened								+= new OpenedEventHandler(Player_Opened);
            m_NextivaVideoControl.FrameDisplayed += new FrameDisplayedEventHandler(Player_FrameDisplayed);
			m_NextivaVideoControl.AtVideoEnd += new AtVideoEndEventHandler(m_NextivaVideoControl_AtVideoEnd);
			
            m_NextivaVideoControl.PlaybackStateChanged	+= new PlaybackStateChangedEventHandler(m_NextivaVideoControl_PlaybackStateChanged);

            lblLoading.Text = ReviewLocalizationManager.Instance.LocalizeString(lblLoading.Text); 
            // The label was added first in InitializeComponent, so it holds the lower child index
            // and is drawn above the video control added here.
            this.Controls.Add(m_NextivaVideoControl);

            m_NextivaVideoControl.MouseDown += new MouseEventHandler(m_NextivaVideoControl_MouseDown);
		}

	    #region UnRegister
        /// <summary>
        /// Detaches this view's handlers from the video control and then asks the presenter to drop
        /// its own subscriptions. Removing with newly created delegates works because delegates
        /// compare equal when their target and method match.
        /// </summary>
        public void UnregisterFromEvents()
		{
            m_NextivaVideoControl.Opened                                -= new OpenedEventHandler(Player_Opened);
            m_NextivaVideoControl.FrameDisplayed                        -= new FrameDisplayedEventHandler(Player_FrameDisplayed);
            m_NextivaVideoControl.MouseDown                             -= new MouseEventHandler(m_NextivaVideoControl_MouseDown);
            m_NextivaVideoControl.AtVideoEnd                            -= new AtVideoEndEventHandler(m_NextivaVideoControl_AtVideoEnd);
             
            m_NextivaVideoControl.PlaybackStateChanged					-= new PlaybackStateChangedEventHandler(m_NextivaVideoControl_PlaybackStateChanged);

            _presenter.UnRegisterFromEvents();
		}		
        #endregion

        /// <summary>
        /// This property hides the inherited Control.Parent: code holding a PlayerView reference
        /// gets this stored tile view, while code holding it as a Control gets the WinForms parent.
        /// </summary>
        public ExtendedPlayerTileView Parent
		{
			get { return m_Parent; }
			set	{ m_Parent = value; }
		}

		#endregion ctor
		/// <summary>		
		/// Handles the MouseDown event.  Only triggers the event when the user is
		/// not clicking in the player's top right X button area.
		/// <param name="sender">The object which fired the event</param>
		/// <param name="e">A MouseEventArgs that contains the event data</param>
		/// </summary>
		void m_NextivaVideoControl_MouseDown(object sender, MouseEventArgs e)
		{
            // With a 477-pixel-wide control, clicks with 453 < X < 475 and 1 < Y < 24 are
            // swallowed; any other click, or a sender that is not the video control, goes to this
            // view's OnMouseDown so that the view's MouseDown subscribers see it.
            NextivaVideoControl ecv = sender as NextivaVideoControl;
			if (ecv != null &&
				e.X > ecv.Width - 24 && e.X < ecv.Width - 2 &&
				e.Y > 1 && e.Y < 24)
			{
				return; // Do not call OnMouseDown when the user is using the error control X button, since the OnMouseDown will "hide" the X button when the player becomes AspectRatio.Stretched.
			}

			OnMouseDown(e);
		}

        /// <summary>
        /// Generated lazily as a GUID on the first read and kept for the life of the instance, so
        /// repeated reads return the same value.
        /// </summary>
        public string PlayerID
        {
            get
            {
                if (string.IsNullOrEmpty(m_playerID))
                {
                    m_playerID = Guid.NewGuid().ToString();
                }
                return (m_playerID);
            }
        }

        public bool Pinned
        {
            get { return (false); }
        }

		protected override void OnLoad(EventArgs e)
		{
            // The presenter is told the view is ready before base.OnLoad raises the Load event, so
            // Load subscribers run after OnViewReady has returned.
            _presenter.OnViewReady();
			base.OnLoad(e);
		}

        private void Player_Opened(object sender, OpenedEventArgs e)
        {
            // The presenter handles the open before VideoOpened subscribers run; the event carries
            // no data and has this view as sender.
            _presenter.OnPlayerOpened(sender, e);
            if (VideoOpened != null)
            {
                VideoOpened(this, new VideoOpenedEventArgs());
            }            
        }

        private void m_NextivaVideoControl_PlaybackStateChanged(object sender, PlaybackStateChangedEventArgs e)
        {
            if (PlaybackStateChanged != null)
            {
                // Passes on the control's own event args unchanged and only replaces the sender
                // with this view.
                PlaybackStateChanged(this, e);
            }
		}

        private void Player_FrameDisplayed(object sender, FrameDisplayedEventArgs e)
        {
            _presenter.OnFrameDisplayed(sender, e);
            if (FrameDisplay != null)
            {
                // Subscribers get only the frame time, and only after the presenter has processed
                // the frame.
                FrameDisplay(this,new FrameDisplayEventArgs(e.FrameTime));
            }
        }
		
        void m_NextivaVideoControl_AtVideoEnd(object sender, EventArgs e)
        {
            if (AtVideoEnd != null)
            {
                AtVideoEnd(this, e);
            }
        }
        
        void SetLoadingLabelLocation()
        {
            // Centres the label over the video control. With the designer sizes, 477x342 and an
            // 88x20 label, integer division gives x = 238 - 44 = 194 and y = 171 - 10 = 161. A
            // hidden label is left where it is.
            if (lblLoading.Visible)
            {
                int x = m_NextivaVideoControl.Width / 2 - lblLoading.Width / 2;
                int y = m_NextivaVideoControl.Height/ 2 - lblLoading.Height / 2;
                lblLoading.Location = new Point(x, y);
            }
        }

        #region PlayMedia

        public void PlayLive(IReviewLiveMediaContent mediaContnet)
        {
            // Any wait message from PlayerWaitMessage is hidden before the presenter starts the
            // new content; the other Play methods and PlayTour do the same.
            lblLoading.Visible = false;
            _presenter.PlayLive(mediaContnet);
        }

        public void PlayRecorded(IReviewRecordedMediaContent mediaContnet)
        {
            lblLoading.Visible = false;
            _presenter.PlayRecorded(mediaContnet);
        }

        public void PlayFile(IReviewFileMediaContent mediaContnet)
        {
            lblLoading.Visible = false;
            _presenter.PlayFile(mediaContnet);
        }

        public void PlayFiles(IReviewMediaBinderContent mediaContnet)
        {
            lblLoading.Visible = false;
            _presenter.PlayFiles(mediaContnet);
        }

        #region ThreeSixty

        public string[] ThreeSixtyViewTypes
        {
            // Reads through the video control's own PtzOverlay, not through the m_PtzOverlay
            // field.
            get { return m_NextivaVideoControl.PtzOverlay.SupportedThreeSixtyLensViewTypes; }
        }

        public string SelectedThreeSixtyViewType
        {
            get { return m_NextivaVideoControl.PtzOverlay.ThreeSixtyLensViewType; }
            set { m_NextivaVideoControl.PtzOverlay.ThreeSixtyLensViewType = value; }
        }

        #endregion

        public void PlayTour(IReviewTourMediaContent mediaContnet)
        {
            lblLoading.Visible = false;
            _presenter.PlayTour(mediaContnet);
        }

        public void Close()
        {
            // The presenter is closed first, and then the wait label is hidden.
            _presenter.Close();
            lblLoading.Visible = false;
        }
        #endregion


        #region Properties

        /// <summary>
        /// Properties in this region mostly pass straight through to the presenter, which holds the
        /// state; a few read the video control or its playbar overlay instead.
        /// </summary>
        public IReviewMediaContent PlayingItem
        {
            get { return _presenter.PlayingItem; }
            set { _presenter.PlayingItem = value; }
        }

        public ContentType PlayMode
        {
            get { return _presenter.PlayerMode; }
            set { _presenter.PlayerMode = value; }
        }

        /// <summary>
        /// Set the start position of the player
        /// This will be the starting position used for your instance of the VideoPlayer.
        /// </summary>
        public DateTime StartTime 
        {
            get { return _presenter.StartTime; }
            set { _presenter.StartTime = value; } 
        }

        /// <summary>
        /// Set the end position of the player
        /// This will be the end position used for your instance of the VideoPlayer.
        /// </summary>
        public DateTime EndTime 
        {
            get { return _presenter.EndTime; }
            set { _presenter.EndTime = value; } 
        }

        /// <summary>
        /// Set the TimeZoneMode for the player
        /// This will be the TimeZoneMode that will be used for your instance of the VideoPlayer
        /// </summary>
        public ReviewTimeZoneMode TimeZoneMode
        {
            get { return _presenter.TimeZoneMode; }
            set { _presenter.TimeZoneMode = value; }
        }

        public string PlayerWaitMessage
        {
            set
            {
                // The text is set before the label is shown and centred because the label
                // auto-sizes, so the centring uses the width of the new text; the property has no
                // getter.
                lblLoading.Text = value;
                lblLoading.Visible = true;
                SetLoadingLabelLocation();
            }
        }
		

        /// <summary>
        /// Allow implementers to add a user controlled overlay.
        /// </summary>
        /// <param name="overlay">Overlay Control</param>
        public void AddOverlayControl(Control overlay)
        {
            _presenter.AddOverlayControl(overlay);
        }

        /// <summary>
        /// Enable / Disable Digital Zoom.  Useful for stopping a user
        /// from trying to perform a visual playback operation.
        /// </summary>
        public bool DigitalZoom
        {
            get { return _presenter.DigitalZoom; }
            set { _presenter.DigitalZoom = value;}
        }

        /// <summary>
        /// Set the video player cursor to the provided value.
        /// </summary>
        /// <param name="cursor">Cursor to show on the video player.</param>
        public void SetCursor(Cursor cursor)
        {
            // Applies the cursor to the video control, which fills the view and so is what the
            // pointer is over.
            Player.Cursor = cursor;
        }
		
        /// <summary>
		/// Play the video after the video has finished loading
		/// </summary>
		public bool PlayOnOpen 
		{
			get { return _presenter.PlayOnOpen; }
			set { _presenter.PlayOnOpen = value; }
		}

        public bool IsOpened
        {
            get { return _presenter.IsOpened; }
            set { _presenter.IsOpened = value; }
        }
        /// <summary>
        /// Returns a reference to the internal Nextiva player.
        /// </summary>
        public NextivaVideoControl Player
        {
            get { return (m_NextivaVideoControl); }
        }

        /// <summary>
        /// Returns the extensible data. This data will follow the central Extensionmodel, and players will only
        /// add extension data to the PlayerExtensionModel.
        /// </summary>
        public IDictionary<string, object> ExtensionData
        {
            // Returns the live dictionary, so callers can add or remove entries; Dispose clears
            // it.
            get { return m_ExtensionData; }
        }

        public AspectRatioMode AspectRatio
        {
            get { return _presenter.AspectRatio; }
            set { _presenter.AspectRatio = value; }
        }

        public void Stop()
        {
            _presenter.Stop();
        }

        /// <summary>
        /// Jump to a specific time within the recording.
        /// </summary>
        /// <param name="seekTime">Local time within the recording.</param>
        public void Seek(DateTime seekTime)
        {
            _presenter.Seek(seekTime);
        }


        /// <summary>
        /// Exposes an interface to control PTZ operation.
        /// </summary>
        public IPlayerPtzOverlay PtzOverlay
        {
            // Same instance as the explicit IPlayer.PtzOverlay implementation further down.
            get { return m_PtzOverlay; }
        }


        /// <summary>
        /// Set the loop markers of the recording.
        /// </summary>
        /// <param name="start">Local start loop time.</param>
        /// <param name="end">Loca end loop time</param>
        public void SetLoop(DateTime start, DateTime end)
        {
            _presenter.SetLoop(start, end);
        }


        #region IPlayer members
        /// <summary>
        /// Reset the loop markers.
        /// </summary>
        public void ResetLoopMarkers()
        {
            _presenter.ResetLoopMarkers();
        }
        /// <summary>
        /// Get or set the .Net DateTime format string.
        /// </summary>
        public string DateTimeFormat
        {
            // Stored on the video control's playbar overlay rather than in the presenter.
            get { return m_NextivaVideoControl.PlaybarOverlay.DateTimeFormat; }
            set { m_NextivaVideoControl.PlaybarOverlay.DateTimeFormat = value; }
        }
        #endregion IPlayer members
        #region IPlayer implementation
        IPlayerPtzOverlay Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer.PtzOverlay
        {
            get { return m_PtzOverlay; }
        }

        public int Volume
        {
            get { return _presenter.Volume; }
            set { _presenter.Volume = value; }
        }

        public int VolumeMax
        {
            get { return _presenter.VolumeMax; }
        }

        public int VolumeMin
        {
            get { return _presenter.VolumeMin; }
        }

        public PlayerState PlayerState
        {
            get { return _presenter.PlayerState; }
        }

        public void RemoveOverlayControl(Control overlay)
        {
            _presenter.RemoveOverlayControl(overlay);
        }

        public double Rate
        {
            get { return _presenter.Rate; }
            set { _presenter.Rate = value; }
        }

        public bool? IsRecording
        {
            get { return _presenter.IsRecording; }
        }

        public void Play()
        {
            _presenter.Play();
        }

        public void Pause()
        {
            _presenter.Pause();
        }

        public DateTime CurrentFrameTime
        {
            get { return _presenter.CurrentFrameTime; }
        }

        public void SaveImage(string path)
        {
            _presenter.SaveImage(path);
        }

        public bool Disable360LensDewarping
        {
            get { return m_NextivaVideoControl.Disable360LensDewarping; }
            set { m_NextivaVideoControl.Disable360LensDewarping = value; }
        }

        public byte[] GetBitmap()
        {
            throw new NotSupportedException();
        }

        public bool VideoLoaded
        {
            get { return _presenter.VideoLoaded; }
        }

        public DateTime StartMarker
        {
            // Loop markers are read straight from the playbar overlay, while the export markers
            // below are kept by the presenter.
            get { return m_NextivaVideoControl.PlaybarOverlay.StartMarkerTime; }
        }

        public DateTime EndMarker
        {
            get { return m_NextivaVideoControl.PlaybarOverlay.EndMarkerTime; }
        }

        public DateTime StartExportMarker
        {
            get { return _presenter.StartExportMarker; }
            set { _presenter.StartExportMarker = value; }
        }

        public DateTime EndExportMarker
        {
            get { return _presenter.EndExportMarker; }
            set { _presenter.EndExportMarker = value; }
        }

        public void AddOverlayStatusImage(string imagePath, string imagetooltip)
        {
            throw new NotSupportedException();
        }

        public void RemoveOverlayStatusImage()
        {
            throw new NotSupportedException();
        }

        public void ModifyRange(DateTime newStartTime, DateTime newEndTime, DateTime? newPosition)
        {
            // Goes directly to the video control without passing through the presenter.
            m_NextivaVideoControl.ModifyRange(newStartTime, newEndTime, newPosition);
        }

        public ReviewPlaybackStates PlaybackState
        {
            get { return _presenter.PlaybackState; }
        }

        public DateTime MaxAvailableTime
        {
            get { return m_NextivaVideoControl.MaxAvailableTime; }
        }

        public bool ContinuousPlayback
        {
            get { return _presenter.ContinuousPlayback; }
            set { _presenter.ContinuousPlayback = value; }
        }

        public bool IsThreeSixty()
        {
            return false;
        }

        public IReviewDigitalPtzPosition DigitalPtzPosition
        {
            get { return _presenter.DigitalPtzPosition; }
        }

        public string DigitalPresetName
        {
            get { return _presenter.DigitalPresetName; }
        }

#endregion IPlayer implementation

        #region Dispose
        protected override void Dispose(bool disposing)
		{
			if (disposing) // Managed
			{
                // The presenter is flagged as disposed before the extension data, the overlay and
                // the presenter itself are torn down.
                _presenter.PlayerDisposed = true;

                #region ExtensionModel
                if (m_ExtensionData != null)
                {
                    m_ExtensionData.Clear();
                }
                #endregion            

                #region Overlays
                if (m_PtzOverlay != null)
                {
                    m_PtzOverlay.Dispose();
                    // Nulling the field makes a second Dispose call skip the overlay.
                    m_PtzOverlay = null;
                }

                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                #endregion
			
				if (components != null)
				{
                    components.Dispose();
				}
			}
            // The base class disposes the child controls, including the video control and the
            // loading label; the field is cleared only after that.
            base.Dispose(disposing);

            if (m_NextivaVideoControl != null)
            {
                m_NextivaVideoControl = null;
            }
        }
        #endregion


        #region Component Designer generated code
        //Required designer variable.
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLoading = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoading.ForeColor = System.Drawing.Color.White;
            this.lblLoading.Location = new System.Drawing.Point(180, 140);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(88, 20);
            this.lblLoading.TabIndex = 3;
            this.lblLoading.Text = "Loading...";
            this.lblLoading.Visible = false;
            // 
            // PlayerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.lblLoading);
            this.Name = "PlayerView";
            this.Size = new System.Drawing.Size(477, 342);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        #region Presenter

        /// <summary>
        /// When the view is built through ObjectBuilder, CreateNew injects a new presenter here and
        /// replaces the one made in the constructor; the setter points that presenter's View back
        /// at this view.
        /// </summary>
        [CreateNew]
        public PlayerViewPresenter Presenter
        {
            get { return _presenter; }
            set { _presenter = value; _presenter.View = this; }
        }


        /// <summary>
        /// Backs every presenter-routed member and the event accessors, which use it without a null
        /// check.
        /// </summary>
        PlayerViewPresenter _presenter;

        #endregion

        #endregion Properties
    }
}
