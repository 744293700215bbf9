using System;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Singleton that holds the signed-in user's name, site and login date and announces each
    /// change to the UI.
    /// </summary>
    public class UsersController
    {
        /// <summary>
        /// States used by controller to report change events
        /// </summary>
        public enum ControllerStates
        {
            /// <summary>
            /// A change in the name of the currently logged in user
            /// </summary>
            CurrentUserName,

            /// <summary>
            /// A change in the current nextiva site we are logged in to
            /// </summary>
            CurrentSiteName,

            /// <summary>
            /// A change in the login date for the current user
            /// </summary>
            CurrentLogDate,

            /// <summary>
            /// Possible change in currently Available Users
            /// </summary>
            CurrentUsers
        }

        /// <summary>
        /// Arguments to be used when a controller state changes
        /// </summary>
        public class StateChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The state that fired the change event
            /// </summary>
            public ControllerStates state;

            /// <summary>
            /// Thie constructor of the state change event
            /// </summary>
            /// <param name="state">State for the event</param>
            public StateChangedEventArgs(ControllerStates state)
            {
                this.state = state;
            }
        }

        /// <summary>
        /// Delegate to fire state change events
        /// </summary>
        /// <param name="sender">Object Sending the event</param>
        /// <param name="e">Arguments for the event</param>
        public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);

        /// <summary>
        /// The event used to report state changes through the controller.
        /// </summary>
        public event StateChangedEventHandler StateChanged;

        /// <summary>
        /// Created eagerly when the type initializes, so Instance never returns null.
        /// </summary>
        private static UsersController m_controller = new UsersController();
        private object m_lock = new object();
        private string m_currentUserName;
        private string m_currentSiteName;
        private DateTime m_currentLogDate;
        #region Tasks

        private UsersTask m_usersTask;
        #endregion Tasks

        /// <summary>
        /// Constructor for the Users Controller
        /// </summary>
        private UsersController()
        {
            m_usersTask = new UsersTask();
        }

        /// <summary>
        /// Get the singleton instance of the Users Controller
        /// </summary>
        public static UsersController Instance
        {
            get
            {
                return m_controller;
            }
        }
        
        /// <summary>
        /// Gets/ Sets the username of the currently logged in user
        /// </summary>
        public string CurrentUserName
        {
            get
            {
                return m_currentUserName;
            }
            set
            {
                // The event fires after the lock is released, so a handler may wait on another
                // thread calling a setter here.
                lock (m_lock)
                {
                    m_currentUserName = value;
                 }
                // Fires on every assignment, even when the value is unchanged.
                FireStateChangedEvent(ControllerStates.CurrentUserName);
            }
        }

        /// <summary>
        /// Gets/ Sets the currently logged in nextiva site name
        /// </summary>
        public string CurrentSiteName
        {
            get
            {
                return m_currentSiteName;
            }
            set
            {
                lock (m_lock)
                {
                    m_currentSiteName = value;
                }
                FireStateChangedEvent(ControllerStates.CurrentSiteName);
            }
        }

        /// <summary>
        /// Gets/ Sets the currently logged in date and time
        /// </summary>
        public DateTime CurrentLoginDate
        {
            get
            {
                return m_currentLogDate;
            }
            set
            {
                lock (m_lock)
                {
                    m_currentLogDate = value;
                }
                FireStateChangedEvent(ControllerStates.CurrentLogDate);
            }
        }
        #region Task APIs

        /// <summary>
        /// Start the users task
        /// </summary>
        public void StartUsersTask()
        {
            m_usersTask.Start();
        }
        
        #endregion TasK APIs
        #region Control Manager

        /// <summary>
        /// Fires the state changed event to make sure the UI Layer gets
        /// notified if anything changes in this controller.
        /// </summary>
        /// <param name="state">The current state of the controller, see enum ControllerStates</param>
        private void FireStateChangedEvent(ControllerStates state)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from leaving a null handler.
            StateChangedEventHandler handler = StateChanged;
            if (handler != null)
            {
                StateChangedEventArgs e = new StateChangedEventArgs(state);

                // Send the event in a safe manner - i.e. through SynchronizationManager if
                // possible.
                foreach (StateChangedEventHandler single in handler.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke synchronizer =
                        single.Target as System.ComponentModel.ISynchronizeInvoke;

                    try
                    {
                        if (synchronizer != null && synchronizer.InvokeRequired)
                            synchronizer.Invoke(single, new object[] { this, e });
                        else
                            single(this, e);
                    }
                    catch (Exception)
                    {
                        // No action - currently ignore all errors here (instead of crashing)
                    }
                }
            }
        }
        #endregion Control Manager
    }
}
