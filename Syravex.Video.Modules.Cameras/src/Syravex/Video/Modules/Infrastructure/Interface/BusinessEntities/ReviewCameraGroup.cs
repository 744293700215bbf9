/*
 * Represents one camera group in a review tree. It wraps a business-layer camera group stored in
 * the object's extension data and fills in its cameras, child groups and parent from it only when
 * they are asked for. Child groups go into a sorted list keyed by name plus resource ID and are
 * exposed both as CameraGroups and, for display, as Groups. Cameras are built on the first read of
 * Cameras or Data, through the cameras manager service. The translator and the cameras manager are
 * fetched from the shared work item's services on every use. The parent is resolved on the first
 * read of Parent and cached, with a flag that records when there is none, and CameraGroupPath
 * walks that chain up to the root.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.VideoSolutions.Business.Common;
using System.ComponentModel;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Cameras.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewCameraGroup : ReviewObject, IReviewCameraGroup, IDisplayableGroup
    {
        #region CONSTS 
        private const string ALL_CAMERAS_GROUP_NAME = "all cameras";
        #endregion CONSTS

        /// <summary>
        /// Stays null until the cameras are loaded; IsCamerasLoaded and HasChanges both test this.
        /// </summary>
        private TrackableChangesList<IReviewCamera> m_Cameras; // to hold netvio cameras.
        /// <summary>
        /// Ordered by CameraGroupComparer; keys are the child's Name followed by its ResourceID.
        /// </summary>
        private SortedList<string, IReviewCameraGroup> m_CameraGroups;
        private IReviewCameraGroup m_Parent;
        private int m_ChildGroupCount;

        public event PropertyChangedEventHandler PropertyChanged;

        public ReviewCameraGroup()
        {
            // Only the child-group list is created here; cameras and parent are filled in later.
            m_CameraGroups = new SortedList<string,IReviewCameraGroup>(new Syravex.Video.Modules.Cameras.BusinessEntities.CameraGroupComparer());
        }

        #region IReviewCameraGroup Members

        public bool HasChanges
        {
            get
            {
                // Returns false until the cameras have been loaded, because
                // m_Cameras stays null until then.
                return m_Cameras != null && m_Cameras.HasChanges;
            }
        }

        public IList<IReviewCamera> Cameras
        {
            get
            {
                // The first read builds the list, so a read can call the services and throw
                // whatever loading throws.
                if (m_Cameras == null)
                {
                    LoadCamerasOnDemand();
                }
        
                return m_Cameras;
            }

        }

        public bool IsCamerasLoaded
        {
            get
            {
                return m_Cameras != null;
            }
        }

        #region public Methods
        /// <summary>
        /// Loads only the direct children, and only once: the load is skipped if the wrapped group
        /// reports no children or the list already holds entries. A group named "Cameras" never
        /// loads children here.
        /// </summary>
        public void LoadSubGroupsOnDemand()
        {
            try
            {
                // A missing or differently typed extension entry gives null, which leaves the list
                // empty rather than throwing.
                Syravex.VideoSolutions.Business.Common.ICameraGroup cameraGroup = this.ExtensionData["NextivaCameraGroupExtenstion"] as Syravex.VideoSolutions.Business.Common.ICameraGroup;
                if (this.Name != "Cameras")
                {
                    if (cameraGroup != null)
                    {
                        if (cameraGroup.GroupChildCount > 0 && m_CameraGroups.Count == 0)
                        {
                            Syravex.VideoSolutions.Business.Common.DataObjectCollection childrenGroups_From_Nevio = cameraGroup.ChildrenGroups;
                            if (childrenGroups_From_Nevio != null)
                            {
                                foreach (Syravex.VideoSolutions.Business.Common.ICameraGroup ChildGroup in childrenGroups_From_Nevio)
                                {
                                    IReviewCameraGroup childGroup = Translator.Translate<IReviewCameraGroup>(ChildGroup);
                                    if (childGroup != null)
                                    {
                                        // SortedList.Add throws ArgumentException if two children
                                        // share the same name-plus-ID key, and that aborts the
                                        // rest of the load.
                                        this.m_CameraGroups.Add(childGroup.Name + childGroup.ResourceID, childGroup);
                                    }
                                    else
                                    {
                                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Camera cannot be null when added to camera group");
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown to the caller.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw ex;
            }
        }
        /// <summary>
        /// Unlike LoadSubGroupsOnDemand, this has no "Cameras" name check, and it goes past the
        /// direct children.
        /// </summary>
        public void LoadEntireSubGroupsTree()
        {
            try
            {
                Syravex.VideoSolutions.Business.Common.ICameraGroup cameraGroup = this.ExtensionData["NextivaCameraGroupExtenstion"] as Syravex.VideoSolutions.Business.Common.ICameraGroup;
                if (cameraGroup != null)
                {
                    if (cameraGroup.GroupChildCount > 0 && m_CameraGroups.Count == 0)
                    {
                        Syravex.VideoSolutions.Business.Common.DataObjectCollection childrenGroups_From_Nevio = cameraGroup.ChildrenGroups;

                        LoadEntireSubGroupsTreeRecursive(childrenGroups_From_Nevio);

                    }
                }

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw ex;
            }
        }
        /// <summary>
        /// Adds every descendant at any depth into this group's own sorted list, so the result is
        /// flat. For example, children A and B, with A having child C, give three entries here. All
        /// siblings at one level are added before their subtrees are visited.
        /// </summary>
        private void LoadEntireSubGroupsTreeRecursive(Syravex.VideoSolutions.Business.Common.DataObjectCollection childrenGroups)
        {
            if (childrenGroups == null || childrenGroups.Count == 0)
            {
                return;
            }

            foreach (Syravex.VideoSolutions.Business.Common.ICameraGroup ChildGroup in childrenGroups)
            {
                IReviewCameraGroup childGroup = Translator.Translate<IReviewCameraGroup>(ChildGroup);
                if (childGroup != null)
                {
                    this.m_CameraGroups.Add(childGroup.Name + childGroup.ResourceID, childGroup);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Camera cannot be null when added to camera group");
                }
            }
            foreach (Syravex.VideoSolutions.Business.Common.ICameraGroup ChildGroup in childrenGroups)
            {
                LoadEntireSubGroupsTreeRecursive(ChildGroup.ChildrenGroups);
            }
        }
        public IReviewCameraGroup GetParent()
        {
            try
            {
                Syravex.VideoSolutions.Business.Common.ICameraGroup cameraGroup = this.ExtensionData["NextivaCameraGroupExtenstion"] as Syravex.VideoSolutions.Business.Common.ICameraGroup;
                // If the extension entry is missing, cameraGroup is null, and the resulting
                // exception is logged and rethrown.
                Syravex.VideoSolutions.Business.Common.ICameraGroup parent = cameraGroup.Parent;

                if (parent == null)
                {
                    // Clearing the flag makes later reads of Parent return null at once, without
                    // asking the wrapped group again.
                    m_ParentGroupExist = false;
                    Parent = null;
                }
                else
                {
                    // Assigning through the setter caches the translated parent in m_Parent for
                    // later reads.
                    Parent = Translator.Translate<IReviewCameraGroup>(parent);
                }

                return m_Parent;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw ex;
            }
        }
        /// <summary>
        /// Each call replaces the list with a new one, so any tracked changes in the old list are
        /// discarded.
        /// </summary>
        public void LoadCamerasOnDemand()
        {
            try
            {
                Syravex.VideoSolutions.Business.Common.ICameraGroup cameraGroup = this.ExtensionData["NextivaCameraGroupExtenstion"] as Syravex.VideoSolutions.Business.Common.ICameraGroup;
                // The list is created before the name check, so a group named "Cameras" counts as
                // loaded with no cameras.
                m_Cameras = new TrackableChangesList<IReviewCamera>();
                if (this.Name != "Cameras")
                {
                    Stopwatch st = new Stopwatch();
                    st.Start();
                    // Only the fetch from the wrapped group is timed; the result is logged with
                    // the group name.
                    DataObjectCollection cameras = cameraGroup.Cameras;
                    st.Stop();
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Cameras retrieval took: " + this.Name + " " + st.ElapsedMilliseconds);
                    if (cameras != null)
                    {
                        foreach (ICamera camera in cameras)
                        {
                            // Each business camera is mapped to its review camera by the cameras
                            // manager service; cameras it cannot map are logged and skipped.
                            IReviewCamera reviewCamera = CamerasManager.GetReviewCamera(camera);
                            if (reviewCamera != null)
                            {
                                m_Cameras.Add(reviewCamera);
                            }
                            else
                            {
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Camera cannot be null when added to camera group");
                            }
                        }
                    }
                    // m_Cameras is already set, so this read does not load again; it just returns
                    // the list just filled.
                    TrackableChangesList<IReviewCamera> Cameras = this.Cameras as TrackableChangesList<IReviewCamera>;
                    if (Cameras != null)
                    {
                        // Tracking is switched on only after the initial adds, so the cameras
                        // added during loading come before tracking starts.
                        Cameras.TrackChanges = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw ex;
            }
        }

        #endregion public Methods

        #region private methods
        private IEntityTranslatorService Translator
        {
            get
            {
                // Looked up from the shared work item on every access rather than held in a field.
                return ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();
            }
        }
        private Syravex.Video.Modules.Infrastructure.Interface.Services.ICamerasManagerService CamerasManager
        {
            get
            {
                return ReviewHelper.Instance.WorkItem.Services.Get<Syravex.Video.Modules.Infrastructure.Interface.Services.ICamerasManagerService>();
            }
        }

        #endregion  private methods

        public IList<IReviewCameraGroup> CameraGroups
        {
            get
            {
                // Returns the values in the comparer's sort order, not in insertion order.
                return m_CameraGroups.Values;
            }
        }

        public int ChildGroupCount
        {
            get
            {
                return m_ChildGroupCount;
            }
            set
            {
                m_ChildGroupCount = value;
            }
        }

        /// <summary>
        /// Lets other code in the same assembly read or replace the whole child list.
        /// </summary>
        internal SortedList<string, IReviewCameraGroup> InnerCameraGroups
        {
            get
            {
                return m_CameraGroups;
            }
            set
            {
                m_CameraGroups = value;
            }
        }

        #endregion

        #region Comparing & overrides

        public override int UniquID
        {
            get
            {
                // Derived from ResourceID, SiteID and the name, so two groups with all three equal
                // give the same value.
                return (this.ResourceID + this.SiteID + this.m_Name).GetHashCode();

            }
        }

        #endregion Comparing & overrides

        #region IReviewObject Members

        public IReviewCameraGroup Parent
        {
            get 
            {
                // Goes through three states: no parent known (null), parent cached (returned), or
                // not yet resolved (GetParent queries and caches it).
                if (!m_ParentGroupExist)
                {
                    return null;
                }
                if (m_Parent != null)
                {
                    return m_Parent;
                }
                else
                {
                    return GetParent();
                    
                }
                
            }

            set
            {
                m_Parent = value;
            }
        }

        public string CameraGroupPath
        {
            get
            {
                string _CameraGroupPath = string.Empty;
                if (Parent != null)
                {
                    // The parent must be a ReviewCameraGroup, or the cast throws
                    // InvalidCastException. For example, a group "B" under root "A" yields "A\B".
                    _CameraGroupPath = ((Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewCameraGroup)Parent).CameraGroupPath + "\\" + Name;
                }
                else
                {
                    _CameraGroupPath = Name;
                }
                return _CameraGroupPath;
            }
        }


        /// <summary>
        /// Starts true so that the first read of Parent tries to resolve it.
        /// </summary>
        private bool m_ParentGroupExist = true;

        #endregion

        #region IDisplayableGroup Members

        private void FirePropertyChanged(string propertyName)
        {
            // The event is raised only when at least one handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }

        public IEnumerable<IDisplayableGroup> Groups
        {
            get
            {
                // Yields the child groups in sorted order each time it is enumerated; nothing is
                // loaded here.
                foreach (IReviewCameraGroup group in m_CameraGroups.Values)
                {
                    yield return group;
                }
            }
        }

        public IEnumerable<IDisplayable> Data
        {
            get
            {
                // Enumerating loads the cameras on first use, because this reads the
                // lazy property.
                foreach (IReviewCamera camera in Cameras)
                {
                    yield return camera;
                }
            }
        }

        #endregion
    }
}
