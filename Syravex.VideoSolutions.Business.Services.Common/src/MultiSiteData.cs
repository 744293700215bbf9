using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// One piece of the multi-site data (a site, a site group, a global group or user, a
    /// membership) and the change pending on it. A piece made on this site starts as a creation;
    /// one read from the server starts unchanged.
    /// </summary>
    [Serializable]
    public class MultiSiteDelta
    {
        /// <summary>
        /// Holds <paramref name="data"/>; <paramref name="isNew"/> marks it as created here, to be
        /// sent to the server.
        /// </summary>
        public MultiSiteDelta(object data, bool isNew)
        {
            Data = data;
            Operation = isNew ? DataModification.Create : DataModification.None;
        }

        /// <summary>The piece of data.</summary>
        public object Data { get; set; }

        /// <summary>The change pending on it.</summary>
        public DataModification Operation { get; set; }

        /// <summary>True while the data exists (it is not deleted or dropped).</summary>
        public bool IsCurrent
        {
            get { return Operation != DataModification.Delete && Operation != DataModification.Ignore; }
        }

        /// <summary>True when a change is to be sent to the server.</summary>
        public bool IsModified
        {
            get
            {
                return Operation == DataModification.Create || Operation == DataModification.Update
                    || Operation == DataModification.Delete;
            }
        }

        /// <summary>Replaces the data; a piece not created here becomes an update.</summary>
        public void Update(object data)
        {
            Data = data;
            if (Operation != DataModification.Create)
            {
                Operation = DataModification.Update;
            }
        }

        /// <summary>Deletes the piece; one created here and never sent is dropped instead.</summary>
        public void Delete()
        {
            Operation = Operation == DataModification.Create ? DataModification.Ignore : DataModification.Delete;
        }

        /// <summary>Drops the piece: it is neither current nor sent.</summary>
        public void Ignore()
        {
            Operation = DataModification.Ignore;
        }

        /// <summary>Marks the piece as saved: no change is pending.</summary>
        public void Reset()
        {
            Operation = DataModification.None;
        }
    }

    /// <summary>
    /// A site as the multi-site data knows it.
    /// </summary>
    [Serializable]
    public class BasicSiteEntity
    {
        /// <summary>The site's unique ID.</summary>
        public string Guid { get; set; }

        /// <summary>The site's name.</summary>
        public string Name { get; set; }

        /// <summary>The site group the site is in, if any.</summary>
        public int? SiteGroupId { get; set; }

        /// <summary>When the site last synchronized with the server (ticks, UTC).</summary>
        public long LastSyncTime { get; set; }

        private SitePremises m_premises = new SitePremises { Country = string.Empty };

        /// <summary>Where the site is.</summary>
        public SitePremises Premises
        {
            get { return m_premises; }
            set { m_premises = value; }
        }

        /// <summary>The site's time zone (its system identifier).</summary>
        public string Timezone { get; set; }

        /// <summary>What else the site's administrators note about it.</summary>
        public string CustomInfo { get; set; }

        /// <summary>The version of the site's software (empty when not known).</summary>
        public string NextivaVersion { get; set; }

        /// <summary>The site's ID in the virtual matrix (-1 for none).</summary>
        public int VMSiteId { get; set; }
    }

    /// <summary>
    /// Where a site is.
    /// </summary>
    [Serializable]
    public class SitePremises
    {
        /// <summary>A place with no position (NaN latitude and longitude).</summary>
        public SitePremises()
        {
            Latitude = double.NaN;
            Longitude = double.NaN;
        }

        /// <summary>The street address.</summary>
        public string Address { get; set; }

        /// <summary>The city.</summary>
        public string City { get; set; }

        /// <summary>The state or province.</summary>
        public string State { get; set; }

        /// <summary>The country.</summary>
        public string Country { get; set; }

        /// <summary>The postal code.</summary>
        public string ZipCode { get; set; }

        /// <summary>The latitude in degrees (NaN when not known).</summary>
        public double Latitude { get; set; }

        /// <summary>The longitude in degrees (NaN when not known).</summary>
        public double Longitude { get; set; }

        /// <summary>True when the latitude (-90 to 90) and the longitude (-180 to 180) make a position.</summary>
        public bool IsValidGps()
        {
            return !double.IsNaN(Latitude) && !double.IsNaN(Longitude) && Math.Abs(Latitude) <= 90 && Math.Abs(Longitude) <= 180;
        }
    }

    /// <summary>
    /// A site's membership in the multi-site system.
    /// </summary>
    [Serializable]
    public class MultiSiteMembership
    {
        /// <summary>The multi-site server's port unless another is set.</summary>
        public const int DefaultPort = 8750;

        /// <summary>How often a site synchronizes unless set otherwise.</summary>
        public static readonly TimeSpan DefaultSyncInterval = TimeSpan.FromHours(1);

        /// <summary>True when the site is to be a member (as last set).</summary>
        public bool IsMember { get; set; }

        /// <summary>True when the site is a member (as the server knows).</summary>
        public bool IsMemberEffective { get; set; }

        /// <summary>The passkey to join with, in clear text (never stored).</summary>
        public string Passkey { get; set; }

        /// <summary>The passkey as stored.</summary>
        public string EncryptedPasskey { get; set; }

        /// <summary>The first ID the multi-site system keeps for this site's objects.</summary>
        public long BaseSiteId { get; set; }

        /// <summary>The error of the last synchronization.</summary>
        public MultiSiteError SyncError { get; set; }

        /// <summary>When the site last synchronized.</summary>
        public DateTime LastSync { get; set; }

        /// <summary>The multi-site server's address.</summary>
        public string ServerAddress { get; set; }

        /// <summary>The multi-site server's port (-1 when not set).</summary>
        public int ServerPort { get; set; } = -1;

        /// <summary>How often the site synchronizes with the server.</summary>
        public TimeSpan SyncInterval { get; set; }
    }

    /// <summary>
    /// The site the caller is connected to, with its place and membership.
    /// </summary>
    [Serializable]
    public class SiteEntity : BasicSiteEntity
    {
        private MultiSiteMembership m_membership = new MultiSiteMembership();

        /// <summary>The site's multi-site membership.</summary>
        public MultiSiteMembership MultiSiteMembership
        {
            get { return m_membership; }
            set { m_membership = value; }
        }
    }

    /// <summary>
    /// A group of sites.
    /// </summary>
    [Serializable]
    public class SiteGroupEntity
    {
        /// <summary>A site group.</summary>
        public SiteGroupEntity(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>The group's ID.</summary>
        public int Id { get; set; }

        /// <summary>The group's name.</summary>
        public string Name { get; set; }

        /// <summary>The group it is in, if any.</summary>
        public int? ParentSiteGroupId { get; set; }
    }

    /// <summary>
    /// A security group every member site shares.
    /// </summary>
    [Serializable]
    public class GlobalGroupEntity
    {
        /// <summary>A global group.</summary>
        public GlobalGroupEntity(int id, string name, bool isAdministratorGroup)
        {
            Id = id;
            Name = name;
            IsAdministratorGroup = isAdministratorGroup;
            CanChangeMssData = isAdministratorGroup;
        }

        /// <summary>The group's ID.</summary>
        public int Id { get; set; }

        /// <summary>The group's name.</summary>
        public string Name { get; set; }

        /// <summary>True for the multi-site administrators group.</summary>
        public bool IsAdministratorGroup { get; set; }

        /// <summary>True when the group's members may change the multi-site data.</summary>
        public bool CanChangeMssData { get; set; }
    }

    /// <summary>
    /// A user every member site shares.
    /// </summary>
    [Serializable]
    public class GlobalUserEntity
    {
        /// <summary>A global user.</summary>
        public GlobalUserEntity(int id, string loginName, bool isAdministratorUser)
        {
            Id = id;
            LoginName = loginName;
            IsAdministratorUser = isAdministratorUser;
        }

        /// <summary>The user's ID.</summary>
        public int Id { get; set; }

        /// <summary>The user's login.</summary>
        public string LoginName { get; set; }

        /// <summary>True for the multi-site administrator.</summary>
        public bool IsAdministratorUser { get; set; }

        /// <summary>The user's first name.</summary>
        public string FirstName { get; set; }

        /// <summary>The user's last name.</summary>
        public string LastName { get; set; }

        /// <summary>The user's e-mail address.</summary>
        public string Email { get; set; }

        /// <summary>Notes on the user.</summary>
        public string Notes { get; set; }

        /// <summary>The password to set (null: unchanged; never read back).</summary>
        public string Password { get; set; }
    }

    /// <summary>
    /// A global group given rights on a site group.
    /// </summary>
    [Serializable]
    public class SiteGroupGlobalGroupMembership
    {
        /// <summary>The global group <paramref name="childUserGroupId"/> on the site group <paramref name="siteGroupId"/>.</summary>
        public SiteGroupGlobalGroupMembership(int siteGroupId, int childUserGroupId)
        {
            SiteGroupId = siteGroupId;
            ChildUserGroupId = childUserGroupId;
        }

        /// <summary>The site group.</summary>
        public int SiteGroupId { get; set; }

        /// <summary>The global group.</summary>
        public int ChildUserGroupId { get; set; }
    }

    /// <summary>
    /// A global user member of a global group.
    /// </summary>
    [Serializable]
    public class GlobalGroupGlobalUserMembership
    {
        /// <summary>The user <paramref name="globalUserId"/> in the group <paramref name="globalGroupId"/>.</summary>
        public GlobalGroupGlobalUserMembership(int globalGroupId, int globalUserId)
        {
            GlobalGroupId = globalGroupId;
            GlobalUserId = globalUserId;
        }

        /// <summary>The global group.</summary>
        public int GlobalGroupId { get; set; }

        /// <summary>The global user.</summary>
        public int GlobalUserId { get; set; }
    }

    /// <summary>
    /// The business logic service's multi-site management: this site's data and membership, and
    /// the multi-site data the site keeps.
    /// </summary>
    public interface IMultisiteManagement
    {
        /// <summary>This site.</summary>
        SiteEntity GetCurrentSite();

        /// <summary>Saves this site's data (name, place, membership settings).</summary>
        MultiSiteError UpdateCurrentSite(SiteEntity site);

        /// <summary>Joins the multi-site system with the site's passkey.</summary>
        MultiSiteError JoinMultiSite(SiteEntity site);

        /// <summary>Leaves the multi-site system.</summary>
        MultiSiteError LeaveMultiSite();

        /// <summary>Synchronizes the multi-site data with the server now.</summary>
        MultiSiteError SynchronizeMultiSiteData();

        /// <summary>The multi-site data the site keeps (sites, groups, users, memberships).</summary>
        List<MultiSiteDelta> GetMultiSiteData();

        /// <summary>Applies the changes to the multi-site data.</summary>
        MultiSiteError SetMultiSiteDelta(List<MultiSiteDelta> modifications);

        /// <summary>When each site (by GUID) last synchronized (ticks, UTC).</summary>
        MultiSiteError GetSitesStatus(out Dictionary<string, long> sitesStatus);
    }
}
