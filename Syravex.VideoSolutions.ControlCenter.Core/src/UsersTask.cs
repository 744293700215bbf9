using System;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// This task will update users on the current Nextiva Site and the Nextiva Security Realm
    /// </summary>
    class UsersTask : Task
    {
        private enum Keys
        {
            CurrentUserName,
            CurrentSiteName,
            CurrentLoginDate,

        }

        /// <summary>
        /// Starts the user update task
        /// </summary>
        /// <param name="map">Input data for the task</param>
        public override void StartTask(ref System.Collections.Hashtable map)
        {
            // Map keys must be unique, so the map must not already hold these keys.
            map.Add(Keys.CurrentUserName, NextivaSDKConnector.Username);
            map.Add(Keys.CurrentSiteName, NextivaSDKConnector.NextivaSiteUri);
            // LogonDateTime is unboxed as DateTime in EndTask, so it must be a non-null DateTime.
            map.Add(Keys.CurrentLoginDate, NextivaSDKConnector.LogonDateTime);
        }

        /// <summary>
        /// Ends the user update task and updates the ui
        /// </summary>
        /// <param name="map">Output data for the task</param>
        /// <param name="e">Exception for the task</param>
        public override void EndTask(ref System.Collections.Hashtable map, Exception e)
        {
            if (e == null)
            {
                // Each assignment fires its own StateChanged event, so handlers see user, then
                // site, then date updated one at a time.
                UsersController.Instance.CurrentUserName = (String)map[Keys.CurrentUserName];
                UsersController.Instance.CurrentSiteName = (String)map[Keys.CurrentSiteName];
                UsersController.Instance.CurrentLoginDate = (DateTime)map[Keys.CurrentLoginDate];
            }
        }
    }
}
