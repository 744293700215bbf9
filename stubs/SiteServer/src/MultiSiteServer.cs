// Stand-in for the multi-site server, a server over other sites that is not rebuilt: it keeps the
// data its member sites share (the sites, the site groups under its one top group, the global
// groups and users, which users are in which global group, which global groups are given to which
// site group), gives a site that joins with the passkey its first base ID and records when each
// member synchronized. It lives in the site stand-in, is reached at 127.0.0.1 (or localhost) on the
// port the membership page offers (8750) and keeps its data while the stand-in runs. Also the
// site's side of it: the business logic service's IMultisiteManagement calls beyond the current
// site (join, leave, synchronize, the data and its changes, the sites' status).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>The multi-site server the site stand-in's site joins.</summary>
    public sealed class MultiSiteServer
    {
        /// <summary>How many IDs each member keeps for its own objects: the first member's range starts there.</summary>
        public const long BaseIdRange = 100000;

        private readonly List<object> m_data = new List<object> { new SiteGroupEntity(1, "All Sites") };
        private readonly Dictionary<string, DateTime> m_synchronized = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        private int m_lastId = 1;
        private long m_lastBaseId;
        private string m_passkey;
        private DateTime m_changed;

        /// <summary>A deep copy (what crosses to and from the server).</summary>
        internal static T Copy<T>(T _value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, _value);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Makes the site a member, in the top site group; its first base ID comes back. Another
        /// address or port is not reached; an empty passkey, another than the server's (the one it
        /// was first joined with) or a site already a member is refused.
        /// </summary>
        public MultiSiteError Join(BasicSiteEntity _site, string _address, int _port, string _passkey, out long _baseId)
        {
            _baseId = 0;
            if (!(_address == "localhost" || IPAddress.TryParse(_address, out IPAddress address) && IPAddress.IsLoopback(address)) || _port != MultiSiteMembership.DefaultPort)
            {
                return MultiSiteError.ConnectionFailed;
            }
            lock (m_data)
            {
                if (string.IsNullOrEmpty(_passkey) || _passkey != (m_passkey ?? _passkey) || Index(_site) >= 0)
                {
                    return MultiSiteError.WrongPasskey;
                }
                m_passkey = _passkey;
                _site.SiteGroupId = 1;
                m_data.Add(_site);
                m_changed = DateTime.UtcNow;
                _baseId = m_lastBaseId += BaseIdRange;
                return MultiSiteError.None;
            }
        }

        /// <summary>The site is no longer a member.</summary>
        public void Leave(string _guid)
        {
            lock (m_data)
            {
                m_data.RemoveAll(d => Key(d, i => i) == Key(new BasicSiteEntity { Guid = _guid }, i => i));
                m_synchronized.Remove(_guid);
                m_changed = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Takes the member's details (its group stays) and records its synchronization;
        /// <paramref name="_changesApplied"/> tells whether the data changed since its last one. A
        /// site that is no member any more is not found.
        /// </summary>
        public MultiSiteError Synchronize(BasicSiteEntity _site, out bool _changesApplied)
        {
            lock (m_data)
            {
                int index = Index(_site);
                _changesApplied = false;
                if (index < 0)
                {
                    return MultiSiteError.MssNotFound;
                }
                _site.SiteGroupId = ((BasicSiteEntity)m_data[index]).SiteGroupId;
                _site.LastSyncTime = DateTime.UtcNow.ToBinary();
                m_data[index] = _site;
                _changesApplied = !m_synchronized.TryGetValue(_site.Guid, out DateTime last) || last < m_changed;
                m_synchronized[_site.Guid] = DateTime.UtcNow;
                return MultiSiteError.None;
            }
        }

        /// <summary>The multi-site data, each piece unchanged.</summary>
        public List<MultiSiteDelta> Data()
        {
            lock (m_data)
            {
                return Copy(m_data).Select(d => new MultiSiteDelta(d, false)).ToList();
            }
        }

        /// <summary>
        /// Each member's status: -1 when it synchronized since the data last changed, else when it
        /// last did (<see cref="DateTime.ToBinary"/>).
        /// </summary>
        public Dictionary<string, long> Status()
        {
            lock (m_data)
            {
                return m_data.OfType<BasicSiteEntity>().ToDictionary(s => s.Guid,
                    s => m_synchronized.TryGetValue(s.Guid, out DateTime last) && last >= m_changed ? -1L : last.ToBinary());
            }
        }

        /// <summary>
        /// Applies the changes in their order, all or none: a piece created gets its ID (a
        /// temporary, negative ID stands for it in the pieces that follow), one updated is
        /// replaced, one deleted removed. A piece of another kind, a creation of one that exists or
        /// a change of one that does not is refused.
        /// </summary>
        public MultiSiteError Apply(List<MultiSiteDelta> _modifications)
        {
            lock (m_data)
            {
                List<object> data = new List<object>(m_data);
                Dictionary<int, int> ids = new Dictionary<int, int>();
                foreach (MultiSiteDelta delta in Copy(_modifications))
                {
                    string key = Key(delta.Data, i => i >= 0 ? i : ids.TryGetValue(i, out int id) ? id : ids[i] = ++m_lastId);
                    int index = data.FindIndex(d => Key(d, i => i) == key);
                    if (key == null || index < 0 == (delta.Operation != DataModification.Create))
                    {
                        return MultiSiteError.InvalidParameters;
                    }
                    if (delta.Operation == DataModification.Create)
                    {
                        data.Add(delta.Data);
                    }
                    else if (delta.Operation == DataModification.Update)
                    {
                        data[index] = delta.Data;
                    }
                    else
                    {
                        data.RemoveAt(index);
                    }
                }
                m_data.Clear();
                m_data.AddRange(data);
                m_changed = DateTime.UtcNow;
                return MultiSiteError.None;
            }
        }

        private int Index(BasicSiteEntity _site)
        {
            return m_data.FindIndex(d => Key(d, i => i) == Key(_site, i => i));
        }

        /// <summary>
        /// What names the piece of data (null for no piece of the multi-site data), once its IDs
        /// are those <paramref name="_id"/> gives. A user's password is never kept.
        /// </summary>
        private static string Key(object _data, Func<int, int> _id)
        {
            switch (_data)
            {
                case SiteGroupEntity group:
                    group.Id = _id(group.Id);
                    group.ParentSiteGroupId = group.ParentSiteGroupId.HasValue ? _id(group.ParentSiteGroupId.Value) : (int?)null;
                    return "site group " + group.Id;
                case BasicSiteEntity site:
                    site.SiteGroupId = site.SiteGroupId.HasValue ? _id(site.SiteGroupId.Value) : (int?)null;
                    return "site " + site.Guid.ToUpperInvariant();
                case GlobalGroupEntity group:
                    group.Id = _id(group.Id);
                    return "global group " + group.Id;
                case GlobalUserEntity user:
                    user.Id = _id(user.Id);
                    user.Password = null;
                    return "global user " + user.Id;
                case SiteGroupGlobalGroupMembership link:
                    link.SiteGroupId = _id(link.SiteGroupId);
                    link.ChildUserGroupId = _id(link.ChildUserGroupId);
                    return "site group " + link.SiteGroupId + " global group " + link.ChildUserGroupId;
                case GlobalGroupGlobalUserMembership link:
                    link.GlobalGroupId = _id(link.GlobalGroupId);
                    link.GlobalUserId = _id(link.GlobalUserId);
                    return "global group " + link.GlobalGroupId + " global user " + link.GlobalUserId;
                default:
                    return null;
            }
        }
    }

    /// <summary>The site's side of the multi-site server.</summary>
    public partial class BusinessLogicService
    {
        private readonly MultiSiteServer m_multiSiteServer = new MultiSiteServer();
        private Timer m_firstSync;

        /// <summary>How long after its join the site first synchronizes (milliseconds).</summary>
        public const int FirstSyncDelay = 1000;

        /// <summary>The event service the site tells its synchronizations through (none: they are not told).</summary>
        public SiteEventService Events { get; set; }

        /// <summary>The site as the multi-site server knows it.</summary>
        private BasicSiteEntity MultiSiteEntry()
        {
            BasicSiteEntity entry = new BasicSiteEntity { Guid = m_site.Guid, VMSiteId = m_site.VMSiteId, NextivaVersion = VersionHelper.GetCurrentNextivaVersion().ToString() };
            CopyDetails(m_site, entry);
            return entry;
        }

        /// <summary>Keeps the site's virtual matrix ID and, for a member, its server, port and synchronization interval.</summary>
        private void KeepMembership(SiteEntity _site)
        {
            m_site.VMSiteId = _site.VMSiteId;
            if (m_site.MultiSiteMembership.IsMemberEffective)
            {
                m_site.MultiSiteMembership.ServerAddress = _site.MultiSiteMembership.ServerAddress;
                m_site.MultiSiteMembership.ServerPort = _site.MultiSiteMembership.ServerPort;
                m_site.MultiSiteMembership.SyncInterval = _site.MultiSiteMembership.SyncInterval;
            }
        }

        /// <summary>
        /// Joins the multi-site server at the membership's address and port with its passkey (as
        /// the site encrypted it); a site already a member is refused. The site synchronizes a
        /// moment later, on its own timer, as a site does once its join is answered.
        /// </summary>
        public MultiSiteError JoinMultiSite(SiteEntity _site)
        {
            MultiSiteMembership membership = _site.MultiSiteMembership;
            lock (m_site)
            {
                if (m_site.MultiSiteMembership.IsMemberEffective)
                {
                    return MultiSiteError.WrongPasskey;
                }
                string passkey = membership.EncryptedPasskey == EncryptString(string.Empty) ? null : membership.EncryptedPasskey;
                MultiSiteError error = m_multiSiteServer.Join(MultiSiteEntry(), membership.ServerAddress, membership.ServerPort, passkey, out long baseId);
                if (error != MultiSiteError.None)
                {
                    return error;
                }
                m_site.MultiSiteMembership = new MultiSiteMembership
                {
                    IsMember = true, IsMemberEffective = true, BaseSiteId = baseId,
                    ServerAddress = membership.ServerAddress, ServerPort = membership.ServerPort, SyncInterval = membership.SyncInterval,
                };
                m_firstSync = new Timer(state => SynchronizeMultiSiteData(), null, FirstSyncDelay, Timeout.Infinite);
                return MultiSiteError.None;
            }
        }

        /// <summary>Leaves the multi-site server.</summary>
        public MultiSiteError LeaveMultiSite()
        {
            lock (m_site)
            {
                if (!m_site.MultiSiteMembership.IsMemberEffective)
                {
                    return MultiSiteError.NotAMember;
                }
                m_multiSiteServer.Leave(m_site.Guid);
                m_site.MultiSiteMembership = new MultiSiteMembership();
                return MultiSiteError.None;
            }
        }

        /// <summary>Synchronizes with the server: the site's sync time and error are set and told to the site's clients.</summary>
        public MultiSiteError SynchronizeMultiSiteData()
        {
            MultiSiteMembership membership;
            MultiSiteError error;
            bool changesApplied;
            lock (m_site)
            {
                membership = m_site.MultiSiteMembership;
                if (!membership.IsMemberEffective)
                {
                    return MultiSiteError.NotAMember;
                }
                error = m_multiSiteServer.Synchronize(MultiSiteEntry(), out changesApplied);
                membership.LastSync = DateTime.UtcNow;
                membership.SyncError = error;
            }
            Events?.Publish(typeof(IMssDataSynchronizedEvents), "OnMssDataSynchronized", membership.LastSync, changesApplied, error);
            return error;
        }

        /// <summary>The multi-site data (null for a site that is no member).</summary>
        public List<MultiSiteDelta> GetMultiSiteData()
        {
            return m_site.MultiSiteMembership.IsMemberEffective ? m_multiSiteServer.Data() : null;
        }

        /// <summary>Sends the changes to the multi-site server.</summary>
        public MultiSiteError SetMultiSiteDelta(List<MultiSiteDelta> _modifications)
        {
            return m_site.MultiSiteMembership.IsMemberEffective ? m_multiSiteServer.Apply(_modifications) : MultiSiteError.NotAMember;
        }

        /// <summary>The members' synchronization status (see <see cref="MultiSiteServer.Status"/>).</summary>
        public MultiSiteError GetSitesStatus(out Dictionary<string, long> _sitesStatus)
        {
            _sitesStatus = m_site.MultiSiteMembership.IsMemberEffective ? m_multiSiteServer.Status() : null;
            return _sitesStatus != null ? MultiSiteError.None : MultiSiteError.NotAMember;
        }
    }
}
