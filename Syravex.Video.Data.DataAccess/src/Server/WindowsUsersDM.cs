using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// A user of the site that signs in with a Windows directory account (a user with a SID).
    /// </summary>
    [Serializable]
    [DataTransferObjects.DTOTable("users")]
    public class WindowsUserDTO : DataTransferObjects.DTO
    {
        /// <summary>The user's ID.</summary>
        [DataTransferObjects.DTOField("userid", IsKey = true)]
        public int? UniqueID { get; set; }

        /// <summary>The user's login, "domain\account".</summary>
        [DataTransferObjects.DTOField("login")]
        public string Login { get; set; }

        /// <summary>The directory account's security identifier.</summary>
        [DataTransferObjects.DTOField("sid")]
        public string SID { get; set; }

        /// <summary>True while the user may sign in.</summary>
        [DataTransferObjects.DTOField("isactive")]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// The site's Windows users, kept in step with their directory accounts.
    /// </summary>
    public partial class UsersDM
    {
        /// <summary>The users that sign in with a Windows directory account.</summary>
        public List<WindowsUserDTO> GetWindowsUsers()
        {
            return GetDTOList<WindowsUserDTO>("SELECT userid, login, sid, isactive FROM users WHERE sid IS NOT NULL ORDER BY userid", null);
        }

        /// <summary>Sets the login of the user <paramref name="userId"/>.</summary>
        public void ModifyUserLogin(int userId, string login)
        {
            CallWriter("UPDATE users SET login = @login WHERE userid = @userid",
                new ArrayList { new SyravexSqlParameter("@login", login), new SyravexSqlParameter("@userid", userId) });
        }

        /// <summary>Lets the user <paramref name="userId"/> sign in again.</summary>
        public void ActivateUser(int userId)
        {
            SetActive(userId, true);
        }

        /// <summary>Stops the user <paramref name="userId"/> from signing in.</summary>
        public void DeactivateUser(int userId)
        {
            SetActive(userId, false);
        }

        /// <summary>Sets the directory account SID of the Windows user <paramref name="userId"/>.</summary>
        public void ModifyWindowsUserSID(int userId, string sid)
        {
            CallWriter("UPDATE users SET sid = @sid WHERE userid = @userid",
                new ArrayList { new SyravexSqlParameter("@sid", sid), new SyravexSqlParameter("@userid", userId) });
        }

        private void SetActive(int userId, bool isActive)
        {
            CallWriter("UPDATE users SET isactive = @isactive WHERE userid = @userid",
                new ArrayList { new SyravexSqlParameter("@isactive", isActive), new SyravexSqlParameter("@userid", userId) });
        }
    }
}
