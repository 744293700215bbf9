using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// Who may see and change an investigation.
    /// </summary>
    public enum InvestigationPrivileges
    {
        /// <summary>Anyone with the investigation privilege may see and change it.</summary>
        Normal,
        /// <summary>Others may see it but not change it.</summary>
        ReadOly,
        /// <summary>Only its owner (and administrators) may see it.</summary>
        Sensitive
    }

    /// <summary>
    /// What the logged-in user may do to an investigation.
    /// </summary>
    public enum InvestigationUserEditPrivileges
    {
        /// <summary>The user may change it.</summary>
        CanEdit,
        /// <summary>The user may see it but not change it.</summary>
        CanNotEdit,
        /// <summary>The user may not reach it at all.</summary>
        PermissionDenied
    }

    /// <summary>
    /// An alarm of a site.
    /// </summary>
    [ComVisible(true)]
    public interface IAlarm : IDataObject
    {
    }

    /// <summary>
    /// A case file: a named, described set of attachments (video, alarms, files) and child cases.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigation : IDataObject
    {
        /// <summary>The investigation's name (unique in its site).</summary>
        string Name { get; set; }

        /// <summary>Its description.</summary>
        string Description { get; set; }

        /// <summary>Who may see and change it.</summary>
        InvestigationPrivileges Privileges { get; set; }

        /// <summary>The user who made it.</summary>
        ISecurityMember Owner { get; }

        /// <summary>When it was made (server time).</summary>
        DateTime CreationTime { get; }

        /// <summary>Its attachments (IInvestigationAttachment items).</summary>
        DataObjectCollection Attachments { get; }

        /// <summary>Its child investigations (IInvestigation items).</summary>
        DataObjectCollection ChildrenInvestigations { get; }
    }

    /// <summary>
    /// Something attached to an investigation.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationAttachment : IDataObject
    {
        /// <summary>The attachment's name (at most 100 characters).</summary>
        string Name { get; set; }

        /// <summary>Its description.</summary>
        string Description { get; set; }

        /// <summary>The user who attached it.</summary>
        ISecurityMember Owner { get; }
    }

    /// <summary>
    /// A clip of a camera's recording attached to an investigation.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationVideoAttachment : IInvestigationAttachment
    {
        /// <summary>The camera recorded.</summary>
        ICamera Camera { get; }

        /// <summary>Start of the clip.</summary>
        DateTime Start { get; }

        /// <summary>End of the clip.</summary>
        DateTime End { get; }

        /// <summary>The digital PTZ view the clip is seen through, or null.</summary>
        IDigitalPtzPosition PtzPosition { get; }
    }

    /// <summary>
    /// An alarm attached to an investigation.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationAlarmAttachment : IInvestigationAttachment
    {
        /// <summary>The alarm.</summary>
        IAlarm Alarm { get; }
    }

    /// <summary>
    /// A file attached to an investigation. The client notes which kind of file it is
    /// ("File", "Image", "Receipt", "FaceCrop") in <see cref="AttachmentNotes"/>.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationFileAttachment : IInvestigationAttachment
    {
        /// <summary>The file's name.</summary>
        string FileName { get; }

        /// <summary>The kind of file, as the client notes it.</summary>
        string AttachmentNotes { get; set; }

        /// <summary>Video attachments that go with the file (IInvestigationVideoAttachment items).</summary>
        DataObjectCollection ChildrenAttachments { get; }
    }

    /// <summary>
    /// One saved revision of an investigation.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationRevision : IDataObject
    {
        /// <summary>When the revision was saved (server time).</summary>
        DateTime Timestamp { get; }

        /// <summary>The user who saved it.</summary>
        ISecurityMember Owner { get; }

        /// <summary>What the user noted for the revision.</summary>
        string Annotation { get; }
    }

    /// <summary>
    /// Which investigations a search returns, and in which order.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationFilter
    {
        /// <summary>Most investigations returned.</summary>
        int MaximumNumberOfReturnedObjects { get; set; }

        /// <summary>Only investigations made between start and end.</summary>
        void AddTimestampToFiltering(DateTime start, DateTime end);

        /// <summary>Sorts by creation time.</summary>
        void AddTimestampToSorting(SortingDirections direction);

        /// <summary>Only investigations whose owner's login matches.</summary>
        void AddOwnerUserNameToFiltering(string userName, FilterStringSearchType searchType);

        /// <summary>Only investigations whose description holds the text.</summary>
        void AddDescriptionTextToFiltering(string text);

        /// <summary>Only investigations whose name matches.</summary>
        void AddNameTextToFiltering(string name, FilterStringSearchType searchType);

        /// <summary>Only investigations that are no other's child.</summary>
        void AddIsRootToFiltering();
    }

    /// <summary>
    /// The state of a task a manager runs in the background.
    /// </summary>
    public enum NextivaTaskStatus
    {
        /// <summary>Running.</summary>
        Running,
        /// <summary>Done.</summary>
        Succeeded,
        /// <summary>Stopped on an error.</summary>
        Failed,
        /// <summary>Stopped by the user.</summary>
        Canceled,
        /// <summary>Same as <see cref="Succeeded"/>.</summary>
        Finished = Succeeded
    }

    /// <summary>
    /// A task a manager runs in the background.
    /// </summary>
    [ComVisible(true)]
    public interface ITask
    {
        /// <summary>The task's ID.</summary>
        string ResourceID { get; }
    }

    /// <summary>
    /// A task of the investigation manager (a save, a file download).
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationTask : ITask
    {
    }

    /// <summary>
    /// What a finished investigation task gives back.
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationTaskResult
    {
        /// <summary>The saved investigation; null for a file download.</summary>
        IInvestigation Investigation { get; }
    }

    /// <summary>
    /// A task's state changed.
    /// </summary>
    [ComVisible(true)]
    public interface ITaskChangedEventArgs
    {
        /// <summary>The task's ID.</summary>
        string ResourceID { get; }

        /// <summary>The task's new state.</summary>
        NextivaTaskStatus TaskStatus { get; }
    }

    /// <summary>
    /// A task ended with a result.
    /// </summary>
    [ComVisible(true)]
    public interface ITaskResultEventArgs : ITaskChangedEventArgs
    {
        /// <summary>The task.</summary>
        ITask Task { get; }

        /// <summary>What it gave back.</summary>
        object TaskResult { get; }
    }

    /// <summary>
    /// A task failed.
    /// </summary>
    [ComVisible(true)]
    public interface ITaskFailedEventArgs : ITaskChangedEventArgs
    {
        /// <summary>Why it failed.</summary>
        Exception FailureExplanation { get; }
    }

    /// <summary>Raised when a task's state changes.</summary>
    public delegate void TaskChangedEventHandler(object sender, ITaskChangedEventArgs e);

    /// <summary>
    /// One chunk of a file a download task fetches; the chunks come in order.
    /// </summary>
    public class InvestigationFileDownloadEventArgs : EventArgs
    {
        /// <summary>A chunk of the file the task fetches.</summary>
        public InvestigationFileDownloadEventArgs(IInvestigationTask task, byte[] fileData)
        {
            Task = task;
            FileData = fileData;
        }

        /// <summary>The download task.</summary>
        public IInvestigationTask Task { get; private set; }

        /// <summary>The chunk's bytes.</summary>
        public byte[] FileData { get; private set; }
    }

    /// <summary>Raised for each chunk of a downloaded attachment file.</summary>
    public delegate void InvestigationFileDownloadEventHandler(object sender, InvestigationFileDownloadEventArgs e);

    /// <summary>
    /// The investigations of a site (got by GetObject).
    /// </summary>
    [ComVisible(true)]
    public interface IInvestigationManager : IManager
    {
        /// <summary>Raised for each chunk of a downloaded attachment file.</summary>
        event InvestigationFileDownloadEventHandler FileDownload;

        /// <summary>Raised when a task's state changes.</summary>
        event TaskChangedEventHandler TaskChanged;

        /// <summary>A new, unsaved investigation.</summary>
        IInvestigation NewInvestigation();

        /// <summary>A new, empty filter.</summary>
        IInvestigationFilter NewInvestigationFilter();

        /// <summary>A new attachment of the alarm.</summary>
        IInvestigationAlarmAttachment NewAlarmAttachment(IAlarm alarm);

        /// <summary>A new attachment of the file <paramref name="fileName"/> in <paramref name="directory"/>.</summary>
        IInvestigationFileAttachment NewFileAttachment(string fileName, string description, string directory);

        /// <summary>A new attachment of the camera's recording from start to end, seen through position (may be null).</summary>
        IInvestigationVideoAttachment NewVideoAttachmentWithPosition(ICamera camera, DateTime start, DateTime end, IDigitalPtzPosition position);

        /// <summary>All investigations the user may see (IInvestigation items).</summary>
        DataObjectCollection GetAllInvestigations();

        /// <summary>The investigations the filter lets through (IInvestigation items).</summary>
        DataObjectCollection GetInvestigations(IInvestigationFilter filter);

        /// <summary>The investigation with this resource ID.</summary>
        IInvestigation GetInvestigationByResourceID(string resourceID);

        /// <summary>The saved revisions of the investigation (IInvestigationRevision items).</summary>
        DataObjectCollection GetRevisionHistory(IInvestigation investigation);

        /// <summary>What the logged-in user may do to the investigation.</summary>
        InvestigationUserEditPrivileges GetUserEditingPrivileges(IInvestigation investigation);

        /// <summary>Deletes the investigation.</summary>
        void DeleteInvestigation(IInvestigation investigation);

        /// <summary>A task that saves the investigation as a new revision.</summary>
        IInvestigationTask CreateSaveTask(IInvestigation investigation, string revision);

        /// <summary>A task that downloads the attachment's file.</summary>
        IInvestigationTask CreateGetFileTask(IInvestigationFileAttachment attachment);

        /// <summary>Starts the task; its progress comes through TaskChanged and FileDownload.</summary>
        void StartTask(IInvestigationTask task);
    }
}
