/*
 * Renews the application session and reports the outcome through two events. StartTask judges user
 * activity from automatic mode or a cursor move, calls the session's renewal and stores the
 * result, error code and activity in the shared map. EndTask reads them back, clears the mouse
 * flag and raises either the renewed event or the error event, marshalling to a UI thread when a
 * subscriber needs it. A lazily created instance is shared, but the public constructor allows
 * other instances.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core.Tasks
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Syravex.VideoSolutions.Business.Services.Common;
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.Diagnostics.Logging;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;

    public class RenewSessionTask : Task
    {
        #region Fields

        private static RenewSessionTask m_instance = null;
        private static object m_lock = new object();
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        /// <summary>
        /// Set by outside code when the mouse moves; cleared by StartTask when the user is judged
        /// idle and by EndTask after each run.
        /// </summary>
        private bool m_mouseMoved = false;
        private object m_mouseLock = new object();
        /// <summary>
        /// Starts at (0,0) and is updated only when a move counts as activity.
        /// </summary>
        private Point m_lastPosition;
        private IAppSession m_appSession;
        /// <summary>
        /// When true, every run reports the user as active regardless of the mouse.
        /// </summary>
        private bool m_automaticallyRenewSession = false;

        #endregion Fields

        #region Events and Handlers

        public delegate void RenewSessionEventHandler(object sender, RenewSessionEventArgs e);
        public event RenewSessionEventHandler RenewSessionEvent;

        public delegate void OnErrorEventHandler(object sender, RenewSessionEventArgs e);
        public event OnErrorEventHandler OnErrorEvent;

        #endregion Events and Handlers

        #region Keys
        /// <summary>
        /// Keys under which StartTask passes its results to EndTask through the map.
        /// </summary>
        private enum Keys
        {
            IsSessionRenewed,
            ErrorCode,
            IsUserActive
        }
        #endregion Keys

        #region Initialization

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RenewSessionTask()
        {
        }
        #endregion Initialization

        #region Properties

        /// <summary>
        /// Gets the instance of the class
        /// </summary>
        public static RenewSessionTask Instance
        {
            get
            {
                // The lock makes the first creation happen only once, even if several threads ask
                // at the same time.
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new RenewSessionTask();
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Described by its name
        /// </summary>
        public bool MouseMoved
        {
            get
            {
                return m_mouseMoved;
            }
            set
            {
                lock (m_mouseLock)
                {
                    m_mouseMoved = value;
                }
            }
        }

        /// <summary>
        /// App session for which to renew
        /// </summary>
        public IAppSession AppSession
        {
            get
            {
                return m_appSession;
            }
            set
            {
                m_appSession = value;
            }
        }

        /// <summary>
        /// Set this property to true if you want to give that renew session should be done automatically
        /// </summary>
        public bool AutomaticSessionRenewal
        {
            get
            {
                return m_automaticallyRenewSession;
            }
            set
            {
                m_automaticallyRenewSession = value;
            }
        }

        #endregion Properties
        
        #region Methods

        /// <summary>
        /// The map must not already hold these keys: Hashtable.Add throws on a duplicate, and that
        /// would happen in the finally block.
        /// </summary>
        public override void StartTask(ref Hashtable map)
        {
            bool isSessionRenewed = false;
            bool isUserActiveNow = false;
            bool isAutomatic = false;
            RenewSessionEventArgs.Code errorCode = RenewSessionEventArgs.Code.Success;

            //Get mouse position
            try
            {
                Point p = Cursor.Position;
                isAutomatic = m_automaticallyRenewSession;
                if (isAutomatic)
                {
                    isUserActiveNow = true;
                }
                else if (m_mouseMoved && m_lastPosition.X != p.X && m_lastPosition.Y != p.Y)
                {
                    isUserActiveNow = true;
                    m_lastPosition = p;
                }
                else
                {
                    isUserActiveNow = false;
                    m_mouseMoved = false;
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
                // After a cursor failure the user stays inactive and the renewal is still
                // attempted.
                errorCode = RenewSessionEventArgs.Code.Success;
            }


            //Renew session
            try
            {
                isSessionRenewed = RenewSession(isUserActiveNow);
                // handle errors
                if (isSessionRenewed)
                {
                    errorCode = RenewSessionEventArgs.Code.Success;
                }
                else
                {
                    // A false result, including the case where no session is set, is reported as
                    // an expired session.
                    errorCode = RenewSessionEventArgs.Code.SessionExpired;

                }
            }
            catch (Exception ex)
            {
                // The finally block still records ServerUnreachable in the map before the
                // exception leaves StartTask.
                errorCode = RenewSessionEventArgs.Code.ServerUnreachable;
                UIExceptionManager.PublishNow(this, ex);
                throw;
            }
            finally
            {
                map.Add(Keys.IsSessionRenewed, isSessionRenewed);
                map.Add(Keys.ErrorCode, errorCode);
                map.Add(Keys.IsUserActive, isUserActiveNow);
                if (m_logger.IsInfoEnabled)
                {
                    // For example, a manual renewal that succeeded with an idle user logs: Session
                    // was renewed (NO automatic renewal). User is INACTIVE.
                    string info = string.Format("RenewSessionTask: Session was {0}renewed ({1}automatic renewal). User is {2}.",
                        isSessionRenewed ? string.Empty : "NOT ",
                        isAutomatic ? string.Empty : "NO ",
                        isUserActiveNow ? "active" : "INACTIVE");
                    m_logger.Info(info);
                }
            }
        }


        public override void EndTask(ref Hashtable map, Exception e)
        {
            // A null exception means StartTask completed and filled the map, so the three casts
            // find their values.
            if (e == null)
            {
                bool isSessionRenewed = (bool)map[Keys.IsSessionRenewed];
                RenewSessionEventArgs.Code errorCode = (RenewSessionEventArgs.Code)map[Keys.ErrorCode];
                bool isUserActiveNow = (bool)map[Keys.IsUserActive];
                // Cleared so the next run needs a fresh mouse move to count the user as active.
                MouseMoved = false;

                if (!isSessionRenewed)
                {
                    FireOnErrorEvent(AssemblyStrings.Error.CouldNotRenewSession.Message, errorCode);
                }
                else
                {
                    FireSessionRenewEvent(isUserActiveNow);
                }
            }
            else
            {
                // some error occurred in the executed job
                string error = "Ex.Message=" + e.Message + Environment.NewLine + "Ex.Source=" + e.Source +
                    Environment.NewLine + "Ex.StackTrace=" + e.StackTrace;
                // Here the map may be incomplete, so it is not read; the error text carries the
                // exception details and the code is always ServerUnreachable.
                FireOnErrorEvent(AssemblyStrings.Error.CouldNotReachServer.Message + Environment.NewLine + error, RenewSessionEventArgs.Code.ServerUnreachable);
            }
        }

        public bool RenewSession(bool userActivity)
        {
            bool success = false;
            // Without a session nothing is sent and the method returns false.
            if (m_appSession != null)
            {
                success = m_appSession.RenewSession(userActivity);
            }
            return success;
        }

        private void FireSessionRenewEvent(bool userActive)
        {
            if (RenewSessionEvent != null)
            {
                RenewSessionEventArgs evenArgs = new RenewSessionEventArgs( m_appSession, RenewSessionEventArgs.Code.Success, string.Empty, userActive);
                // Only the target of the last subscribed handler is checked; if it is a control on
                // another thread, the whole event is invoked synchronously through it.
                ISynchronizeInvoke obj = RenewSessionEvent.Target as ISynchronizeInvoke;
                try
                {
                    if (obj != null && obj.InvokeRequired)
                    {
                        obj.Invoke(RenewSessionEvent, new object[] { this, evenArgs });
                    }
                    else
                    {
                        RenewSessionEvent(this, evenArgs);
                    }
                }
                catch (Exception e)
                {
                    // Handler exceptions are published, not passed back to EndTask.
                    UIExceptionManager.PublishNow(this, e);
                }
            }
        }

        private void FireOnErrorEvent(string reason, RenewSessionEventArgs.Code error)
        {
            if (this.OnErrorEvent != null)
            {
                // The warning is logged only when some handler is subscribed.
                m_logger.Warn("FireOnErrorEvent: " + (reason == null ? string.Empty : reason));
                // Error events always report the user as inactive.
                RenewSessionEventArgs evenArgs = new RenewSessionEventArgs( m_appSession, error, reason, false);

                ISynchronizeInvoke obj = OnErrorEvent.Target as ISynchronizeInvoke;
                try
                {
                    if (obj != null && obj.InvokeRequired)
                    {
                        obj.Invoke(OnErrorEvent, new object[] { this, evenArgs });
                    }
                    else
                    {
                        OnErrorEvent(this, evenArgs);
                    }
                }
                catch (Exception e)
                {
                    UIExceptionManager.PublishNow(this, e);
                }
            }
        }

        #endregion Methods
    }
}
