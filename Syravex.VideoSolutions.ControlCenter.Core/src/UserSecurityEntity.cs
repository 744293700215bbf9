/*
 * Adapts an SDK user object to the SecurityEntity model. The account fields read and write
 * straight through to it, with null strings and a null creation time mapped to empty values.
 * Permission checks go to the groups from GetGroups, while administrator and global status come
 * from the SDK object, which counts as global only when it also implements IExGlobalUser. The
 * parameterless constructor leaves the SDK user unset, so SDKUser must be assigned before any
 * member that reads it.
 */
using System;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class UserSecurityEntity : SecurityEntity
    {
        public UserSecurityEntity()
            : base()
        {
        }

        internal UserSecurityEntity(Business.Extended.Client.Interfaces.IExUser user)
            : base()
        {
            this.m_sdkUser = user;
        }

        internal Business.Extended.Client.Interfaces.IExUser SDKUser
        {
            get { return this.m_sdkUser; }
            set { this.m_sdkUser = value; }
        }

        /// <summary>
        /// Returns an empty string rather than null when the SDK user has no ResourceID.
        /// </summary>
        public override string Id
        {
            get
            {
                if (this.m_sdkUser.ResourceID == null)
                {
                    return string.Empty;
                }

                return this.m_sdkUser.ResourceID;
            }
        }

        /// <summary>
        /// Alias for Username, so renaming writes the SDK login.
        /// </summary>
        public override string Name
        {
            get { return this.Username; }
            set { this.Username = value; }
        }

        /// <summary>
        /// Administrators and global users can be neither deleted nor renamed.
        /// </summary>
        public override bool IsDeletable
        {
            get { return (!this.IsUserAdministrator && !this.IsGlobalUser); }
        }

        public override bool IsRenamable
        {
            get { return (!this.IsUserAdministrator && !this.IsGlobalUser); }
        }

        /// <summary>
        /// True as soon as any group grants it; the user's own flags are not consulted.
        /// </summary>
        public override bool HasSystemConfigurationPermission()
        {
            foreach (GroupSecurityEntity group in GetGroups())
            {
                if (group.HasSystemConfigurationPermission())
                {
                    return true;
                }
            }

            return false;
        }

        public override bool HasMultisiteManagementPermission()
        {
            // An MSS administrator gets this permission without any group check.
            if (this.IsMssUserAdministrator)
            {
                return true;
            }

            foreach (GroupSecurityEntity group in GetGroups())
            {
                if (group.HasMultisiteManagementPermission())
                {
                    return true;
                }
            }

            return false;
        }

        public override bool IsGlobalUser
        {
            // Needs both the base flag and an SDK object that is a global user.
            get { return base.IsGlobalUser && this.SDKGlobalUser != null; }
        }

        public override bool IsUserAdministrator
        {
            get { return this.m_sdkUser.IsAdministratorUser; }
        }

        public override bool IsMssUserAdministrator
        {
            // Requires a global SDK user that either carries the MSS administrator flag or has the
            // login mss\admin, compared ignoring case.
            get { return this.SDKGlobalUser != null && (this.SDKGlobalUser.IsMSSAdministratorUser || string.Compare(this.m_sdkUser.Login, "mss\\admin", true) == 0); }
        }

        public override void Reset()
        {
            // Without a Manager there is nothing to reset; otherwise the manager resets this
            // user's membership.
            if (this.Manager == null)
                return;
            this.Manager.ResetMembership(this);
        }

        /// <summary>
        /// Null when the SDK user is not a global user.
        /// </summary>
        internal Business.Extended.Client.Interfaces.IExGlobalUser SDKGlobalUser
        {
            get { return this.m_sdkUser as Business.Extended.Client.Interfaces.IExGlobalUser; }
        }

        public string Username
        {
            get
            {
                if (this.m_sdkUser.Login == null)
                {
                    return string.Empty;
                }

                return this.m_sdkUser.Login;
            }
            set { this.m_sdkUser.Login = value; }
        }

        /// <summary>
        /// Write-only: the value goes to the SDK user and cannot be read back here.
        /// </summary>
        public string Password
        {
            set { this.m_sdkUser.Password = value; }
        }

        public string EncryptedPassword
        {
            get { return this.m_sdkUser.EncryptedPassword; }
            set { this.m_sdkUser.EncryptedPassword = value; }
        }

        public bool IsActive
        {
            get { return this.m_sdkUser.IsActive; }
            set { this.m_sdkUser.IsActive = value; }
        }

        public string FirstName
        {
            get
            {
                if (this.m_sdkUser.FirstName == null)
                {
                    return string.Empty;
                }

                return this.m_sdkUser.FirstName;
            }
            set { this.m_sdkUser.FirstName = value; }
        }

        public string FamilyName
        {
            get
            {
                if (this.m_sdkUser.LastName == null)
                {
                    return string.Empty;
                }

                return this.m_sdkUser.LastName;
            }
            set { this.m_sdkUser.LastName = value; }
        }

        public string Email
        {
            get
            {
                if (this.m_sdkUser.Email == null)
                {
                    return string.Empty;
                }

                return this.m_sdkUser.Email;
            }
            set { this.m_sdkUser.Email = value; }
        }

        public string PhoneNumber
        {
            get
            {
                if (this.m_sdkUser.PhoneNumber == null)
                {
                    return string.Empty;
                }

                return this.m_sdkUser.PhoneNumber;
            }
            set { this.m_sdkUser.PhoneNumber = value; }
        }

        public DateTime CreationTime
        {
            // DateTime.MinValue stands for an unknown creation time.
            get { return this.m_sdkUser.CreationTime ?? DateTime.MinValue; }
        }

        public string Notes
        {
            get
            {
                if (this.m_sdkUser.Notes == null)
                {
                    return string.Empty;
                }

                return this.m_sdkUser.Notes;
            }
            set { this.m_sdkUser.Notes = value; }
        }

        public override string ToString()
        {
            // Shows the login, via Name.
            return this.Name;
        }

        private Business.Extended.Client.Interfaces.IExUser m_sdkUser;
    }
}
