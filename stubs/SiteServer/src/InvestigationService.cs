// Stand-in for the site's server: the investigation service, over investigations kept in memory
// (none at start). Each save is kept as a revision; attached files are kept by attachment.
using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;

namespace Syravex.Stubs.SiteServer
{
    internal partial class SiteService
    {
        public List<InvestigationDC> GetInvestigations()
        {
            lock (Data)
            {
                return Data.Investigations.Values.Where(i => EditPrivileges(i) != InvestigationUserEditPrivileges.PermissionDenied).ToList();
            }
        }

        public InvestigationDC GetInvestigation(int _investigationID)
        {
            lock (Data)
            {
                return Visible(_investigationID);
            }
        }

        public List<InvestigationRevisionDC> GetRevisionHistory(int _investigationID)
        {
            lock (Data)
            {
                Visible(_investigationID);
                return Data.Revisions[_investigationID];
            }
        }

        public InvestigationUserEditPrivileges GetUserEditingPrivileges(int _investigationID)
        {
            lock (Data)
            {
                return EditPrivileges(Existing(_investigationID));
            }
        }

        public void DeleteInvestigation(int _investigationID)
        {
            lock (Data)
            {
                Editable(_investigationID);
                Data.Investigations.Remove(_investigationID);
                Data.Revisions.Remove(_investigationID);
                foreach (InvestigationDC parent in Data.Investigations.Values)
                {
                    parent.ChildIDs.Remove(_investigationID);
                }
            }
        }

        /// <summary>
        /// A new investigation gets its ID, owner (the session's user) and creation time; an
        /// existing one keeps them and must be editable by the user. Names are unique.
        /// </summary>
        public InvestigationDC SaveInvestigation(InvestigationDC _investigation, string _revision)
        {
            lock (Data)
            {
                if (Data.Investigations.Values.Any(i => i.InvestigationID != _investigation.InvestigationID && string.Equals(i.Name, _investigation.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    throw Sessions.Fault(ClientSDKErrors.InvestigationNameAlreadyExists, "An investigation with this name already exists.");
                }
                if (_investigation.InvestigationID == 0)
                {
                    _investigation.InvestigationID = ++Data.LastInvestigationResourceID;
                    _investigation.OwnerLogin = User;
                    _investigation.OwnerResourceID = Data.Users[User].Value;
                    _investigation.CreationTime = DateTime.Now;
                    Data.Revisions[_investigation.InvestigationID] = new List<InvestigationRevisionDC>();
                }
                else
                {
                    InvestigationDC saved = Editable(_investigation.InvestigationID);
                    _investigation.OwnerLogin = saved.OwnerLogin;
                    _investigation.OwnerResourceID = saved.OwnerResourceID;
                    _investigation.CreationTime = saved.CreationTime;
                }
                _investigation.ChildIDs = _investigation.ChildIDs ?? new List<int>();
                foreach (int child in _investigation.ChildIDs)
                {
                    Existing(child);
                }
                Store(_investigation.Attachments);
                Data.Investigations[_investigation.InvestigationID] = _investigation;
                Data.Revisions[_investigation.InvestigationID].Add(new InvestigationRevisionDC
                {
                    RevisionID = ++Data.LastInvestigationResourceID,
                    Timestamp = DateTime.Now,
                    OwnerLogin = User,
                    OwnerResourceID = Data.Users[User].Value,
                    Annotation = _revision,
                });
                return _investigation;
            }
        }

        public byte[] GetFile(int _attachmentID)
        {
            lock (Data)
            {
                byte[] file;
                if (!Data.Files.TryGetValue(_attachmentID, out file))
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The attachment has no file.");
                }
                return file;
            }
        }

        /// <summary>
        /// Gives new attachments their ID and owner and keeps the files sent with them.
        /// </summary>
        private void Store(List<InvestigationAttachmentDC> _attachments)
        {
            foreach (InvestigationAttachmentDC attachment in _attachments ?? new List<InvestigationAttachmentDC>())
            {
                if (attachment.AttachmentID == 0)
                {
                    attachment.AttachmentID = ++Data.LastInvestigationResourceID;
                    attachment.OwnerLogin = User;
                    attachment.OwnerResourceID = Data.Users[User].Value;
                }
                if (attachment.FileData != null)
                {
                    Data.Files[attachment.AttachmentID] = attachment.FileData;
                    attachment.FileData = null;
                }
                Store(attachment.Children);
            }
        }

        /// <summary>
        /// The owner and anyone for a Normal investigation may change it; others may only see a
        /// ReadOly one and may not reach a Sensitive one.
        /// </summary>
        private InvestigationUserEditPrivileges EditPrivileges(InvestigationDC _investigation)
        {
            if (_investigation.OwnerLogin == User || _investigation.Privileges == InvestigationPrivileges.Normal)
            {
                return InvestigationUserEditPrivileges.CanEdit;
            }
            return _investigation.Privileges == InvestigationPrivileges.ReadOly
                ? InvestigationUserEditPrivileges.CanNotEdit
                : InvestigationUserEditPrivileges.PermissionDenied;
        }

        private InvestigationDC Existing(int _investigationID)
        {
            InvestigationDC investigation;
            if (!Data.Investigations.TryGetValue(_investigationID, out investigation))
            {
                throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The investigation does not exist.");
            }
            return investigation;
        }

        private InvestigationDC Visible(int _investigationID)
        {
            InvestigationDC investigation = Existing(_investigationID);
            if (EditPrivileges(investigation) == InvestigationUserEditPrivileges.PermissionDenied)
            {
                throw Sessions.Fault(ClientSDKErrors.AccessDenied, "The investigation is sensitive.");
            }
            return investigation;
        }

        private InvestigationDC Editable(int _investigationID)
        {
            InvestigationDC investigation = Existing(_investigationID);
            if (EditPrivileges(investigation) != InvestigationUserEditPrivileges.CanEdit)
            {
                throw Sessions.Fault(ClientSDKErrors.AccessDenied, "The user may not change the investigation.");
            }
            return investigation;
        }
    }
}
