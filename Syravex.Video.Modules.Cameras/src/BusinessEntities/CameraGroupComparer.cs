/*
 * Orders camera group names so that names starting with "all cameras" sort first, then names
 * starting with "camera groups by recorder", then all others. The prefix checks lowercase both
 * names first, so they ignore case. The final String.Compare uses the original strings.
 */
using System;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Cameras.BusinessEntities
{
    class CameraGroupComparer : IComparer<string>
    {
        #region Constants

        private const string ALL_CAMERAS_GROUP_NAME = "all cameras";
        private const string CAMERAS_GROUP_BY_RECORDER = "camera groups by recorder";

        #endregion




        #region IComparer<string> Members

        /// <summary>
        /// For example, Compare("Lobby", "All Cameras 2") takes the second branch and returns 1, so
        /// the all-cameras group sorts ahead.
        /// </summary>
        public int Compare(string x, string y)
        {
            // Two names with the same prefix fall through to string order; null names throw.
            if (x.ToLower().StartsWith(ALL_CAMERAS_GROUP_NAME) && !y.ToLower().StartsWith(ALL_CAMERAS_GROUP_NAME))
                return -1;
            else if (y.ToLower().StartsWith(ALL_CAMERAS_GROUP_NAME) && !x.ToLower().StartsWith(ALL_CAMERAS_GROUP_NAME))
                return 1;
            else if (x.ToLower().StartsWith(CAMERAS_GROUP_BY_RECORDER) && !y.ToLower().StartsWith(CAMERAS_GROUP_BY_RECORDER))
                return -1;
            else if (y.ToLower().StartsWith(CAMERAS_GROUP_BY_RECORDER) && !x.ToLower().StartsWith(CAMERAS_GROUP_BY_RECORDER))
                return 1;

            return String.Compare(x, y);
        }

        #endregion




    }
}
