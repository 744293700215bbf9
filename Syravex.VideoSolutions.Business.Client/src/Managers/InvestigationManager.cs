/*
 * Reads, filters, saves and deletes a site's investigations through the site's investigation
 * service. It wraps the service's data objects as investigation, attachment and revision objects
 * whose setters edit that data in place. New investigations and attachments have ID 0 until saved.
 * Filtering happens on the client: every investigation is fetched, then InvestigationFilter keeps,
 * sorts and limits them. Saves and file downloads are InvestigationTask objects started by
 * StartTask; they run on a thread-pool thread, a download raises FileDownload for each 64 KB
 * chunk, and each task ends by raising TaskChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The investigations of a site, read, saved and deleted through the site's investigation
    /// service. Saves and file downloads run as tasks on a worker thread: a download raises
    /// FileDownload for each chunk of the file, and each task ends with one TaskChanged.
    /// </summary>
    [SDKCreatable]
    [Guid("6DBDC3EF-DD53-4e50-B5D7-7DA310396CE3")]
    internal class InvestigationManager : ManagerSkeleton, IInvestigationManager
    {
        internal const string ServiceName = "InvestigationManager";
        internal const string CameraManagerID = "730FFF56-0FD7-4AA1-BAC4-32C58E599DDE";
        /// <summary>
        /// A downloaded file is raised in chunks of at most 65,536 bytes.
        /// </summary>
        private const int ChunkSize = 64 * 1024;

        /// <inheritdoc/>
        public event InvestigationFileDownloadEventHandler FileDownload;

        /// <inheritdoc/>
        public event TaskChangedEventHandler TaskChanged;

        /// <inheritdoc/>
        public IInvestigation NewInvestigation()
        {
            // Uses empty lists rather than null, and InvestigationID stays 0, which marks the
            // investigation as never saved.
            return new Investigation(this, new InvestigationDC { Attachments = new List<InvestigationAttachmentDC>(), ChildIDs = new List<int>() });
        }

        /// <inheritdoc/>
        public IInvestigationFilter NewInvestigationFilter()
        {
            return new InvestigationFilter();
        }

        /// <inheritdoc/>
        public IInvestigationAlarmAttachment NewAlarmAttachment(IAlarm alarm)
        {
            // Only the alarm's ResourceID is stored; the Alarm property builds a new Alarm from it
            // on each read.
            return new InvestigationAlarmAttachment(this, new InvestigationAttachmentDC { Kind = InvestigationAttachment.AlarmKind, AlarmID = alarm.ResourceID });
        }

        /// <inheritdoc/>
        public IInvestigationFileAttachment NewFileAttachment(string fileName, string description, string directory)
        {
            InvestigationAttachmentDC data = new InvestigationAttachmentDC { Kind = InvestigationAttachment.FileKind, Name = fileName, FileName = fileName, Description = description };
            // The file's contents are read from LocalPath when the investigation is saved; until
            // then AttachmentID stays 0.
            return new InvestigationFileAttachment(this, data) { LocalPath = Path.Combine(directory, fileName) };
        }

        /// <inheritdoc/>
        public IInvestigationVideoAttachment NewVideoAttachmentWithPosition(ICamera camera, DateTime start, DateTime end, IDigitalPtzPosition position)
        {
            // A null position leaves both ViewName and Positions null, which PtzPosition reads
            // back as no position; the pan, tilt and zoom values are copied into new service
            // objects now.
            InvestigationAttachmentDC data = new InvestigationAttachmentDC
            {
                Kind = InvestigationAttachment.VideoKind,
                CameraID = int.Parse(camera.ResourceID, CultureInfo.InvariantCulture),
                Start = start,
                End = end,
                ViewName = position == null ? null : position.ViewName,
                Positions = position == null || position.Positions == null ? null
                    : position.Positions.Select(p => new PtzPositionDC { Pan = p.Pan, Tilt = p.Tilt, Zoom = p.Zoom }).ToList(),
            };
            // The caller's camera is kept, so Camera needs no lookup on the site.
            return new InvestigationVideoAttachment(this, data) { KnownCamera = camera };
        }

        /// <inheritdoc/>
        public DataObjectCollection GetAllInvestigations()
        {
            // Null is not an InvestigationFilter, so every investigation is returned.
            return GetInvestigations(null);
        }

        /// <inheritdoc/>
        public DataObjectCollection GetInvestigations(IInvestigationFilter filter)
        {
            // The service returns every investigation, and any filtering below happens on the
            // client.
            IEnumerable<InvestigationDC> investigations = Call<IInvestigationManagerService, List<InvestigationDC>>(ServiceName, s => s.GetInvestigations());
            // Only this SDK's filter is applied; any other IInvestigationFilter returns the full
            // list unfiltered.
            InvestigationFilter investigationFilter = filter as InvestigationFilter;
            if (investigationFilter != null)
            {
                investigations = investigationFilter.Apply(investigations.ToList());
            }
            return new DataObjectCollection(investigations.Select(i => new Investigation(this, i)));
        }

        /// <inheritdoc/>
        public IInvestigation GetInvestigationByResourceID(string resourceID)
        {
            // A non-numeric resourceID throws before the service is called.
            int id = int.Parse(resourceID, CultureInfo.InvariantCulture);
            return new Investigation(this, Call<IInvestigationManagerService, InvestigationDC>(ServiceName, s => s.GetInvestigation(id)));
        }

        /// <inheritdoc/>
        public DataObjectCollection GetRevisionHistory(IInvestigation investigation)
        {
            int id = IDOf(investigation);
            List<InvestigationRevisionDC> revisions = Call<IInvestigationManagerService, List<InvestigationRevisionDC>>(ServiceName, s => s.GetRevisionHistory(id));
            return new DataObjectCollection(revisions.Select(r => new InvestigationRevision(this, r)));
        }

        /// <inheritdoc/>
        public InvestigationUserEditPrivileges GetUserEditingPrivileges(IInvestigation investigation)
        {
            int id = IDOf(investigation);
            // An investigation that was never saved has ID 0, so it is reported as editable
            // without asking the site.
            if (id == 0)
            {
                return InvestigationUserEditPrivileges.CanEdit;
            }
            return Call<IInvestigationManagerService, InvestigationUserEditPrivileges>(ServiceName, s => s.GetUserEditingPrivileges(id));
        }

        /// <inheritdoc/>
        public void DeleteInvestigation(IInvestigation investigation)
        {
            int id = IDOf(investigation);
            Call<IInvestigationManagerService, object>(ServiceName, s => { s.DeleteInvestigation(id); return null; });
        }

        /// <inheritdoc/>
        public IInvestigationTask CreateSaveTask(IInvestigation investigation, string revision)
        {
            // Only builds the task, and nothing runs until StartTask; the cast throws
            // InvalidCastException for an investigation this SDK did not make.
            return new InvestigationTask { Investigation = (Investigation)investigation, Revision = revision };
        }

        /// <inheritdoc/>
        public IInvestigationTask CreateGetFileTask(IInvestigationFileAttachment attachment)
        {
            // Setting Attachment is what makes Run treat this task as a download.
            return new InvestigationTask { Attachment = (InvestigationFileAttachment)attachment };
        }

        /// <inheritdoc/>
        public void StartTask(IInvestigationTask task)
        {
            InvestigationTask investigationTask = (InvestigationTask)task;
            // Returns at once. Run works on a thread-pool thread, so FileDownload and TaskChanged
            // are raised there, and its errors arrive through TaskChanged instead of being thrown
            // here.
            Task.Run(() => Run(investigationTask));
        }

        /// <summary>
        /// The camera <paramref name="_cameraID"/> of this manager's site.
        /// </summary>
        internal ICamera GetCamera(int _cameraID)
        {
            return ((ICameraManager)NextivaSite.GetObject(CameraManagerID)).GetCameraByResourceID(_cameraID.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The investigation <paramref name="_id"/>, as a child of another.
        /// </summary>
        internal Investigation GetChild(int _id)
        {
            // Makes one service call per child; used when ChildrenInvestigations is first read.
            return new Investigation(this, Call<IInvestigationManagerService, InvestigationDC>(ServiceName, s => s.GetInvestigation(_id)));
        }

        private void Run(InvestigationTask _task)
        {
            try
            {
                // A task with an attachment is a download; otherwise it saves its investigation.
                if (_task.Attachment != null)
                {
                    int id = _task.Attachment.Data.AttachmentID;
                    // The whole file is fetched in one call and only then split; an empty file
                    // raises no FileDownload, only the success.
                    byte[] file = Call<IInvestigationManagerService, byte[]>(ServiceName, s => s.GetFile(id));
                    // A 150,000-byte file gives chunks of 65,536, 65,536 and 18,928 bytes, because
                    // Math.Min cuts the last chunk to what remains.
                    for (int offset = 0; offset < file.Length; offset += ChunkSize)
                    {
                        byte[] chunk = new byte[Math.Min(ChunkSize, file.Length - offset)];
                        // Each chunk is a new array, so a handler may keep it after the event.
                        Array.Copy(file, offset, chunk, 0, chunk.Length);
                        InvestigationFileDownloadEventHandler handler = FileDownload;
                        if (handler != null)
                        {
                            handler(this, new InvestigationFileDownloadEventArgs(_task, chunk));
                        }
                    }
                    // A download's result holds no investigation.
                    OnTaskChanged(new TaskResultEventArgs(_task, NextivaTaskStatus.Succeeded, new InvestigationTaskResult(null)));
                }
                else
                {
                    // ToData throws when a read child was never saved; the catch below then
                    // reports the task as failed.
                    InvestigationDC data = _task.Investigation.ToData();
                    InvestigationDC saved = Call<IInvestigationManagerService, InvestigationDC>(ServiceName, s => s.SaveInvestigation(data, _task.Revision));
                    // The caller's investigation takes the data the site returned and rebuilds its
                    // attachment wrappers from it.
                    _task.Investigation.SetData(saved);
                    // The result wraps the same returned data object in a second Investigation, so
                    // a field set through one is seen through the other.
                    OnTaskChanged(new TaskResultEventArgs(_task, NextivaTaskStatus.Succeeded, new InvestigationTaskResult(new Investigation(this, saved))));
                }
            }
            catch (Exception ex)
            {
                ClientSDKException error = ex as ClientSDKException;
                // A site error with the InvestigationNameAlreadyExists code reaches subscribers as
                // its own exception type, which wraps the original.
                if (error != null && error.HResult == ClientSDKErrors.InvestigationNameAlreadyExists)
                {
                    ex = new InvestigationNameAlreadyExistsException(ex);
                }
                // Failures, including one thrown by a FileDownload handler, are reported with the
                // task's investigation, which is null for a download.
                OnTaskChanged(new TaskFailedEventArgs(_task, ex, new InvestigationTaskResult(_task.Investigation)));
            }
        }

        private void OnTaskChanged(ITaskChangedEventArgs _args)
        {
            // The local copy keeps a subscriber removed between the test and the call from causing
            // a null call.
            TaskChangedEventHandler handler = TaskChanged;
            if (handler != null)
            {
                handler(this, _args);
            }
        }

        private static int IDOf(IInvestigation _investigation)
        {
            // The cast throws for an IInvestigation this SDK did not make.
            return ((Investigation)_investigation).Data.InvestigationID;
        }
    }

    /// <summary>
    /// An investigation of a site; its fields, attachments and children are changed in place
    /// until saved by a save task.
    /// </summary>
    internal class Investigation : IInvestigation
    {
        private readonly InvestigationManager m_Manager;
        /// <summary>
        /// Built by SetData from Data.Attachments; what ToData saves is this collection, not
        /// Data.Attachments.
        /// </summary>
        private DataObjectCollection m_Attachments;
        /// <summary>
        /// Null until ChildrenInvestigations is read; while it is null, ToData sends Data.ChildIDs
        /// unchanged.
        /// </summary>
        private DataObjectCollection m_Children;

        public Investigation(InvestigationManager _manager, InvestigationDC _data)
        {
            m_Manager = _manager;
            SetData(_data);
        }

        internal InvestigationDC Data { get; private set; }

        /// <summary>
        /// Takes the investigation as the site sent it (after a save).
        /// </summary>
        internal void SetData(InvestigationDC _data)
        {
            Data = _data;
            // Replaces every attachment wrapper, so wrappers read before a save no longer belong
            // to this investigation's collection.
            m_Attachments = new DataObjectCollection((_data.Attachments ?? new List<InvestigationAttachmentDC>()).Select(a => InvestigationAttachment.Create(m_Manager, a)));
            // Children are fetched again on the next read, from the ChildIDs just received.
            m_Children = null;
        }

        /// <summary>
        /// The investigation as the site saves it: a child must have been saved first.
        /// </summary>
        internal InvestigationDC ToData()
        {
            // Builds a new data object on each save from Data's current fields; attachments go
            // through their own ToData, which for file attachments also reads local files.
            InvestigationDC data = new InvestigationDC
            {
                InvestigationID = Data.InvestigationID,
                Name = Data.Name,
                Description = Data.Description,
                Privileges = Data.Privileges,
                OwnerResourceID = Data.OwnerResourceID,
                OwnerLogin = Data.OwnerLogin,
                CreationTime = Data.CreationTime,
                Attachments = m_Attachments.Values.Cast<InvestigationAttachment>().Select(a => a.ToData()).ToList(),
                ChildIDs = Data.ChildIDs,
            };
            // Children are rebuilt from the collection only if it was read, since only then can it
            // differ from Data.ChildIDs.
            if (m_Children != null)
            {
                data.ChildIDs = new List<int>();
                foreach (Investigation child in m_Children.Values)
                {
                    // ID 0 means the child was never saved and has no ID to list, so the whole
                    // save fails instead.
                    if (child.Data.InvestigationID == 0)
                    {
                        throw new ClientSDKException(ClientSDKErrors.SaveModifiedChildInvestigationsFirst, "A child investigation must be saved first.", null);
                    }
                    data.ChildIDs.Add(child.Data.InvestigationID);
                }
            }
            return data;
        }

        public string Name
        {
            get { return Data.Name; }
            // Setters write straight into Data; nothing reaches the site until a save task runs.
            set { Data.Name = value; }
        }

        public string Description
        {
            get { return Data.Description; }
            set { Data.Description = value; }
        }

        public InvestigationPrivileges Privileges
        {
            get { return Data.Privileges; }
            set { Data.Privileges = value; }
        }

        public ISecurityMember Owner
        {
            // A null OwnerResourceID, as on a new investigation, gives the logged-in user.
            get { return InvestigationAttachment.OwnerOf(m_Manager, Data.OwnerResourceID, Data.OwnerLogin); }
        }

        public DateTime CreationTime
        {
            get { return Data.CreationTime; }
        }

        public DataObjectCollection Attachments
        {
            get { return m_Attachments; }
        }

        /// <summary>
        /// Read from the site on first use.
        /// </summary>
        public DataObjectCollection ChildrenInvestigations
        {
            get
            {
                if (m_Children == null)
                {
                    // Makes one service call for each child ID, all on first read; a null ChildIDs
                    // gives an empty collection.
                    m_Children = new DataObjectCollection((Data.ChildIDs ?? new List<int>()).Select(m_Manager.GetChild));
                }
                return m_Children;
            }
        }

        public string ResourceID
        {
            get { return Data.InvestigationID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            get { return new DataObjectIdentifier(m_Manager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_Manager.NextivaSite; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Something attached to an investigation, as the site sent it or as made by the manager.
    /// </summary>
    internal abstract class InvestigationAttachment : IInvestigationAttachment
    {
        internal const string VideoKind = "Video";
        internal const string AlarmKind = "Alarm";
        internal const string FileKind = "File";

        protected InvestigationAttachment(InvestigationManager _manager, InvestigationAttachmentDC _data)
        {
            Manager = _manager;
            Data = _data;
        }

        protected InvestigationManager Manager { get; private set; }

        internal InvestigationAttachmentDC Data { get; private set; }

        /// <summary>
        /// The attachment of the kind the site's data names.
        /// </summary>
        internal static InvestigationAttachment Create(InvestigationManager _manager, InvestigationAttachmentDC _data)
        {
            // The Kind string picks the wrapper; any kind other than Video or Alarm, null
            // included, becomes a file attachment.
            switch (_data.Kind)
            {
                case VideoKind:
                    return new InvestigationVideoAttachment(_manager, _data);
                case AlarmKind:
                    return new InvestigationAlarmAttachment(_manager, _data);
                default:
                    return new InvestigationFileAttachment(_manager, _data);
            }
        }

        /// <summary>
        /// The owner the site named, or the logged-in user for what was never saved.
        /// </summary>
        internal static ISecurityMember OwnerOf(InvestigationManager _manager, string _resourceID, string _login)
        {
            // Otherwise builds a new SecurityMember on each call from the IDs the site sent.
            return _resourceID == null ? _manager.NextivaSite.LoggedInUser : new SecurityMember(_resourceID, _login);
        }

        /// <summary>
        /// The attachment as the site saves it.
        /// </summary>
        internal virtual InvestigationAttachmentDC ToData()
        {
            // Video and alarm attachments are saved as their data stands; file attachments
            // override this to add their children and contents.
            return Data;
        }

        public string Name
        {
            get { return Data.Name; }
            set { Data.Name = value; }
        }

        public string Description
        {
            get { return Data.Description; }
            set { Data.Description = value; }
        }

        public ISecurityMember Owner
        {
            get { return OwnerOf(Manager, Data.OwnerResourceID, Data.OwnerLogin); }
        }

        public string ResourceID
        {
            get { return Data.AttachmentID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            get { return new DataObjectIdentifier(Manager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return Manager.NextivaSite; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A clip of a camera's recording attached to an investigation.
    /// </summary>
    internal class InvestigationVideoAttachment : InvestigationAttachment, IInvestigationVideoAttachment
    {
        public InvestigationVideoAttachment(InvestigationManager _manager, InvestigationAttachmentDC _data)
            : base(_manager, _data)
        {
        }

        /// <summary>The camera, when the attachment was made from it; else read from the site.</summary>
        internal ICamera KnownCamera { get; set; }

        public ICamera Camera
        {
            // Looks the camera up once by CameraID and keeps it for later reads.
            get { return KnownCamera ?? (KnownCamera = Manager.GetCamera(Data.CameraID)); }
        }

        public DateTime Start
        {
            get { return Data.Start; }
        }

        public DateTime End
        {
            get { return Data.End; }
        }

        public IDigitalPtzPosition PtzPosition
        {
            get
            {
                // No view name and no positions means no position; a view name alone gives an
                // empty Positions array.
                if (Data.ViewName == null && Data.Positions == null)
                {
                    return null;
                }
                return new DigitalPtzPosition
                {
                    ViewName = Data.ViewName,
                    Positions = (Data.Positions ?? new List<PtzPositionDC>()).Select(p => (IPtzPosition)new PtzPosition(p)).ToArray(),
                };
            }
        }
    }

    /// <summary>
    /// An alarm attached to an investigation.
    /// </summary>
    internal class InvestigationAlarmAttachment : InvestigationAttachment, IInvestigationAlarmAttachment
    {
        public InvestigationAlarmAttachment(InvestigationManager _manager, InvestigationAttachmentDC _data)
            : base(_manager, _data)
        {
        }

        public IAlarm Alarm
        {
            // Builds a new Alarm on each read from the stored ResourceID.
            get { return new Alarm(Manager.NextivaSite, Data.AlarmID); }
        }
    }

    /// <summary>
    /// A file attached to an investigation, with the clips that go with it; a new file's
    /// contents are read from its local path when it is saved.
    /// </summary>
    internal class InvestigationFileAttachment : InvestigationAttachment, IInvestigationFileAttachment
    {
        private readonly DataObjectCollection m_Children;

        public InvestigationFileAttachment(InvestigationManager _manager, InvestigationAttachmentDC _data)
            : base(_manager, _data)
        {
            // Children are wrapped recursively through Create, so a child may itself be a file
            // attachment with children of its own.
            m_Children = new DataObjectCollection((_data.Children ?? new List<InvestigationAttachmentDC>()).Select(c => Create(_manager, c)));
        }

        /// <summary>Where a new file is read from.</summary>
        internal string LocalPath { get; set; }

        internal override InvestigationAttachmentDC ToData()
        {
            // Writes into Data itself, so the attachment's data keeps the rebuilt children after
            // the save.
            Data.Children = m_Children.Values.Cast<InvestigationAttachment>().Select(c => c.ToData()).ToList();
            // Contents are read only for a new attachment with a local path, and every other case
            // sends null; File.ReadAllBytes throws if the file is missing, which fails the save
            // task.
            Data.FileData = Data.AttachmentID == 0 && LocalPath != null ? File.ReadAllBytes(LocalPath) : null;
            return Data;
        }

        public string FileName
        {
            get { return Data.FileName; }
        }

        public string AttachmentNotes
        {
            get { return Data.AttachmentNotes; }
            set { Data.AttachmentNotes = value; }
        }

        public DataObjectCollection ChildrenAttachments
        {
            get { return m_Children; }
        }
    }

    /// <summary>
    /// An alarm of a site, known by its resource ID.
    /// </summary>
    internal class Alarm : IAlarm
    {
        public Alarm(INextivaSite _site, string _resourceID)
        {
            NextivaSite = _site;
            ResourceID = _resourceID;
        }

        public string ResourceID { get; private set; }

        public INextivaSite NextivaSite { get; private set; }

        public DataObjectIdentifier Identifier
        {
            get { return new DataObjectIdentifier(NextivaSite.SiteID, ResourceID); }
        }
    }

    /// <summary>
    /// A saved revision of an investigation.
    /// </summary>
    internal class InvestigationRevision : IInvestigationRevision
    {
        private readonly InvestigationManager m_Manager;
        private readonly InvestigationRevisionDC m_Data;

        public InvestigationRevision(InvestigationManager _manager, InvestigationRevisionDC _data)
        {
            m_Manager = _manager;
            m_Data = _data;
        }

        public DateTime Timestamp
        {
            get { return m_Data.Timestamp; }
        }

        public ISecurityMember Owner
        {
            // Always built from the revision's data, with no fallback to the logged-in user.
            get { return new SecurityMember(m_Data.OwnerResourceID, m_Data.OwnerLogin); }
        }

        public string Annotation
        {
            get { return m_Data.Annotation; }
        }

        public string ResourceID
        {
            get { return m_Data.RevisionID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            get { return new DataObjectIdentifier(m_Manager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_Manager.NextivaSite; }
        }
    }

    /// <summary>
    /// Which investigations <see cref="InvestigationManager.GetInvestigations"/> returns, and in
    /// which order: an investigation is kept when it meets every condition added.
    /// </summary>
    internal class InvestigationFilter : IInvestigationFilter
    {
        /// <summary>
        /// Each Add call appends a condition; an investigation is kept only when all of them hold,
        /// and with none added every investigation is kept.
        /// </summary>
        private readonly List<Func<InvestigationDC, bool>> m_Conditions = new List<Func<InvestigationDC, bool>>();
        /// <summary>
        /// Null keeps the order the service returned.
        /// </summary>
        private SortingDirections? m_Sorting;
        private bool m_RootsOnly;

        /// <summary>
        /// Zero or less means no limit.
        /// </summary>
        public int MaximumNumberOfReturnedObjects { get; set; }

        public void AddTimestampToFiltering(DateTime start, DateTime end)
        {
            // Both ends are inclusive: an investigation created exactly at start or at end is
            // kept.
            m_Conditions.Add(i => i.CreationTime >= start && i.CreationTime <= end);
        }

        public void AddTimestampToSorting(SortingDirections direction)
        {
            m_Sorting = direction;
        }

        public void AddOwnerUserNameToFiltering(string userName, FilterStringSearchType searchType)
        {
            m_Conditions.Add(i => CameraFilter.Matches(i.OwnerLogin, userName, searchType));
        }

        public void AddDescriptionTextToFiltering(string text)
        {
            // Description text is always matched with a Contains search.
            m_Conditions.Add(i => CameraFilter.Matches(i.Description, text, FilterStringSearchType.Contains));
        }

        public void AddNameTextToFiltering(string name, FilterStringSearchType searchType)
        {
            m_Conditions.Add(i => CameraFilter.Matches(i.Name, name, searchType));
        }

        public void AddIsRootToFiltering()
        {
            // A root is an investigation that no investigation in the fetched list names as a
            // child.
            m_RootsOnly = true;
        }

        /// <summary>
        /// The investigations of <paramref name="_all"/> the filter keeps, in its order.
        /// </summary>
        internal IEnumerable<InvestigationDC> Apply(List<InvestigationDC> _all)
        {
            // Collects every ID named as a child anywhere in the full list before filtering, so a
            // parent that other conditions drop still makes its children non-roots.
            HashSet<int> children = new HashSet<int>(_all.SelectMany(i => i.ChildIDs ?? new List<int>()));
            IEnumerable<InvestigationDC> kept = _all.Where(i => m_Conditions.All(c => c(i)) && !(m_RootsOnly && children.Contains(i.InvestigationID)));
            // Descending puts the newest first; any other set direction puts the oldest first.
            if (m_Sorting == SortingDirections.Descending)
            {
                kept = kept.OrderByDescending(i => i.CreationTime);
            }
            else if (m_Sorting.HasValue)
            {
                kept = kept.OrderBy(i => i.CreationTime);
            }
            // The limit applies after sorting: with 5 kept, a descending sort and a maximum of 3,
            // the 3 newest are returned.
            if (MaximumNumberOfReturnedObjects > 0)
            {
                kept = kept.Take(MaximumNumberOfReturnedObjects);
            }
            // The query is deferred, so the conditions run when the result is enumerated.
            return kept;
        }
    }

    /// <summary>
    /// A save or a file download of the investigation manager.
    /// </summary>
    internal class InvestigationTask : IInvestigationTask
    {
        /// <summary>
        /// Every task gets a new Guid, so two tasks for the same investigation still have different
        /// ResourceIDs.
        /// </summary>
        private readonly string m_ResourceID = Guid.NewGuid().ToString();

        public string ResourceID
        {
            get { return m_ResourceID; }
        }

        /// <summary>The investigation a save task saves.</summary>
        internal Investigation Investigation { get; set; }

        /// <summary>What a save task notes for the revision.</summary>
        internal string Revision { get; set; }

        /// <summary>The attachment whose file a download task fetches.</summary>
        internal InvestigationFileAttachment Attachment { get; set; }
    }

    /// <summary>
    /// What an investigation task gave back.
    /// </summary>
    internal class InvestigationTaskResult : IInvestigationTaskResult
    {
        public InvestigationTaskResult(IInvestigation _investigation)
        {
            Investigation = _investigation;
        }

        public IInvestigation Investigation { get; private set; }
    }

    /// <summary>
    /// A task ended with a result.
    /// </summary>
    internal class TaskResultEventArgs : EventArgs, ITaskResultEventArgs
    {
        public TaskResultEventArgs(ITask _task, NextivaTaskStatus _status, object _result)
        {
            Task = _task;
            TaskStatus = _status;
            TaskResult = _result;
        }

        public string ResourceID
        {
            // Forwards the task's ResourceID, so subscribers can match the event to the task they
            // started.
            get { return Task.ResourceID; }
        }

        public NextivaTaskStatus TaskStatus { get; private set; }

        public ITask Task { get; private set; }

        public object TaskResult { get; private set; }
    }

    /// <summary>
    /// A task failed; its result holds what it worked on.
    /// </summary>
    internal class TaskFailedEventArgs : TaskResultEventArgs, ITaskFailedEventArgs
    {
        public TaskFailedEventArgs(ITask _task, Exception _failure, object _result)
            : base(_task, NextivaTaskStatus.Failed, _result)
        {
            FailureExplanation = _failure;
        }

        public Exception FailureExplanation { get; private set; }
    }
}
