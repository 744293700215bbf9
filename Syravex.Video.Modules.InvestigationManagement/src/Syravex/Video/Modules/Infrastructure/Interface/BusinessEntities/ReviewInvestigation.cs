/*
 * Holds an investigation's data and tracks whether it has unsaved changes. While TrackChanges is
 * true, a changed Name or Description, a change to the attachment list or a change in the child
 * count goes through OnPropertyChanged, which sets the Modified flag in State and fires the global
 * CurrentInvestigationDataChangedEvent. HasChanges combines State with the change counts of the
 * two trackable lists, and AcceptChanges resets State and both lists. The typed attachment
 * properties filter the one attachment list each time they are enumerated.
 * ReviewInvestigationAlarmAttachment wraps an alarm as an investigation attachment with its own
 * hashed id.
 */
#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
#endregion

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Investigation 
    /// </summary>
    public class ReviewInvestigation : DisplayableReviewObject, IReviewInvestigation
    {
        #region Fields 
        /// <summary>
        /// Used as flags: bits are tested with &amp; and combined with |, so Added and Modified can
        /// be set together.
        /// </summary>
        private RecordState m_State;
        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Both lists are created and subscribed here, so tracking works from the start; the
        /// attachment list reports any collection change, the children list only changes in count.
        /// </summary>
        public ReviewInvestigation()
        {
            m_Attachments = new TrackableChangesList<IReviewInvestigationAttachment>();
            m_ChildrenInvestigations = new TrackableChangesList<IReviewInvestigation>();

            m_Attachments.CollectionChanged += new TrackableChangesList<IReviewInvestigationAttachment>.CollectionChangedEventHandler(m_Attachments_CollectionChanged);
            m_ChildrenInvestigations.CollectionCountChanged += new TrackableChangesList<IReviewInvestigation>.CollectionChangedEventHandler(m_ChildrenInvestigations_CollectionCountChanged);
            
            // A new investigation starts Pending, not Added or Modified.
            m_State = RecordState.Pending;
            // Starts empty rather than null, so a new investigation's Description reads as "".
            m_Description = "";
            m_DisplayEventName = "DisplayInvestigation";
        }
        #endregion

        #region IReviewInvestigation Members

        /// <summary>
        /// User who created the investigation.
        /// </summary>
        public IReviewUserData CreatedBy
        {
            get { return m_CreatedBy; }
            set { m_CreatedBy = value; }
        }
        /// <summary>
        /// Title of the investigation.
        /// </summary>
        public override string Name
        {
            get { return m_Name; }
            set 
            {
                // Setting the same title again does nothing, so it neither marks the record
                // modified nor fires the change event.
                if (m_Name != value)
                {
                    m_Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        /// <summary>
        /// Description of the investigation.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set 
            {   
                if (m_Description != value)
                {
                    m_Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Whether the investigation is modifiable or not.
        /// </summary>
        public bool ReadOnly
        {
            get { return m_IsReadOnly; }
            set { m_IsReadOnly = value; }
        }

        /// <summary>
        /// Whether the investigation is sensitive or not.
        /// </summary>
        public bool Sensitive
        {
            get { return m_IsSensitive; }
            set { m_IsSensitive = value; }
        }


        /// <summary>
        /// The time the investigation was created
        /// </summary>
        public DateTime CreationTime
        {
            get { return m_CreationTime; }
            set { m_CreationTime = value; }
        }
        

        /// <summary>
        /// When false, setters still store values, but State stays as it is and no change event
        /// fires. It starts true.
        /// </summary>
        public bool TrackChanges
        {
            get { return m_TrackChanges; }
            set { m_TrackChanges = value; }
        }

        /// <summary>
        /// Filters the live attachment list lazily, so each enumeration sees the list as it is at
        /// that moment; the other typed views below work the same way, each with its own interface.
        /// </summary>
        public IEnumerable<IReviewInvestigationAlarmAttachment> AlarmAttachments
        {
            get
            {
                foreach (IReviewInvestigationAttachment attachment in m_Attachments)
                {
                    if (attachment is IReviewInvestigationAlarmAttachment)
                    {
                        yield return attachment as IReviewInvestigationAlarmAttachment;
                    }
                }
            }
        }

        public IEnumerable<IReviewInvestigationFileAttachment> FileAttachments
        {
            get
            {
                foreach (IReviewInvestigationAttachment attachment in m_Attachments)
                {
                    if (attachment is IReviewInvestigationFileAttachment)
                    {
                        yield return attachment as IReviewInvestigationFileAttachment;
                    }
                }
            }
        }

        public IEnumerable<IReviewInvestigationImageAttachment> ImageAttachments
        {
            get
            {
                foreach (IReviewInvestigationAttachment attachment in m_Attachments)
                {
                    if (attachment is IReviewInvestigationImageAttachment)
                    {
                        yield return attachment as IReviewInvestigationImageAttachment;
                    }
                }
            }
        }

        public IEnumerable<IReviewInvestigationReceiptAttachment> ReceiptAttachments
        {
            get
            {
                foreach (IReviewInvestigationAttachment attachment in m_Attachments)
                {
                    if (attachment is IReviewInvestigationReceiptAttachment)
                    {
                        yield return attachment as IReviewInvestigationReceiptAttachment;
                    }
                }
            }
        }

        public IEnumerable<IReviewInvestigationFaceCropAttachment> FaceCropAttachments
        {
            get
            {
                foreach (IReviewInvestigationAttachment attachment in m_Attachments)
                {
                    if (attachment is IReviewInvestigationFaceCropAttachment)
                    {
                        yield return attachment as IReviewInvestigationFaceCropAttachment;
                    }
                }
            }
        }

        public IEnumerable<IReviewInvestigationVideoAttachment> VideoAttachments
        {
            get
            {
                foreach (IReviewInvestigationAttachment attachment in m_Attachments)
                {
                    if (attachment is IReviewInvestigationVideoAttachment)
                    {
                        yield return attachment as IReviewInvestigationVideoAttachment;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the tracked list itself, so callers add and remove through it, and the list made
        /// in the constructor reports those changes to this object. The setter keeps the value only
        /// as a TrackableChangesList; any other IList is stored as null.
        /// </summary>
        public IList<IReviewInvestigationAttachment> InvestigationAttachments
        {
            get
            {
                return m_Attachments;
            }
            set 
            {
                m_Attachments = value as TrackableChangesList<IReviewInvestigationAttachment>;
            }
        }

        /// <summary>
        /// The investigations that were created under this investigation
        /// </summary>
        public IList<IReviewInvestigation> ChildrenInvestigations
        {
            get { return m_ChildrenInvestigations; }
            set { m_ChildrenInvestigations = value as TrackableChangesList<IReviewInvestigation>; }
        }

        #endregion

        #region Override Properties

        /// <summary>
        /// Hashes the text of ResourceID, SiteID and a fixed suffix, so two investigations with
        /// equal ResourceID and SiteID get the same id, and the suffix keeps this text apart from
        /// the attachment classes' texts built on the same ResourceID.
        /// </summary>
        public override int UniquID
        {
            get { return (base.ResourceID + SiteID + "Investigation").GetHashCode(); }
        }

        #endregion

        #region New Properties
        
        public RecordState State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// True when State has the Added or Modified bit, the attachment list reports changes, or
        /// any child was added or deleted. For example, with tracking on, setting a new Description
        /// sets Modified and this turns true.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return (((m_State & RecordState.Added) == RecordState.Added)
                    || ((m_State & RecordState.Modified) == RecordState.Modified)
                    || (m_Attachments.HasChanges)
                    || (m_ChildrenInvestigations.DeletedCount > 0)
                    || (m_ChildrenInvestigations.AddedCount > 0));
            }
        }

        public bool AttachmentsCollectionChanged
        {
            get { return m_Attachments.HasChanges; }
        }

        /// <summary>
        /// Tests only the added and deleted child counts, the same terms HasChanges uses for
        /// children.
        /// </summary>
        public bool ChildrenCollectionCountChanged
        {
            get
            {
                return ((m_ChildrenInvestigations.AddedCount > 0) || (m_ChildrenInvestigations.DeletedCount > 0));
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// An Added record keeps its Added bit and gains Modified (Added|Modified), so it can still
        /// be told apart as new; any other state, such as Pending or Accepted, is replaced by
        /// Modified alone. The event is then fired globally with this investigation as sender.
        /// Nothing happens while TrackChanges is false.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (m_TrackChanges)
            {
                if ((m_State & RecordState.Added) == RecordState.Added)
                {
                    m_State |= RecordState.Modified;
                }
                else
                {
                    m_State = RecordState.Modified;

                }

                ReviewHelper.Instance.WorkItem.EventTopics["CurrentInvestigationDataChangedEvent"].Fire(this, EventArgs.Empty, ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
        }
        #endregion // Private
        #region Events handlers

        /// <summary>
        /// Turns any change to the attachment list into a state change and event through
        /// OnPropertyChanged.
        /// </summary>
        private void m_Attachments_CollectionChanged(object sender, EventArgs e)
        {
            if (m_TrackChanges == true)
            {
                OnPropertyChanged("AttachmentCollection");
            }
        }

        /// <summary>
        /// Likewise for children, but only when their count changes.
        /// </summary>
        void m_ChildrenInvestigations_CollectionCountChanged(object sender, EventArgs e)
        {
            if (m_TrackChanges == true)
            {
                OnPropertyChanged("ChildrenCollection");
            }
        }
        #endregion
        #region Member Variables
        IReviewUserData m_CreatedBy;
        string m_Description;
        bool m_IsReadOnly;
        bool m_IsSensitive;
        DateTime m_CreationTime;
        TrackableChangesList<IReviewInvestigationAttachment> m_Attachments;
        TrackableChangesList<IReviewInvestigation> m_ChildrenInvestigations;
       #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion //INotifyPropertyChanged Members
        /// <summary>
        /// Tracking is on by default.
        /// </summary>
        private bool m_TrackChanges = true;

        /// <summary>
        /// Sets State to Accepted, clearing Added and Modified, and tells both lists to accept
        /// their changes; HasChanges then depends on State and the lists' own counts.
        /// </summary>
        public void AcceptChanges()
        {
            m_State = RecordState.Accepted;

            m_Attachments.AcceptChanges();
            m_ChildrenInvestigations.AcceptChanges();
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the same attachment and children list
        /// objects, and those lists still hold the original's handlers, so list changes made
        /// through the copy update the original's state.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

    }

    /// <summary>
    /// Investigation attachment that carries an alarm; ToString reports its kind as "Alarm".
    /// </summary>
    public class ReviewInvestigationAlarmAttachment : ReviewInvestigationAttachment, IReviewInvestigationAlarmAttachment
    {
        IReviewAlarm m_Alarm;

        public IReviewAlarm Alarm
        {
            get { return m_Alarm; }
            set { m_Alarm = value; }
        }




        public override string ToString()
        {
            return "Alarm";
        }

        /// <summary>
        /// Hashed from ResourceID plus its own suffix, so an alarm attachment and a file attachment
        /// with the same ResourceID hash different texts.
        /// </summary>
        public override int UniquID
        {
            get { return (base.ResourceID + "ReviewInvestigationAlarmAttachment").GetHashCode(); }
        }
    }

}
