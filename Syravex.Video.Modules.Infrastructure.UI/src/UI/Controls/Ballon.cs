/*
 * Shows a top-most notification window at the bottom corner of the working area. It fades in,
 * waits while the cursor hovers over it, then fades out and forgets its messages. ShowBallon adds
 * a BalloonItem to a capped history under m_Locker and refreshes the counter, status and caption.
 * It then either places and fades in a hidden window or, if one is already shown, cancels any
 * fade-out and restarts the wait. ShowTimer fades in and arms the thread-pool ShowVisibleTimer,
 * whose callback checks the cursor and starts HideTimer once it has left; reaching zero opacity
 * clears the history.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Collections.Generic;

#endregion

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// The history, current index and fade state all live on this form; the previous and next
    /// buttons page through the history, and the close button hides the form at once and empties
    /// it.
    /// </summary>
    public class Ballon : System.Windows.Forms.Form
    {
        public delegate void BallonInvisibledelegate();
        private Rectangle WorkAreaRectangle;
        private Point point;

        /// <summary>
        /// Thread-pool timer for the wait after fade-in; it is created stopped and armed only by
        /// ShowBallonWaiting, so its callback timeToShow runs off the UI thread.
        /// </summary>
        public System.Threading.Timer ShowVisibleTimer;

        /// <summary>
        /// UI-thread timer that raises opacity by 0.07 per tick until it reaches m_VisibleOpacity.
        /// </summary>
        public System.Windows.Forms.Timer ShowTimer;
        /// <summary>
        /// UI-thread timer that lowers opacity by 0.07 per tick; reaching zero sets the invisible
        /// state.
        /// </summary>
        public System.Windows.Forms.Timer HideTimer;
        private int MaxHeight;
        public int interval = 1;
        private BallonState m_BState;
        private Point TextStartPoint;
        private Point lastTextPosition;
        private string text;
        /// <summary>
        /// Milliseconds used as both due time and period of ShowVisibleTimer, so with 2000 the
        /// cursor is first checked two seconds after fade-in ends and then every two seconds while
        /// it hovers.
        /// </summary>
        public int TimeToWait = 2000;
        Panel m_MessagedPanel = new Panel();

        private System.Drawing.Drawing2D.LinearGradientBrush m_GradientBrush;

        #region Message Stuff

        /// <summary>
        /// Shared by ShowBallon and the navigation clicks so the list change, index move and status
        /// read happen together.
        /// </summary>
        private object m_Locker = new object();

        /// <summary>
        /// Message history, oldest first.
        /// </summary>
        private List<BalloonItem> m_Messages = new List<BalloonItem>();
        /// <summary>
        /// Capacity of m_Messages; once it is reached, each new message drops the oldest one.
        /// </summary>
        private int m_MaxNumberOfMessages = 100;

        /// <summary>
        /// Zero-based position of the shown message; UpdateCurrentMessage keeps it inside the list.
        /// </summary>
        private int m_CurrentMessageIndex = 0;
        private bool m_ShowLatestMessage = false;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run before label2, lblStatus, lblCaption and m_MessagePanel are
        /// used below.
        /// </summary>
        public Ballon()
        {
            // An empty rectangle at the origin selects the working area of the screen containing
            // that point, which excludes taskbars; UpdatePopUp positions the window from it.
            WorkAreaRectangle = Screen.GetWorkingArea(WorkAreaRectangle);
            InitializeComponent();
            this.label2.Text = ReviewLocalizationManager.Instance.LocalizeString("Alarms");
            // User painting with double buffering lets OnPaint draw the border over the background
            // without flicker while opacity changes.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            Visible = false;

            // Infinite due time and period create the timer stopped until Change arms it.
            ShowVisibleTimer = new System.Threading.Timer(new TimerCallback(timeToShow), null, Timeout.Infinite, Timeout.Infinite);


            Init();

            this.SizeChanged += new EventHandler(Ballon_SizeChanged);
            this.lblStatus.LinkClicked += new LinkLabelLinkClickedEventHandler(lblStatus_LinkClicked);

            btnPrev = new NGImageButton("BallonPrev.png", "BallonPrev_Hover.png", "BallonPrev_Disabled.png");
            btnPrev.Size = new System.Drawing.Size(22, 22);
            btnPrev.Location = new System.Drawing.Point(7, 3);
            m_MessagePanel.Controls.Add(btnPrev);
            btnPrev.Click += new EventHandler(btnPrev_Click);

            btnNext = new NGImageButton("BallonNext.png", "BallonNext_Hover.png", "BallonNext_Disabled.png");
            btnNext.Size = new System.Drawing.Size(22, 22);
            // Placed from the form width at construction, 14 pixels in from the right edge.
            btnNext.Location = new System.Drawing.Point(this.Width - btnNext.Width - 14, 3);
            m_MessagePanel.Controls.Add(btnNext);
            btnNext.Click += new EventHandler(btnNext_Click);
            btnNext.BringToFront();

            btnClose = new NGImageButton("BallonClose.png", "BallonClose_Hover.png", "BallonClose.png");
            btnClose.Size = new System.Drawing.Size(22, 22);
            btnClose.Location = new System.Drawing.Point(172, 6);
            // Hosted inside the caption label so it sits in the header; UpdatePopUp later moves it
            // to the right edge.
            lblCaption.Controls.Add(btnClose);
            btnClose.Click += new EventHandler(btnClose_Click);
            btnClose.BringToFront();

            this.Name = "BallonNotifier";
            this.AccessibleName = "BallonNotifier";
            lblStatus.AccessibleName = "BallonNotifierLink";
        }
        #endregion

        #region Events
        private void lblStatus_FontChanged(object sender, EventArgs e)
        {
        }

        private void lblStatus_MouseLeave(object sender, EventArgs e)
        {
            lblStatus.Font = new Font(lblStatus.Font, FontStyle.Regular);
        }

        private void lblStatus_MouseEnter(object sender, EventArgs e)
        {
            lblStatus.Font = new Font(lblStatus.Font, FontStyle.Underline);
        }

        public event GenericEventHandler<BalloonItem> CaptionClicked;
        public event GenericEventHandler<BalloonItem> StatusClicked;

        /// <summary>
        /// Gives subscribers the shown item, or null when the history is empty or the index is past
        /// its end.
        /// </summary>
        private void lblCaption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (CaptionClicked != null)
            {
                BalloonItem item = null;
                if (m_Messages != null && m_Messages.Count != 0 && m_CurrentMessageIndex < m_Messages.Count)
                {
                    item = m_Messages[m_CurrentMessageIndex];
                }
                CaptionClicked(item);
            }
        }

        /// <summary>
        /// Uses the same lookup as lblCaption_LinkClicked, so subscribers get null instead of an
        /// exception when no message is held.
        /// </summary>
        private void lblStatus_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (StatusClicked != null)
            {
                BalloonItem item = null;
                if (m_Messages != null && m_Messages.Count != 0 && m_CurrentMessageIndex < m_Messages.Count)
                {
                    item = m_Messages[m_CurrentMessageIndex];
                }
                StatusClicked(item);
            }
        }
        #endregion

        private void Init()
        {
            ShowTimer = new System.Windows.Forms.Timer();
            ShowTimer.Enabled = false;
            ShowTimer.Tick += new EventHandler(ShowTimer_Tick);
            HideTimer = new System.Windows.Forms.Timer();
            HideTimer.Enabled = false;
            this.TopMost = true;
            HideTimer.Tick += new EventHandler(HideTimer_Tick);
            text = string.Empty;
            point = new Point();
            this.interval = 1;
            this.MaxHeight = 0;
            UpdateBalloonStatus(BallonState.InVisible);
            TextStartPoint = new Point(122, 88);
            lastTextPosition = new Point(122, 88);

            this.MouseEnter += new System.EventHandler(Ballon_MouseEnter);
            lblCaption.ForeColor = Color.FromArgb(0, 1, 0);
            lblCaption.TextAlign = ContentAlignment.MiddleCenter;
            this.Padding = new Padding(4);

            UpdateBalloonStatus(BallonState.InVisible);
        }

        /// <summary>
        /// Clamps the request into the list: below zero gives 0, at or past Count gives Count - 1.
        /// With 5 messages, 7 becomes 4 and -1 becomes 0; an empty list with a non-negative request
        /// leaves -1.
        /// </summary>
        private void UpdateCurrentMessage(int index)
        {
            if (index < 0)
            {
                m_CurrentMessageIndex = 0;
                return;
            }

            if (index >= m_Messages.Count)
            {
                m_CurrentMessageIndex = m_Messages.Count - 1;
                return;
            }

            m_CurrentMessageIndex = index;
        }

        /// <summary>
        /// Shows the one-based position, the localized word and the count, so index 2 of 5 messages
        /// reads "3 of 5" in English.
        /// </summary>
        private void UpdateCounterDisplay()
        {
            string strOf = ReviewLocalizationManager.Instance.LocalizeString("of");
            lblMessageCount.Text = string.Format("{0} {1} {2}", (m_CurrentMessageIndex + 1).ToString(), strOf, m_Messages.Count.ToString());
        }

        /// <summary>
        /// The list is updated first because the counter and status read from it, and the popup
        /// step comes last so the window appears with the new text.
        /// </summary>
        public void ShowBallon(string sCaption, BalloonItem item)
        {
            lock (m_Locker)
            {
                UpdateMessages(item);
                UpdateCounterDisplay();
                UpdateStatusMessage();
                UpdateCaption(sCaption);
                UpdatePopUp();
            }
        }

        /// <summary>
        /// Only a hidden balloon is repositioned and faded in from zero; a showing, visible or
        /// hiding one goes to ShowBallonNow instead.
        /// </summary>
        private void UpdatePopUp()
        {
            if (m_BState == BallonState.InVisible)
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.StartPosition = FormStartPosition.Manual;

                if (this.BackgroundImage != null)
                {
                    // Aligns the window's bottom with the working area's height and sizes the
                    // window to the background image.
                    point.Y = WorkAreaRectangle.Height - this.BackgroundImage.Height;
                    Size = new Size(this.BackgroundImage.Width, this.BackgroundImage.Height);
                    MaxHeight = WorkAreaRectangle.Height - this.BackgroundImage.Height;
                }
                else
                {
                    point.Y = WorkAreaRectangle.Height - this.Height;
                    Size = new Size(this.Width, this.Height);
                    MaxHeight = WorkAreaRectangle.Height - this.Height;
                }
                // Right-to-left layouts put the balloon at the left edge, others at the right
                // edge.
                if (RightToLeft == RightToLeft.Yes)
                    point.X = 0;
                else
                    point.X = WorkAreaRectangle.Width - this.Width;

                label2.Location = new Point((this.Width - label2.Width) / 2, label2.Location.Y);
                // Centers the counter and places it just above label2, overlapping it by 3 pixels.
                lblMessageCount.Location = new Point((this.Width - lblMessageCount.Width) / 2, label2.Location.Y - lblMessageCount.Height + 3);
                btnClose.Location = new Point(this.Width - btnClose.Width - 5, 6);

                Location = point;
                WindowState = FormWindowState.Normal;
                ControlBox = false;
                this.ShowInTaskbar = false;
                // Starts fully transparent so ShowTimer can fade it in.
                Opacity = 0;
                Visible = true;
                ShowTimer.Enabled = true;
                return;
            }

                ShowBallonNow();
        }

        /// <summary>
        /// Appends the item and moves the index. At capacity the oldest message is removed first,
        /// shifting every index down by one, so a reader hovering at index 40 moves to 39 and stays
        /// on the same message. Otherwise the index jumps to the new last entry, unless the cursor
        /// is over the balloon and ShowLatestMessage is off.
        /// </summary>
        private void UpdateMessages(BalloonItem item)
        {
            if ((m_Messages.Count + 1) > m_MaxNumberOfMessages)
            {
                m_Messages.RemoveAt(0);
                m_Messages.Add(item);

                // We need to update the nav indexer after removing a message from the start of the list
                if (m_ShowLatestMessage)
                {
                    UpdateCurrentMessage(m_Messages.Count - 1);
                }
                else
                {
                    // We don't want to update the indexer if the mouse is hovering over the ballon
                    // since it is updated when people go to show the next message
                    // This saves having to use the unreliable mouse clicked event
                    if (!IsMouseOn())
                    {
                        UpdateCurrentMessage(m_Messages.Count - 1);
                    }
                    else
                    {
                        UpdateCurrentMessage(m_CurrentMessageIndex - 1);
                    }
                }
            }
            else
            {
                // Add the message to the end of the list
                m_Messages.Add(item);

                // Update the message indexer
                if (m_ShowLatestMessage)
                {
                    UpdateCurrentMessage(m_Messages.Count - 1);
                }
                else
                {
                    // We don't want to update the indexer if the mouse is hovering over the ballon
                    // since it is updated when people go to show the next message
                    // This saves having to use the unreliable mouse clicked event
                    if (!IsMouseOn())
                    {
                        // Count is one past the end, which UpdateCurrentMessage clamps to the new
                        // last index.
                        UpdateCurrentMessage(m_Messages.Count);
                    }
                }
            }

        }

        /// <summary>
        /// Needs a non-empty list and a valid index; ShowBallon meets this by adding the item
        /// before calling it.
        /// </summary>
        private void UpdateStatusMessage()
        {
            StatusText = m_Messages[m_CurrentMessageIndex].Message;
        }

        private void UpdateCaption(string sCaption)
        {
            CaptionText = sCaption;
        }

        /// <summary>
        /// For a balloon already on screen, a fade-out in progress is stopped and full opacity
        /// restored; in every state the wait timer restarts, postponing the hide.
        /// </summary>
        private void ShowBallonNow()
        {
            if (State == BallonState.Hiding)
            {
                HideTimer.Enabled = false;
                Visible = true;
                Opacity = m_VisibleOpacity;
                State = BallonState.Visible;
            }
            ShowBallonWaiting();
        }

        private void lbl_MouseEnter(object sender, System.EventArgs e)
        {
            ShowBallonNow();
        }

        /// <summary>
        /// Wired in Init, so moving the cursor onto the form cancels a fade-out.
        /// </summary>
        private void Ballon_MouseEnter(object sender, System.EventArgs e)
        {
            ShowBallonNow();
        }

        private delegate bool IsMouseOnHandler();
        /// <summary>
        /// Reports whether the cursor lies within the client area after converting screen
        /// coordinates with PointToClient. Called from the thread-pool timer, it re-enters itself
        /// through Invoke and blocks until the UI thread answers.
        /// </summary>
        private bool IsMouseOn()
        {
            bool isMouseOnControl = true;
            try
            {
                // Check if we were disposed;
                if (this.Disposing)
                    return false;

                // we need to invoke this,even though we are in the same thread,
                // because we are querying a windows control
                if (this.InvokeRequired)
                {
                    IsMouseOnHandler del = new IsMouseOnHandler(IsMouseOn);
                    isMouseOnControl = (bool)this.Invoke(del);
                }
                else
                {
                    System.Drawing.Point clientPos = this.PointToClient(System.Windows.Forms.Cursor.Position);
                    isMouseOnControl = this.ClientRectangle.Contains(clientPos);
                }
            }
            catch (System.ObjectDisposedException _)
            {
                // things might be going down.  Just return false then
            }
            catch (Exception _)
            {
                MessageBox.Show(_.ToString());
            }

            return isMouseOnControl;
        }

        /// <summary>
        /// Hides at once without fading: the invisible state clears the history, and all three
        /// timers are stopped so no fade or wait continues afterwards.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                Opacity = 0;
                Visible = false;
                UpdateBalloonStatus(BallonState.InVisible);
                ShowTimer.Enabled = false;
                HideTimer.Enabled = false;
                ShowVisibleTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            catch (Exception e1)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e1.ToString());
            }
        }

        private void btnClose_MouseEnter(object sender, System.EventArgs e)
        {
            Ballon_MouseEnter(sender, e);
        }

        public delegate void timerDelegate();
        /// <summary>
        /// Runs on the thread pool every TimeToWait milliseconds. While the cursor hovers nothing
        /// happens and the next period checks again; once it leaves, the timer is stopped before
        /// the hide is posted, so the fade-out starts only once.
        /// </summary>
        public void timeToShow(object state)
        {
            bool showVisible = IsMouseOn();
            if (!showVisible && this.Visible)
            {
                ShowVisibleTimer.Change(Timeout.Infinite, Timeout.Infinite);
                // BeginInvoke queues StartHiding so the Windows Forms timers are switched on the
                // UI thread that owns the form.
                BeginInvoke(new timerDelegate(StartHiding));
            }
        }

        private void StartHiding()
        {
            // Stopping ShowTimer keeps a fade-in from running against the fade-out.
            ShowTimer.Enabled = false;
            HideTimer.Enabled = true;
        }
        private void ShowBallonWaiting()
        {
            ShowVisibleTimer.Change(TimeToWait, TimeToWait);
        }
        /// <summary>
        /// Each tick adds 0.07; from 0 it takes about 13 steps to pass 0.9, and the tick after that
        /// marks the balloon visible and starts the wait.
        /// </summary>
        private void ShowTimer_Tick(object sender, System.EventArgs e)
        {
            UpdateBalloonStatus(BallonState.Showing);
            if (Opacity >= m_VisibleOpacity)
            {
                UpdateBalloonStatus(BallonState.Visible);
                ShowBallonWaiting();
                ShowTimer.Enabled = false;

            }
            else
                Opacity += 0.07;
        }
        /// <summary>
        /// Each tick subtracts 0.07, clamping at 0 instead of going negative; the tick that finds
        /// zero sets the invisible state, which clears the history, and stops the timer.
        /// </summary>
        private void HideTimer_Tick(object sender, System.EventArgs e)
        {
            UpdateBalloonStatus(BallonState.Hiding);
            if (Opacity <= 0)
            {
                Opacity = 0;
                UpdateBalloonStatus(BallonState.InVisible);
                HideTimer.Enabled = false;
            }
            else
            {
                Opacity = Opacity > 0.07 ? Opacity - 0.07 : 0;
            }
        }

        /// <summary>
        /// Every state change passes through here; entering the invisible state empties the history
        /// and resets the index to 0, so the next ShowBallon starts at "1 of 1".
        /// </summary>
        private void UpdateBalloonStatus(BallonState state)
        {
            m_BState = state;
            if (state == BallonState.InVisible)
            {
                m_Messages.Clear();
                UpdateCurrentMessage(-1);
            }
        }

        /// <summary>
        /// Draws a 4-pixel bevel: raised dark gray top and left edges, sunken dim gray bottom and
        /// right edges. A drawing failure is logged together with the client rectangle instead of
        /// leaving OnPaint.
        /// </summary>
        private void DrawBorder(Graphics g)
        {
            try
            {
                if (this.Visible)
                {
                    ControlPaint.DrawBorder(g, this.ClientRectangle,
                           Color.DarkGray, 4, //top
                           ButtonBorderStyle.Outset,//top
                           Color.DarkGray, 4, //left
                           ButtonBorderStyle.Outset,//left
                           Color.DimGray, 4,//bottom
                           ButtonBorderStyle.Inset,//bottom
                           Color.DimGray, 4,//right
                           ButtonBorderStyle.Inset);//right
                }
            }
            catch (Exception e1)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e1.ToString());
                Rectangle r = this.ClientRectangle;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, string.Format("Client rectange: H: {0}, W: {1}, X: {2}, Y: {3}",
                r.Height, r.Width, r.X, r.Y));
            }
        }

        public string StatusText
        {
            get
            {
                return this.lblStatus.Text;
            }
            set
            {
                this.lblStatus.Text = value;
            }
        }
        public string CaptionText
        {
            get
            {
                return this.lblCaption.Text;
            }
            set
            {
                this.lblCaption.Text = value;
            }
        }
        public Color StatusTextColor
        {
            get
            {
                return this.lblStatus.ForeColor;
            }
            set
            {
                this.lblStatus.ForeColor = value;
            }
        }
        public Color CaptionTextColor
        {
            get
            {
                return this.lblCaption.ForeColor;
            }
            set
            {
                this.lblCaption.ForeColor = value;
            }
        }
        /// <summary>
        /// Setting goes through UpdateBalloonStatus, so assigning the invisible state also clears
        /// the history.
        /// </summary>
        internal BallonState State
        {
            get
            {
                return m_BState;
            }
            set
            {
                UpdateBalloonStatus(value);
            }
        }

        public Font StatusTextFont
        {
            get
            {
                return lblStatus.Font;
            }
            set
            {
                lblStatus.Font = value;
            }
        }

        /// <summary>
        /// The setter replaces whatever font it receives with a 13-pixel regular font in
        /// ReviewHelper's NGFontName face.
        /// </summary>
        public Font CaptionTextFont
        {
            get
            {
                return lblCaption.Font;
            }
            set
            {
                lblCaption.Font = value;
                lblCaption.Font = new Font(ReviewHelper.Instance.NGFontName, 13, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// The setter gives both timers 120 - 10 × value milliseconds, so 5 means 70 ms per fade
        /// step and 10 means 20 ms; 12 and above give an interval under 1, which Timer.Interval
        /// rejects with an exception.
        /// </summary>
        public int Speed
        {
            get
            {
                return 10 - ((ShowTimer.Interval / 2) - 1);
            }
            set
            {
                ShowTimer.Interval = 120 - (10 * value);
                HideTimer.Interval = 120 - (10 * value);
            }
        }

        /// <summary>
        /// The maximum number of messages to hold in the ballon, reduce this number
        /// to prevent the ballon using up too much memory.
        /// </summary>
        public int MaxNumberOfMessages
        {
            get
            {
                return m_MaxNumberOfMessages;
            }
            set
            {
                m_MaxNumberOfMessages = value;
            }
        }

        /// <summary>
        /// After adding a message to the ballon, should the ballon be switched to it,
        /// and display it as normal or should the ballon display the current message.
        /// Note, if this value is set to true then the ballon will switch to the new
        /// message and display it EVEN IF the ballon has focus.
        /// </summary>
        public bool ShowLatestMessage
        {
            get
            {
                return m_ShowLatestMessage;
            }
            set
            {
                m_ShowLatestMessage = value;
            }
        }

        #region Overrides

        /// <summary>
        /// The border is drawn after base painting so it lies over the background image.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBorder(e.Graphics);
        }

        #endregion

        /// <summary>
        /// Lets the balloon appear without taking focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Target opacity for fade-in and the level restored when a fade-out is cancelled.
        /// </summary>
        private float m_VisibleOpacity = 0.9f;
        Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageButton btnPrev;
        Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageButton btnNext;
        Panel m_MessagePanel;
        private Label label2;
        Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageButton btnClose;

        private void Ballon_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Advances one message and stops at the last; holding m_Locker keeps ShowBallon from
        /// changing the list between the index move and the status read.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            lock (m_Locker)
            {
                UpdateCurrentMessage(m_CurrentMessageIndex + 1);
                UpdateCounterDisplay();
                UpdateStatusMessage();
                this.Focus();
                UpdateTooltips();
            }
        }

        /// <summary>
        /// Steps back one message and stops at the first.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            lock (m_Locker)
            {
                UpdateCurrentMessage(m_CurrentMessageIndex - 1);
                UpdateCounterDisplay();
                UpdateStatusMessage();
                UpdateTooltips();
            }
        }

        /// <summary>
        /// RemoveAll runs first so repeated clicks replace the tooltips instead of adding to them.
        /// </summary>
        private void UpdateTooltips()
        {
            toolTip1.RemoveAll();
            toolTip1.SetToolTip(btnPrev, ReviewLocalizationManager.Instance.LocalizeString("Previous"));
            toolTip1.SetToolTip(btnNext, ReviewLocalizationManager.Instance.LocalizeString("Next"));
        }

        /// <summary>
        /// components owns toolTip1, so disposing it releases the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The status link fills the space between the caption docked at the top
        /// and the counter panel docked at the bottom, because Windows Forms docks the last-added
        /// controls first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ballon));
            this.m_MessagePanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMessageCount = new System.Windows.Forms.Label();
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_MessagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MessagePanel
            // 
            this.m_MessagePanel.BackColor = System.Drawing.Color.Transparent;
            this.m_MessagePanel.Controls.Add(this.label2);
            this.m_MessagePanel.Controls.Add(this.lblMessageCount);
            this.m_MessagePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_MessagePanel.Location = new System.Drawing.Point(0, 102);
            this.m_MessagePanel.Name = "m_MessagePanel";
            this.m_MessagePanel.Size = new System.Drawing.Size(208, 31);
            this.m_MessagePanel.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(86, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Alarms";
            // 
            // lblMessageCount
            // 
            this.lblMessageCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessageCount.Location = new System.Drawing.Point(70, 2);
            this.lblMessageCount.Name = "lblMessageCount";
            this.lblMessageCount.Size = new System.Drawing.Size(69, 19);
            this.lblMessageCount.TabIndex = 1;
            this.lblMessageCount.Text = "1 of 1";
            this.lblMessageCount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMessageCount.Font = new System.Drawing.Font(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.NGFontName, 13F, System.Drawing.GraphicsUnit.Pixel);
            // 
            // lblCaption
            // 
            this.lblCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCaption.Location = new System.Drawing.Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(208, 34);
            this.lblCaption.TabIndex = 2;
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStatus
            // 
            this.lblStatus.ActiveLinkColor = System.Drawing.Color.Black;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblStatus.LinkColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(0, 34);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(208, 68);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblStatus.Font = new System.Drawing.Font(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.NGFontName, 13F, System.Drawing.GraphicsUnit.Pixel);
            // 
            // Ballon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(208, 133);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.m_MessagePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Ballon";
            this.m_MessagePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblMessageCount;
        /// <summary>
        /// Public so CBallon can read and set the label bounds.
        /// </summary>
        public System.Windows.Forms.Label lblCaption;
        public System.Windows.Forms.LinkLabel lblStatus;
        private ToolTip toolTip1;
    }
}
